using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GALNONIX.CommonControls.LabelWithHtmlColor
{
    /// <summary>
    /// A label whose colours can also be read and set as HTML strings such as "#FF0000",
    /// "buttonface" or "Red". ToHtml drops alpha, so a translucent colour reads back opaque.
    /// </summary>
    [ToolboxBitmap(typeof(Label))]
    public class LabelWithHtmlColor : Label
    {
        [Bindable(true)]
        public string ForeColorHtml
        {
            get => ColorTranslator.ToHtml(ForeColor);
            set => ForeColor = ColorTranslator.FromHtml(value);
        }

        [Bindable(true)]
        public string BackColorHtml
        {
            get => ColorTranslator.ToHtml(BackColor);
            set => BackColor = ColorTranslator.FromHtml(value);
        }
    }
}
