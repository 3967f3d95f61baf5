using System.Drawing;
using System.Windows.Forms;

namespace GALNONIX.CommonControls.NoFocusCueButton
{
    /// <summary>
    /// A button that never draws the dotted focus rectangle, even when focused from the keyboard.
    /// </summary>
    [ToolboxBitmap(typeof(Button))]
    public class NoFocusCueButton : Button
    {
        protected override bool ShowFocusCues => false;
    }
}
