/*
 * Holds a bindable, mutable copy of the tooltip data for one callsign, so a view can stay bound to
 * one instance while its contents change. UpdateFrom copies every value from a CallsignTTipData
 * source into this object. The CommunityToolkit source generator turns each [ObservableProperty]
 * field into a public property, so every assignment in UpdateFrom goes through a setter. That
 * setter raises PropertyChanged only when the new value differs from the stored one, so bound
 * controls refresh just the values that changed.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using JTAlertV2.Manager.Windows.Models;
using System;

namespace JTAlertV2.Manager.Windows.Callsigns.Models
{
    public partial class CallTTipData : ObservableObject
    {
        /// <summary>
        /// Overwrites all properties with the source's values, one setter call per property. src
        /// must not be null, or the first read throws NullReferenceException and nothing changes.
        /// Notifications fire one at a time in assignment order, so a PropertyChanged handler that
        /// reads other properties mid-update may see old and new values mixed.
        /// </summary>
        public void UpdateFrom(CallsignTTipData src)
        {
            Callsign = src.Callsign;
            Country = src.Country;
            Dxcc = src.Dxcc;
            Cont = src.Cont;
            State = src.State;
            Prov = src.Prov;
            Cqz = src.CQZ;
            Ituz = src.ITUZ;
            Grid = src.Grid;
            Prefix = src.Prefix;
            MarathonCountry = src.MarathonCountry;
            MarathonZone = src.MarathonZone;
            Distance = src.Distance;
            Bearing = src.Bearing;
            Decode = src.Decode;
            Df = src.DF;
            Db = src.DB;
            Dt = src.DT;
            Band = src.Band;
            Freq = src.Freq;
            Mode = src.Mode;

            IsOnline = src.IsOnline;
            IsLotw = src.IsLotw;
            IsEqsl = src.IsEqsl;
            IsOqrs = src.IsOqrs;

            // These date fields are strings and are copied as they are, with no parsing or
            // checking of format.
            LotwDate = src.LotwDate;
            EqslDate = src.EqslDate;
            OqrsDate = src.OqrsDate;
            B4Date = src.B4Date;
            LastQso = src.LastQso;

            IsAlertDxcc = src.IsAlertDxcc;
            IsAlertState = src.IsAlertState;
            IsAlertProv = src.IsAlertProv;
            IsAlertCont = src.IsAlertCont;
            IsAlertCQZ = src.IsAlertCQZ;
            IsAlertITUZ = src.IsAlertITUZ;
            IsAlertGrid = src.IsAlertGrid;
            IsAlertPrefix = src.IsAlertPrefix;
            IsAlertMarathonCountry = src.IsAlertMarathonCountry;
            IsAlertMarathonZone = src.IsAlertMarathonZone;
            IsWantedCall1 = src.IsWantedCall1;
            IsWantedCall2 = src.IsWantedCall2;
            IsWantedCall3 = src.IsWantedCall3;
            IsAtnoDxcc = src.IsAtnoDxcc;
            IsAtnoState = src.IsAtnoState;
            IsAtnoProv = src.IsAtnoProv;

            // DateTime is assigned last, so a handler that watches it sees every other property
            // already updated, but only when the timestamp itself changed.
            DateTime = src.DateTime;
        }

        // Callsign info
        [ObservableProperty] string _callsign;
        [ObservableProperty] string _country;
        [ObservableProperty] int _dxcc;
        [ObservableProperty] string _cont;
        [ObservableProperty] string _state;
        [ObservableProperty] string _prov;
        [ObservableProperty] int    _cqz;
        [ObservableProperty] int    _ituz;
        [ObservableProperty] string _grid;
        [ObservableProperty] string _prefix;
        [ObservableProperty] string _marathonCountry;
        [ObservableProperty] int    _marathonZone;
        [ObservableProperty] int    _distance;
        [ObservableProperty] int    _bearing;

        // Decode Info
        [ObservableProperty] string _decode;
        /// <summary>
        /// Df, Db and Dt take their values from the source's upper-case DF, DB and DT members.
        /// </summary>
        [ObservableProperty] int    _df;
        [ObservableProperty] int    _db;
        /// <summary>
        /// Dt is a double, unlike the integer Df and Db, so fractional values are kept.
        /// </summary>
        [ObservableProperty] double _dt;
        [ObservableProperty] string _band;
        [ObservableProperty] string _freq;
        [ObservableProperty] string _mode;

        // Logging info
        [ObservableProperty] bool _isOnline;
        [ObservableProperty] bool _isLotw;
        [ObservableProperty] bool _isEqsl;
        [ObservableProperty] bool _isOqrs;

        /// <summary>
        /// These properties hold the dates as text, so an empty or differently formatted value
        /// passes through unchanged.
        /// </summary>
        [ObservableProperty] string _lotwDate;
        [ObservableProperty] string _eqslDate;
        [ObservableProperty] string _oqrsDate;
        [ObservableProperty] string _b4Date;
        [ObservableProperty] string _lastQso;

        [ObservableProperty] bool _isAlertDxcc;
        [ObservableProperty] bool _isAlertState;
        [ObservableProperty] bool _isAlertProv;
        [ObservableProperty] bool _isAlertCont;
        [ObservableProperty] bool _isAlertCQZ;
        [ObservableProperty] bool _isAlertITUZ;
        [ObservableProperty] bool _isAlertGrid;
        [ObservableProperty] bool _isAlertPrefix;
        [ObservableProperty] bool _isAlertMarathonCountry;
        [ObservableProperty] bool _isAlertMarathonZone;
        [ObservableProperty] bool _isWantedCall1;
        [ObservableProperty] bool _isWantedCall2;
        [ObservableProperty] bool _isWantedCall3;

        /// <summary>
        /// These three flags are copied independently of the IsAlert flags above, with no link
        /// between them in this class.
        /// </summary>
        [ObservableProperty] bool _isAtnoDxcc;
        [ObservableProperty] bool _isAtnoState;
        [ObservableProperty] bool _isAtnoProv;

        [ObservableProperty] DateTime _dateTime;
    }
}
