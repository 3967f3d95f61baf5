/*
 * Builds a status strip of one clock label followed by six labels that start hidden, and maps the
 * numbered Status*, colour and tooltip properties onto those six by index, StatusN to panel N-1. A
 * panel appears once SetText gives it text and disappears when that text is cleared. A Windows
 * Forms timer, created stopped, redraws the clock on each tick once ClockEnabled is set, and is
 * disposed together with the strip.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GALNONIX.Common.DateTimes;

namespace GALNONIX.CommonControls.DemoStatusBar
{
    /// <summary>
    /// A status strip with a UTC clock followed by six text panels. As in StatusBarEx, a panel is
    /// shown only while its text is non-empty. Clicking panel 4 raises Status4Click.
    /// </summary>
    [DefaultEvent("Status4Click")]
    public class DemoStatusBar : StatusStrip
    {
        private const string Category = "_Properties";

        private readonly ToolStripStatusLabel clock;
        /// <summary>
        /// Index i is panel i+1 in the public names. The array length fixes the panel count at six.
        /// </summary>
        private readonly ToolStripStatusLabel[] panels = new ToolStripStatusLabel[6];
        private readonly Timer timerClock;
        private bool clockShowMillisecs;

        [Category(Category)]
        public event EventHandler Status4Click;

        public DemoStatusBar()
        {
            // Half a second between ticks keeps the shown seconds no more than about half a second
            // behind. ClockShowMillisecs shortens the interval.
            timerClock = new Timer { Interval = 500 };
            timerClock.Tick += TimerClock_Tick;

            // StatusStrip turns item tooltips off by default, so this is needed for the
            // StatusToolTipText* values to appear on hover.
            ShowItemToolTips = true;
            clock = new ToolStripStatusLabel { BorderSides = ToolStripStatusLabelBorderSides.Right };
            Items.Add(clock);
            for (int i = 0; i < panels.Length; i++)
            {
                panels[i] = new ToolStripStatusLabel { BorderSides = ToolStripStatusLabelBorderSides.Right, Visible = false };
                Items.Add(panels[i]);
            }
            // Only the fourth panel (index 3) raises a click event. The sender passed on is the
            // strip, not the panel.
            panels[3].Click += (sender, e) => Status4Click?.Invoke(this, e);
            // Fills the clock once, so it is not blank while the timer is still off.
            ShowTime();
        }

        #region Clock

        /// <summary>
        /// Starts or stops the clock. A stopped clock keeps showing the last time.
        /// </summary>
        [Category(Category)]
        public bool ClockEnabled
        {
            get => timerClock.Enabled;
            set
            {
                timerClock.Enabled = value;
                // Refreshes at once, so a started clock is current before its first tick, and a
                // stopped one holds the time it stopped at.
                ShowTime();
            }
        }

        /// <summary>
        /// Shows hundredths after the seconds, "HH:mm:ss:ff" as in StatusBarEx, and ticks faster.
        /// </summary>
        [Category(Category)]
        public bool ClockShowMillisecs
        {
            get => clockShowMillisecs;
            set
            {
                clockShowMillisecs = value;
                // Hundredths change every 10 ms, so the interval drops to 50 ms to keep them
                // moving. The seconds-only format needs just 500 ms.
                timerClock.Interval = value ? 50 : 500;
                ShowTime();
            }
        }

        [Category(Category)]
        public bool ClockVisible
        {
            // This reads Available rather than Visible. Visible reads false whenever the strip
            // itself is not shown, while Available returns the value set here.
            get => clock.Available;
            set => clock.Visible = value;
        }

        private void TimerClock_Tick(object sender, EventArgs e) => ShowTime();

        /// <summary>
        /// E.g. "14:05:09", or "14:05:09:37" with hundredths.
        /// </summary>
        private void ShowTime() => clock.Text = DateTimeLib.UtcNowTime(clockShowMillisecs ? "HH:mm:ss:ff" : "HH:mm:ss");

        #endregion

        /// <summary>
        /// Font of the clock and all panels.
        /// </summary>
        [Category(Category)]
        public Font Fnt
        {
            get => Font;
            set => Font = value;
        }

        #region Panels

        /// <summary>
        /// Status1 to Status6 go through SetText, so setting text also shows or hides the panel.
        /// The colour and tooltip properties below write to the panel directly and leave its
        /// visibility alone.
        /// </summary>
        [Category(Category)] public string Status1 { get => GetText(0); set => SetText(0, value); }
        [Category(Category)] public string Status2 { get => GetText(1); set => SetText(1, value); }
        [Category(Category)] public string Status3 { get => GetText(2); set => SetText(2, value); }
        [Category(Category)] public string Status4 { get => GetText(3); set => SetText(3, value); }
        [Category(Category)] public string Status5 { get => GetText(4); set => SetText(4, value); }
        [Category(Category)] public string Status6 { get => GetText(5); set => SetText(5, value); }

        [Category(Category)] public Color StatusBackColor1 { get => panels[0].BackColor; set => panels[0].BackColor = value; }
        [Category(Category)] public Color StatusBackColor2 { get => panels[1].BackColor; set => panels[1].BackColor = value; }
        [Category(Category)] public Color StatusBackColor3 { get => panels[2].BackColor; set => panels[2].BackColor = value; }
        [Category(Category)] public Color StatusBackColor4 { get => panels[3].BackColor; set => panels[3].BackColor = value; }
        [Category(Category)] public Color StatusBackColor5 { get => panels[4].BackColor; set => panels[4].BackColor = value; }
        [Category(Category)] public Color StatusBackColor6 { get => panels[5].BackColor; set => panels[5].BackColor = value; }

        [Category(Category)] public Color StatusForeColor1 { get => panels[0].ForeColor; set => panels[0].ForeColor = value; }
        [Category(Category)] public Color StatusForeColor2 { get => panels[1].ForeColor; set => panels[1].ForeColor = value; }
        [Category(Category)] public Color StatusForeColor3 { get => panels[2].ForeColor; set => panels[2].ForeColor = value; }
        [Category(Category)] public Color StatusForeColor4 { get => panels[3].ForeColor; set => panels[3].ForeColor = value; }
        [Category(Category)] public Color StatusForeColor5 { get => panels[4].ForeColor; set => panels[4].ForeColor = value; }
        [Category(Category)] public Color StatusForeColor6 { get => panels[5].ForeColor; set => panels[5].ForeColor = value; }

        [Category(Category)] public string StatusToolTipText1 { get => panels[0].ToolTipText; set => panels[0].ToolTipText = value; }
        [Category(Category)] public string StatusToolTipText2 { get => panels[1].ToolTipText; set => panels[1].ToolTipText = value; }
        [Category(Category)] public string StatusToolTipText3 { get => panels[2].ToolTipText; set => panels[2].ToolTipText = value; }
        [Category(Category)] public string StatusToolTipText4 { get => panels[3].ToolTipText; set => panels[3].ToolTipText = value; }
        [Category(Category)] public string StatusToolTipText5 { get => panels[4].ToolTipText; set => panels[4].ToolTipText = value; }
        [Category(Category)] public string StatusToolTipText6 { get => panels[5].ToolTipText; set => panels[5].ToolTipText = value; }

        private string GetText(int index) => panels[index].Text;

        /// <summary>
        /// An empty or null text hides the panel; whitespace still counts as text and shows it.
        /// </summary>
        private void SetText(int index, string text)
        {
            panels[index].Text = text;
            // A hidden ToolStrip item takes no room, so the panels after it move left toward the
            // clock.
            panels[index].Visible = !string.IsNullOrEmpty(text);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The timer belongs to no components container, so it is disposed here, which
                // stops its ticks.
                timerClock.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
