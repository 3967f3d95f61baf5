using System;
using System.Windows.Forms;

namespace GALNONIX.CommonControls.ComboBoxEx
{
    /// <summary>
    /// The labelled combo box of LabeledControls, which the user can also clear: Delete or
    /// Backspace while it has focus removes the selection and raises SelectionCleared. Nothing
    /// is raised when nothing was selected.
    /// </summary>
    public class ComboBoxEx : LabeledControls.ComboBoxEx
    {
        public event EventHandler SelectionCleared;

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if ((keyData == Keys.Delete || keyData == Keys.Back) && SelectedIndex != -1)
            {
                SelectedIndex = -1;
                SelectionCleared?.Invoke(this, EventArgs.Empty);
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
