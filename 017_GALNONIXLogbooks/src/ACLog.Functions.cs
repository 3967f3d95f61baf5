/*
 * Connects a program to the ACLog logbook. It reads ACLog's QSO table through an OLE DB connection
 * opened at construction, and writes new QSOs by sending a field-per-line text message to ACLog's
 * TCP API instead of inserting rows. Read paths cover the last QSO, the full log as LogRecord
 * objects (which feeds QsoHistory and ToSqlite), record counts, an existence check and a
 * worked-before query. All of these build SQL text with single quotes doubled by SqlEscape.
 * Logging and worked-before outcomes are reported through OnQsoLoggedResult and OnQsoB4Result, and
 * QsoLoggedCheck polls QSOExists to confirm a sent QSO has reached the table.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using GALNONIX.Common;
using GALNONIX.Common.DateTimes;
using GALNONIX.Common.DB;
using GALNONIX.Common.Ham;
using GALNONIX.Common.Mixed.DB;
using GALNONIX.Common.Strings;
using NLog;

// ReSharper disable ArrangeVarKeywordToTypeName
// ReSharper disable UseStringInterpolation
#pragma warning disable 1591

namespace GALNONIX.Logbooks
{
    /// <summary>
    ///     Integration code for the ACLog logbook program
    /// </summary>
    public class ACLog : LogBook, ILogbook, IDisposable
    {
        /// <summary>
        /// One logger shared by all instances, named after the class's full type name.
        /// </summary>
        static readonly Logger logger = Core.MyNLogger.LogManager(typeof(ACLog).FullName);
        /// <summary>
        /// Default of 30, returned by QSOLoggedConfirmationTimeout until a caller sets it.
        /// </summary>
        int _qsoLoggedConfirmationTimeout = 30;
        /// <summary>
        /// Set once Dispose has run, so a second Dispose call does nothing.
        /// </summary>
        bool disposed;
        /// <summary>
        /// Connection to ACLog's log file, opened in Initialise; every read query in this class
        /// goes through it, and Dispose closes it.
        /// </summary>
        OLEDB lb;
        string fullName;
        string longName;


        /// <summary>
        ///     Constructor
        /// </summary>
        public ACLog()
        {
            // Because the log is opened here, a failure to open it is logged and then thrown out
            // of new ACLog().
            Initialise(); /* Initialise the logBook object */
        }

        public string FullName
        {
            get { return fullName; }
            set { fullName = value; }
        }

        public string LongName
        {
            get { return longName; }
            set { longName = value; }
        }


        /// <summary>
        /// Timeout between processing when looking for QSO that has been logged
        /// </summary>
        public int QSOLoggedConfirmationTimeout
        {
            get { return _qsoLoggedConfirmationTimeout; }
            set { _qsoLoggedConfirmationTimeout = value; }
        }

        public string ShortName { get; set; }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Initialise names and open the log database
        /// </summary>
        public void Initialise()
        {
            ShortName = "ACLog";
            LongName = "ACLog Windows logbook";
            try
            {
                // The database path comes from ACLogLib.LogFile().
                lb = new OLEDB(ACLogLib.LogFile(), false);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                // Rethrows with the original stack trace, since without lb none of the query
                // methods can work.
                throw;
            }
        }

        /// <summary>
        /// Return most recent log record. Pass a callsign to get most recent QSO with that callsign
        /// </summary>
        /// <param name="callsign">Callsign for requried last log record</param>
        /// <returns></returns>
        public LogRecord LastQSO(string callsign = "")
        {
            LogRecord lastLogRecord = new LogRecord();
            DateTime qsoDate;

            // An empty or whitespace callsign adds no filter, so the newest QSO in the whole log
            // is returned.
            string callsignWhere = string.IsNullOrWhiteSpace(callsign) ? string.Empty : " WHERE fldCallsign = '" + SqlEscape(callsign) + "'";
            // TOP 1 with descending order on fldQSODateTime selects the single most recent row.
            string lastQSOSql = "SELECT TOP 1 * FROM tblQSODetails" + callsignWhere + " ORDER BY fldQSODateTime DESC";

            try
            {
                using (OleDbDataReader lastQSO = lb.GetRows(lastQSOSql))
                {
                    // With no rows the empty LogRecord created above is returned, never null.
                    if (lastQSO != null && lastQSO.HasRows)
                    {
                        // Column ordinals are looked up once by name, so the reads below do not
                        // depend on column order.
                        int i_CALL     = lastQSO.GetOrdinal("fldCallsign");
                        int i_MODE     = lastQSO.GetOrdinal("fldMode");
                        int i_BAND     = lastQSO.GetOrdinal("fldBand");
                        int i_FREQ     = lastQSO.GetOrdinal("fldFrequency");
                        int i_QSO_DATE = lastQSO.GetOrdinal("fldQSODate");
                        int i_TIME_ON  = lastQSO.GetOrdinal("fldTimeOn");

                        // Only one Read is needed because the query returns at most one row.
                        lastQSO.Read();

                        lastLogRecord.CALL = lastQSO.GetStringSafe(i_CALL);
                        lastLogRecord.MODE = lastQSO.GetStringSafe(i_MODE);
                        lastLogRecord.BAND = lastQSO.GetStringSafe(i_BAND);
                        lastLogRecord.FREQ = lastQSO.GetStringSafe(i_FREQ);
                        string dateValue = lastQSO.GetStringSafe(i_QSO_DATE);
                        string timeValue = lastQSO.GetStringSafe(i_TIME_ON);
                        // ACLog stores date and time in separate text columns, year first as the
                        // rest of this file writes and reads them. For example, "2021/03/05" and
                        // "07:04:30" parse as 5 March 2021 07:04:30. If parsing fails, the
                        // exception is caught below and CALL, MODE, BAND and FREQ are already
                        // filled while the dates stay empty.
                        qsoDate = DateTime.ParseExact(dateValue + " " + timeValue, "yyyy/MM/dd HH:mm:ss",
                            CultureInfo.InvariantCulture);

                        lastLogRecord.QSO_DATE = DateTimeLib.AdifDate(qsoDate, string.Empty);
                        lastLogRecord.TIME_ON = DateTimeLib.AdifTime(qsoDate, string.Empty);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            // Errors are logged, not thrown, so callers always get a record, possibly partly
            // filled or empty.
            return lastLogRecord;
        }

        /// <summary>
        /// Log QSO to logbook
        /// </summary>
        /// <param name="logRecord">QSO to log</param>
        public void LogQSO(LogRecord logRecord)
        {
            // Times the whole send so the result can report Elapsed.
            Stopwatch swTimer = Stopwatch.StartNew();
            StringBuilder sb = new StringBuilder();

            // Each field becomes one line through EncodeField; ADIF dates and times are converted
            // to ACLog's forms by the ACLogLib helpers before encoding.
            sb.AppendLine(ACLogLib.EncodeField("call", logRecord.CALL));
            sb.AppendLine(ACLogLib.EncodeField("date", ACLogLib.DateFromAdifDate(logRecord.QSO_DATE)));
            sb.AppendLine(ACLogLib.EncodeField("time_on", ACLogLib.TimeFromAdifTime(logRecord.TIME_ON)));
            sb.AppendLine(ACLogLib.EncodeField("time_off", ACLogLib.TimeFromAdifTime(logRecord.TIME_OFF)));
            sb.AppendLine(ACLogLib.EncodeField("frequency", logRecord.FREQ));

            // The band is sent without its suffix, as given by Band.BandNoSuffix.
            sb.AppendLine(ACLogLib.EncodeField("band", Band.BandNoSuffix(logRecord.BAND)));

            sb.AppendLine(ACLogLib.EncodeField("mode", logRecord.MODE));
            sb.AppendLine(ACLogLib.EncodeField("rst_sent", logRecord.RST_SENT));
            sb.AppendLine(ACLogLib.EncodeField("rst_recv", logRecord.RST_RCVD));
            // Power is passed through AdifLib.TXPowerNoCharacters before being sent.
            sb.AppendLine(ACLogLib.EncodeField("tx_pwr", AdifLib.TXPowerNoCharacters(logRecord.TX_PWR)));
            sb.AppendLine(ACLogLib.EncodeField("state", logRecord.STATE));
            sb.AppendLine(ACLogLib.EncodeField("cnty", ACLogLib.CntyNameFromAdifCnty(logRecord.CNTY)));
            // Zones of zero or below are sent as empty values instead of "0"; the same rule
            // applies to the ITU zone on the next line.
            sb.AppendLine(ACLogLib.EncodeField("zone", logRecord.CQZ > 0 ? logRecord.CQZ.ToString() : string.Empty));
            sb.AppendLine(ACLogLib.EncodeField("itu_zone", logRecord.ITUZ > 0 ? logRecord.ITUZ.ToString() : string.Empty));
            sb.AppendLine(ACLogLib.EncodeField("pfx", logRecord.PFX));
            sb.AppendLine(ACLogLib.EncodeField("continent", logRecord.CONT));

            // These three fields are left out entirely when blank, whereas the fields above are
            // always sent, even when empty.
            if (!string.IsNullOrWhiteSpace(logRecord.GRIDSQUARE))
                sb.AppendLine(ACLogLib.EncodeField("gridsquare", logRecord.GRIDSQUARE));
            if (!string.IsNullOrWhiteSpace(logRecord.COMMENT))
                sb.AppendLine(ACLogLib.EncodeField("comment", logRecord.COMMENT));
            if (!string.IsNullOrWhiteSpace(logRecord.NAME))
                sb.AppendLine(ACLogLib.EncodeField("name", logRecord.NAME));

            // Appended after every field, this line ends the message sent to the API.
            sb.AppendLine(@"\LOG\");

            // The whole message goes out in one send with a one-second timeout; any reply text is
            // kept in ReceivedText.
            TcpResult tcpResult = TcpSend("ACLog API", ACLogLib.TcpPort(), sb.ToString(), timeoutMs: 1000, stripMessageCrlf: true);

            // Picks one of three texts: sent with no reply, sent with the reply appended, or the
            // TCP error code.
            string message = tcpResult.Success
                ? string.IsNullOrWhiteSpace(tcpResult.ReceivedText)
                    ? "Log message sent"
                    : "Log message sent, response \"" + tcpResult.ReceivedText
                : $"Problem sending log message, TCP error {tcpResult.ErrorCode}";

            // Success reflects only the TCP send, not that the row exists in the table;
            // QsoLoggedCheck is the way to confirm that.
            OnQsoLoggedResult(new QsoLoggedResult{Success = tcpResult.Success, Message = message, Elapsed = swTimer.Elapsed});
        }

        /// <summary>
        /// The long count is cast to int; ReadLogToList also uses this value as its list's starting
        /// capacity.
        /// </summary>
        public int LogRecordCount()
        {
            return (int) lb.RecordCount("tblQSODetails");
        }

        /// <summary>
        /// Returns the same count widened back to long.
        /// </summary>
        public long RecordCount() => LogRecordCount();

        /// <summary>
        /// True when the QSO table and its callsign column can be read.
        /// </summary>
        public bool IsValidSchema()
        {
            // A missing table or fldCallsign column makes the query throw OleDbException; other
            // exception types are not caught and reach the caller.
            try
            {
                lb.GetObject("SELECT TOP 1 fldCallsign FROM tblQSODetails");
                return true;
            }
            catch (OleDbException)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the entire log on every call and lets BuildQsoHistory pick out the callsign's
        /// entries.
        /// </summary>
        public QsoHistory QsoHistory(string callsign) => BuildQsoHistory(ReadLogToList(), callsign);

        /// <summary>
        /// Used to see whether a particular QSO appears in the log. A primary use of this is to see if the
        /// QSO has been successfully posted
        /// </summary>
        /// <param name="rec">QSO to look for</param>
        /// <returns></returns>
        public bool QSOExists(LogRecord rec)
        {
            // The frequency goes into the SQL unquoted, so it is checked as an invariant-culture
            // number first; when it is not a number, the query below is skipped and the method
            // returns false.
            string FREQ = rec.FREQ;
            bool freqIsNumber = double.TryParse(FREQ, NumberStyles.Float, CultureInfo.InvariantCulture, out _);
            // Turns an ADIF date into ACLog's year-first text, for example 20210305 to
            // "2021/03/05".
            string QSO_DATE = StringLib.Left(rec.QSO_DATE, 4) + "/" + StringLib.Mid(rec.QSO_DATE, 4, 2) + "/" + StringLib.Right(rec.QSO_DATE, 2);
            // Turns an ADIF time the same way, for example 070430 to "07:04:30".
            string TIME_ON = StringLib.Left(rec.TIME_ON, 2) + ":" + StringLib.Mid(rec.TIME_ON, 2, 2) + ":" + StringLib.Right(rec.TIME_ON, 2);

            // LIKE with % on both sides matches contained text, so mode, date, time and callsign
            // match as substrings, while the frequency must be exactly equal.
            string lastQSOSql = "SELECT COUNT(*) FROM tblQSODetails where " +
                                "fldMode LIKE '%" + SqlEscape(rec.MODE) + "%'" +
                                " AND fldFrequency = " + FREQ +
                                " AND fldQSODate like '%" + SqlEscape(QSO_DATE) + "%'" +
                                " AND fldTimeOn LIKE '%" + SqlEscape(TIME_ON) + "%'" +
                                " AND fldCallsign LIKE '%" + SqlEscape(rec.CALL) + "%'";
            try
            {
                OLEDB.CloseOpenConnection(lb.Connection);

                // Any count of one or more counts as found; duplicates still return true.
                if (freqIsNumber && lb.GetIntValue(lastQSOSql) >= 1)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Query errors are logged and read as "not found" instead of being thrown.
                logger.Error(ex);
                return false;
            }
            return false;
        }

        /// <summary>
        /// Check if QSO has been logged and if not either try again or provide timeout.
        /// </summary>
        /// <param name="logRecord"></param>
        /// <param name="timeoutSeconds">Timesout after this amount of time</param>
        /// <returns></returns>
        public QsoLoggedResult QsoLoggedCheck(LogRecord logRecord, int timeoutSeconds)
        {
            // Hands QSOExists to the base overload as the check to repeat for this record until
            // the timeout.
            return QsoLoggedCheck(QSOExists, logRecord, timeoutSeconds);
        }

        /// <summary>
        /// Read entire log as a list
        /// </summary>
        /// <returns>List</returns>
        public List<LogRecord> ReadLogToList()
        {
            string bandFromFreq;
            string qsoDate;

            // Sized from a separate count query, so reading the list costs two queries.
            List<LogRecord> lr = new List<LogRecord>(LogRecordCount());

            try
            {
                using (OleDbDataReader recordSet = lb.GetRows("SELECT * FROM tblQSODetails;"))
                {
                    // A null reader leaves the list empty.
                    if (recordSet != null)
                    {
                        int i_CALL         = recordSet.GetOrdinal("fldCallsign");
                        // DXCC and prefix both read fldDXCCPfx: DXCC parses it as an integer (0
                        // when it is not numeric), while PFX and APP_PFXOLD keep it as upper-case
                        // text.
                        int i_DXCC         = recordSet.GetOrdinal("fldDXCCPfx");
                        int i_CONT         = recordSet.GetOrdinal("fldContinent");
                        int i_STATE        = recordSet.GetOrdinal("fldState");
                        int i_CNTY         = recordSet.GetOrdinal("fldCnty");
                        int i_CQZ          = recordSet.GetOrdinal("fldZone");
                        int i_PFX          = recordSet.GetOrdinal("fldDXCCPfx");
                        int i_GRIDSQUARE   = recordSet.GetOrdinal("fldLOC");
                        int i_MODE         = recordSet.GetOrdinal("fldMode");
                        int i_BAND         = recordSet.GetOrdinal("fldBand");
                        int i_FREQ         = recordSet.GetOrdinal("fldFrequency");
                        int i_QSO_DATE     = recordSet.GetOrdinal("fldQSODate");
                        int i_STATION_CALL = recordSet.GetOrdinal("StationCallsign");
                        int i_QSL_RCVD     = recordSet.GetOrdinal("fldQSL");

                        while (recordSet.Read())
                        {
                            string callsign       = recordSet.GetStringSafe(i_CALL).ToUpper();
                            int    dxccCode       = NumberLib.ParseIntSafe(recordSet.GetStringSafe(i_DXCC), 0);
                            string contintent     = recordSet.GetStringSafe(i_CONT).ToUpper();
                            // State and county go through HamMisc.StripComments, and the state is
                            // also upper-cased.
                            string state          = HamMisc.StripComments(recordSet.GetStringSafe(i_STATE).ToUpper());
                            string county         = HamMisc.StripComments(recordSet.GetStringSafe(i_CNTY));
                            int    cqZone         = NumberLib.ParseIntSafe(recordSet.GetStringSafe(i_CQZ), 0);
                            string ap_prefixOld   = recordSet.GetStringSafe(i_PFX).ToUpper();
                            string prefix         = recordSet.GetStringSafe(i_PFX).ToUpper();
                            // Only the first four grid characters are kept, upper-cased; for
                            // example jn97mm becomes JN97.
                            string gridSquare     = StringLib.Left(recordSet.GetStringSafe(i_GRIDSQUARE).ToUpper(), 4);
                            string mode           = recordSet.GetStringSafe(i_MODE).ToUpper();
                            string submode        = string.Empty;
                            double freqMHz        = NumberLib.ParseDoubleSafe(recordSet.GetStringSafe(i_FREQ), 0);
                            /*    Hz                             */ freqMHz       *= 1000000.0;
                            // The band is derived from the frequency in Hz, for example 14.074 MHz
                            // becomes 14074000 Hz. FREQ below is filled from this same variable,
                            // so it holds the Hz value as invariant text.
                            bandFromFreq          = Band.BandString((long) freqMHz);
                            // When no band matches, for example when an unparsable frequency gave
                            // 0, the stored band text with "unknown" appended is used instead.
                            if (string.IsNullOrWhiteSpace(bandFromFreq)) bandFromFreq = recordSet.GetStringSafe(i_BAND) + "unknown";
                            qsoDate               = recordSet.GetStringSafe(i_QSO_DATE);
                            // Removing the slashes turns "2021/03/05" into the ADIF form 20210305.
                            qsoDate               = qsoDate.Replace("/", string.Empty);
                            string qslFlags       = recordSet.GetStringSafe(i_QSL_RCVD).ToUpper();
                            string qsl_rcvd       = string.Empty;
                            string lotw_qsl_rcvd  = string.Empty;
                            string eqsl_qsl_rcvd  = string.Empty;
                            // Each letter in fldQSL sets its own flag: E for QSL_RCVD, L for LoTW
                            // and Q for eQSL, so several can be set together.
                            if (qslFlags.Contains("E")) qsl_rcvd = "Y";
                            if (qslFlags.Contains("L")) lotw_qsl_rcvd = "Y";
                            if (qslFlags.Contains("Q")) eqsl_qsl_rcvd = "Y";
                            string station_callsign = recordSet.GetStringSafe(i_STATION_CALL).ToUpper();

                            // The date passed here is the slash-free ADIF form built above.
                            int ap_dxccWae = DxccWae(callsign, dxccCode, qsoDate);

                            LogRecord r = new LogRecord
                            {
                                CALL = callsign,
                                DXCC = dxccCode,
                                APP_DXCCWAE = ap_dxccWae.ToString(),
                                CONT = contintent,
                                STATE = state,
                                CNTY = county,
                                CQZ = cqZone,
                                PFX = prefix,
                                APP_PFXOLD = ap_prefixOld,
                                GRIDSQUARE = gridSquare,

                                BAND = bandFromFreq,
                                FREQ = freqMHz.ToString(CultureInfo.InvariantCulture),
                                MODE = mode,
                                SUBMODE = submode,
                                QSO_DATE = qsoDate,

                                LOTW_QSL_RCVD = lotw_qsl_rcvd,
                                EQSL_QSL_RCVD = eqsl_qsl_rcvd,
                                QSL_RCVD = qsl_rcvd,

                                STATION_CALLSIGN = station_callsign
                            };

                            lr.Add(r);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An error stops the read; it is logged and the records read so far are returned.
                logger.Error(ex);
            }
            return lr;
        }

        /// <summary>
        /// Builds on-disk sqlite log based on the log file.
        /// 
        /// Open and close db within to allow all and multiple sqlite opens
        /// </summary>
        /// <param name="db"></param>
        public int ToSqlite(Common.DB.SQLite db)
        {
            // Passes ReadLogToList as the source of records and lets the base method fill db.
            return ToSqlite(ReadLogToList, db);
        }

        /// <summary>
        /// Return as ToString()
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            // PadRight only pads and never cuts, so labels of 11 characters or more are followed
            // directly by the colon.
            sb.AppendLine("Name:".PadRight(11) + ": " + ShortName);
            sb.AppendLine("Long Name:".PadRight(11) + ": " + LongName);

            sb.AppendLine("Config Dir:".PadRight(11) + string.Format(": {0}", ACLogLib.ConfigDir()));
            sb.AppendLine("Config file:".PadRight(11) + string.Format(": {0}", ACLogLib.ConfigFile()));
            sb.AppendLine("Log file:".PadRight(11) + string.Format(": {0}", ACLogLib.LogFile()));
            sb.AppendLine("TCP port:".PadRight(11) + string.Format(": {0}", ACLogLib.TcpPort()));
            sb.AppendLine("API enabled:".PadRight(11) + string.Format(": {0}", ACLogLib.ApiEnabled()));
            // Runs a count query against the log every time ToString is called.
            sb.AppendLine("Record count:".PadRight(11) + string.Format(": {0}", LogRecordCount()));

            return sb.ToString();
        }

        /// <summary>
        /// Checks if callsign has been worked before.
        /// Tuple contains: true if found in database, date in ADIF format
        /// 
        /// Date contains zero if QSO not worked before
        /// </summary>
        /// <param name="callsign"></param>
        /// <returns></returns>
        public (bool result, int count) WorkedB4(string callsign, string band, string mode, string grid, int dateThreshold)
        {
            string FoundDate;
            bool   FoundAny;
            int    DateFiltered;

            // Times the lookup so the reported result carries Elapsed.
            Stopwatch swTimer = Stopwatch.StartNew();

            // A null grid and grids shorter than 4 characters are ignored, and longer ones are cut
            // to 4 so they compare with LEFT(fldLoc, 4). For example, JN97MM becomes JN97.
            if (grid == null || grid.Length < 4) grid = string.Empty;
            if (grid.Length > 4) grid = StringLib.Left(grid, 4);

            // An empty filter is the true term 1=1, so the AND chain stays valid.
            string modeWhere = " 1=1 ";
            if (!string.IsNullOrWhiteSpace(mode)) modeWhere = " fldMode = '" + SqlEscape(mode) + "' ";

            string qsoDateWhere = " 1=1 ";
            // Only QSOs after the threshold date are kept; the comparison is on text, which
            // follows date order because the stored dates are fixed-width and year-first.
            if (IsValidDateThreshold(dateThreshold)) qsoDateWhere = " fldQSODate > '" + ACLogLib.DateFromAdifDate(dateThreshold) + "' ";

            string gridWhere = " 1=1 ";
            if (!string.IsNullOrWhiteSpace(grid)) gridWhere = "LEFT(fldLoc, 4) = '" + SqlEscape(grid) + "' ";

            string bandWhere = " 1=1 ";
            // A band matches either on the band column without its suffix or on a frequency inside
            // the band's limits; for limits of 14 and 14.35 the term reads "fldFrequency BETWEEN
            // 14 AND 14.35".
            if (!string.IsNullOrWhiteSpace(band)) bandWhere = " ( fldBand = '" + SqlEscape(Band.BandNoSuffix(band)) + "'" + (BandRange(band) == string.Empty ? string.Empty : " OR fldFrequency BETWEEN " + BandRange(band)) + " ) ";

            // The callsign is matched as a substring, so logged calls that contain it with added
            // prefixes or suffixes also count.
            string callsignWhere = $"( fldCallsign LIKE '%{SqlEscape(callsign)}%' )";

            // TOP 1 with descending fldQSODate gives the latest matching QSO date.
            string sql = $"SELECT TOP 1 fldQSODate FROM tblQSODetails WHERE {modeWhere} AND {qsoDateWhere} AND {gridWhere} AND {bandWhere} AND {callsignWhere} ORDER BY fldQSODate DESC";
            // An empty result means no matching QSO was found.
            FoundDate    = lb.GetStringValue(sql);
            FoundAny     = FoundDate != string.Empty;
            // A found date is converted to its ADIF form as an integer, for example "2021/03/05"
            // to 20210305; otherwise the value is 0.
            DateFiltered = FoundDate != string.Empty ? Convert.ToInt32(ACLogLib.DateToAdifDate(FoundDate)) : 0;

            // The same values are both reported through OnQsoB4Result and returned; the tuple's
            // second item holds that date.
            OnQsoB4Result(new QsoB4CheckResult{Result = FoundAny, Date = DateFiltered, Elapsed = swTimer.Elapsed});

            return (FoundAny, DateFiltered);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Guards against running the cleanup twice.
            if (disposed)
                return;
            // The connection is closed and then disposed only on the explicit Dispose path.
            if (disposing)
            {
                lb?.Close();
                lb?.Dispose();
            }
            disposed = true;
        }

        /// <summary>
        /// Frequency limits of a band in MHz, empty when the band is unknown
        /// </summary>
        static string BandRange(string band)
        {
            (double lowMhz, double highMhz) = Band.BandLimitsMhz(band);
            // Both limits must be positive; otherwise an empty string is returned and WorkedB4
            // then matches on the band column alone.
            if (lowMhz > 0d && highMhz > 0d)
                return string.Format("{0} AND {1}", lowMhz, highMhz);
            return string.Empty;
        }

        static string SqlEscape(string value)
        {
            // Doubles each single quote so the value stays inside a quoted SQL literal; a null
            // value comes back as null and is concatenated as empty text.
            return value?.Replace("'", "''");
        }
    }
}
