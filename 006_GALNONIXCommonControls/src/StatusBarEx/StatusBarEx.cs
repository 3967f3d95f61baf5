/*
 * A status bar control that shows eight LabelEx cells in a one-row table and can show a running
 * clock in the first cell. Every label's TextChanged goes to one handler, which hides a label
 * whose text becomes empty and shows it again once text is set. Setting ClockEnabled starts or
 * stops a timer whose ticks overwrite the first label's text.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using GALNONIX.Common.DateTimes;

namespace GALNONIX.CommonControls.StatusBarEx
{
    public partial class StatusBarEx : UserControl
    {
        #region Properties

        private const string Category = "_Properties";

        /// <summary>
        /// The setter only reassigns the field; the label that InitializeComponent placed in the
        /// table stays where it is.
        /// </summary>
        [Category(Category)]
        public LabelEx.LabelEx Status1
        {
            get => LabelEx1;
            set => LabelEx1 = value;
        }

        [Category(Category)]
        public LabelEx.LabelEx Status2
        {
            get => LabelEx2;
            set => LabelEx2 = value;
        }

        [Category(Category)]
        public LabelEx.LabelEx Status3
        {
            get => LabelEx3;
            set => LabelEx3 = value;
        }

        [Category(Category)]
        public LabelEx.LabelEx Status4
        {
            get => LabelEx4;
            set => LabelEx4 = value;
        }

        [Category(Category)]
        public LabelEx.LabelEx Status5
        {
            get => LabelEx5;
            set => LabelEx5 = value;
        }

        [Category(Category)]
        public LabelEx.LabelEx Status6
        {
            get => LabelEx6;
            set => LabelEx6 = value;
        }

        [Category(Category)]
        public LabelEx.LabelEx Status7
        {
            get => LabelEx7;
            set => LabelEx7 = value;
        }

        [Category(Category)]
        public LabelEx.LabelEx Status8
        {
            get => LabelEx8;
            set => LabelEx8 = value;
        }

        /// <summary>
        /// The designer never sets Interval, so the timer ticks at the WinForms default of 100 ms.
        /// </summary>
        [Category(Category)]
        public bool ClockEnabled
        {
            get => TimerClock.Enabled;
            set => TimerClock.Enabled = value;
        }
        #endregion

        public StatusBarEx()
        {
            // This must run first, because every property here dereferences fields that this call
            // creates.
            InitializeComponent();
        }

        #region UI Event Handlers DO NOT REMOVE!EVEN THERE IS NOTHING IN IT.

        private void TimerClock_Tick(object sender, EventArgs e)
        {
            // The format gives text such as "13:05:09:42", the same shape as the "00:00:00:00"
            // placeholder; because it is never empty, the clock label stays visible.
            LabelEx1.Text = DateTimeLib.UtcNowTime("HH:mm:ss:ff");
        }

        private void StatusBarEx_Load(object sender, EventArgs e)
        {
        }

        private void StatusBarEx_Resize(object sender, EventArgs e)
        {
        }

        private void StatusBarEx_SizeChanged(object sender, EventArgs e)
        {
        }

        #endregion

        private void LabelEx_TextChanged(object sender, EventArgs e)
        {
            if (sender is LabelEx.LabelEx extendedTextLabel)
            {
                // Setting "Status2" keeps the label shown, while setting "" hides it.
                extendedTextLabel.Visible = extendedTextLabel.Text != string.Empty;
            }
        }
    }
}
