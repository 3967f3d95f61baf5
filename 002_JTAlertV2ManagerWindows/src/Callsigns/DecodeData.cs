/*
 * Mutable carrier for one decoded message: callsign, location, zones, signal, band and mode
 * details, both MyDxcc and Dxcc, and a low-confidence flag.
 */
using System;

namespace JTAlertV2.Manager.Windows.Callsigns;

public class DecodeData
{
    /// <summary>
    /// Unlike CallsignTTipData, strings here are declared nullable, so consumers are warned to
    /// check for null.
    /// </summary>
    public string? Callsign { get; set; }
    public bool LowConfidence { get; set; }
    /// <summary>
    /// Stays Guid.Empty unless the creator assigns one; nothing here generates it.
    /// </summary>
    public Guid Id { get; set; }
    public int MyDxcc { get; set; }
    public int Dxcc { get; set; }
    public string? Country { get; set; }
    public string? CountryShort { get; set; }
    public string? Cont { get; set; }
    public string? State { get; set; }
    public string? Prov { get; set; }
    public int CQZ { get; set; }
    public int ITUZ { get; set; }
    public string? Grid { get; set; }
    public string? Prefix { get; set; }
    public string? MthonCountry { get; set; }
    public int MthonZone { get; set; }
    public int Distance { get; set; }
    public int Bearing { get; set; }
    public string? Message { get; set; }
    public int DF { get; set; }
    public int DB { get; set; }
    public double DT { get; set; }
    public string? Band { get; set; }
    public string? Freq { get; set; }
    public string? Mode { get; set; }

}
