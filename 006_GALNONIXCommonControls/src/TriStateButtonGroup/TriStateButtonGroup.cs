/*
 * Three clickable labels act as a segmented selector for Checked, Indeterminate and Unchecked,
 * with a title label beside them that steps through the states when clicked. Every click path goes
 * through the CheckState setter, which recolours the buttons through ColorLabels and raises
 * CheckStateChanged only on a real change. Mouse enter and leave handlers shared by the labels
 * swap hover tints in and out. A shared paint handler draws each button's border. The selected
 * button carries its state tint, while the other two take the control's BackColor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GALNONIX.CommonControls.TriStateButtonGroup
{
    public partial class TriStateButtonGroup : UserControl
    {
        /// <summary>
        /// Fill colours for the selected button in each state. The hover variants below replace
        /// them while the pointer is over that selected button.
        /// </summary>
        private readonly Color colorChecked = Color.FromArgb(192, 255, 192);
        private readonly Color colorIndeterminate = Color.FromArgb(255, 255, 192);
        private readonly Color colorUnChecked = Color.FromArgb(255, 192, 192);
        private readonly Color colorCheckedHover = Color.FromArgb(203, 235, 203);
        private readonly Color colorIndeterminateHover = Color.FromArgb(235, 235, 203);
        private readonly Color colorUnCheckedHover = Color.FromArgb(235, 203, 203);
        /// <summary>
        /// Hover fill for a button that is not currently selected, whatever the state.
        /// </summary>
        private readonly Color colorInactiveHover = Color.FromArgb(231, 231, 231);
        public Color ButtonBorderColor { get; set; } = SystemColors.ControlDark;
        /// <summary>
        /// Starts at Checked, and the constructor's switch relies on this to tint the initial
        /// button.
        /// </summary>
        private CheckState checkState = CheckState.Checked;

        public TriStateButtonGroup()
        {
            InitializeComponent();

            // Only the selected button is tinted here. The other two keep their default back
            // colour until ColorLabels first runs.
            switch (this.CheckState)
            {
                case CheckState.Checked:
                    this.LblChecked.BackColor = this.colorChecked;
                    break;
                case CheckState.Indeterminate:
                    this.LblIndeterminate.BackColor = this.colorIndeterminate;
                    break;
                case CheckState.Unchecked:
                    this.LblUnchecked.BackColor = this.colorUnChecked;
                    break;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Bindable(true)]
        public override string Text
        {
            get => this.LblTitle.Text;
            set => this.LblTitle.Text = value;
        }

        public string TextChecked
        {
            get => this.LblChecked.Text;
            set => this.LblChecked.Text = value;
        }

        public string TextIndeterminate
        {
            get => this.LblIndeterminate.Text;
            set => this.LblIndeterminate.Text = value;
        }

        public string TextUnchecked
        {
            get => this.LblUnchecked.Text;
            set => this.LblUnchecked.Text = value;
        }

        /// <summary>
        /// Starts true, matching the Indeterminate label, which is visible by default.
        /// </summary>
        private bool threeState = true;

        /// <summary>
        /// Changing this only shows or hides the Indeterminate button and changes the title-click
        /// cycle. CheckState is left as it is.
        /// </summary>
        public bool ThreeState
        {
            get => this.threeState;
            set
            {
                this.threeState = value;
                this.LblIndeterminate.Visible = value;
            }
        }

        /// <summary>
        /// Matches the padding of 2 that the designer gives each label. A new ButtonPadding is
        /// pushed to the labels through PadLabels.
        /// </summary>
        private Padding buttonPadding = new Padding(2);

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Padding ButtonPadding
        {
            get => this.buttonPadding;
            set
            {
                this.buttonPadding = value;
                this.PadLabels(value);
            }
        }

        [Bindable(true)]
        public CheckState CheckState
        {
            get => this.checkState;
            set
            {
                // Re-selecting the current state returns here with no recolour and no
                // CheckStateChanged event. Clicking the already-selected button therefore leaves
                // its hover tint in place.
                if (this.checkState == value) { return; }

                this.checkState = value;
                this.ColorLabels(value);
                this.OnCheckStateChanged(EventArgs.Empty);
            }
        }

        public event EventHandler CheckStateChanged;

        /// <summary>
        /// Tints the label for the given state and resets the other two to the control's BackColor,
        /// which also replaces any hover tint on the clicked label. For example, switching to
        /// Unchecked tints LblUnchecked and clears LblChecked and LblIndeterminate.
        /// </summary>
        private void ColorLabels(CheckState state)
        {
            switch (state)
            {
                case CheckState.Checked:
                    this.LblChecked.BackColor = this.colorChecked;
                    this.LblIndeterminate.BackColor = this.BackColor;
                    this.LblUnchecked.BackColor = this.BackColor;
                    break;
                case CheckState.Indeterminate:
                    this.LblChecked.BackColor = this.BackColor;
                    this.LblIndeterminate.BackColor = this.colorIndeterminate;
                    this.LblUnchecked.BackColor = this.BackColor;
                    break;
                case CheckState.Unchecked:
                    this.LblChecked.BackColor = this.BackColor;
                    this.LblIndeterminate.BackColor = this.BackColor;
                    this.LblUnchecked.BackColor = this.colorUnChecked;
                    break;
            }

            // Refresh repaints each label immediately, so Lbl_Paint redraws its border over the
            // new fill.
            this.LblChecked.Refresh();
            this.LblIndeterminate.Refresh();
            this.LblUnchecked.Refresh();
        }

        private void OnCheckStateChanged(EventArgs e) { this.CheckStateChanged?.Invoke(this, e); }

        private void LblChecked_Click(object sender, EventArgs e) { this.CheckState = CheckState.Checked; }

        private void LblIndeterminate_Click(object sender, EventArgs e) { this.CheckState = CheckState.Indeterminate; }

        private void LblUnchecked_Click(object sender, EventArgs e) { this.CheckState = CheckState.Unchecked; }

        /// <summary>
        /// Steps Checked to Indeterminate to Unchecked and back to Checked. With ThreeState false,
        /// Checked goes straight to Unchecked, so the cycle becomes Checked, Unchecked, Checked.
        /// </summary>
        private void LblText_Click(object sender, EventArgs e)
        {
            switch (this.CheckState)
            {
                case CheckState.Checked:
                    this.CheckState = this.ThreeState ? CheckState.Indeterminate : CheckState.Unchecked;
                    break;
                case CheckState.Indeterminate:
                    this.CheckState = CheckState.Unchecked;
                    break;
                case CheckState.Unchecked:
                    this.CheckState = CheckState.Checked;
                    break;
            }
        }

        private void Lbl_MouseEnter(object sender, EventArgs e)
        {
            // All four labels share this handler. The title label matches none of the checks
            // below, so for it only the cursor changes.
            if (!(sender is Label label))
            {
                return;
            }

            // The selected button gets a hover variant of its state colour, while an unselected
            // button turns grey.
            if (ReferenceEquals(label, this.LblChecked))
            {
                this.LblChecked.BackColor = this.CheckState == CheckState.Checked ? this.colorCheckedHover : this.colorInactiveHover;
            }

            if (ReferenceEquals(label, this.LblIndeterminate))
            {
                this.LblIndeterminate.BackColor = this.CheckState == CheckState.Indeterminate ? this.colorIndeterminateHover : this.colorInactiveHover;
            }

            if (ReferenceEquals(label, this.LblUnchecked))
            {
                this.LblUnchecked.BackColor = this.CheckState == CheckState.Unchecked ? this.colorUnCheckedHover : this.colorInactiveHover;
            }

            this.Cursor = Cursors.Hand;
        }

        private void Lbl_MouseLeave(object sender, EventArgs e)
        {
            if (!(sender is Label label))
            {
                return;
            }

            // Restores the same colour ColorLabels would give this label for the current state, so
            // a button left after a click shows its new state colour.
            if (ReferenceEquals(label, this.LblChecked))
            {
                this.LblChecked.BackColor = this.CheckState == CheckState.Checked ? this.colorChecked : this.BackColor;
            }

            if (ReferenceEquals(label, this.LblIndeterminate))
            {
                this.LblIndeterminate.BackColor = this.CheckState == CheckState.Indeterminate ? this.colorIndeterminate : this.BackColor;
            }

            if (ReferenceEquals(label, this.LblUnchecked))
            {
                this.LblUnchecked.BackColor = this.CheckState == CheckState.Unchecked ? this.colorUnChecked : this.BackColor;
            }

            this.Cursor = Cursors.Default;
        }

        private void Lbl_Paint(object sender, PaintEventArgs e)
        {
            // ClipRectangle is the area being repainted, so a one-pixel solid border in
            // ButtonBorderColor is drawn around that area.
            ControlPaint.DrawBorder(e.Graphics, e.ClipRectangle, this.ButtonBorderColor, ButtonBorderStyle.Solid);
        }

        /// <summary>
        /// The three buttons get the full padding, while the title label takes only the top and
        /// bottom values and keeps its own left and right, so its height follows the buttons. For
        /// example, Padding(4, 6, 4, 6) gives the title (2, 6, 2, 6) when it has its designer
        /// padding of 2.
        /// </summary>
        private void PadLabels(Padding value)
        {
            this.LblChecked.Padding = value;
            this.LblIndeterminate.Padding = value;
            this.LblUnchecked.Padding = value;
            this.LblTitle.Padding = new Padding(this.LblTitle.Padding.Left, value.Top, this.LblTitle.Padding.Right, value.Bottom);
        }
    }
}
