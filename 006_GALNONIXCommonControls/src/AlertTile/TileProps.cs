/*
 * Holds the tile-wide settings: background colour, optional gradient colours, layout name,
 * location and size. Setters raise TilePropChanged with a TileChange member. All of them except
 * Size skip equal values. Colours reach XML only through their HTML string twins. Location is
 * XmlIgnore and has no twin, so it is not saved.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Text;
using System.Globalization;
using System.Windows.Forms;
using System.Xml.Serialization;
namespace GALNONIX.CommonControls.AlertTile
{
    [Serializable]
    [TypeConverter(typeof(TilePropsConverter))]
    public class TileProps
    {
        private Color color = SystemColors.Control;
        /// <summary>
        /// Both gradient colours start equal to the plain background colour, and gradientBackground
        /// starts false.
        /// </summary>
        private Color color1 = SystemColors.Control;
        private Color color2 = SystemColors.Control;
        private bool gradientBackground;
        /// <summary>
        /// layoutName starts null, and location and size start at zero.
        /// </summary>
        private string layoutName;
        private Point location;
        private Size size;

        // Events
        public event TilePropsChangedEventHandler TilePropChanged;

        [XmlIgnore]
        public Color Color
        {
            get { return color; }
            set
            {
                if (color == value) { return; }

                color = value;
                if (TilePropChanged != null) { TilePropChanged(TileChange.Color); }
            }
        }

        /// <summary>
        /// Color is XmlIgnore, so this string is what XML stores. Setting it goes through the Color
        /// setter and raises TileChange.Color on a real change.
        /// </summary>
        [XmlElement("Color")]
        public string ColorHtml
        {
            get { return ColorTranslator.ToHtml(this.Color); }
            set { this.Color = ColorTranslator.FromHtml(value); }
        }

        public bool GradientBackground
        {
            get { return gradientBackground; }
            set
            {
                if (gradientBackground == value) { return; }
                gradientBackground = value;
                if (TilePropChanged != null) { TilePropChanged(TileChange.GradientBackground); }
            }
        }

        [XmlIgnore]
        public Color GradientColor1
        {
            get { return color1; }
            set
            {
                if (color1 == value) { return; }

                color1 = value;
                if (TilePropChanged != null) { TilePropChanged(TileChange.GradientColor1); }
            }
        }

        /// <summary>
        /// The gradient colours use the same pattern under their own element names, so each
        /// round-trips through ColorTranslator.
        /// </summary>
        [XmlElement("GradientColor1")]
        public string GradientColor1Html
        {
            get { return ColorTranslator.ToHtml(this.GradientColor1); }
            set { this.GradientColor1 = ColorTranslator.FromHtml(value); }
        }

        [XmlIgnore]
        public Color GradientColor2
        {
            get { return color2; }
            set
            {
                if (color2 == value) { return; }

                color2 = value;
                if (TilePropChanged != null) { TilePropChanged(TileChange.GradientColor2); }
            }
        }

        [XmlElement("GradientColor2")]
        public string GradientColor2Html
        {
            get { return ColorTranslator.ToHtml(this.GradientColor2); }
            set { this.GradientColor2 = ColorTranslator.FromHtml(value); }
        }

        public string LayoutName
        {
            get { return layoutName; }
            set
            {
                if (layoutName == value) { return; }

                layoutName = value;
                if (TilePropChanged != null) { TilePropChanged(TileChange.LayoutName); }
            }
        }

        /// <summary>
        /// Location is excluded from XML, so a loaded layout keeps the default location until code
        /// sets it.
        /// </summary>
        [XmlIgnore]
        public Point Location
        {
            get { return location; }
            set
            {
                if (location == value) { return; }
                location = value;
                if (TilePropChanged != null) { TilePropChanged(TileChange.Location); }
            }
        }

        public Size Size
        {
            get { return size; }
            set
            {
                // Size has no equality check, so every assignment, even of the current size,
                // stores it and raises TileChange.Size.
                size = value;
                if (TilePropChanged != null) { TilePropChanged(TileChange.Size); }
            }
        }
    }

    public class TilePropsConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // The empty string keeps the collapsed tile row in a property grid blank.
            return string.Empty;
        }
    }
}
