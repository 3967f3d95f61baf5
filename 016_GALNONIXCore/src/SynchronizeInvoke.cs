using System;
using System.Windows.Forms;

namespace GALNONIX.Core {
    public static class SynchronizeInvoke {
        /// <summary>
        /// Runs the action on the control's UI thread, waiting for it; runs it directly when
        /// already on that thread.
        /// </summary>
        public static void Invoke(Control control, Action action) {
            if (control.InvokeRequired) {
                control.Invoke(action);
            }
            else {
                action();
            }
        }
    }
}
