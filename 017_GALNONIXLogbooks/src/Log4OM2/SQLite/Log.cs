/*
 * Reads QSO records from a SQLite logbook database and hands new QSOs to a receiving program over
 * UDP. Initialise opens the database wrapper in _sqlite, which every query method shares and
 * Dispose closes. LastQSO, QSOExists, WorkedB4, RecordCount and ReadLogToList each build SQL text
 * against the QSO table, with quoted values passed through SqlEscape. LogQSO encodes a record as
 * ADIF fields, sends it with the base class's UdpSend and reports the outcome through
 * OnQsoLoggedResult. QsoLoggedCheck hands QSOExists to the base class check, and QsoHistory and
 * ToSqlite both start from the full list that ReadLogToList builds.
 */
using GALNONIX.Common;
using GALNONIX.Common.DateTimes;
using GALNONIX.Common.DB;
using GALNONIX.Common.Ham;
using GALNONIX.Common.Mixed.DB;
using GALNONIX.Common.Strings;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using GALNONIX.Core;

namespace GALNONIX.Logbooks.Log4OM2.SQLite
{
    /// <summary>
    /// Logbook adapter for one SQLite file; the constructor opens the database at once, so any
    /// method can be called straight after construction.
    /// </summary>
    public sealed class Log : LogBook, ILogbook, IDisposable
    {

        /// <summary>
        /// One static logger shared by all instances; query methods that swallow exceptions write
        /// them here before returning their default result.
        /// </summary>
        private static readonly NLog.Logger log = MyNLogger.LogManager(typeof(Log).FullName);

        /// <summary>
        /// Set by Dispose(bool) so that a second Dispose call does nothing.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// Database wrapper created by Initialise and used by every query; closed and disposed in
        /// Dispose(bool).
        /// </summary>
        private GALNONIX.Common.DB.SQLite _sqlite;
        private string longName;
        private string shortName;

        /// <summary>
        /// Default of 30 returned by QSOLoggedConfirmationTimeout until it is set; QsoLoggedCheck
        /// in this class takes its timeout as a parameter instead.
        /// </summary>
        private int qsoLoggedConfirmationTimeout = 30;

        public Log(FileInfo file)
        {
            // If opening the database fails, Initialise rethrows, so the constructor fails and no
            // half-built instance is returned.
            Initialise(file);
        }

        public string LongName
        {
            get { return longName; }
            set { longName = value; }
        }

        public string ShortName
        {
            get { return shortName; }
            set { shortName = value; }
        }

        public int QSOLoggedConfirmationTimeout
        {
            get { return qsoLoggedConfirmationTimeout; }
            set { qsoLoggedConfirmationTimeout = value; }
        }

        /// <summary>
        ///     Dispose() calls Dispose(true)
        ///     Implements IDisposable.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        ///     Initialise members.
        /// </summary>
        /// <param name="file"></param>
        public void Initialise(FileInfo file)
        {
            ShortName = "Log4OM V2-SQLite";
            LongName = "Log4OM V2-SQLite";

            try
            {
                // Any failure here is logged and then rethrown unchanged to the caller.
                _sqlite = new GALNONIX.Common.DB.SQLite(file, false);
            }
            catch (Exception e)
            {
                log.Error(e);
                throw;
            }
        }

