/*
 * Puts a title label beside, above or below a checkbox, using a three-by-three TableLayoutPanel
 * whose centre cell (column 1, row 1) holds the checkbox. Text reads and writes the label's text.
 * TitleAlign and TitlePad both go through AdjustLayout, which moves the label to one of the four
 * cells next to the centre and pads it on the side facing the checkbox. The pad value therefore
 * reaches the label only once one of these setters has run.
 */
namespace GALNONIX.CommonControls.LabeledControls
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using System.ComponentModel;

    /// <summary>
    /// <para>Enhanced Custom CheckBox. Derived from UserControl</para>
    /// </summary>
    public partial class CheckBoxEx : UserControl
    {
        /// <summary>
        /// Property-grid category name shared by the custom properties below.
        /// </summary>
        private const string Category = "_Props";
        /// <summary>
        /// Gap in pixels between title and checkbox; the setter keeps it at zero or more.
        /// </summary>
        private Int32 titlePad = 4;
        /// <summary>
        /// Matches the cell the designer gives the label (column 2, row 1), and is what
        /// AdjustLayout returns for alignments it does not handle.
        /// </summary>
        private ContentAlignment titleAlign= ContentAlignment.MiddleRight;

        #region " Constructors "
        /// <summary>
        /// Constructor
        /// </summary>
        public CheckBoxEx() : base()
        {
            InitializeComponent();
        }
        #endregion

        #region " Properties - Custom Groupings "
        /// <summary>
        /// CheckBoxEx Text
        /// </summary>
        [Category(Category)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Bindable(true)]
        public override string Text { get => LblTitle.Text; set => LblTitle.Text = value; }

        /// <summary>
        /// Title Padding
        /// </summary>
        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Int32 TitlePad
        {
            get => titlePad;
            set
            {
                // Negative input is clamped, so -3 is stored as 0.
                if (value < 0)
                {
                    value = 0;
                }

                titlePad = value;
                // Reapplies the stored alignment so the new pad reaches the label. The result is
                // dropped because titleAlign only ever holds a value that AdjustLayout maps to
                // itself.
                _ = AdjustLayout(TitleAlign);
            }
        }

        /// <summary>
        /// Title Alignment Referring to the CheckBox
        /// </summary>
        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public ContentAlignment TitleAlign { get => titleAlign; set => titleAlign = AdjustLayout(value); }
        #endregion

        #region " Methods "
        /// <summary>
        /// Align Title by Setting its position within the TableLayout
        /// </summary>
        private ContentAlignment AdjustLayout(ContentAlignment value)
        {
            ContentAlignment retValue;
            // Collapses the nine alignments into four placements; TableLayoutPanelCellPosition
            // takes column, then row. For example, TopLeft sets cell (0, 1) with right padding of
            // titlePad and returns MiddleLeft, which TitleAlign then stores.
            switch (value)
            {
                case ContentAlignment.TopCenter:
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
                    // MiddleCenter, which would share the checkbox's cell, and any undefined value
                    // leave the layout as it is and keep the current alignment.
                    retValue = titleAlign;
                    break;
            }

            return retValue;
        }
        #endregion
    }
}
