/*
 * Describes a tile border and keeps a derived Offsets value, the per-side sum of margin, border
 * width and padding. Each setter acts only when the value really changes. It stores the value,
 * recomputes Offsets when the value feeds that sum (Enabled, Width, Margin, Padding), then raises
 * BorderPropsChanged with the BorderChange member naming what changed. Color reaches XML through
 * its HTML string form, and the converter lets a property grid expand the object.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace GALNONIX.CommonControls.AlertTile
{
    [Serializable]
    [TypeConverter(typeof(BorderPropsConverter))]
    public class BorderProps
    {
        #region Events

        public event BorderPropsChangedEventHandler BorderPropsChanged;

        #endregion

        #region Private variables

        /// <summary>
        /// The border starts disabled, which matches Offsets starting at zero, since nothing sums
        /// these defaults until a setter calls UpdateBorderOffsets.
        /// </summary>
        private bool enabled = false;
        private bool visible = false;
        private int width = 3;
        private Padding margin = new Padding(2);
        private Padding padding = new Padding(2);
        private Color color = SystemColors.ControlText;
        private Padding offsets = new Padding(0);

        #endregion

        #region Properties

        /// <summary>
        /// Offsets is read-only and derived, so it is left out of XML and hidden from the property
        /// grid, and only UpdateBorderOffsets refreshes it.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public Padding Offsets
        {
            get { return offsets; }
        }

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                // Equal values return early, so assigning the current value neither recomputes
                // Offsets nor raises the event.
                if (enabled != value)
                {
                    enabled = value;
                    // Offsets is recomputed before the event fires, so handlers already read the
                    // new sum.
                    UpdateBorderOffsets();
                    // The null check is needed because invoking an event with no subscribers would
                    // throw.
                    if (BorderPropsChanged != null)
                        BorderPropsChanged(BorderChange.Enabled);
                }
            }
        }

        public bool Visible
        {
            get { return visible; }
            set
            {
                if (visible != value)
                {
                    // Visibility is not part of Offsets, so only the event fires, and an enabled
                    // but hidden border keeps nonzero Offsets.
                    visible = value;
                    if (BorderPropsChanged != null)
                        BorderPropsChanged(BorderChange.Visible);
                }
            }
        }

        public int Width
        {
            get { return width; }
            set
            {
                if (width != value)
                {
                    width = value;
                    UpdateBorderOffsets();
                    if (BorderPropsChanged != null)
                        BorderPropsChanged(BorderChange.Width);
                }
            }
        }

        public Padding Margin
        {
            get { return margin; }
            set
            {
                if (margin != value)
                {
                    margin = value;
                    UpdateBorderOffsets();
                    if (BorderPropsChanged != null)
                        BorderPropsChanged(BorderChange.Margin);
                }
            }
        }

        public Padding Padding
        {
            get { return padding; }
            set
            {
                if (padding != value)
                {
                    padding = value;
                    UpdateBorderOffsets();
                    if (BorderPropsChanged != null)
                        BorderPropsChanged(BorderChange.Padding);
                }
            }
        }

        /// <summary>
        /// Color itself is kept out of XML, and ColorHtml carries it under the element name Color.
        /// </summary>
        [XmlIgnore]
        public Color Color
        {
            get { return color; }
            set
            {
                if (color != value)
                {
                    color = value;
                    if (BorderPropsChanged != null)
                        BorderPropsChanged(BorderChange.Color);
                }
            }
        }

        [XmlElement("Color")]
        public string ColorHtml
        {
            // ToHtml gives a known color name or a #RRGGBB string, and FromHtml parses it back.
            // Loading goes through the Color setter, so the change event fires then too.
            get { return ColorTranslator.ToHtml(Color); }
            set { Color = ColorTranslator.FromHtml(value); }
        }

        #endregion

        #region Internal methods

        private void UpdateBorderOffsets()
        {
            Padding borderOffsets = new Padding(0);
            if (this.Enabled)
            {
                // checked makes an int overflow in any side's sum throw OverflowException instead
                // of wrapping. With the defaults enabled (margin 2, width 3, padding 2), each side
                // comes to 2+3+2 = 7.
                borderOffsets = checked(new Padding(this.Margin.Left + this.Width + this.Padding.Left,
                    this.Margin.Top + this.Width + this.Padding.Top,
                    this.Margin.Right + this.Width + this.Padding.Right,
                    this.Margin.Bottom + this.Width + this.Padding.Bottom));
            }
            // A disabled border always ends with zero offsets, whatever its width, margin and
            // padding are.
            this.offsets = borderOffsets;
        }

        #endregion
    }

    /// <summary>
    /// The object expands in a property grid, but ConvertTo returns an empty string for every value
    /// and destination type, so the collapsed row shows no summary text.
    /// </summary>
    public class BorderPropsConverter : ExpandableObjectConverter
    {
        #region Public methods

        public override object ConvertTo(
           ITypeDescriptorContext context,
           System.Globalization.CultureInfo culture,
           object value,
           Type destinationType)
        {
            return String.Empty;
        }

        #endregion
    }
}
