namespace Decodes
{
    using System;
    using System.ComponentModel;
    using System.Data.SQLite;
    using System.Xml.Serialization;

    using GALNONIX.Common.DateTimes;
    using GALNONIX.Common.Ham;
    using GALNONIX.Common.Mixed.DB;

    using static GALNONIX.Common.DecodesLib;

    /// <summary>
    /// One decode: what a sender reports (callsign, time, band, mode, signal, location, alert
    /// status bits) and, when read back through the grid query, the names the lookup joins add.
    /// The browsable properties are the grid's columns, declared in grid column order; the others
    /// are hidden from the grid. A record travels in a UDP datagram as its XML form (see README).
    /// </summary>
    public class DecodeRecord
    {
        private string bandName = string.Empty;
        private string modeName = string.Empty;
        private string dxccName = string.Empty;
        private string stateCode = string.Empty;
        private string stateName = string.Empty;

        #region Constructors

        public DecodeRecord()
        {
        }

        /// <summary>
        /// Reads one row of the grid query (DecodesHistoryFilter): data.*, call.* and the joined
        /// names; every column it reads must be in that select list.
        /// </summary>
        public DecodeRecord(SQLiteDataReader sdr)
        {
            Instance_id = sdr.GetInt32Safe("instance_id");
            InstanceName = sdr.GetStringSafe("instancename");
            Status = sdr.GetInt32Safe("status");
            Triggered = sdr.GetInt32Safe("triggered");
            Cq_id = sdr.GetInt32Safe("cq_id");
            CQVal = sdr.GetStringSafe("cqtype");
            Call_id = sdr.GetInt32Safe("call_id");
            Callsign = sdr.GetStringSafe("callsign");
            TimeStamp = sdr.GetLongSafe("tstamp");
            Mode_id = sdr.GetInt32Safe("mode_id");
            modeName = sdr.GetStringSafe("mode");
            Band_id = sdr.GetInt32Safe("band_id");
            bandName = sdr.GetStringSafe("band");
            DB = sdr.GetInt32Safe("db");
            DT = sdr.GetDoubleSafe("dt");
            DF = sdr.GetInt32Safe("df");
            QRG = sdr.GetDoubleSafe("qrg");
            Exchange = sdr.GetStringSafe("exchange");
            Dxcc_id = sdr.GetInt32Safe("dxcc_id");
            dxccName = sdr.GetStringSafe("dxccname");
            Cont = sdr.GetStringSafe("cont");
            State_id = sdr.GetInt32Safe("state_id");
            stateCode = sdr.GetStringSafe("statecode");
            stateName = sdr.GetStringSafe("statename");
            Cnty_id = sdr.GetInt32Safe("cnty_id");
            Grid = sdr.GetStringSafe("grid");
            CQZ = sdr.GetInt32Safe("cqz");
            ITUZ = sdr.GetInt32Safe("ituz");
            Prefix = sdr.GetStringSafe("prefix");
            Distance = sdr.GetInt32Safe("distance");
            Bearing = sdr.GetInt32Safe("bearing");
            B4Date = sdr.GetInt32Safe("b4date");
            B4Mode_id = sdr.GetInt32Safe("b4mode_id");
            B4Band_id = sdr.GetInt32Safe("b4band_id");
        }

        #endregion

        #region Grid columns (in grid column order)

        [Description("Source instance name")]
        public string InstanceName { get; set; } = string.Empty;

        /// <summary>
        /// Empty for a decode that is no CQ, "CQ" for a plain CQ, else the CQ direction, e.g. "DX".
        /// </summary>
        [Description("CQ type")]
        public string CQVal { get; set; } = string.Empty;

        [Description("DX callsign")]
        public string Callsign { get; set; } = string.Empty;

        [Description("Date UTC")]
        public string Date => DateTimeLib.FormatAdifDate(DateTimeLib.AdifDate(UnixTimeLib.UnixDateTime(TimeStamp), ""));

        [Description("Time UTC")]
        public string Time => DateTimeLib.FormatAdifTime(DateTimeLib.AdifTime(UnixTimeLib.UnixDateTime(TimeStamp), ""));

        [Description("Mode name")]
        public string ModeVal => modeName;

        [Description("Band name")]
        public string BandVal => bandName;

        [Description("DXCC entity code")]
        public int Dxcc_id { get; set; }

        [Description("Continent code")]
        public string Cont { get; set; } = string.Empty;

        [Description("US state or VE province code")]
        public string StateCode => stateCode;

        [Description("Gridsquare")]
        public string Grid { get; set; } = string.Empty;

        [Description("Callsign prefix")]
        public string Prefix { get; set; } = string.Empty;

        [Description("CQ zone")]
        public int CQZ { get; set; }

        [Description("CQ Marathon alert")]
        public bool Mthon => HasStatus(AlertType.MarathonDxcc) || HasStatus(AlertType.MarathonZone);

