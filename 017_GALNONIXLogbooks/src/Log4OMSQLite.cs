/*
 * Connects a radio logbook to a Log4OM SQLite database: lookups read the database, and new QSOs
 * are sent over UDP as ADIF text. The constructor calls Initialise, which opens the single SQLite
 * connection held in _dupeLogDb. Every read (last QSO, duplicate check, worked-before, record
 * count, full log list) queries TABLE1 through that connection, and Dispose closes it. Writing
 * does not touch the database: LogQSO builds an ADIF record, sends it by UDP and raises a result
 * event. LastQSO and QSOExists treat the stored FREQ as 1000 times the LogRecord.FREQ value.
 */
using GALNONIX.Common;
using GALNONIX.Common.DB;
using GALNONIX.Common.DateTimes;
using GALNONIX.Common.Ham;
using GALNONIX.Common.Mixed.DB;
using GALNONIX.Common.Strings;
using NLog;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Diagnostics;
using System.Globalization;
using System.Text;

namespace GALNONIX.Logbooks
{
    /// <summary>
    /// Holds one open database connection from construction onward, so each instance should be
    /// disposed to close it.
    /// </summary>
    public sealed class Log4OMSQLite : LogBook, ILogbook, IDisposable
    {
        private static readonly NLog.Logger Log = GALNONIX.Core.MyNLogger.LogManager(typeof(Log4OMSQLite).FullName);
        /// <summary>
        /// Set by Dispose(bool) so that a second Dispose call does nothing.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// Database for dupe check.
        /// </summary>
        private SQLite _dupeLogDb;
        private string _fullName;
        private string _longName;
        private int _qSOLoggedConfirmationTimeout = 30;
        private string _shortName;

        /// <summary>
        /// Because the constructor runs Initialise, a database that cannot be opened makes
        /// construction itself throw.
        /// </summary>
        public Log4OMSQLite() => this.Initialise();

        public string FullName
        {
            get => _fullName;
            set => _fullName = value;
        }

        public string LongName
        {
            get => _longName;
            set => _longName = value;
        }
        public int QSOLoggedConfirmationTimeout
        {
            get => _qSOLoggedConfirmationTimeout;
            set => _qSOLoggedConfirmationTimeout = value;
        }

        public string ShortName
        {
            get => _shortName;
            set => _shortName = value;
        }

        // Dispose() calls Dispose(true) 
        public void Dispose()
        {
            // Runs the real cleanup with disposing set to true, so the connection is closed as
            // well.
            this.Dispose(true);
            // tell the GC that the Dispose method has been called and it
            // doesn't need to call the destructor
            GC.SuppressFinalize(this);
        }

        // Loads the log book properties
        public void Initialise()
        {
            // These fixed names are what ToString prints as Name and Type.
            ShortName = "LOG";
            LongName = "LOG4OM";

            try
            {
                // The database path comes from Log4OMv1Lib.SQLiteLogFile(); every query in this
                // class goes through this one object.
                _dupeLogDb = new SQLite(Log4OMv1Lib.SQLiteLogFile(), false);
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                // Rethrows after logging, so no instance survives with _dupeLogDb left unset.
                throw;
            }
        }

