/*
 * Describes one small flag drawn on a tile: whether it shows, its colour, shape, position, padding
 * and size. Each persisted setter stores only on change and raises FlagPropsChanged with a
 * FlagChange member. Runtime geometry, the client rectangle and the graphics path, is kept beside
 * these settings but is left out of XML and hidden from the property grid. The colour is saved
 * through its HTML string twin.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace GALNONIX.CommonControls.AlertTile
{
 
    [Serializable]
    [TypeConverter(typeof(FlagPropsConverter))]
    public class FlagProps
    {
        /// <summary>
        /// A fresh flag is hidden, zero-sized, a Diamond at SideLeft with no padding.
        /// </summary>
        private bool visible = false;
        private Color color = SystemColors.ControlText;
        private Padding padding = new Padding(0);
        private Size size = new Size(0, 0);
        private FlagType type = FlagType.Diamond;
        private FlagPosition pos = FlagPosition.SideLeft;
        private GraphicsPath gpath = new GraphicsPath();

        // Events
        public event FlagPropsChangedEventHandler FlagPropsChanged;

        /// <summary>
        /// ClientRectangle and GPath can be assigned freely; neither setter raises
        /// FlagPropsChanged.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public Rectangle ClientRectangle { get; set; }

        [XmlIgnore]
        [Browsable(false)]
        public GraphicsPath GPath
        {
            get { return gpath; }
            set { if (gpath == value) { return; } gpath = value; }
        }

        public Size Size
        {
            get { return size; }
            set
            {
                if (size == value) { return; }

                size = value;
                if (FlagPropsChanged != null) { FlagPropsChanged(FlagChange.Size); }
            }
        }

        [XmlIgnore]
        public Color Color
        {
            get { return color; }
            set
            {
                if (color == value) { return; }

                color = value;
                if (FlagPropsChanged != null) { FlagPropsChanged(FlagChange.Color); }
            }
        }

        /// <summary>
        /// Color is XmlIgnore, so this string, written under the element name Color, carries it in
        /// XML. Setting it goes through the Color setter, so a changed colour still raises
        /// FlagChange.Color. For example, Color.FromArgb(255, 128, 0) is written as "#FF8000".
        /// </summary>
        [XmlElement("Color")]
        public string ColorHtml
        {
            get { return ColorTranslator.ToHtml(this.Color); }
            set { this.Color = ColorTranslator.FromHtml(value); }
        }

        public FlagType Type
        {
            get { return type; }
            set
            {
                if (type == value) { return; }

                type = value;
                // The Type setter reports FlagChange.Shape, not a member named Type, so listeners
                // must match on Shape.
                if (FlagPropsChanged != null) { FlagPropsChanged(FlagChange.Shape); }
            }
        }

        public bool Visible
        {
            get { return visible; }
            set
            {
                if (visible == value) { return; }

                visible = value;
                if (FlagPropsChanged != null) { FlagPropsChanged(FlagChange.Visible); }
            }
        }

        public FlagPosition Position
        {
            get { return pos; }
            set
            {
                if (pos == value) { return; }

                pos = value;
                if (FlagPropsChanged != null) { FlagPropsChanged(FlagChange.Position); }
            }
        }

        public Padding Padding
        {
            get { return padding; }
            set
            {
                if (padding == value) { return; }

                padding = value;
                if (FlagPropsChanged != null) { FlagPropsChanged(FlagChange.Padding); }
            }
        }
    }

    public class FlagPropsConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            return string.Empty;
        }
    }
}
