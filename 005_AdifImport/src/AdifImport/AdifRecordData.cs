/*
 * Defines a value-type record of string properties, each named after an ADIF field tag such as
 * QSO_DATE, CALL, BAND or GRIDSQUARE. It holds no parsing or conversion logic, so every value
 * stays as text. Because it is a struct, assigning it copies all the fields.
 */
namespace AdifImport
{
    /// <summary>
    /// All properties default to null until set, and no field checks their format.
    /// </summary>
    internal struct AdifRecordData
    {
        public string QSO_DATE { get; set; }
        public string TIME_ON { get; set; }
        public string CALL { get; set; }
        public string MODE { get; set; }
        public string SUBMODE { get; set; }
        public string PFX { get; set; }
        public string FREQ { get; set; }
        public string BAND { get; set; }
        public string GRIDSQUARE { get; set; }
        public string VUCC_GRIDS { get; set; }
        public string DXCC { get; set; }
        public string CONT { get; set; }
        public string CNTY { get; set; }
        public string IOTA { get; set; }
        public string STATE { get; set; }
        public string CQZ { get; set; }
        public string ITUZ { get; set; }
        public string QSL_RCVD { get; set; }
        public string LOTW_QSL_RCVD { get; set; }
        public string EQSL_QSL_RCVD { get; set; }
        public string APP_QRZLOG_QSLDATE { get; set; }
        public string NAME { get; set; }
        public string QTH { get; set; }
        public string ADDRESS { get; set; }
        public string STATION_CALLSIGN { get; set; }
    }
}