        /// <summary>
        ///     Get last QSO from log.
        /// </summary>
        /// <param name="callsign"></param>
        /// <returns></returns>
        public LogRecord LastQSO(string callsign = "")
        {
            
            // Returned empty when no row matches or when the query fails, so callers get a blank
            // record rather than null.
            var logresult = new LogRecord();
            // A null, empty or whitespace callsign drops the filter, giving the newest QSO in the
            // whole log.
            var where_callsign = string.IsNullOrWhiteSpace(callsign) ? string.Empty : "WHERE ORG_CALL = '" + SqlEscape(callsign) + "'";
            var query = "SELECT ORG_CALL, QSO_MODE, QSO_BAND, QSO_QRG, QSO_DATETIME FROM QSO " + where_callsign + " ORDER BY QSO_DATETIME DESC LIMIT 1;";

            try
            {
                // A null reader or one with no rows leaves logresult empty.
                using (var dr = _sqlite.GetRows(query))
                {
                    if (dr != null && dr.HasRows)
                    {
                        var callOrdinal = dr.GetOrdinal("ORG_CALL");
                        var modeOrdinal = dr.GetOrdinal("QSO_MODE");
                        var bandOrdinal = dr.GetOrdinal("QSO_BAND");
                        var freqOrdinal = dr.GetOrdinal("QSO_QRG");
                        var dateOrdinal = dr.GetOrdinal("QSO_DATETIME");

                        // Only one row is read, since the query sorts by QSO_DATETIME descending
                        // and keeps one row.
                        dr.Read();

                        logresult.CALL = dr.GetStringSafe(callOrdinal);
                        logresult.MODE = dr.GetStringSafe(modeOrdinal);
                        // The band is lower-cased, e.g. "20M" becomes "20m".
                        logresult.BAND = dr.GetStringSafe(bandOrdinal).ToLower();
                        // QSO_QRG is divided by 1000 and printed with a dot decimal, e.g. 14074
                        // becomes "14.074", whatever the local culture is.
                        logresult.FREQ = (dr.GetDoubleSafe(freqOrdinal) / 1000d).ToString(CultureInfo.InvariantCulture);

                        var dt = dr.GetDateTimeSafe(dateOrdinal);
                        logresult.QSO_DATE = DateTimeLib.AdifDate(dt);
                        logresult.TIME_ON = DateTimeLib.AdifTime(dt);
                    }
                }
            }
            catch (Exception e)
            {
                log.Error(e);
            }
            return logresult;
        }

