using System.Drawing;
using System.Windows.Forms;

namespace GALNONIX.CommonControls.ReadOnlyRichTextBox
{
    /// <summary>
    /// A rich text box the user can read and select from but not edit. Code still writes to it
    /// through AppendText and the Selection properties. It keeps the window background instead of
    /// the grey a read-only box takes.
    /// </summary>
    [ToolboxBitmap(typeof(RichTextBox))]
    public class ReadOnlyRichTextBox : RichTextBox
    {
        public ReadOnlyRichTextBox()
        {
            ReadOnly = true;
            BackColor = SystemColors.Window;
        }
    }
}
