/*
 * Combines a check box and a clickable colored label into one control whose CheckState and Checked
 * properties stay in step with the inner CheckBox in both directions. Each setter stores its
 * field, copies the value into the inner CheckBox and raises its own event, while the inner
 * CheckBox's change events write back through the same setters. The inequality guards end that
 * round trip after one pass. Clicking the label steps the state, and two HTML color strings are
 * turned into the label's fore and back colors.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GALNONIX.CommonControls.TriStateCheckBox
{
    [DefaultProperty("Checked")]
    [DefaultEvent("CheckedChanged")]
    public partial class TriStateCheckBox : UserControl
    {
        public TriStateCheckBox()
        {
            // This builds Label and CheckBox and wires their handlers, so no property that touches
            // them can be set before it runs.
            InitializeComponent();
        }

        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Bindable(true)]
        public override string Text
        {
            get => this.Label.Text;
            set => this.Label.Text = value;
        }

        [Bindable(true)]
        public CheckState CheckState
        {
            get
            {
                return this.checkState;
            }
            set
            {
                // The field is stored before CheckBox.CheckState is set, so when the inner
                // CheckBox echoes back through CheckBox_CheckStateChanged the values are equal and
                // the loop stops after one event.
                if (this.checkState != value)
                {
                    this.checkState = value;
                    this.CheckBox.CheckState = value;
                    this.OnCheckStateChanged(EventArgs.Empty);
                }
            }
        }

        public event EventHandler CheckStateChanged;

        [Bindable(true)]
        public bool Checked
        {
            get
            {
                return this.isChecked;
            }
            set
            {
                // The same echo guard as CheckState: CheckBox_CheckedChanged re-enters here with
                // an equal value and returns.
                if (this.isChecked != value)
                {
                    this.isChecked = value;
                    this.CheckBox.Checked = value;
                    this.OnCheckedChanged(EventArgs.Empty);
                }
            }
        }

        public bool ThreeState
        {
            get
            {
                return this.threeState;
            }
            set
            {
                // There is no equality check and no event here; the flag only changes how
                // Label_Click cycles and is passed on to the inner CheckBox.
                this.threeState = value;
                this.CheckBox.ThreeState = value;
            }
        }
        public event EventHandler CheckedChanged;

        [Bindable(true)]
        public string ForeColorHtml
        {
            get
            {
                return this.foreColorHtml;
            }
            set
            {
                if (this.foreColorHtml != value)
                {
                    // The field is stored first because RefreshLabel reads both colors back
                    // through the properties.
                    this.foreColorHtml = value;
                    this.RefreshLabel();
                    this.OnColorForeHtmlChanged(EventArgs.Empty);
                }
            }
        }
        public event EventHandler ColorForeHtmlChanged;

        [Bindable(true)]
        public string BackColorHtml
        {
            get
            {
                return this.backColorHtml;
            }
            set
            {
                if (this.backColorHtml != value)
                {
                    this.backColorHtml = value;
                    this.RefreshLabel();
                    this.OnColorBackHtmlChanged(EventArgs.Empty);
                }
            }
        }
        public event EventHandler ColorBackHtmlChanged;

        /// <summary>
        /// Swaps the label's current colors directly without touching foreColorHtml or
        /// backColorHtml, so the next RefreshLabel call restores the colors from those strings.
        /// </summary>
        public void FlipColors()
        {
            var tmp = this.Label.BackColor;
            this.Label.BackColor = this.Label.ForeColor;
            this.Label.ForeColor = tmp;
            this.Label.Refresh();
        }

        private void OnCheckStateChanged(EventArgs e)
        {
            this.CheckStateChanged?.Invoke(this, e);
        }

        private void OnCheckedChanged(EventArgs e)
        {
            this.CheckedChanged?.Invoke(this, e);
        }

        private void OnColorForeHtmlChanged(EventArgs e)
        {
            this.ColorForeHtmlChanged?.Invoke(this, e);
        }

        private void OnColorBackHtmlChanged(EventArgs e)
        {
            this.ColorBackHtmlChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Inner CheckBox changes, whether from a click on the box or from the setters above, reach
        /// the public properties here.
        /// </summary>
        private void CheckBox_CheckStateChanged(object sender, EventArgs e) => this.CheckState = this.CheckBox.CheckState;

        private void CheckBox_CheckedChanged(object sender, EventArgs e) => this.Checked = this.CheckBox.Checked;

        private void RefreshLabel()
        {
            // ColorTranslator.FromHtml accepts both "#RRGGBB" strings and system color names such
            // as those used as defaults.
            this.Label.ForeColor = ColorTranslator.FromHtml(this.ForeColorHtml);
            this.Label.BackColor = ColorTranslator.FromHtml(this.BackColorHtml);
            this.Label.Refresh();
        }

        private void Label_Click(object sender, EventArgs e)
        {
            if (this.threeState)
            {
                // Three-state cycle: Unchecked to Checked, Checked to Indeterminate, then
                // Indeterminate back to Unchecked.
                switch (this.CheckState)
                {
                    case CheckState.Unchecked:
                        this.CheckState = CheckState.Checked;
                        break;
                    case CheckState.Checked:
                        this.CheckState = CheckState.Indeterminate;
                        break;
                    case CheckState.Indeterminate:
                        this.CheckState = CheckState.Unchecked;
                        break;
                }
            }
            else
            {
                // Two-state toggle; an Indeterminate state matches no case here, so a click leaves
                // it unchanged.
                switch (this.CheckState)
                {
                    case CheckState.Unchecked:
                        this.CheckState = CheckState.Checked;
                        break;
                    case CheckState.Checked:
                        this.CheckState = CheckState.Unchecked;
                        break;
                }
            }
        }
    }
}
