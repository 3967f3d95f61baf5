/*
 * Surrounds a DateTimePicker with a title label in a three-by-three TableLayoutPanel, with the
 * picker in the centre cell. Value, MinDate, MaxDate, Format and CustomFormat forward straight to
 * the picker, and Value is marked bindable so a data binding reads and writes the picker's date
 * directly. Text belongs to the label. TitleAlign and TitlePad both call AdjustLayout, which moves
 * the label to a neighbouring cell and pads the side facing the picker. The label keeps the
 * designer's left dock and middle-left text alignment after a move.
 */
namespace GALNONIX.CommonControls.LabeledControls
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using System.ComponentModel;

    /// <summary>
    /// <para>Enhanced Custom DateTimePicker: Derived from UserControl</para>
    /// </summary>
    public partial class DateTimePickerEx : UserControl
    {
        /// <summary>
        /// Designer property-grid category that groups the custom properties.
        /// </summary>
        private const string Category = "_Props";
        /// <summary>
        /// Pixel gap between title and picker; it is never negative once set through TitlePad.
        /// </summary>
        private Int32 titlePad = 4;
        /// <summary>
        /// Starts as the designer's placement, to the right of the picker at column 2, row 1.
        /// </summary>
        private ContentAlignment titleAlign = ContentAlignment.MiddleRight;

        #region " Constructors "
        /// <summary>
        /// Constructor
        /// </summary>
        public DateTimePickerEx() : base()
        {
            // Creates TlpControls, LblTitle and DTPicker. Every property here touches them, so
            // nothing may be set before this call.
            this.InitializeComponent();
        }
        #endregion

        #region " Properties - Custom Groupings "
        /// <summary>
        /// DateTimePickerEx Text
        /// </summary>
        [Category(Category)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Bindable(true)]
        public override string Text { get => this.LblTitle.Text; set => this.LblTitle.Text = value; }

        /// <summary>
        /// Labeled Direct-access Value for Bindings
        /// </summary>
        [Category(Category)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Bindable(true)]
        public DateTime Value { get => this.DTPicker.Value; set => this.DTPicker.Value = value; }

        /// <summary>
        /// DateTimePicker Max Date
        /// </summary>
        [Category(Category)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public DateTime MaxDate { get => this.DTPicker.MaxDate; set => this.DTPicker.MaxDate = value; }

        /// <summary>
        /// DateTimePicker Min Date
        /// </summary>
        [Category(Category)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public DateTime MinDate { get => this.DTPicker.MinDate; set => this.DTPicker.MinDate = value; }

        /// <summary>
        /// DateTimePicker Format
        /// </summary>
        [Category(Category)]
        public DateTimePickerFormat Format { get => this.DTPicker.Format; set => this.DTPicker.Format = value; }

        /// <summary>
        /// DateTimePicker CustomFormat
        /// </summary>
        [Category(Category)]
        public string CustomFormat { get => this.DTPicker.CustomFormat; set => this.DTPicker.CustomFormat = value; }

        /// <summary>
        /// Title Padding
        /// </summary>
        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Int32 TitlePad
        {
            get => this.titlePad;
            set
            {
                // Clamps negative input: a value of -5 becomes a pad of 0.
                if (value < 0)
                {
                    value = 0;
                }

                this.titlePad = value;
                // Re-runs placement with the current alignment to apply the new pad. Because
                // titleAlign is only ever assigned AdjustLayout's output, mapping it again returns
                // the same value, so the result can be discarded.
                _ = this.AdjustLayout(this.TitleAlign);
            }
        }

        /// <summary>
        /// Title Alignment Referring to the DateTimePicker
        /// </summary>
        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public ContentAlignment TitleAlign { get => this.titleAlign; set => this.titleAlign = this.AdjustLayout(value); }
        #endregion

        #region " Methods "
        /// <summary>
        /// Align Title by Setting its position within the TableLayout
        /// </summary>
        private ContentAlignment AdjustLayout(ContentAlignment value)
        {
            ContentAlignment retValue;
            // Returns the alignment actually applied. Left and right families all land in the
            // middle row; for example, BottomRight gives cell (2, 1) with left padding of titlePad
            // and a result of MiddleRight. Only the two centre-column cases keep their exact
            // value.
            switch (value)
            {
                case ContentAlignment.TopCenter:
                    // Above the picker, so the padding goes on the label's bottom edge.
                    this.TlpControls.SetCellPosition(this.LblTitle, new TableLayoutPanelCellPosition(1, 0));
                    this.LblTitle.Padding = new Padding(0, 0, 0, this.titlePad);
                    retValue = ContentAlignment.TopCenter;
                    break;

                case ContentAlignment.TopLeft:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.BottomLeft:
                    this.TlpControls.SetCellPosition(this.LblTitle, new TableLayoutPanelCellPosition(0, 1));
                    this.LblTitle.Padding = new Padding(0, 0, this.titlePad, 0);
                    retValue = ContentAlignment.MiddleLeft;
                    break;

                case ContentAlignment.BottomCenter:
                    // Below the picker, so the padding goes on the label's top edge.
                    this.TlpControls.SetCellPosition(this.LblTitle, new TableLayoutPanelCellPosition(1, 2));
                    this.LblTitle.Padding = new Padding(0, this.titlePad, 0, 0);
                    retValue = ContentAlignment.BottomCenter;
                    break;

                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    this.TlpControls.SetCellPosition(this.LblTitle, new TableLayoutPanelCellPosition(2, 1));
                    this.LblTitle.Padding = new Padding(this.titlePad, 0, 0, 0);
                    retValue = ContentAlignment.MiddleRight;
                    break;

                default:
                    // MiddleCenter would collide with the picker's cell. It and any undefined
                    // value change nothing and report the current alignment.
                    retValue = this.titleAlign;
                    break;
            }
            return retValue;
        }
        #endregion
    }
}
