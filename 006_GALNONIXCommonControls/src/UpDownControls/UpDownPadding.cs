/*
 * Edits a Padding through four NumericUpDown spinners, one per side, with a caption label beside
 * each. A spinner change runs its private handler, which copies the stored Padding, replaces that
 * one side and writes it back through the Value setter, which then pushes all four sides to the
 * spinners. The public ValueChanged event hands its subscribers to the four spinners, so they fire
 * after any single side changes. Range, step and caption properties fan one setting out to all
 * four spinners or labels.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace GALNONIX.CommonControls.UpDownControls
{
    [DefaultEvent("ValueChanged")]
    public partial class UpDownPadding : UserControl
    {
        private const string Category = "_Properties";

        /// <summary>
        /// Backing store for Value; the spinner handlers update it one side at a time.
        /// </summary>
        private Padding value;

        public UpDownPadding()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Outside handlers are added after the handlers wired in InitializeComponent, so they run
        /// after Value already holds the new side. Their sender is the inner NumericUpDown, not
        /// this control.
        /// </summary>
        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public event EventHandler ValueChanged
        {
            add
            {
                _updLeft.ValueChanged += value;
                _updTop.ValueChanged += value;
                _updRight.ValueChanged += value;
                _updBottom.ValueChanged += value;
            }
            remove
            {
                _updLeft.ValueChanged -= value;
                _updTop.ValueChanged -= value;
                _updRight.ValueChanged -= value;
                _updBottom.ValueChanged -= value;
            }
        }

        /// <summary>
        /// Each side must lie within Minimum..Maximum, because assigning an out-of-range number to
        /// a NumericUpDown throws ArgumentOutOfRangeException.
        /// </summary>
        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Padding Value
        {
            get => value;
            set
            {
                this.value = value;
                _updLeft.Value = value.Left;
                _updTop.Value = value.Top;
                _updRight.Value = value.Right;
                _updBottom.Value = value.Bottom;
            }
        }

        /// <summary>
        /// Each caption's default matches the text the designer gives its label.
        /// </summary>
        private string textTitle = "Padding";
        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string TextTitle { get => textTitle; set { textTitle = value; _labelTitle.Text = value; } }

        private string textLeft = "Left";
        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string TextLeft { get => textLeft; set { textLeft = value; _labelLeft.Text = value; } }

        private string textTop = "Top";
        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string TextTop { get => textTop; set { textTop = value; _labelTop.Text = value; } }

        private string textRight = "Right";
        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string TextRight { get => textRight; set { textRight = value; _labelRight.Text = value; } }

        private string textBottom = "Bottom";
        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string TextBottom { get => textBottom; set { textBottom = value; _labelBottom.Text = value; } }

        /// <summary>
        /// Applies one range to all four sides; the defaults 0..100 are held here, not set on the
        /// spinners by this class.
        /// </summary>
        private int maximum = 100;
        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int Maximum
        {
            get => maximum;
            set
            {
                maximum = value;
                _updLeft.Maximum = value;
                _updTop.Maximum = value;
                _updRight.Maximum = value;
                _updBottom.Maximum = value;
            }
        }

        private int minimum = 0;
        private int increment = 1;
        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int Minimum
        {
            get => minimum;
            set
            {
                minimum = value;
                _updLeft.Minimum = value;
                _updTop.Minimum = value;
                _updRight.Minimum = value;
                _updBottom.Minimum = value;
            }
        }

        [Category(Category)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int Increment
        {
            get => increment; 
            set
            {
                // Zero or negative steps are ignored and the previous step stays, e.g. setting -1
                // leaves 1.
                if (value <= 0) return;
                increment = value;
                _updLeft.Increment = value;
                _updTop.Increment = value;
                _updRight.Increment = value;
                _updBottom.Increment = value;
            }
        }

        /// <summary>
        /// Padding is a struct, so v is a copy and only the write-back changes the stored value.
        /// Example: Value (1,2,3,4) and the left spinner turned to 5 gives v = (5,2,3,4); the
        /// setter then reassigns spinners that already hold those numbers.
        /// </summary>
        private void UpdLeft_ValueChanged(object sender, EventArgs e)
        {
            var v = Value;
            v.Left = (int)_updLeft.Value;
            Value = v;
        }

        private void UpdTop_ValueChanged(object sender, EventArgs e)
        {
            var v = Value;
            v.Top = (int)_updTop.Value;
            Value = v;
        }

        private void UpdRight_ValueChanged(object sender, EventArgs e)
        {
            var v = Value;
            v.Right = (int)_updRight.Value;
            Value = v;
        }

        private void UpdBottom_ValueChanged(object sender, EventArgs e)
        {
            var v = Value;
            v.Bottom = (int)_updBottom.Value;
            Value = v;
        }
    }
}
