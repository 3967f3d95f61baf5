using System.Reflection;
using System.Windows.Forms;

namespace GALNONIX.Common
{
    public static class ControlExtensions
    {
        /// <summary>
        /// Sets the protected DoubleBuffered property of any control, which cuts flicker on large
        /// grids and text boxes.
        /// </summary>
        public static void DoubleBuffered(this Control control, bool enable)
        {
            typeof(Control)
                .GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic)
                ?.SetValue(control, enable, null);
        }
    }
}