        /// <summary>
        ///     Send Qso to UDP Port.
        /// </summary>
        /// <param name="logRecord"></param>
        public void LogQSO(LogRecord logRecord)
        {
            // Timing covers building the packet and the UDP send; the elapsed time goes into the
            // reported result.
            var stopWatch = Stopwatch.StartNew();

            // A fixed header text is followed by one ADIF field per record property and closed by
            // "<eor>"; TX_PWR passes through TXPowerNoCharacters before it is encoded.
            var pdu =
                @"XXXXDATA<EOH><QSO:9999 <COMP_ID:11 88888888888> <STATION_NAME:4 RRRR> <ISOTIME> <QSO_STARTTIME:15:20190606 015959> <WEBTIME> <CALL: >" +
                AdifLib.AdiEncodeField("CALL", logRecord.CALL) +
                AdifLib.AdiEncodeField("QSO_DATE", logRecord.QSO_DATE) +
                AdifLib.AdiEncodeField("QSO_DATE_OFF", logRecord.QSO_DATE_OFF) +
                AdifLib.AdiEncodeField("TIME_ON", logRecord.TIME_ON) +
                AdifLib.AdiEncodeField("TIME_OFF", logRecord.TIME_OFF) +
                AdifLib.AdiEncodeField("FREQ", logRecord.FREQ) +
                AdifLib.AdiEncodeField("FREQ_RX", logRecord.FREQ_RX) +
                AdifLib.AdiEncodeField("BAND", logRecord.BAND) +
                AdifLib.AdiEncodeField("BAND_RX", logRecord.BAND_RX) +
                AdifLib.AdiEncodeField("MODE", logRecord.MODE) +
                AdifLib.AdiEncodeField("SUBMODE", logRecord.SUBMODE) +
                AdifLib.AdiEncodeField("RST_SENT", logRecord.RST_SENT) +
                AdifLib.AdiEncodeField("RST_RCVD", logRecord.RST_RCVD) +
                AdifLib.AdiEncodeField("QSL_SENT", logRecord.QSL_SENT) +
                AdifLib.AdiEncodeField("QSL_RCVD", logRecord.QSL_RCVD) +
                AdifLib.AdiEncodeField("LOTW_QSL_SENT", logRecord.LOTW_QSL_SENT) +
                AdifLib.AdiEncodeField("LOTW_QSL_RCVD", logRecord.LOTW_QSL_RCVD) +
                AdifLib.AdiEncodeField("EQSL_QSL_SENT", logRecord.EQSL_QSL_SENT) +
                AdifLib.AdiEncodeField("EQSL_QSL_RCVD", logRecord.EQSL_QSL_RCVD) +
                AdifLib.AdiEncodeField("QSLMSG", logRecord.QSLMSG) +
                AdifLib.AdiEncodeField("GRIDSQUARE", logRecord.GRIDSQUARE) +
                AdifLib.AdiEncodeField("DISTANCE", logRecord.DISTANCE) +
                AdifLib.AdiEncodeField("ANT_AZ", logRecord.ANT_AZ) +
                AdifLib.AdiEncodeField("TX_PWR", AdifLib.TXPowerNoCharacters(logRecord.TX_PWR)) +
                AdifLib.AdiEncodeField("A_INDEX", logRecord.A_INDEX) +
                AdifLib.AdiEncodeField("K_INDEX", logRecord.K_INDEX) +
                AdifLib.AdiEncodeField("SFI", logRecord.SFI) +
                AdifLib.AdiEncodeField("COMMENT", logRecord.COMMENT) +
                AdifLib.AdiEncodeField("DXCC", logRecord.DXCC) +
                AdifLib.AdiEncodeField("COUNTRY", logRecord.COUNTRY) +
                AdifLib.AdiEncodeField("STATE", logRecord.STATE) +
                AdifLib.AdiEncodeField("CQZ", logRecord.CQZ) +
                AdifLib.AdiEncodeField("ITUZ", logRecord.ITUZ) +
                AdifLib.AdiEncodeField("PFX", logRecord.PFX) +
                AdifLib.AdiEncodeField("CONT", logRecord.CONT) +
                AdifLib.AdiEncodeField("CNTY", logRecord.CNTY) +
                AdifLib.AdiEncodeField("IOTA", logRecord.IOTA) +
                AdifLib.AdiEncodeField("NAME", logRecord.NAME) +
                AdifLib.AdiEncodeField("QTH", logRecord.QTH) +
                AdifLib.AdiEncodeField("ADDRESS", logRecord.ADDRESS) +
                AdifLib.AdiEncodeField("SRX", logRecord.SRX) +
                AdifLib.AdiEncodeField("STX", logRecord.STX) +
                AdifLib.AdiEncodeField("SRX_STRING", logRecord.SRX_STRING) +
                AdifLib.AdiEncodeField("STX_STRING", logRecord.STX_STRING) +
                AdifLib.AdiEncodeField("STATION_CALLSIGN", logRecord.STATION_CALLSIGN) +
                AdifLib.AdiEncodeField("QSO_COMPLETE", logRecord.QSO_COMPLETE) +
                "<eor>";

            // Address and port come from Log4OMv1Lib; the outcome is read from the returned
            // result's Success, ReceivedText and ErrorCode.
            var result = UdpSend(Log4OMv1Lib.InboundUdpIP(), Log4OMv1Lib.InboundUdpPort(), pdu, true);

            // On success with no reply the message is "Log entry success", and with reply "OK" it
            // is "Log entry success:OK"; on failure the error code is appended.
            string message = result.Success
                ? (string.IsNullOrWhiteSpace(result.ReceivedText) ? "Log entry success" : $"Log entry success:{result.ReceivedText}")
                : $"Log entry failure:{result.ErrorCode}";


            // The outcome goes out through this event on both success and failure, because the
            // method returns nothing.
            OnQsoLoggedResult(new QsoLoggedResult
            {
                Success = result.Success,
                Message = message,
                Elapsed = stopWatch.Elapsed
            });
        }

