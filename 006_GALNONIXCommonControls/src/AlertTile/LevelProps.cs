/*
 * Configures the tile's level bar: colours, orientation, position, padding, style, visibility and
 * segment geometry. Persisted setters store only on change and raise LevelPropChanged with a
 * LevelChange member. The colours travel through HTML string twins in XML. Segment sizes are set
 * through Segments, which also copies its three values into the separate SegWidth, SegHeight and
 * SegGap properties the class exposes. ClientRectangle holds runtime layout and is neither saved
 * nor shown in the grid.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Xml.Serialization;
using GALNONIX.CommonControls.UpDownControls;

namespace GALNONIX.CommonControls.AlertTile
{
    [Serializable]
    [TypeConverter(typeof(LevelPropsConverter))]
    public class LevelProps
    {
        private Color backColor = SystemColors.Control;
        private Color foreColor = SystemColors.ControlText;
        private LevelOrientation orientation = LevelOrientation.Horizontal;
        private Padding padding = new Padding(0);
        private ContentPosition position = ContentPosition.TopRight;
        /// <summary>
        /// The default segment values line up with the initial SegWidth 2, SegHeight 10 and SegGap
        /// 1 below. Only One, Two and Three are read by this class.
        /// </summary>
        private IntValues segments = new IntValues(2, 10, 1, 0);
        private LevelStyle style = LevelStyle.Ramp;
        private bool visible = false;

        // Events
        public event LevelPropChangedEventHandler LevelPropChanged;

        [XmlIgnore]
        public Color BackColor
        {
            get { return backColor; }
            set
            {
                if (backColor == value) { return; }

                backColor = value;
                LevelPropChanged?.Invoke(LevelChange.BackColor);
            }
        }

        /// <summary>
        /// BackColor itself is XmlIgnore, so this string is what XML holds. Reading goes through
        /// ColorTranslator.ToHtml, and writing goes through the BackColor setter, so a changed
        /// colour raises LevelChange.BackColor.
        /// </summary>
        [XmlElement("BackColor")]
        public string BackColorHtml
        {
            get { return ColorTranslator.ToHtml(this.BackColor); }
            set { this.BackColor = ColorTranslator.FromHtml(value); }
        }

        [XmlIgnore]
        [Browsable(false)]
        public Rectangle ClientRectangle { get; set; }

        [XmlIgnore]
        public Color ForeColor
        {
            get { return foreColor; }
            set
            {
                if (foreColor == value) { return; }

                foreColor = value;
                LevelPropChanged?.Invoke(LevelChange.ForeColor);
            }
        }

        [XmlElement("ForeColor")]
        public string ForeColorHtml
        {
            get { return ColorTranslator.ToHtml(this.ForeColor); }
            set { this.ForeColor = ColorTranslator.FromHtml(value); }
        }

        public LevelOrientation Orientation
        {
            get { return orientation; }
            set
            {
                if (orientation == value) { return; }

                orientation = value;
                LevelPropChanged?.Invoke(LevelChange.Orientation);
            }
        }

        public Padding Padding
        {
            get { return padding; }
            set
            {
                if (padding == value) { return; }

                padding = value;
                LevelPropChanged?.Invoke(LevelChange.Padding);
            }
        }

        public ContentPosition Position
        {
            get { return position; }
            set
            {
                if (position == value) { return; }

                position = value;
                LevelPropChanged?.Invoke(LevelChange.Position);
            }
        }

        /// <summary>
        /// SegGap, SegHeight and SegWidth are XmlIgnore and raise no event when set directly. After
        /// an XML load they change only if the Segments setter runs and stores a new value.
        /// </summary>
        [XmlIgnore]
        public int SegGap { get; set; } = 1;

        [XmlIgnore]
        public int SegHeight { get; set; } = 10;

        public IntValues Segments
        {
            get { return segments; }
            set
            {
                if (segments == value) { return; }

                segments = value;

                // The copy happens before the event, so listeners already see the new sizes. For
                // example, a value with One 4, Two 12 and Three 2 leaves SegWidth 4, SegHeight 12
                // and SegGap 2.
                SegWidth = value.One;
                SegHeight = value.Two;
                SegGap = value.Three;

                LevelPropChanged?.Invoke(LevelChange.Segments);
            }
        }

        [XmlIgnore]
        public int SegWidth { get; set; } = 2;

        public LevelStyle Style
        {
            get { return style; }
            set
            {
                if (style == value) { return; }

                style = value;
                LevelPropChanged?.Invoke(LevelChange.Style);
            }
        }

        public bool Visible
        {
            get { return visible; }
            set
            {
                if (visible == value) { return; }

                visible = value;
                LevelPropChanged?.Invoke(LevelChange.Visible);
            }
        }
    }

    public class LevelPropsConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            return string.Empty;
        }
    }
}
