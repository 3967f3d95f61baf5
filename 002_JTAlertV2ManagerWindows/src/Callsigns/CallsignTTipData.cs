/*
 * Flat, mutable record of one callsign's location, zone, decode, band and confirmation details
 * plus a set of boolean alert flags, read and written through public properties with no logic of
 * its own.
 */
using System;

namespace JTAlertV2.Manager.Windows.Callsigns;
public class CallsignTTipData
{
    /// <summary>
    /// The null! initializer only silences nullable warnings: each string property is still null at
    /// runtime until assigned, so readers must not assume a value is present.
    /// </summary>
    public string Callsign { get; set; } = null!;
    public string Country { get; set; } = null!;
    public int Dxcc { get; set; }
    public string Cont { get; set; } = null!;
    public string State { get; set; } = null!;
    public string Prov { get; set; } = null!;
    public int CQZ { get; set; }
    public int ITUZ { get; set; }
    public string Grid { get; set; } = null!;
    public string Prefix { get; set; } = null!;
    public string MarathonCountry { get; set; } = null!;
    public int MarathonZone { get; set; }
    public int Distance { get; set; }
    public int Bearing { get; set; }
    public string Decode { get; set; } = null!;
    public int DF { get; set; }
    public int DB { get; set; }
    public double DT { get; set; }
    public string Band { get; set; } = null!;
    public string Freq { get; set; } = null!;
    public string Mode { get; set; } = null!;
    public bool IsOnline { get; set; }
    public bool IsLotw { get; set; }
    public bool IsEqsl { get; set; }
    public bool IsOqrs { get; set; }
    public bool IsB4 { get; set; }
    /// <summary>
    /// These dates are plain strings, so no parsing or format is enforced here; only the DateTime
    /// property at the end is typed.
    /// </summary>
    public string LotwDate { get; set; } = null!;
    public string EqslDate { get; set; } = null!;
    public string OqrsDate { get; set; } = null!;
    public string B4Date { get; set; } = null!;
    public string LastQso { get; set; } = null!;
    // Alert flags
    public bool IsAlertDxcc { get; set; }
    public bool IsAlertState { get; set; }
    public bool IsAlertProv { get; set; }
    public bool IsAlertCont { get; set; }
    public bool IsAlertCQZ { get; set; }
    public bool IsAlertITUZ { get; set; }
    public bool IsAlertGrid { get; set; }
    public bool IsAlertPrefix { get; set; }
    public bool IsAlertMarathonCountry { get; set; }
    public bool IsAlertMarathonZone { get; set; }
    /// <summary>
    /// The three wanted-call flags are independent booleans; nothing here stops more than one being
    /// true at once.
    /// </summary>
    public bool IsWantedCall1 { get; set; }
    public bool IsWantedCall2 { get; set; }
    public bool IsWantedCall3 { get; set; }
    public bool IsAtnoDxcc { get; set; }
    public bool IsAtnoState { get; set; }
    public bool IsAtnoProv { get; set; }
    /// <summary>
    /// Holds DateTime.MinValue until assigned.
    /// </summary>
    public DateTime DateTime { get; set; }
}
