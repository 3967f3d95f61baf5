/*
 * Configures the status text area of a tile: visibility, colours, font, padding, position and
 * which items the status shows. Most setters store only on change and raise StatusPropChanged with
 * the StatusChange member of the same name. AutoSize and Text are exceptions: both are stored
 * without any notification. The rectangles are runtime layout results, kept out of XML and hidden
 * from the grid. The colours are saved through HTML string twins. StatusPropsConverter gives the
 * grid an expandable row with an empty summary.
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
    [TypeConverter(typeof(StatusPropsConverter))]
    public class StatusProps
    {
        /// <summary>
        /// The area starts visible, with position TopRight, no padding and empty text.
        /// </summary>
        private bool visible = true;
        private Color backColor = SystemColors.Control;
        private Color foreColor = SystemColors.ControlText;
        private Padding padding = new Padding(0);

        private string text = string.Empty;
        private ContentPosition position = ContentPosition.TopRight;
        /// <summary>
        /// font stays null until assigned, because no initializer creates one.
        /// </summary>
        private SerializableFont font;

        /// <summary>
        /// Six Show switches start on, while ShowSignal and ShowTxtMsg start off.
        /// </summary>
        private bool showB4 = true;
        private bool showCq = true;
        private bool showMode = true;
        private bool showLotw = true;
        private bool showEqsl = true;
        private bool showState = true;
        private bool showSignal = false;
        private bool showTxtMsg = false;

        // Events
        public event StatusPropChangedEventHandler StatusPropChanged;

        // Properties //
        public bool AutoSize { get; set; } = true;
        /// <summary>
        /// TextRectangle and BackRectangle can be assigned without raising any event.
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
            set
            {
                if (position == value) { return; }
                position = value;
                if (StatusPropChanged != null) { StatusPropChanged(StatusChange.Position); }
            }
        }

        public bool Visible
        {
            get { return visible; }
            set
            {
                if (visible == value) { return; }
                visible = value;
                if (StatusPropChanged != null) { StatusPropChanged(StatusChange.Visible); }
            }
        }
        public bool ShowB4
        {
            get { return showB4; }
            set
            {
                if (showB4 == value) { return; }
                showB4 = value;
                if (StatusPropChanged != null) { StatusPropChanged(StatusChange.ShowB4); }
            }
        }
        public bool ShowCq
        {
            get { return showCq; }
            set
            {
                if (showCq == value) { return; }
                showCq = value;
                if (StatusPropChanged != null) { StatusPropChanged(StatusChange.ShowCq); }
            }
        }
        public bool ShowMode
        {
            get { return showMode; }
            set
            {
                if (showMode == value) { return; }
                showMode = value;
                if (StatusPropChanged != null) { StatusPropChanged(StatusChange.ShowMode); }
            }
        }
        public bool ShowLotw
        {
            get { return showLotw; }
            set
            {
                if (showLotw == value) { return; }
                showLotw = value;
                if (StatusPropChanged != null) { StatusPropChanged(StatusChange.ShowLotw); }
            }
        }
        public bool ShowEqsl
        {
            get { return showEqsl; }
            set
            {
                if (showEqsl == value) { return; }
                showEqsl = value;
                if (StatusPropChanged != null) { StatusPropChanged(StatusChange.ShowEqsl); }
            }
        }
        public bool ShowState
        {
            get { return showState; }
            set
            {
                if (showState == value) { return; }
                showState = value;
                if (StatusPropChanged != null) { StatusPropChanged(StatusChange.ShowState); }
            }
        }
        public bool ShowSignal
        {
            get { return showSignal; }
            set
            {
                if (showSignal == value) { return; }
                showSignal = value;
                if (StatusPropChanged != null) { StatusPropChanged(StatusChange.ShowSignal); }
            }
        }
        public bool ShowTxtMsg
        {
            get { return showTxtMsg; }
            set
            {
                if (showTxtMsg == value) { return; }
                showTxtMsg = value;
                if (StatusPropChanged != null) { StatusPropChanged(StatusChange.ShowTxtMsg); }
            }
        }

        [XmlIgnore]
        public Color BackColor
        {
            get { return backColor; }
            set
            {
                if (backColor == value) { return; }

                backColor = value;
                if (StatusPropChanged != null) { StatusPropChanged(StatusChange.BackColor); }
            }
        }

        /// <summary>
        /// BackColor is XmlIgnore, so this string, under the element name BackColor, is what XML
        /// holds. Setting it routes through BackColor and raises StatusChange.BackColor when the
        /// colour differs.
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
            set
            {
                if (foreColor == value) { return; }

                foreColor = value;
                if (StatusPropChanged != null) { StatusPropChanged(StatusChange.ForeColor); }
            }
        }

        /// <summary>
        /// The same round trip applies to the fore colour. For example, "#FF8000" read from XML
        /// becomes Color.FromArgb(255, 128, 0).
        /// </summary>
        [XmlElement("ForeColor")]
        public string ForeColorHtml
        {
            get { return ColorTranslator.ToHtml(this.ForeColor); }
            set { this.ForeColor = ColorTranslator.FromHtml(value); }
        }

        public SerializableFont Font
        {
            get { return font; }
            set
            {
                if (font == value) { return; }
                font = value;
                if (StatusPropChanged != null) { StatusPropChanged(StatusChange.Font); }
            }
        }

        public string Text
        {
            get { return text; }
            set
            {
                // Text is stored on change but raises no StatusPropChanged, so no listener is told
                // of a new value.
                if (text == value) { return; }
                text = value;
            }
        }

        public Padding Padding
        {
            get { return padding; }
            set
            {
                if (padding == value) { return; }

                padding = value;
                if (StatusPropChanged != null) { StatusPropChanged(StatusChange.Padding); }
            }
        }
    }

    public class StatusPropsConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // An empty summary string keeps the collapsed grid row blank while the children stay
            // expandable.
            return string.Empty; 
        }
    }

}