        /// <summary>
        ///     Fastest possible select on log.
        /// </summary>
        /// <returns></returns>
        public long RecordCount()
        {
            // The count comes from the wrapper for the QSO table; ReadLogToList also uses it as
            // its list capacity.
            return _sqlite.RecordCount("QSO");
        }

        /// <summary>
        /// Each call reads the full log again before building the history for one callsign.
        /// </summary>
        public QsoHistory QsoHistory(string callsign) => BuildQsoHistory(ReadLogToList(), callsign);

        /// <summary>
        ///     Does QSO exist in the underlying DB.
        /// </summary>
        /// <param name="rec"></param>
        /// <returns></returns>
        public bool QSOExists(LogRecord rec)
        {
            // FREQ is parsed with the invariant culture and throws on null, empty or non-numeric
            // text, outside the try block below.
            var freqIn = Convert.ToDouble(rec.FREQ, CultureInfo.InvariantCulture);
            // FREQ is scaled by 1000 and rounded to a whole number, e.g. "14.074" becomes "14074",
            // which is compared with QSO_QRG.
            var frq = $"{(freqIn * 1000):F0}";

            // The ADIF date (yyyyMMdd) is matched against the date part of QSO_DATETIME.
            string sSql =
                "SELECT COUNT(*) FROM QSO where QSO_MODE = '" + SqlEscape(rec.MODE) + "' and QSO_QRG = '" + frq + "' and strftime('%Y%m%d', QSO_DATETIME) = '" + SqlEscape(rec.QSO_DATE) + "'" +
                " and ORG_CALL = '" + SqlEscape(rec.CALL) + "';";

            // Mode, date and callsign must match exactly; SQLite's default text comparison is
            // case-sensitive.
            try
            {
                // Duplicate rows still give true, since any count of one or more counts as a
                // match.
                if (_sqlite.GetIntValue(sSql) >= 1)
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                // A failed query is logged and read as "not found".
                log.Error(e);
                return false;
            }
            return false;
        }

        /// <summary>
        /// Has QSO just sent to UDP Port been written to log.
        /// </summary>
        /// <param name="logRecord"></param>
        /// <param name="timeoutSeconds"></param>
        /// <returns></returns>
        public QsoLoggedResult QsoLoggedCheck(LogRecord logRecord, int timeoutSeconds)
        {
            // Passes this class's QSOExists as the test that the base class check applies to the
            // record.
            return QsoLoggedCheck(QSOExists, logRecord, timeoutSeconds);
        }

        /// <summary>
        /// Is schema details in our half-arsed requirements list.
        /// </summary>
        /// <returns></returns>
        public bool IsValidSchema()
        {
            try
            {
                // Only checks that a COMMENT column can be selected from QSO; no other column is
                // checked.
                _sqlite.GetObject("SELECT COMMENT FROM QSO LIMIT 1;");
                return true;
            }
            catch(SQLiteException)
            {
                // Only SQLiteException is caught here; any other exception reaches the caller.
                return false;
            }
        }

