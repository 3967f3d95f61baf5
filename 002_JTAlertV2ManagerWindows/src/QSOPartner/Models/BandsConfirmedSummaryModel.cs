/*
 * Holds summary figures for a callsign's QSO history: totals and confirmed totals for QSOs, bands
 * and modes, plus three dates. Each property writes through SetProperty on BindableBase, and Reset
 * returns every value to its starting state.
 */
using CommunityToolkit.Mvvm.ComponentModel;

using GALNONIX.Core;

using System;
using System.Runtime.ConstrainedExecution;

namespace JTAlertV2.Manager.Windows.QSOPartner.Models
{
    public class BandsConfirmedSummaryModel : BindableBase
    {
        private int qsoCount;
        private int bandCount;
        private int modeCount;
        private int qsoCfmCount;
        private int bandCfmCount;
        private int modeCfmCount;
        /// <summary>
        /// A new instance starts these DateTime fields at default(DateTime), which equals
        /// DateTime.MinValue. Reset assigns the same value, so a reset object matches a freshly
        /// built one.
        /// </summary>
        private DateTime b4Date;
        private DateTime firstQsoDate;
        private DateTime lastQsoDate;

        public int QsoCount
        {
            get => qsoCount;
            set => SetProperty(ref qsoCount, value);
        }
        public int QsoCfmCount
        {
            get => qsoCfmCount;
            set => SetProperty(ref qsoCfmCount, value);
        }
        public int BandCount
        {
            get => bandCount;
            set => SetProperty(ref bandCount, value);
        }
        public int BandCfmCount
        {
            get => bandCfmCount;
            set => SetProperty(ref bandCfmCount, value);
        }
        public int ModeCount
        {
            get => modeCount;
            set => SetProperty(ref modeCount, value);
        }
        public int ModeCfmCount
        {
            get => modeCfmCount;
            set => SetProperty(ref modeCfmCount, value);
        }

        public DateTime B4Date
        {
            get => b4Date;
            set => SetProperty(ref b4Date, value);
        }
        public DateTime FirstQsoDate
        {
            get => firstQsoDate;
            set => SetProperty(ref firstQsoDate, value);
        }
        public DateTime LastQsoDate
        {
            get => lastQsoDate;
            set => SetProperty(ref lastQsoDate, value);
        }

        /// <summary>
        /// Assigns through the properties rather than the fields, so each cleared value passes
        /// through SetProperty like any other change. After the call every count is 0, and every
        /// date is DateTime.MinValue, which here stands for no date.
        /// </summary>
        public void Reset()
        {
            QsoCount = 0;
            BandCount = 0;
            ModeCount = 0;
            QsoCfmCount = 0;
            BandCfmCount = 0;
            ModeCfmCount = 0;

            B4Date = DateTime.MinValue;
            FirstQsoDate = DateTime.MinValue;
            LastQsoDate = DateTime.MinValue;
        }
    }
}
