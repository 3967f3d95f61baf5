/*
 * Configures one text element of a tile, such as the callsign or country label: colours, font,
 * padding, position, visibility and auto-sizing. Each setter stores only on change and raises
 * TextPropChanged with the TextChange member of the same name. The colours go to XML as HTML
 * strings. The two rectangles are runtime layout results that are neither saved nor shown in the
 * grid.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Xml.Serialization;
using GALNONIX.Common;

namespace GALNONIX.CommonControls.AlertTile
{
    [Serializable]
    [TypeConverter(typeof(TextPropsConverter))]
    public class TextProps
    {
        private Color backColor = SystemColors.Control;
        private Color foreColor = SystemColors.ControlText;
        private Padding padding = new Padding(0);
        private bool visible = true;
        private bool autoSize = true;
        /// <summary>
        /// Text starts centred (MiddleCenter), visible and auto-sized; font stays null until
        /// assigned.
        /// </summary>
        private ContentPosition position = ContentPosition.MiddleCenter;
        private SerializableFont font;

        // Events
        public event TextPropsChangedEventHandler TextPropChanged;

        /// <summary>
        /// The rectangles' setters raise no event, so layout code can update them without
        /// triggering TextPropChanged.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public Rectangle TextRectangle { get; set; }

        [XmlIgnore]
        [Browsable(false)]
        public Rectangle BackRectangle { get; set; }

        public ContentPosition Position
        {
            get { return position; }
            set { if (position == value) { return; } position = value; TextPropChanged?.Invoke(TextChange.Position); }
        }

        [XmlIgnore]
        public Color BackColor
        {
            get { return backColor; }
            set { if (backColor == value) { return; } backColor = value; TextPropChanged?.Invoke(TextChange.BackColor); }
        }

        /// <summary>
        /// BackColor is XmlIgnore; this string twin carries it. Assigning it goes through the
        /// BackColor setter, so TextChange.BackColor fires only when the parsed colour differs.
        /// </summary>
        [XmlElement("BackColor")]
        public string BackColorHtml
        {
            get { return ColorTranslator.ToHtml(this.BackColor); }
            set { this.BackColor = ColorTranslator.FromHtml(value); }
        }

        [XmlIgnore]
        public Color ForeColor
        {
            get { return foreColor; }
            set { if (foreColor == value) { return; } foreColor = value; TextPropChanged?.Invoke(TextChange.ForeColor); }
        }

        [XmlElement("ForeColor")]
        public string ForeColorHtml
        {
            get { return ColorTranslator.ToHtml(this.ForeColor); }
            set { this.ForeColor = ColorTranslator.FromHtml(value); }
        }

        public SerializableFont Font
        {
            get { return font; }
            set { if (font == value) { return; } font = value; TextPropChanged?.Invoke(TextChange.Font); }
        }

        public Padding Padding
        {
            get { return padding; }
            set { if (padding == value) { return; } padding = value; TextPropChanged?.Invoke(TextChange.Padding); }
        }

        public bool Visible
        {
            get { return visible; }
            set { if (visible == value) { return; } visible = value; TextPropChanged?.Invoke(TextChange.Visible); }
        }

        public bool AutoSize
        {
            get { return autoSize; }
            set { if (autoSize == value) { return; } autoSize = value; TextPropChanged?.Invoke(TextChange.AutoSize); }
        }
    }

    /// <summary>
    /// ConvertTo returns an empty string for any target type, so the collapsed row in a property
    /// grid shows no summary.
    /// </summary>
    public class TextPropsConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            return string.Empty;
        }
    }
}
