/*
 * Keeps an observable snapshot of one decoded callsign for display. UpdateFrom is the only writer
 * shown. It copies values from a CallVM's Decode, Status and AlertState parts and derives a
 * distance in miles, a day-age text and a one-line signal summary. It also clears the alert and
 * Atno flags of low-confidence decodes and turns three status flags on when their date text is
 * present. Each field becomes a generated property that raises change notifications, so bindings
 * follow each update.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using JTAlertV2.Manager.Windows.Models;

namespace JTAlertV2.Manager.Windows.Callsigns.ViewModels
{
    /// <summary>
    /// ViewModel holding the details of a single decoded callsign
    /// </summary>
    public partial class CallInfoVM : ObservableObject
    {
        /// <summary>
        /// Copied from the CallVM itself rather than from its Decode part.
        /// </summary>
        [ObservableProperty] private Guid _id;

        [ObservableProperty] private string? _callsign;

        [ObservableProperty] private string? _country;

        [ObservableProperty] private int _dxcc;

        [ObservableProperty] private string? _cont;

        [ObservableProperty] private string? _state;

        [ObservableProperty] private string? _prov;

        [ObservableProperty] private int _cqz;

        [ObservableProperty] private int _ituz;

        [ObservableProperty] private string? _grid;

        [ObservableProperty] private string? _prefix;

        [ObservableProperty] private string? _mthonCountry;

        [ObservableProperty] private int _mthonZone;

        /// <summary>
        /// Taken from the decode unchanged. UpdateFrom passes this same value to KmToMiles, so it
        /// is the kilometre figure.
        /// </summary>
        [ObservableProperty] private int _distance;

        /// <summary>
        /// Never read from the source: on each update it is set to KmToMiles of the kilometre
        /// distance.
        /// </summary>
        [ObservableProperty] private int _distanceMiles;

        [ObservableProperty] private int _bearing;

        [ObservableProperty] private string? _message;

        /// <summary>
        /// Built at the end of UpdateFrom from Db, Dt and Df, so it reflects the values just
        /// copied. Db is shown with an explicit sign: Db -12, Dt 0.3 and Df 1500 give "[-12 dB, 0.3
        /// sec, 1500 Hz]", Db 5 shows as "+5" and Db 0 as "0". Dt uses the current culture's
        /// default number format, so its decimal separator can vary.
        /// </summary>
        [ObservableProperty] private string? _summary;

        [ObservableProperty] private int _df;

        [ObservableProperty] private int _db;

        [ObservableProperty] private double _dt;

        [ObservableProperty] private string? _band;

        [ObservableProperty] private string? _freq;

        [ObservableProperty] private string? _mode;

        [ObservableProperty] private bool _isOnline;

        [ObservableProperty] private bool _isLotw;

        [ObservableProperty] private bool _isEqsl;

        [ObservableProperty] private bool _isOqrs;

        [ObservableProperty] private bool _isB4;

        [ObservableProperty] private string? _lotwDate;

        [ObservableProperty] private string? _eqslDate;

        [ObservableProperty] private string? _oqrsDate;

        [ObservableProperty] private string? _b4Date;

        /// <summary>
        /// Derived by DateAge from the status's raw B4 date, while B4Date holds the status's own
        /// date text.
        /// </summary>
        [ObservableProperty] private string? _b4DateDays;

        /// <summary>
        /// Copied directly; unlike the other alert flags it is not suppressed for low-confidence
        /// decodes.
        /// </summary>
        [ObservableProperty] private bool _isAlertOwnCall;

        /// <summary>
        /// This flag and every alert and Atno flag below it are true only when the source flag is
        /// set and the decode is not low confidence.
        /// </summary>
        [ObservableProperty] private bool _isAlertDxcc;

        [ObservableProperty] private bool _isAlertState;

        [ObservableProperty] private bool _isAlertProv;

        [ObservableProperty] private bool _isAlertCont;

        [ObservableProperty] private bool _isAlertCQZ;

        [ObservableProperty] private bool _isAlertITUZ;

        [ObservableProperty] private bool _isAlertGrid;

        [ObservableProperty] private bool _isAlertPrefix;

        [ObservableProperty] private bool _isAlertMthonCountry;

        [ObservableProperty] private bool _isAlertMthonZone;

        [ObservableProperty] private bool _isAlertWantedCall1;

        [ObservableProperty] private bool _isAlertWantedCall2;

        [ObservableProperty] private bool _isAlertWantedCall3;

        [ObservableProperty] private bool _isAtnoDxcc;

        [ObservableProperty] private bool _isAtnoState;

        [ObservableProperty] private bool _isAtnoProv;

        [ObservableProperty] private DateTime _dateTime;

        /// <summary>
        /// Set from the decode before any alert flag, because the alert assignments read this
        /// property.
        /// </summary>
        [ObservableProperty] private bool _isLowConfidence;

        [ObservableProperty] private int _calledCount;

        [ObservableProperty] private int _decodeCount;

        /// <summary>
        /// The Db and Dt low and high bounds come straight from the call's status, as do
        /// CalledCount and DecodeCount.
        /// </summary>
        [ObservableProperty] private int _dbLow;

        [ObservableProperty] private int _dbHigh;

        [ObservableProperty] private double _dtLow;

        [ObservableProperty] private double _dtHigh;

        /// <summary>
        /// Update from CallVM; properties only notify when their value changes
        /// </summary>
        public void UpdateFrom(CallVM cm)
        {
            Id = cm.Id;
            Callsign = cm.Decode.Callsign;
            // Must stay before the alert assignments below, which read IsLowConfidence. Moved
            // after them, the alerts would be gated by the previous update's value.
            IsLowConfidence = cm.Decode.LowConfidence;
            Message = cm.Decode.Message;
            Country = cm.Decode.Country;
            Dxcc = cm.Decode.Dxcc;
            Cont = cm.Decode.Cont;
            Grid = cm.Decode.Grid;
            State = cm.Decode.State;
            Prov = cm.Decode.Prov;
            Cqz = cm.Decode.CQZ;
            Ituz = cm.Decode.ITUZ;
            Prefix = cm.Decode.Prefix;
            MthonCountry = cm.Decode.MthonCountry;
            MthonZone = cm.Decode.MthonZone;
            Distance = cm.Decode.Distance;
            DistanceMiles = CallsignModelHelper.KmToMiles(cm.Decode.Distance);
            Bearing = cm.Decode.Bearing;
            Df = cm.Decode.DF;
            Db = cm.Decode.DB;
            Dt = cm.Decode.DT;
            Band = cm.Decode.Band;
            Freq = cm.Decode.Freq;
            Mode = cm.Decode.Mode;
            IsOnline = cm.Status.IsOnline;
            IsLotw = cm.Status.IsLotw;
            IsEqsl = cm.Status.IsEqsl;
            IsOqrs = cm.Status.IsOqrs;
            IsB4 = cm.Status.IsB4;
            LotwDate = cm.Status.LotwDateText;
            EqslDate = cm.Status.EqslDateText;
            OqrsDate = cm.Status.OqrsDateText;
            B4Date = cm.Status.B4DateText;
            B4DateDays = CallsignModelHelper.DateAge(cm.Status.B4Date);
            DateTime = cm.Status.DateTime;

            // AlertState properties
            IsAlertOwnCall = cm.AlertState.IsOwnCall;
            IsAlertDxcc = !IsLowConfidence && cm.AlertState.IsAlertDxcc;
            IsAlertState = !IsLowConfidence && cm.AlertState.IsAlertState;
            IsAlertProv = !IsLowConfidence && cm.AlertState.IsAlertProv;
            IsAlertCont = !IsLowConfidence && cm.AlertState.IsAlertCont;
            IsAlertCQZ = !IsLowConfidence && cm.AlertState.IsAlertCQZ;
            IsAlertITUZ = !IsLowConfidence && cm.AlertState.IsAlertITUZ;
            IsAlertGrid = !IsLowConfidence && cm.AlertState.IsAlertGrid;
            IsAlertPrefix = !IsLowConfidence && cm.AlertState.IsAlertPrefix;
            IsAlertMthonCountry = !IsLowConfidence && cm.AlertState.IsAlertMarathonCountry;
            IsAlertMthonZone = !IsLowConfidence && cm.AlertState.IsAlertMarathonZone;
            IsAlertWantedCall1 = !IsLowConfidence && cm.AlertState.IsAlertWantedCall1;
            IsAlertWantedCall2 = !IsLowConfidence && cm.AlertState.IsAlertWantedCall2;
            IsAlertWantedCall3 = !IsLowConfidence && cm.AlertState.IsAlertWantedCall3;
            IsAtnoDxcc = !IsLowConfidence && cm.AlertState.IsAtnoDxcc;
            IsAtnoState = !IsLowConfidence && cm.AlertState.IsAtnoState;
            IsAtnoProv = !IsLowConfidence && cm.AlertState.IsAtnoProv;

            // Confidence properties
            CalledCount = cm.Status.CalledCount;
            DecodeCount = cm.Status.DecodeCount;
            DtLow = cm.Status.DtLow;
            DtHigh = cm.Status.DtHigh;
            DbLow = cm.Status.DbLow;
            DbHigh = cm.Status.DbHigh;

            // eQSL/LoTW/OQRS flags are forced on when a date is present
            if (!string.IsNullOrEmpty(cm.Status.LotwDateText))
            {
                // IsLotw already holds the status flag. A non-null, non-empty date text turns a
                // false flag true, while null or empty text leaves the copied flag as it is. B4
                // has no such override.
                IsLotw = true;
            }

            if (!string.IsNullOrEmpty(cm.Status.EqslDateText))
            {
                IsEqsl = true;
            }

            if (!string.IsNullOrEmpty(cm.Status.OqrsDateText))
            {
                IsOqrs = true;
            }

            // Precompute summary string
            Summary = $"[{Db:+#;-#;0} dB, {Dt} sec, {Df} Hz]";
        }
    }
}
