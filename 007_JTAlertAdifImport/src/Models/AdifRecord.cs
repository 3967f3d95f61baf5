/*
 * Holds one ADIF record as properties named after the ADIF field names. Every field is a string,
 * so dates, frequencies and zone numbers stay unparsed text until the import converts them.
 */
namespace JTAlert.AdifImport.Models;

/// <summary>
/// The fields of one ADIF record that the import reads, each as the raw field text.
/// </summary>
public class AdifRecord
{
    /// <summary>
    /// ADIF writes QSO_DATE as YYYYMMDD and TIME_ON as HHMM or HHMMSS.
    /// </summary>
    public string QSO_DATE { get; set; }
    public string TIME_ON { get; set; }
    public string CALL { get; set; }
    public string MODE { get; set; }
    public string SUBMODE { get; set; }
    public string PROP_MODE { get; set; }
    public string SAT_NAME { get; set; }
    public string PFX { get; set; }
    public string FREQ { get; set; }
    public string BAND { get; set; }
    public string GRIDSQUARE { get; set; }
    /// <summary>
    /// In ADIF this is a comma-separated list of grids.
    /// </summary>
    public string VUCC_GRIDS { get; set; }
    public string DXCC { get; set; }
    public string CNTY { get; set; }
    public string CONT { get; set; }
    public string IOTA { get; set; }
    public string STATE { get; set; }
    public string VE_PROV { get; set; }
    public string CQZ { get; set; }
    public string ITUZ { get; set; }
    public string QSL_RCVD { get; set; }
    public string LOTW_QSL_RCVD { get; set; }
    public string EQSL_QSL_RCVD { get; set; }
    /// <summary>
    /// The APP_ prefix marks an application-defined ADIF field.
    /// </summary>
    public string APP_QRZLOG_QSLDATE { get; set; }
    public string NAME { get; set; }
    public string QTH { get; set; }
    public string ADDRESS { get; set; }
    public string STATION_CALLSIGN { get; set; }
}
