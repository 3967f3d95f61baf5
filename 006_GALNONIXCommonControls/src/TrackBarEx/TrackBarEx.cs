/*
 * User control that pairs a caption label, a track bar running from 0 to 100 and a label showing
 * the current number. Value is the single point of change: moving the slider feeds back into
 * Value, which syncs the bar and the number label and then raises ValueChanged.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using GALNONIX.Common;

namespace GALNONIX.CommonControls.TrackBarEx
{
    public partial class TrackBarEx : UserControl
    {
        public TrackBarEx()
        {
            this.InitializeComponent();

            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.ResizeRedraw = true;
            this.TrackBar1.DoubleBuffered(true);
        }

        [Browsable(true)]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get => this.LblText.Text;
            set => this.LblText.Text = value;
        }

        private int value;

        [Bindable(true)]
        public int Value
        {
            get => this.value;
            set
            {
                // The early return breaks the loop between this setter and TrackBar1_ValueChanged.
                // Setting TrackBar1.Value below raises its ValueChanged, which calls back here
                // with the value already stored, so the second call returns at once.
                if (this.value == value) { return; }

                this.value = value;
                this.TrackBar1.Value = value;
                this.LblPercentage.Text = value.ToString();
                this.OnValueChanged(EventArgs.Empty);
            }
        }

        public event EventHandler ValueChanged;

        /// <summary>
        /// Routes slider movement through the Value setter, so a user drag updates the number label
        /// and raises ValueChanged exactly like setting Value from code.
        /// </summary>
        private void TrackBar1_ValueChanged(object sender, EventArgs e) { this.Value = this.TrackBar1.Value; }

        private void OnValueChanged(EventArgs e) { this.ValueChanged?.Invoke(this, e); }
    }
}
