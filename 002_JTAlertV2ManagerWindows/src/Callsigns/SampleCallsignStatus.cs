/*
 * Holds the same callsign display state as CallsignStatus, but as an observable object. Text and
 * the seven Visibility fields carry [ObservableProperty], so the CommunityToolkit generator emits
 * public properties such as Text and OnlineVisibility that raise PropertyChanged, which is why the
 * class is partial. Counts, ranges, flags and dates stay plain properties, so changes to them
 * notify no binding. Dates here are strings only, and LastQso is an extra field.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using JTAlertV2.Manager.Windows.Callsigns.Models;
using System;
using System.Windows;

namespace JTAlertV2.Manager.Windows.Callsigns
{
    public partial class SampleCallsignStatus : ObservableObject
    {
        [ObservableProperty]
        string _text = string.Empty;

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
        /// Unlike CallsignStatus, each service date is a single string with no DateTime
        /// counterpart.
        /// </summary>
        public string LotwDate { get; set; }
        public string EqslDate { get; set; }
        public string OqrsDate { get; set; }
        public string B4Date { get; set; }

        /// <summary>
        /// Assign through the generated properties such as OnlineVisibility, not the fields, or
        /// PropertyChanged is not raised.
        /// </summary>
        [ObservableProperty]
        Visibility _onlineVisibility = Visibility.Collapsed;
        [ObservableProperty]
        Visibility _lotwVisibility = Visibility.Collapsed;
        [ObservableProperty]
        Visibility _eqslVisibility = Visibility.Collapsed;
        [ObservableProperty]
        Visibility _oqrsVisibility = Visibility.Collapsed;
        [ObservableProperty]
        Visibility _b4Visibility = Visibility.Collapsed;

        [ObservableProperty]
        Visibility _decodeCountVisibility = Visibility.Collapsed;
        [ObservableProperty]
        Visibility _calledCountVisibility = Visibility.Collapsed;


        public string LastQso { get; set; }

        /// <summary>
        /// Copies the counts and the dB and DT ranges, with DecodeCount taken from sr.Count; Text,
        /// the visibilities, the dates and LastQso are left untouched.
        /// </summary>
        public void Update(CallStatsRecord sr)
        {
            DecodeCount = sr.Count;
            CalledCount = sr.CalledCount;

            DbLow = sr.DbLow;
            DbHigh = sr.DbHigh;

            DtLow = sr.DtLow;
            DtHigh = sr.DtHigh;
        }
    }
}
