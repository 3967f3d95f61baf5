using System.Drawing;
using System.Windows.Forms;

namespace GALNONIX.Common
{
    public static class Gui
    {
        /// <summary>
        /// Smallest size that holds the text on one line in the given font, as GDI measures it.
        /// </summary>
        public static Size MinTextSize(string text, Font font, TextFormatFlags flags = TextFormatFlags.Default)
        {
            return TextRenderer.MeasureText(text, font, Size.Empty, flags);
        }

        /// <summary>
        /// Draws a one-pixel line in the colour along each chosen side of the control's client
        /// area, e.g. only the bottom side for an underline.
        /// </summary>
        public static void DrawBorder(Control control, Color color, bool left, bool top, bool right, bool bottom, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, control.ClientRectangle,
                color, 1, left ? ButtonBorderStyle.Solid : ButtonBorderStyle.None,
                color, 1, top ? ButtonBorderStyle.Solid : ButtonBorderStyle.None,
                color, 1, right ? ButtonBorderStyle.Solid : ButtonBorderStyle.None,
                color, 1, bottom ? ButtonBorderStyle.Solid : ButtonBorderStyle.None);
        }
    }
}