        /// <summary>
        /// Gets the last logged QSO. Optionally filtered to a single callsign.
        /// </summary>
        /// <param name="callsign"></param>
        /// <returns></returns>
        public LogRecord LastQSO(string callsign = "")
        {
            // Starts empty, so a caller gets a blank record when nothing matches or the query
            // fails.
            var logRecord = new LogRecord();

            // The filter is a substring LIKE match, so "K1AB" also finds "K1ABC"; with no callsign
            // every row is a candidate, and the highest id wins.
            var filter = string.IsNullOrWhiteSpace(callsign) ? string.Empty : "WHERE (upper(CALL) like '%" + EscapeSql(callsign) + "%')";
            var query =
                "select CALL,MODE,BAND,FREQ,QSO_DATE,TIME_ON from TABLE1 " +
                filter +
                " ORDER BY id DESC LIMIT 1";
            try
            {
                using (var reader = _dupeLogDb.GetRows(query))
                {
                    // HasRows is checked first, so Read is called exactly once and only when a row
                    // exists.
                    if (reader != null && reader.HasRows)
                    {
                        var indexCALL = reader.GetOrdinal("CALL");
                        var indexMODE = reader.GetOrdinal("MODE");
                        var indexBAND = reader.GetOrdinal("BAND");
                        var indexFREQ = reader.GetOrdinal("FREQ");
                        var indexQSODATE = reader.GetOrdinal("QSO_DATE");
                        var indexTimeOn = reader.GetOrdinal("TIME_ON");

                        reader.Read();
                        logRecord.CALL = reader.GetStringSafe(indexCALL);
                        logRecord.MODE = reader.GetStringSafe(indexMODE);
                        logRecord.BAND = reader.GetStringSafe(indexBAND).ToLower();
                        // The stored FREQ is divided by 1000, so "14074" becomes "14.074". A value
                        // that will not parse throws here; the catch logs it, and the record
                        // returned keeps the CALL, MODE and BAND already set.
                        logRecord.FREQ = ((Convert.ToDouble(reader.GetStringSafe(indexFREQ)) / 1000)).ToString(CultureInfo.InvariantCulture);
                        logRecord.QSO_DATE = reader.GetStringSafe(indexQSODATE);
                        logRecord.TIME_ON = reader.GetStringSafe(indexTimeOn);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed. The caller gets an empty or partly filled
                // record, never an exception.
                Log.Error(ex);
            }

            return logRecord;
        }

        /// <summary>
        /// Logs QSO to Log4OM using UDP.
        /// </summary>
        /// <param name="logRecord"></param>
        public void LogQSO(LogRecord logRecord)
        {
            // Times the whole build-and-send, and the result is reported as Elapsed in the logged
            // event.
            var sw = Stopwatch.StartNew();
            // The record starts with the LogQso38 prefix, then the ADIF fields are appended in a
            // fixed order and closed with EOR. CQZ and ITUZ of zero or less are encoded as empty
            // strings.
            var sb = new StringBuilder(LogBookCommands.LogQso38);

            //callsign
            sb.Append(AdifLib.AdiEncodeField("CALL", logRecord.CALL, false));

            //QSO date
            sb.Append(AdifLib.AdiEncodeField("QSO_DATE", logRecord.QSO_DATE, false));

            //QSO date off
            sb.Append(AdifLib.AdiEncodeField("QSO_DATE_OFF", logRecord.QSO_DATE_OFF, false));

            //QSO time on
            sb.Append(AdifLib.AdiEncodeField("TIME_ON", logRecord.TIME_ON, false));

            //QSO time off
            sb.Append(AdifLib.AdiEncodeField("TIME_OFF", logRecord.TIME_OFF, false));

            //FREQ
            sb.Append(AdifLib.AdiEncodeField("FREQ", logRecord.FREQ, false));

            //FREQ_RX
            sb.Append(AdifLib.AdiEncodeField("FREQ_RX", logRecord.FREQ_RX, false));

            //BAND
            sb.Append(AdifLib.AdiEncodeField("BAND", logRecord.BAND, false));

            //BAND_RX
            sb.Append(AdifLib.AdiEncodeField("BAND_RX", logRecord.BAND_RX, false));

            //MODE
            sb.Append(AdifLib.AdiEncodeField("MODE", logRecord.MODE, false));

            //SUBMODE
            sb.Append(AdifLib.AdiEncodeField("SUBMODE", logRecord.SUBMODE, false));

            //RST_SENT
            sb.Append(AdifLib.AdiEncodeField("RST_SENT", logRecord.RST_SENT, false));
            //RST_RCVD
            sb.Append(AdifLib.AdiEncodeField("RST_RCVD", logRecord.RST_RCVD, false));

            //QSL_SENT
            sb.Append(AdifLib.AdiEncodeField("QSL_SENT", logRecord.QSL_SENT, false));

            //QSL_RCVD
            sb.Append(AdifLib.AdiEncodeField("QSL_RCVD", logRecord.QSL_RCVD, false));

            //LoTW_QSL_SENT
            sb.Append(AdifLib.AdiEncodeField("LOTW_QSL_SENT", logRecord.LOTW_QSL_SENT, false));
            //LoTW_QSL_RCVD
            sb.Append(AdifLib.AdiEncodeField("LOTW_QSL_RCVD", logRecord.LOTW_QSL_RCVD, false));

            //eQSL_QSL_SENT
            sb.Append(AdifLib.AdiEncodeField("EQSL_QSL_SENT", logRecord.EQSL_QSL_SENT, false));
            //eQSL_QSL_RCVD
            sb.Append(AdifLib.AdiEncodeField("EQSL_QSL_RCVD", logRecord.EQSL_QSL_RCVD, false));

            //QSLMSG
            sb.Append(AdifLib.AdiEncodeField("QSLMSG", logRecord.QSLMSG, false));

            //GRIDSQUARE
            sb.Append(AdifLib.AdiEncodeField("GRIDSQUARE", logRecord.GRIDSQUARE, false));

            //DISTANCE
            sb.Append(AdifLib.AdiEncodeField("DISTANCE", logRecord.DISTANCE, false));
            //ANT_AZ
            sb.Append(AdifLib.AdiEncodeField("ANT_AZ", logRecord.ANT_AZ, false));
            //TX_PWR
            sb.Append(AdifLib.AdiEncodeField("TX_PWR", AdifLib.TXPowerNoCharacters(logRecord.TX_PWR), false));
            //A_INDEX
            sb.Append(AdifLib.AdiEncodeField("A_INDEX", logRecord.A_INDEX, false));
            //K_INDEX
            sb.Append(AdifLib.AdiEncodeField("K_INDEX", logRecord.K_INDEX, false));
            //SFI
            sb.Append(AdifLib.AdiEncodeField("SFI", logRecord.SFI, false));

            //COMMENT
            sb.Append(AdifLib.AdiEncodeField("COMMENT", logRecord.COMMENT, false));
            //NAME
            sb.Append(AdifLib.AdiEncodeField("NAME", logRecord.NAME, false));
            //QTH
            sb.Append(AdifLib.AdiEncodeField("QTH", logRecord.QTH, false));

            //STATE
            sb.Append(AdifLib.AdiEncodeField("STATE", logRecord.STATE, false));
            //CQZ
            sb.Append(AdifLib.AdiEncodeField("CQZ", logRecord.CQZ > 0 ? logRecord.CQZ.ToString() : string.Empty, false));
            //ITUZ
            sb.Append(AdifLib.AdiEncodeField("ITUZ", logRecord.ITUZ > 0 ? logRecord.ITUZ.ToString() : string.Empty, false));

            //PFX
            sb.Append(AdifLib.AdiEncodeField("PFX", logRecord.PFX, false));
            //CONT
            sb.Append(AdifLib.AdiEncodeField("CONT", logRecord.CONT, false));
            //CNTY
            sb.Append(AdifLib.AdiEncodeField("CNTY", logRecord.CNTY, false));
            //ADDRESS
            sb.Append(AdifLib.AdiEncodeField("ADDRESS", logRecord.ADDRESS, false));
            //IOTA
            sb.Append(AdifLib.AdiEncodeField("IOTA", logRecord.IOTA, false));

            //DXCC
            sb.Append(AdifLib.AdiEncodeField("DXCC", logRecord.DXCC, false));
            //COUNTRY
            sb.Append(AdifLib.AdiEncodeField("COUNTRY", logRecord.COUNTRY, false));
            //SRX
            sb.Append(AdifLib.AdiEncodeField("SRX", logRecord.SRX, false));
            //STX
            sb.Append(AdifLib.AdiEncodeField("STX", logRecord.STX, false));
            //SRX_STRING
            sb.Append(AdifLib.AdiEncodeField("SRX_STRING", logRecord.SRX_STRING, false));
            //STX_STRING
            sb.Append(AdifLib.AdiEncodeField("STX_STRING", logRecord.STX_STRING, false));

            //STATION_CALLSIGN
            sb.Append(AdifLib.AdiEncodeField("STATION_CALLSIGN", logRecord.STATION_CALLSIGN, false));

            //QSO_COMPLETE
            sb.Append(AdifLib.AdiEncodeField("QSO_COMPLETE", logRecord.QSO_COMPLETE, false));

            //end of QSO
            sb.Append(LogBookCommands.EOR);

            // send the command
            var tcpResult = UdpSend(Log4OMv1Lib.InboundUdpIP(), Log4OMv1Lib.InboundUdpPort(),
                sb.ToString(), true);

            // Three outcomes: success with no reply reports an unknown status, success with a
            // reply quotes it, and failure reports the error code.
            var message = tcpResult.Success ?
                            (string.IsNullOrWhiteSpace(tcpResult.ReceivedText) ? "No reply from Log4OM. Status is unknown." :
                                $"Log4OM replied with: {tcpResult.ReceivedText}")
                            : $"Log4OM returned error; {tcpResult.ErrorCode}";
            
            // The outcome is raised as an event rather than returned, so callers must subscribe to
            // learn whether logging worked.
            OnQsoLoggedResult(new QsoLoggedResult { Success = tcpResult.Success, Message = message, Elapsed = sw.Elapsed });
        }

        /// <summary>
        /// Gets the count of records in the log.
        /// </summary>
        /// <returns></returns>
        public int LogRecordCount() => (int)_dupeLogDb.RecordCount("TABLE1");

        /// <summary>
        /// Widens the int from LogRecordCount, which casts the long count of TABLE1 rows to int.
        /// </summary>
        public long RecordCount() => LogRecordCount();

        /// <summary>
        /// True when TABLE1 and its CALL column can be read.
        /// </summary>
        public bool IsValidSchema()
        {
            try
            {
                // The value read is discarded. Only whether the query throws matters, so an empty
                // TABLE1 still counts as valid.
                _dupeLogDb.GetObject("SELECT CALL FROM TABLE1 LIMIT 1;");
                return true;
            }
            catch (SQLiteException)
            {
                // Only SQLiteException is turned into false; any other exception type propagates
                // to the caller.
                return false;
            }
        }

        /// <summary>
        /// Reads the entire log into memory on every call before building the history for one
        /// callsign.
        /// </summary>
        public QsoHistory QsoHistory(string callsign) => BuildQsoHistory(ReadLogToList(), callsign);

        /// <summary>
        /// Determines whether QSO is in database.
        /// </summary>
        /// <param name="rec"></param>
        /// <returns></returns>
        public bool QSOExists(LogRecord rec)
        {
            // rec.FREQ is parsed with the invariant culture and scaled to the stored form, so
            // "14.074" becomes 14074. A value that will not parse throws here, outside the try, to
            // the caller.
            var d = Convert.ToDouble(rec.FREQ, CultureInfo.InvariantCulture) * 1000;
            // Invariant culture keeps a decimal point in the SQL on any system.
            var freq = d.ToString(CultureInfo.InvariantCulture);

            // All five fields must match exactly. MODE and CALL are upper-cased only on the column
            // side, so rec.MODE and rec.CALL must already be upper case to match. FREQ is compared
            // as a number.
            var sql = "SELECT count(*) FROM TABLE1 " +
                      "WHERE " +
                      " (upper(MODE) = '" + EscapeSql(rec.MODE) + "') AND" +
                      " (FREQ = " + freq + ") AND" +
                      " (QSO_DATE = '" + EscapeSql(rec.QSO_DATE) + "') AND" +
                      " (TIME_ON = '" + EscapeSql(rec.TIME_ON) + "') AND" +
                      " (upper(CALL) = '" + EscapeSql(rec.CALL) + "')";

            try
            {
                var result = _dupeLogDb.GetIntValue(sql);
                // Any count of one or more, duplicates included, means the QSO exists.
                if (result >= 1)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                // A failed query is treated as "not found", which a caller cannot tell apart from
                // a real miss.
                return false;
            }

            return false;
        }

        /// <summary>
        /// Post log check
        /// </summary>
        /// <param name="logRecord"></param>
        /// <param name="timeoutSeconds"></param>
        /// <returns></returns>
        public QsoLoggedResult QsoLoggedCheck(LogRecord logRecord, int timeoutSeconds)
            => QsoLoggedCheck(QSOExists, logRecord, timeoutSeconds);

        /// <summary>
        /// Reads the log from the LOG4OM DB to a list of log records.
        /// </summary>
        /// <returns></returns>
        public List<LogRecord> ReadLogToList()
        {
            // Reads every row of TABLE1 with the columns needed for award and history checks.
            // There is no WHERE clause, so cost grows with log size.
            string sql = "SELECT CALL,DXCC,CONT,STATE,CNTY,CQZ,PFX,APP_PFXOLD,GRIDSQUARE," +
                         "BAND,FREQ,MODE,SUBMODE,QSO_DATE,LOTW_QSL_RCVD,EQSL_QSL_RCVD,QSL_RCVD," +
                         "STATION_CALLSIGN FROM TABLE1";
            string strCallsign;
            string strCONT;
            string strState;
            string strCounty;
            int iDXCC;
            int iCQZ;
            string strLOTW;
            string strEQSL;
            string strQSL;
            string strPREFIX;
            string strGRID;
            string strBand;
            string strMode;
            string strSubMode;
            string strQSODate;
            double dFreq;
            int DXCCWAE;
            // Set again for each row; it is kept outside the loop only as a working variable.
            var stationCallsign = string.Empty;

            // Presizes the list with a separate count query. That query runs outside the try, so
            // its failure propagates instead of being logged.
            var logRecords = new List<LogRecord>(LogRecordCount());
            try
            {
                using (var reader = _dupeLogDb.GetRows(sql))
                {
                    // No HasRows check is needed, because the while loop simply does not run on an
                    // empty result.
                    if (reader != null)
                    {
                        var indexCALL = reader.GetOrdinal("CALL");
                        var indexDXCC = reader.GetOrdinal("DXCC");
                        var indexCONT = reader.GetOrdinal("CONT");
                        var indexSTATE = reader.GetOrdinal("STATE");
                        var indexCNTY = reader.GetOrdinal("CNTY");
                        var indexCQZ = reader.GetOrdinal("CQZ");
                        var indexPFX = reader.GetOrdinal("PFX");
                        var indexPFXOLD = reader.GetOrdinal("APP_PFXOLD");
                        var indexGRIDSQUARE = reader.GetOrdinal("GRIDSQUARE");
                        var indexMODE = reader.GetOrdinal("MODE");
                        var indexSUBMODE = reader.GetOrdinal("SUBMODE");
                        var indexBAND = reader.GetOrdinal("BAND");
                        var indexFREQ = reader.GetOrdinal("FREQ");
                        var indexQSODATE = reader.GetOrdinal("QSO_DATE");
                        var indexLOTW = reader.GetOrdinal("LOTW_QSL_RCVD");
                        var indexEQSL = reader.GetOrdinal("EQSL_QSL_RCVD");
                        var indexQsl = reader.GetOrdinal("QSL_RCVD");
                        var stationCallsignIndex = reader.GetOrdinal("STATION_CALLSIGN");

                        while (reader.Read())
                        {
                            // Callsign, continent, prefix, mode and submode are upper-cased so
                            // later comparisons need no case handling; band is lower-cased.
                            strCallsign = reader.GetStringSafe(indexCALL).ToUpper();
                            // A missing or non-numeric DXCC becomes 0 instead of failing the row.
                            iDXCC = NumberLib.ParseIntSafe(reader.GetStringSafe(indexDXCC), 0);
                            strCONT = reader.GetStringSafe(indexCONT).ToUpper();
                            // State is upper-cased and stripped by HamMisc.StripComments; county
                            // is stripped but keeps its case.
                            strState = HamMisc.StripComments(reader.GetStringSafe(indexSTATE).ToUpper());
                            strCounty = HamMisc.StripComments(reader.GetStringSafe(indexCNTY));
                            iCQZ = reader.GetInt32Safe(indexCQZ);
                            strPREFIX = reader.GetStringSafe(indexPFX).ToUpper();
                            var strPrefixOld = reader.GetStringSafe(indexPFXOLD).ToUpper();
                            // The grid is cut to four characters, so "FN31pr" becomes "FN31",
                            // matching the four-character level used in WorkedB4.
                            strGRID = StringLib.Left(reader.GetStringSafe(indexGRIDSQUARE).ToUpper(), 4);
                            strMode = reader.GetStringSafe(indexMODE).ToUpper();
                            strSubMode = reader.GetStringSafe(indexSUBMODE).ToUpper();
                            strBand = reader.GetStringSafe(indexBAND).ToLower();
                            dFreq = NumberLib.ParseDoubleSafe(reader.GetStringSafe(indexFREQ), 0);
                            // The parsed value, 0 if unreadable, is multiplied by 1000, so "14074"
                            // gives 14074000. This scaled value is what goes into FREQ and into
                            // the band lookup below.
                            dFreq *= 1000;
                            if (string.IsNullOrWhiteSpace(strBand))
                            {
                                // When the row has no band, one is derived from the scaled
                                // frequency truncated to a whole number.
                                strBand = Band.BandString((long)dFreq);
                            }

                            // QSO_DATE is read as a date and formatted as ADIF; an unreadable
                            // value gives an empty string.
                            strQSODate = GALNONIX.Common.DateTimes.DateTimeLib.AdifDate(reader.GetDateTimeSafe(indexQSODATE), string.Empty);
                            strLOTW = reader.GetStringSafe(indexLOTW).ToUpper();
                            // Only "Y" or "TRUE" count as confirmed and become "Y"; anything else,
                            // including "N", becomes empty. The same rule is applied to eQSL and
                            // paper QSL below.
                            strLOTW = strLOTW == "Y" || strLOTW == "TRUE" ? "Y" : string.Empty;
                            strEQSL = reader.GetStringSafe(indexEQSL).ToUpper();
                            strEQSL = strEQSL == "Y" || strEQSL == "TRUE" ? "Y" : string.Empty;
                            strQSL = reader.GetStringSafe(indexQsl).ToUpper();
                            strQSL = strQSL == "Y" || strQSL == "TRUE" ? "Y" : string.Empty;
                            stationCallsign = reader.GetStringSafe(stationCallsignIndex).ToUpper();

                            // The DXCC/WAE entity comes from the base class, using the callsign,
                            // DXCC number and formatted date.
                            DXCCWAE = DxccWae(strCallsign, iDXCC, strQSODate);

                            var record = new LogRecord
                            {
                                CALL = strCallsign,
                                DXCC = iDXCC,
                                APP_DXCCWAE = DXCCWAE.ToString(),
                                CONT = strCONT,
                                STATE = strState,
                                CNTY = strCounty,
                                CQZ = iCQZ,
                                PFX = strPREFIX,
                                APP_PFXOLD = strPrefixOld,
                                GRIDSQUARE = strGRID,
                                BAND = strBand,
                                FREQ = dFreq.ToString(CultureInfo.InvariantCulture),
                                MODE = strMode,
                                SUBMODE = strSubMode,
                                QSO_DATE = strQSODate,
                                LOTW_QSL_RCVD = strLOTW,
                                EQSL_QSL_RCVD = strEQSL,
                                QSL_RCVD = strQSL,
                                STATION_CALLSIGN = stationCallsign
                            };
                            // Records are added as read, so a failure partway through keeps the
                            // earlier rows.
                            logRecords.Add(record);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged only. The caller receives whatever rows were read before the
                // failure, possibly none.
                Log.Error(ex);
            }

            return logRecords;
        }

        /// <summary>
        /// Writes the contents of the Log4OM log to a SQLite DB.
        /// </summary>
        /// <param name="db"></param>
        public int ToSqlite(SQLite db) => ToSqlite(ReadLogToList, db);

        /// <summary>
        /// Returns basic information for this logbook
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Each label is padded to 11 characters so the values line up. The Count line runs a
            // live database query.
            var sb = new StringBuilder();
            sb
                .AppendLine($"{"Name:".PadRight(11)} {ShortName}")
                .AppendLine($"{"Type:".PadRight(11)} {LongName}")
                .AppendLine(string.Format("{0} {1}", "ConfigDir:".PadRight(11), Log4OMv1Lib.ConfigDir()))
                .AppendLine(string.Format("{0} {1}", "Config:".PadRight(11), Log4OMv1Lib.ConfigFile()))
                .AppendLine(string.Format("{0} {1}", "Status:".PadRight(11), Log4OMv1Lib.StatusFile()))
                .AppendLine(string.Format("{0} {1}", "LogFile:".PadRight(11), Log4OMv1Lib.SQLiteLogFile()))
                .AppendLine(string.Format("{0} {1}", "DBStatus:".PadRight(11), Log4OMv1Lib.DBStatus()))
                .AppendLine(string.Format("{0} {1}", "Count:".PadRight(11), LogRecordCount()));

            return sb.ToString();
        }

        /// <summary>
        /// Queries the LOG4OM database to see if the callsign has been worked based on the details provided.
        /// </summary>
        /// <param name="callsign"></param>
        /// <param name="band"></param>
        /// <param name="mode"></param>
        /// <param name="grid"></param>
        /// <param name="dateThreshold"></param>
        /// <returns></returns>
        public (bool result, int count) WorkedB4(string callsign, string band, string mode, string grid, int dateThreshold)
        {
            string result;

            // Timing covers query building and execution and is reported as Elapsed in the event.
            var sw = Stopwatch.StartNew();

            // A null grid and grids shorter than four characters are dropped from the filter entirely,
            // and longer ones are cut to four, so matching is always at four-character square level.
            if (grid == null || grid.Length < 4) { grid = string.Empty; }
            if (grid.Length > 4) { grid = StringLib.Left(grid, 4); }

            var strMode = "";
            if (!string.IsNullOrWhiteSpace(mode))
            {
                // A blank mode adds no filter. A given mode is compared with the upper-cased
                // column, so it must already be upper case to match.
                strMode = "AND UPPER(MODE) = '" + EscapeSql(mode) + "'";
            }

            var strDate = string.Empty;
            // The threshold goes in as a bare number compared with QSO_DATE, for example 20200101;
            // IsValidDateThreshold in the base class decides whether the filter is used.
            if (IsValidDateThreshold(dateThreshold))
            {
                strDate = "AND QSO_DATE >= " + dateThreshold.ToString() + " ";
            }

            var strGrid = string.Empty;
            if (!string.IsNullOrWhiteSpace(grid))
            {
                // A prefix match, so "FN31" matches stored "FN31PR" and "FN31".
                strGrid = "AND GRIDSQUARE like '" + EscapeSql(grid) + "%'";
            }
            var strBand = string.Empty;
            if (!string.IsNullOrWhiteSpace(band))
            {
                // BandStartFrequency returns "min AND max", or an empty string for an unknown
                // band, which then is matched by its name only. BAND is compared upper-cased.
                strBand = (BandStartFrequency(band) == string.Empty ? string.Empty : "AND FREQ BETWEEN " + BandStartFrequency(band)) + " AND UPPER(BAND) = '" + EscapeSql(band.ToUpper()) + "'";
            }
            // The callsign filter is always present. A null callsign escapes to null and
            // concatenates as empty, giving UPPER(CALL) = ''.
            var strCallsign = "AND UPPER(CALL) = '" + EscapeSql(callsign) + "'";

            // "WHERE 1=1" lets every optional clause begin with AND whether or not earlier ones
            // were added.
            var sql2 = "SELECT count(QSO_DATE) FROM TABLE1 " +
                       "WHERE 1=1 " + strMode + " " + strDate + " " + strGrid + " " + strBand + " " + strCallsign + ";";
            result = _dupeLogDb.GetStringValue(sql2);

            // A count is always returned, so worked means a count above zero. The date value holds
            // the count, not a date.
            var date = result != string.Empty ? Convert.ToInt32(result) : 0;
            // A count query always returns a number, so an empty string only guards the
            // conversion; worked before means a count above zero.
            var wkb4 = date > 0;
            // The event carries the count in its Date field, and the same count is returned
            // alongside the flag.
            OnQsoB4Result(new QsoB4CheckResult { Result = wkb4, Date = date, Elapsed = sw.Elapsed });

            return (wkb4, date);
        }

        private static string BandStartFrequency(string band)
        {
            // Only both limits above zero make a usable range. For limits 3500 and 3800 the result
            // is "3500 AND 3800", which is spliced after BETWEEN.
            var limits = Band.BandLimitsKhz(band);
            var min = limits.Item1;
            var max = limits.Item2;
            return min > 0 && max > 0 ? $"{min} AND {max}" : string.Empty;
        }

        /// <summary>
        /// Doubles single quotes so values can sit inside quoted SQL literals, for example "O'NEIL"
        /// becomes "O''NEIL"; null stays null.
        /// </summary>
        private static string EscapeSql(string value) => value?.Replace("'", "''");

        private void Dispose(bool disposing)
        {
            // Makes repeated Dispose calls harmless.
            if (_disposed)
            {
                return;
            }

            // always check the disposing flag to see if it is safe to
            // access referenced objects - if disposing is false we are
            // being called by the GC within the FinalizeMethod
            if (disposing)
            {
                // the application has called Dispose and it is safe to
                // access referenced objects

                _dupeLogDb?.Close();
                // Closes before disposing. The null checks cover an instance whose database never
                // opened.
                _dupeLogDb?.Dispose();
            }

            // Marked disposed even on the finalizer path, where the connection is not touched.
            _disposed = true;
        }
    }
}
