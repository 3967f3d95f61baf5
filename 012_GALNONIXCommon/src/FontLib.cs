using System.Drawing;

namespace GALNONIX.Common
{
    public static class FontLib
    {
        /// <summary>
        /// The same font (family, style and unit) at another size.
        /// </summary>
        public static Font New(Font font, float size)
        {
            return new Font(font.FontFamily, size, font.Style, font.Unit);
        }
    }
}
