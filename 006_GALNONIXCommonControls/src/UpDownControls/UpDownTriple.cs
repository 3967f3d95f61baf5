/*
 * Shows three labelled NumericUpDown boxes under a title and exposes their values, limits and
 * steps as single IntValues properties with One, Two and Three parts. Each IntValues setter stores
 * the struct and copies each part into its own box. When a box changes, its handler rebuilds Value
 * from the current Value and writes it back through the setter. The public ValueChanged event is
 * forwarded to all three boxes rather than raised by this control.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace GALNONIX.CommonControls.UpDownControls
{
    [DefaultEvent("ValueChange")]
    public partial class UpDownTriple : UserControl
    {
        /// <summary>
        /// Property grid category that groups this control's own properties.
        /// </summary>
        private const string Category = "_Properties";

        private string textTitle = "Title";
        private string textOne = "#1";
        private string textTwo = "#2";
        private string textThree = "#3";

        private IntValues value;

        private IntValues maximum;

        private IntValues minimum;

        private IntValues increment;

        public UpDownTriple()
        {
            InitializeComponent();

            // Value is set before the limits, so 0 has to fit the boxes' designer ranges;
            // NumericUpDown.Value throws when it lies outside the current Minimum and Maximum.
            Value = new IntValues(0);
            Maximum = new IntValues(100);
            Minimum = new IntValues(0);
            Increment = new IntValues(1);
        }

        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public event EventHandler ValueChanged
        {
            // Each handler is attached to every box, so it runs once per changed box and receives
            // that NumericUpDown, not this control, as sender. The internal Upd handlers are
            // attached in InitializeComponent first, so Value is already updated when an outside
            // handler runs.
            add
            {
                this._upd1.ValueChanged += value;
                this._upd2.ValueChanged += value;
                this._upd3.ValueChanged += value;
            }
            remove
            {
                this._upd1.ValueChanged -= value;
                this._upd2.ValueChanged -= value;
                this._upd3.ValueChanged -= value;
            }
        }

        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public IntValues Value
        {
            get => this.value;
            set
            {
                // Writing the box values raises their ValueChanged only for parts that differ, so
                // the write-back from the Upd handlers, which pass equal values, does not repeat.
                this.value = value;
                this._upd1.Value = value.One;
                this._upd2.Value = value.Two;
                this._upd3.Value = value.Three;
            }
        }

        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public IntValues Maximum
        {
            get => this.maximum;
            set
            {
                this.maximum = value;
                this._upd1.Maximum = value.One;
                this._upd2.Maximum = value.Two;
                this._upd3.Maximum = value.Three;
            }
        }

        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public IntValues Minimum
        {
            get => this.minimum;
            set
            {
                this.minimum = value;
                this._upd1.Minimum = value.One;
                this._upd2.Minimum = value.Two;
                this._upd3.Minimum = value.Three;
            }
        }

        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public IntValues Increment
        {
            get => this.increment;
            set
            {
                // All three steps must be positive, or the whole value is dropped and the old
                // increments stay; for example (1, 0, 2) changes nothing.
                if (value.One > 0 && value.Two > 0 && value.Three > 0)
                {
                    this.increment = value;
                    this._upd1.Increment = value.One;
                    this._upd2.Increment = value.Two;
                    this._upd3.Increment = value.Three;
                }
            }
        }

        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string TextTitle
        {
            get => this.textTitle;

            set
            {
                // The text setters keep the field and the matching label in step; the field
                // defaults match the designer texts.
                this.textTitle = value;
                this._labelTitle.Text = value;
            }
        }

        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string TextOne
        {
            get => this.textOne;

            set
            {
                this.textOne = value;
                this._label1.Text = value;
            }
        }

        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string TextTwo
        {
            get => this.textTwo;

            set
            {
                this.textTwo = value;
                this._label2.Text = value;
            }
        }

        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string TextThree
        {
            get => this.textThree;

            set
            {
                this.textThree = value;
                this._label3.Text = value;
            }
        }

        private void Upd1_ValueChanged(object sender, EventArgs e)
        {
            var i = this.Value;
            // The cast drops any fraction, though the boxes show whole numbers because
            // DecimalPlaces is left at 0.
            i.One = (int)this._upd1.Value;
            this.Value = i;
        }

        private void Upd2_ValueChanged(object sender, EventArgs e)
        {
            var i = this.Value;
            i.Two = (int)this._upd2.Value;
            this.Value = i;
        }

        private void Upd3_ValueChanged(object sender, EventArgs e)
        {
            var i = this.Value;
            i.Three = (int)this._upd3.Value;
            this.Value = i;
        }
    }
}