        [Description("Wanted callsign alert")]
        public bool WantedCall => HasStatus(AlertType.WantedCall);

        [Description("LoTW member")]
        public bool Lotw => HasStatus(AlertType.Lotw);

        [Description("eQSL member")]
        public bool Eqsl => HasStatus(AlertType.Eqsl);

        /// <summary>
        /// The number of wanted-alert bits in Status (0 to 13), drawn as bars in the grid.
        /// </summary>
        [Description("Alerts rating")]
        public int Rating => AlertRating(Status, null, false);

        [Description("DXCC entity name")]
        public string DxccName => dxccName;

        [Description("US state or VE province name")]
        public string StateName => stateName;

        /// <summary>
        /// Signal report with its sign and two digits, e.g. 5 gives "+05" and -12 gives "-12".
        /// </summary>
        [Description("Signal report dB")]
        public string DBVal => DB.ToString("+0#;-0#;00");

        [Description("Time offset seconds")]
        public string DTVal => HamMisc.DTFormatted(DT);

        [Description("Audio offset Hz")]
        public int DF { get; set; }

        [Description("Dial frequency")]
        public double QRG { get; set; }

        /// <summary>
        /// Empty while no distance is known (0).
        /// </summary>
        [Description("Distance km")]
        public string DistanceVal => Distance > 0 ? Distance.ToString() : string.Empty;

        [Description("Short path bearing")]
        public string BearingVal => Distance > 0 ? Bearing.ToString() : string.Empty;

        [Description("Exchange")]
        public string Exchange { get; set; } = string.Empty;

        #endregion

        #region Data not shown as columns

        [Browsable(false)]
        [XmlIgnore]
        public int Instance_id { get; set; }

        /// <summary>
        /// Alert and QSL bits of DecodesLib.AlertType (B4, LoTW, eQSL, wanted alerts ...).
        /// </summary>
        [Browsable(false)]
        public int Status { get; set; }

        [Browsable(false)]
        public int Triggered { get; set; }

        [Browsable(false)]
        [XmlIgnore]
        public int Cq_id { get; set; }

        [Browsable(false)]
        [XmlIgnore]
        public int Call_id { get; set; }

        /// <summary>
        /// Unix seconds (UTC) of the decode.
        /// </summary>
        [Browsable(false)]
        public long TimeStamp { get; set; }

        [Browsable(false)]
        public int Mode_id { get; set; }

        [Browsable(false)]
        public int Band_id { get; set; }

        [Browsable(false)]
        public int DB { get; set; }

        [Browsable(false)]
        public double DT { get; set; }

        [Browsable(false)]
        public int State_id { get; set; }

        [Browsable(false)]
        public int Cnty_id { get; set; }

        /// <summary>
        /// Kept with the decode but not a grid column (the layouts have no ITUZ column).
        /// </summary>
        [Browsable(false)]
        [Description("ITU zone")]
        public int ITUZ { get; set; }

        [Browsable(false)]
        public int Distance { get; set; }

        [Browsable(false)]
        public int Bearing { get; set; }

        /// <summary>
        /// The datagram the decode arrived in, its sender's address and port; set by the receiver.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public string UdpData { get; set; } = string.Empty;

        [Browsable(false)]
        [XmlIgnore]
        public string UdpIp { get; set; } = string.Empty;

        [Browsable(false)]
        [XmlIgnore]
        public int UdpPort { get; set; }

        [Browsable(false)]
        public int B4Date { get; set; }

        [Browsable(false)]
        public int B4Mode_id { get; set; }

        [Browsable(false)]
        public int B4Band_id { get; set; }

        #endregion

        private bool HasStatus(AlertType alertType) => ((AlertType)Status & alertType) == alertType;
    }

    /// <summary>
    /// One row of the udp table: a datagram as received, with its sender.
    /// </summary>
    public class UdpRecord
    {
        public UdpRecord(SQLiteDataReader sdr)
        {
            Data = sdr.GetStringSafe("data");
            Ip = sdr.GetStringSafe("ip");
            Port = sdr.GetInt32Safe("port");
        }

        public string Data { get; }
        public string Ip { get; }
        public int Port { get; }
    }

    /// <summary>
    /// A decode in short, listed per callsign by CallsignStats and shown as a grid row.
    /// </summary>
    public class DecodeRecordBrief
    {
        public DecodeRecordBrief(DecodeRecord rec)
        {
            Date = rec.Date;
            Time = rec.Time;
            Band = rec.BandVal;
            Mode = rec.ModeVal;
            DB = rec.DBVal;
            Source = rec.InstanceName;
        }

        public string Date { get; }
        public string Time { get; }
        public string Band { get; }
        public string Mode { get; }
        public string DB { get; }
        public string Source { get; }
    }
}
