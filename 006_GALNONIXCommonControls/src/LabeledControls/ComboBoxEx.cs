namespace GALNONIX.CommonControls.LabeledControls
{
    using Common.Strings;
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using System.ComponentModel;

    /// <summary>
    /// <para>Enhanced Custom ComboBox Derived from UserControl</para>
    /// </summary>
    public partial class ComboBoxEx : UserControl
    {
        private const string Category = "_Props";
        private Int32 titlePad= 4;
        private ContentAlignment titleAlign = ContentAlignment.MiddleRight;
        /// <summary>
        /// The constructor sizes the box with this starting value of 1. The CharacterCount setter
        /// raises anything below 2 to 2, so 1 holds only until the property is set.
        /// </summary>
        private Int32 characterCount = 1;

        #region " Constructors "
        /// <summary>
        /// Constructor
        /// </summary>
        public ComboBoxEx() : base()
        {
            this.InitializeComponent();
            this.ResizeCombo();
        }
        #endregion

        #region " Event Bindings"
        /// <summary>
        /// Bind SelectedIndexChanged to ComboBox object
        /// </summary>
        public event EventHandler SelectedIndexChanged
        {
            // Handlers attach to the inner ComboBox, so sender is that ComboBox, not this control.
            add { this.ComboBox.SelectedIndexChanged += value; }
            remove { this.ComboBox.SelectedIndexChanged -= value; }
        }

        /// <summary>
        /// Bind SelectionChangeCommitted to ComboBox object
        /// </summary>
        public event EventHandler SelectionChangeCommitted
        {
            // Raised only when the user commits a pick, never for selection changes made in code.
            add { this.ComboBox.SelectionChangeCommitted += value; }
            remove { this.ComboBox.SelectionChangeCommitted -= value; }
        }
        #endregion

        #region " Properties - ComboBox "
        /// <summary>
        /// Pass-through to ComboBox "Items" Collection
        /// </summary>
        public ComboBox.ObjectCollection Items => this.ComboBox.Items;

        /// <summary>
        /// Pass-through to ComboBox "Sorted" Property
        /// </summary>
        public Boolean Sorted { get => this.ComboBox.Sorted; set => this.ComboBox.Sorted = value; }

        /// <summary>
        /// Pass-through to ComboBox "SelectedItem" Property
        /// </summary>
        [Browsable(false)]
        [Bindable(true)]
        public Object SelectedItem
        {
            get => this.ComboBox.SelectedItem;
            set => this.ComboBox.SelectedItem = value;
        }

        /// <summary>
        /// "SelectedValue" Property
        /// </summary>
        [Browsable(false)]
        [Bindable(true)]
        public Object SelectedValue
        {
            get => this.ComboBox.SelectedValue;
            set => this.ComboBox.SelectedValue = value;
        }

        /// <summary>
        /// "SelectedIndex" Property
        /// </summary>
        [Browsable(false)]
        [Bindable(true)]
        public Int32 SelectedIndex
        {
            get => this.ComboBox.SelectedIndex;
            set => this.ComboBox.SelectedIndex = value;
        }

        /// <summary>
        /// FormattingEnabled Property
        /// </summary>
        public Boolean FormattingEnabled { get => this.ComboBox.FormattingEnabled; set => this.ComboBox.FormattingEnabled = value; }

        /// <summary>
        /// FormatString Property
        /// </summary>
        public string FormatString { get => this.ComboBox.FormatString; set => this.ComboBox.FormatString = value; }

        /// <summary>
        /// DisplayMember Property
        /// </summary>
        public string DisplayMember { get => this.ComboBox.DisplayMember; set => this.ComboBox.DisplayMember = value; }

        /// <summary>
        /// ValueMember Property
        /// </summary>
        public string ValueMember { get => this.ComboBox.ValueMember; set => this.ComboBox.ValueMember = value; }

        /// <summary>
        /// <para>DataSource Property</para>
        /// <para>The Sortable Bindable Property grid ordinarily chokes on thsi because
        /// this property returns an object (even running under ILDASM it also shows
        /// that, the signature cannot be changed to get around the problem. Meaning
        /// the Newer appraoch is to specifically block this property</para>
        /// </summary>
        [Browsable(false)]
        public Object DataSource
        {
            get => this.ComboBox.DataSource;
            set
            {
                this.ComboBox.DataSource = value;
                if (value != null)
                {
                    // Binding a DataSource selects its first item, and these two lines leave
                    // nothing selected instead. The drop-down width is then recalculated from the
                    // new items. Setting null skips both steps, so the old width stays.
                    this.ComboBox.SelectedIndex = -1;
                    this.ComboBox.SelectedItem = null;
                    this.ComboBox.DropDownWidth = DropDownWidth(this.ComboBox);
                }
            }
        }
        #endregion

        #region " Properties - Custom Groupings "
        /// <summary>
        /// ComboBoxEx Text
        /// </summary>
        [Category(Category)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Bindable(true)]
        public override string Text { get => this.LblTitle.Text; set => this.LblTitle.Text = value; }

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
                if (value < 0)
                {
                    value= 0;
                }

                this.titlePad = value;
                // Reapplies the current alignment so the new padding takes effect. The discarded
                // result equals the stored alignment.
                _ = this.AdjustLayout(this.TitleAlign);
            }
        }

        /// <summary>
        /// Title Alignment Referring to the ComboBox
        /// </summary>
        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public ContentAlignment TitleAlign
        {
            get => this.titleAlign;
            set => this.titleAlign = this.AdjustLayout(value);
        }

        /// <summary>
        /// Number of characters for sizing ComboBox
        /// </summary>
        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Int32 CharacterCount
        {
            get => this.characterCount;
            set
            {
                // Any value below 2 becomes 2, and every change resizes the box at once.
                if (value < 2)
                {
                    value = 2;
                }

                this.characterCount = value;
                // ResizeCombo measures the string StringLib.Repeat builds from 'H' and
                // characterCount in this control's Font, then adds the vertical scroll bar width.
                // If that string measures 90 px and the scroll bar is 17 px, the box is 107 px
                // wide. Only the constructor and this setter resize it.
                this.ResizeCombo();
            }
        }
        #endregion

        #region " Methods "
        /// <summary>
        /// Essentially pass-through to ComboBox Method
        /// </summary>
        /// <param name="item">Object or String to add</param>
        public void Add(Object item) => this.ComboBox.Items.Add(item);

        /// <summary>
        /// Essentially pass-through to ComboBox Method
        /// </summary>
        public void BeginUpdate() => this.ComboBox.BeginUpdate();

        /// <summary>
        /// Essentially pass-through to ComboBox Method
        /// </summary>
        public void EndUpdate() => this.ComboBox.EndUpdate();

        /// <summary>
        /// Essentially pass-through to ComboBox Method
        /// </summary>
        /// <param name="s">String</param>
        public Int32 FindString(string s) => this.ComboBox.FindString(s);

        /// <summary>
        /// Essentially pass-through to ComboBox Method
        /// </summary>
        /// <param name="s">String</param>
        public Int32 FindStringExact(string s) => this.ComboBox.FindStringExact(s);

        /// <summary>
        /// Replaces Missing ComboBox Method.
        /// </summary>
        private static Int32 DropDownWidth(ComboBox myCombo)
        {
            // The result is the widest item text, measured in the combo's own font, plus the
            // vertical scroll bar width and 4 pixels. A widest item of 130 px and a 17 px scroll
            // bar give 151. With no items the result is just the scroll bar width plus 4.
            Int32 retValue= 0;
            foreach (object obj in myCombo.Items)
            {
                var width = TextRenderer.MeasureText(myCombo.GetItemText(obj), myCombo.Font).Width;
                if (width > retValue)
                {
                    retValue = width;
                }
            }

            // checked makes an overflow throw OverflowException instead of wrapping to a negative
            // width.
            return checked(retValue + SystemInformation.VerticalScrollBarWidth + 4);
        }

        /// <summary>
        /// Sets the Size of the ComboBox based the indicated character count.
        /// </summary>
        private void ResizeCombo() => this.ComboBox.Width = checked(TextRenderer.MeasureText(StringLib.Repeat('H', this.characterCount), this.Font).Width + SystemInformation.VerticalScrollBarWidth);

        /// <summary>
        /// Align Title by Setting its position within the TableLayout
        /// </summary>
        private ContentAlignment AdjustLayout(ContentAlignment value)
        {
            // The ComboBox stays at column 1, row 1 of the 3x3 table, and the title moves to the
            // neighbouring cell on the chosen side. Padding goes only on the edge facing the
            // ComboBox. Left and right variants collapse to MiddleLeft or MiddleRight.
            ContentAlignment retValue;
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

                // MiddleCenter and any unlisted value neither move the title nor change the stored
                // alignment.
                default:
                    retValue = this.titleAlign;
                    break;
            }
            return retValue;
        }

        /// <summary>
        /// Handle a TwoWay Data-binding Update
        /// </summary>
        private void ComboBox_SelectionChangeCommitted(Object sender, EventArgs e)
        {
            // Pushes every binding on this control, not only the selection ones, back to its data
            // source when the user commits a pick. Selections made in code never reach here, so
            // they are not written back by this handler.
            for (Int32 i = 0; i < this.DataBindings.Count; i = checked(i + 1))
            {
                this.DataBindings[i].WriteValue();
            }
        }
        #endregion
    }
}
