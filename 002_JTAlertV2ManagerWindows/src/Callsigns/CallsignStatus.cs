/*
 * Holds the display state for one callsign: decode and called counts, DT and dB ranges,
 * confirmation flags and dates, and a WPF Visibility for each indicator. Update refreshes only the
 * counts and ranges from a CallStatsRecord, and callers set the rest directly. Every member is a
 * plain auto-property that raises no change notification, so a bound view does not see later
 * edits.
 */
using System;
using System.Windows;
using JTAlertV2.Manager.Windows.Callsigns.Models;

namespace JTAlertV2.Manager.Windows.Callsigns
{
    public class CallsignStatus
    {
        public string Text { get; set; } = string.Empty;

        public int DecodeCount { get; set; }
        public int CalledCount { get; set; }
        public DateTime DateTime { get; set; }
        public TimeSpan TimeSpan { get; set; }
        public string Age { get; set; }

        public double DtLow { get; set; }
        public double DtHigh { get; set; }
        public int DbLow { get; set; }
        public int DbHigh { get; set; }

        public bool IsOnline { get; set; }
        public bool IsLotw { get; set; }
        public bool IsEqsl { get; set; }
        public bool IsOqrs { get; set; }
        public bool IsB4 { get; set; }

        /// <summary>
        /// Each service has both a text date here and a DateTime date below, and nothing in this
        /// class keeps the two in step.
        /// </summary>
        public string LotwDateText { get; set; }
        public string EqslDateText { get; set; }
        public string OqrsDateText { get; set; }
        public string B4DateText { get; set; }

        public DateTime LotwDate { get; set; }
        public DateTime EqslDate { get; set; }
        public DateTime OqrsDate { get; set; }
        public DateTime B4Date { get; set; }

        /// <summary>
        /// Every indicator starts Collapsed and nothing in this class changes it, so each stays
        /// hidden until a caller sets it.
        /// </summary>
        public Visibility OnlineVisibility { get; set; } = Visibility.Collapsed;
        public Visibility LotwVisibility { get; set; } = Visibility.Collapsed;
        public Visibility EqslVisibility { get; set; } = Visibility.Collapsed;
        public Visibility OqrsVisibility { get; set; } = Visibility.Collapsed;
        public Visibility B4Visibility { get; set; } = Visibility.Collapsed;

        public Visibility DecodeCountVisibility { get; set; } = Visibility.Collapsed;
        public Visibility CalledCountVisibility { get; set; } = Visibility.Collapsed;

        /// <summary>
        /// DecodeCount takes sr.Count, and the text, dates, flags and visibilities are left as they
        /// were.
        /// </summary>
        public void Update(CallStatsRecord sr)
        {
            DecodeCount  = sr.Count;
            CalledCount  = sr.CalledCount;

            DbLow  = sr.DbLow;
            DbHigh = sr.DbHigh;
            
            DtLow  = sr.DtLow;
            DtHigh = sr.DtHigh;
        }
    }
}