        /// <summary>
        /// Dump the log to a list.
        /// </summary>
        /// <returns></returns>
        public List<LogRecord> ReadLogToList()
        {
            // The capacity comes from RecordCount cast to int.
            var lstQso = new List<LogRecord>((int)RecordCount());

            try
            {
                using (var dr = _sqlite.GetRows(
                    "SELECT ORG_CALL, POSSIBLE_CTY_ORG, POSSIBLE_CONTINENT, POSSIBLE_STATE, POSSIBLE_COUNTY, POSSIBLE_CQ, POSSIBLE_PREF, GRIDSQUARE, QSO_MODE, QSO_SUBMODE, QSO_BAND, QSO_QRG, QSO_DATETIME, LOTW_RCVD, EQSL_RCVD, OQRS_RCVD, STATION_CALLSIGN FROM QSO;"))
                {

                    // A null reader gives an empty list.
                    if (dr != null)
                    {
                        
                        var callOrdinal = dr.GetOrdinal("ORG_CALL");
                        var dxccOrdinal = dr.GetOrdinal("POSSIBLE_CTY_ORG");
                        var contOrdinal = dr.GetOrdinal("POSSIBLE_CONTINENT");
                        var stateOrdinal = dr.GetOrdinal("POSSIBLE_STATE");
                        var cntyOrdinal = dr.GetOrdinal("POSSIBLE_COUNTY");
                        var CQZOrdinal = dr.GetOrdinal("POSSIBLE_CQ");
                        var prefixOrdinal = dr.GetOrdinal("POSSIBLE_PREF");
                        var gridOrdinal = dr.GetOrdinal("GRIDSQUARE");
                        var modeOrdinal = dr.GetOrdinal("QSO_MODE");
                        var submodeOrdinal = dr.GetOrdinal("QSO_SUBMODE");
                        var bandOrdinal = dr.GetOrdinal("QSO_BAND");
                        var freqOrdinal = dr.GetOrdinal("QSO_QRG");
                        var dateOrdinal = dr.GetOrdinal("QSO_DATETIME");
                        var lotwRcvdOrdinal = dr.GetOrdinal("LOTW_RCVD");
                        var eqslOrdinal = dr.GetOrdinal("EQSL_RCVD");
                        var qslOrdinal = dr.GetOrdinal("OQRS_RCVD");
                        var stationCallsignOrdinal = dr.GetOrdinal("STATION_CALLSIGN");


                        // Each row is normalised: text fields are upper-cased, the band is
                        // lower-cased and the QSL flags are reduced to "Y" or empty.
                        while (dr.Read())
                        {
                            var callsign = dr.GetStringSafe(callOrdinal).ToUpper();

                            // A missing or non-numeric DXCC value becomes 0.
                            var dxccId = NumberLib.ParseIntSafe(dr.GetStringSafe(dxccOrdinal), 0);

                            var continent = dr.GetStringSafe(contOrdinal).ToUpper();
                            // The state is upper-cased before comments are stripped; the county
                            // keeps its case.
                            var state = HamMisc.StripComments(dr.GetStringSafe(stateOrdinal).ToUpper());
                            var county = HamMisc.StripComments(dr.GetStringSafe(cntyOrdinal));
                            var CQZ = dr.GetInt32Safe(CQZOrdinal);
                            // pfxOld and pfx read the same column, so APP_PFXOLD and PFX get the
                            // same text.
                            var pfxOld = dr.GetStringSafe(prefixOrdinal).ToUpper();
                            var pfx = dr.GetStringSafe(prefixOrdinal).ToUpper();
                            // Only the first four characters of the grid are kept, e.g. "JO01AB"
                            // becomes "JO01".
                            var gridsquare = dr.GetStringSafe(gridOrdinal).ToUpper().Left(4);
                            var mode = dr.GetStringSafe(modeOrdinal).ToUpper();
                            var submode = dr.GetStringSafe(submodeOrdinal).ToUpper();
                            var band = dr.GetStringSafe(bandOrdinal).ToLower();
                            // QSO_QRG is read as a number, as LastQSO reads it, and multiplied by
                            // 1000; an empty value gives a frequency of 0.
                            var freq = dr.GetDoubleSafe(freqOrdinal);
                            freq = freq * 1000;
                            // The band is worked out from the scaled frequency only when the
                            // stored band is blank.
                            if (String.IsNullOrWhiteSpace(band))
                            {
                                band = Band.BandString((long)freq);
                            }

                            var adifDate = DateTimeLib.AdifDate(dr.GetDateTimeSafe(dateOrdinal));

                            var lotwQslRcvd = dr.GetStringSafe(lotwRcvdOrdinal).ToUpper();
                            // Only "Y" or "YES" in any case counts as received; any other value,
                            // including "N", becomes empty.
                            lotwQslRcvd = lotwQslRcvd == "Y" || lotwQslRcvd == "YES" ? "Y" : string.Empty;
                            var eqslQslRcvd = dr.GetStringSafe(eqslOrdinal).ToUpper();
                            eqslQslRcvd = eqslQslRcvd == "Y" || eqslQslRcvd == "YES" ? "Y" : string.Empty;
                            var qslRcvd = dr.GetStringSafe(qslOrdinal).ToUpper();
                            qslRcvd = qslRcvd == "Y" || qslRcvd == "YES" ? "Y" : string.Empty;

                            var stationCallsign = dr.GetStringSafe(stationCallsignOrdinal).ToUpper();

                            // The base class works out the WAE entity from the callsign, DXCC id
                            // and ADIF date.
                            int wae = DxccWae(callsign, dxccId, adifDate);

                            var lr = new LogRecord
                            {
                                CALL = callsign,
                                DXCC = dxccId,
                                APP_DXCCWAE = wae.ToString(),
                                CONT = continent,
                                STATE = state,
                                CNTY = county,
                                CQZ = CQZ,
                                PFX = pfx,
                                APP_PFXOLD = pfxOld,
                                GRIDSQUARE = gridsquare,
                                BAND = band,
                                FREQ = freq.ToString(CultureInfo.InvariantCulture),
                                MODE = mode,
                                SUBMODE = submode,
                                QSO_DATE = adifDate,
                                LOTW_QSL_RCVD = lotwQslRcvd,
                                EQSL_QSL_RCVD = eqslQslRcvd,
                                QSL_RCVD = qslRcvd,
                                STATION_CALLSIGN = stationCallsign
                            };

                            lstQso.Add(lr);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // An error partway through is logged, and the rows read so far are still returned.
                log.Error(e);
            }
            return lstQso;
        }

        /// <summary>
        /// Dump the log to the sqlite db passed to the method.
        /// </summary>
        /// <param name="db"></param>
        /// <returns></returns>
        public int ToSqlite(GALNONIX.Common.DB.SQLite db)
        {
            // Hands ReadLogToList to the base class as the source of records and returns the base
            // class's result.
            return ToSqlite(ReadLogToList, db);
        }

        /// <summary>
        /// ToString implementation.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // One "key=value" line per item with keys padded to 12 characters; building the text
            // runs the record count and the schema check against the database.
            var sb = new System.Text.StringBuilder();

            sb.AppendLine($"{"Short Name".PadRight(12)}={ShortName}");
            sb.AppendLine($"{"Long Name".PadRight(12)}={LongName}");

            sb.AppendLine($"{"Config Dir".PadRight(12)}={Log4OMv1Lib.ConfigDir()}");
            sb.AppendLine($"{"Config File".PadRight(12)}={Log4OMv1Lib.ConfigFile()}");
            sb.AppendLine($"{"Status File".PadRight(12)}={Log4OMv1Lib.StatusFile()}");
            sb.AppendLine($"{"DB File".PadRight(12)}={Log4OMv1Lib.SQLiteLogFile()}");
            sb.AppendLine($"{"DB Status".PadRight(12)}={Log4OMv1Lib.DBStatus()}");
            sb.AppendLine($"{"DB Records".PadRight(12)}={RecordCount()}");
            sb.AppendLine($"{"DB Schema".PadRight(12)}={IsValidSchema()}");
            return sb.ToString();
        }

        /// <summary>
        ///     Has the (worked before) criteria been met.
        /// </summary>
        /// <param name="callsign">">Callsign of the station</param>
        /// <param name="band">Band to use, Null for any band of DLL Setting</param>
        /// <param name="mode">Mode to use, Null for any mode of DLL Setting</param>
        /// <param name="grid">Grid to use, Null for any grid of DLL Setting</param>
        /// <param name="dateThreshold">Number of days to go back, Null for any date of DLL Setting</param>
        /// <returns>Success or failure and the date number of days they were worked since.</returns>
        public (bool result, int count) WorkedB4(string callsign, string band, string mode, string grid, int dateThreshold)
        {
            // The stopwatch times building and running the query for the reported result.
            var stopWatch = Stopwatch.StartNew();

            // A null grid and grids shorter than four characters are dropped from the filter; longer
            // ones are cut to four, e.g. "JO01AB" becomes "JO01".
            if (grid == null || grid.Length < 4)
            {
                grid = string.Empty;
            }

            if (grid.Length > 4)
            {
                grid = grid.Left(4);
            }

            // Each optional filter begins with AND, so the "WHERE 1 = 1" base stays valid whether
            // a filter is present or not.
            var strMode = "";
            if (!string.IsNullOrWhiteSpace(mode))
            {
                strMode = "AND QSO_MODE = '" + SqlEscape(mode) + "' ";
            }

            var strDays = "";
            // With a threshold of 30 only QSOs dated on or before the date 30 days ago are
            // counted.
            if (IsValidDateThreshold(dateThreshold))
            {
                strDays = "AND date(QSO_DATETIME) <= date('now', '-" + dateThreshold + " day') ";
            }

            var strGrid = "";
            if (!string.IsNullOrWhiteSpace(grid))
            {
                // Stored grids are also cut to four characters before comparing, so "JO01AB" in
                // the log matches "JO01".
                strGrid = "AND substr(GRIDSQUARE, 1, 4) = '" + SqlEscape(grid) + "' ";
            }

            var strBand = "";
            if (!string.IsNullOrWhiteSpace(band))
            {
                // A QSO matches the band if its QSO_QRG lies in the band's range or its stored
                // band name equals the given text.
                strBand = $"AND ({StrRangeFrqBand(band)} OR QSO_BAND = '{SqlEscape(band)}') ";
            }

            var strCall = "";
            // The callsign filter is always added; a null callsign escapes to null and
            // concatenates as an empty literal.
            strCall = "AND ORG_CALL = '" + SqlEscape(callsign) + "'";

            // COUNT(*) yields one row, so ORDER BY and LIMIT 1 do not change the count.
            var sSql = "SELECT COUNT(*) FROM QSO WHERE 1 = 1 " + strMode + " " + strDays + " " + strGrid + " " + strBand + " " + strCall + " ORDER by QSO_DATETIME desc LIMIT 1;";

            string result = _sqlite.GetStringValue(sSql);

            // A count above zero counts as worked; the count is returned with it.
            var count = result != String.Empty ? Convert.ToInt32(result) : 0;
            // The tuple pairs the worked flag with the raw count, e.g. three matching rows give
            // (true, 3).
            var ret = (count > 0, count);

            // The count is reported in the Date field of the event result.
            OnQsoB4Result(new QsoB4CheckResult
            {
                Result = ret.Item1,
                Date = ret.Item2,
                Elapsed = stopWatch.Elapsed
            });
            return ret;
        }

        /// <summary>
        /// Builds a SQL condition on QSO_QRG from Band.BandLimitsKhz; BETWEEN includes both limits,
        /// and the numbers are inserted unquoted.
        /// </summary>
        static string StrRangeFrqBand(string band)
        {
            var (bottom, top) = Band.BandLimitsKhz(band);

            if (bottom > 0 && top > 0)
            {
                // Used only when both limits are positive.
                return $@"QSO_QRG BETWEEN {bottom} and {top}";
            }

            // An unknown band gives no range: a clause that is never true, so only the stored
            // band name can match.
            return "0";


        }

        /// <summary>
        /// Doubles single quotes so a value such as "O'BRIEN" stays one SQL literal, "O''BRIEN";
        /// null stays null.
        /// </summary>
        private static string SqlEscape(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Only the first call acts; the database wrapper is closed and disposed only when called
        /// from Dispose().
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }
            if (disposing)
            {
                _sqlite?.Close();
                _sqlite?.Dispose();
            }

            //// Indicate that the instance has been disposed.
            _disposed = true;
        }
    }
}
