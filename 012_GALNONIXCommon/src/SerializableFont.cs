using System;
using System.Drawing;

namespace GALNONIX.Common
{
    /// <summary>
    /// A font saved by name, size, style and unit, so a class holding it can go through the XML
    /// serializer. It converts to and from Font both ways; null converts to null.
    /// </summary>
    [Serializable]
    public class SerializableFont
    {
        private string fontFamily = "Microsoft Sans Serif";
        private float size = 8.25f;
        private FontStyle style = FontStyle.Regular;
        private GraphicsUnit unit = GraphicsUnit.Point;

        /// <summary>
        /// Built on first use and kept, so painting with the same settings reuses one Font.
        /// </summary>
        [NonSerialized]
        private Font font;

        public SerializableFont()
        {
        }

        public SerializableFont(Font font)
        {
            fontFamily = font.FontFamily.Name;
            size = font.Size;
            style = font.Style;
            unit = font.Unit;
        }

        public string FontFamily
        {
            get { return fontFamily; }
            set { fontFamily = value; font = null; }
        }

        public float Size
        {
            get { return size; }
            set { size = value; font = null; }
        }

        public FontStyle Style
        {
            get { return style; }
            set { style = value; font = null; }
        }

        public GraphicsUnit Unit
        {
            get { return unit; }
            set { unit = value; font = null; }
        }

        public Font ToFont()
        {
            return font ?? (font = new Font(fontFamily, size, style, unit));
        }

        public static implicit operator Font(SerializableFont value)
        {
            return value?.ToFont();
        }

        public static implicit operator SerializableFont(Font value)
        {
            return value == null ? null : new SerializableFont(value);
        }
    }
}
