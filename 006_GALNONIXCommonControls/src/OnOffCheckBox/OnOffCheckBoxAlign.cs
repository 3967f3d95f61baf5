/*
 * Two alignment choices, Left and Right, for the on/off check box.
 */
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace GALNONIX.CommonControls.OnOffCheckBox
{
    public enum OnOffCheckBoxAlign
    {
        Left,
        Right
    }
}
