using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using GALNONIX.Common;
using GALNONIX.Common.DateTimes;
using GALNONIX.Common.Ham;
using GALNONIX.Common.Mixed.DB;
using GALNONIX.Common.Strings;
using MySql.Data.MySqlClient;

namespace GALNONIX.Logbooks.Log4OM2.MySQL
{
    /// <summary>
    /// The ILogbook members over the log4om table the other half reads: ADIF-named columns, FREQ
    /// in kHz, QSO_DATE holding date and time. New QSOs go to Log4OM by UDP, as with its SQLite log.
    /// </summary>
    public sealed partial class Log
    {
        /// <summary>
        /// Sends the record as ADIF to Log4OM's UDP inbound port; the outcome is raised through
        /// OnQsoLoggedResult.
        /// </summary>
        public void LogQSO(LogRecord logRecord)
        {
            var stopWatch = Stopwatch.StartNew();
            var result = UdpSend(Log4OMv1Lib.InboundUdpIP(), Log4OMv1Lib.InboundUdpPort(), LogBookCommands.LogQso38 + logRecord.ToAdif(), true);
            string message = result.Success
                ? (string.IsNullOrWhiteSpace(result.ReceivedText) ? "Log entry success" : $"Log entry success:{result.ReceivedText}")
                : $"Log entry failure:{result.ErrorCode}";
            OnQsoLoggedResult(new QsoLoggedResult { Success = result.Success, Message = message, Elapsed = stopWatch.Elapsed });
        }

        /// <summary>
        /// Matches callsign, mode, frequency to the kHz and the date of the record.
        /// </summary>
        public bool QSOExists(LogRecord rec)
        {
            try
            {
                return Count("`CALL` = @call AND MODE = @mode AND ROUND(FREQ) = @freq AND DATE(QSO_DATE) = @date",
                    ("@call", rec.CALL), ("@mode", rec.MODE),
                    ("@freq", Math.Round(Convert.ToDouble(rec.FREQ, CultureInfo.InvariantCulture) * 1000d)),
                    ("@date", DateTime.ParseExact(rec.QSO_DATE, "yyyyMMdd", CultureInfo.InvariantCulture))) >= 1;
            }
            catch (Exception e)
            {
                _logger.Error(e);
                return false;
            }
        }

        public QsoLoggedResult QsoLoggedCheck(LogRecord logRecord, int timeoutSeconds)
        {
            return QsoLoggedCheck(QSOExists, logRecord, timeoutSeconds);
        }

        /// <summary>
        /// Counts the QSOs with callsign; mode, band (its name or a frequency within it), the first
        /// four grid characters and a minimum age in days narrow the count when given.
        /// </summary>
        public (bool result, int count) WorkedB4(string callsign, string band, string mode, string grid, int dateThreshold)
        {
            var stopWatch = Stopwatch.StartNew();
            var where = "`CALL` = @call";
            var args = new List<(string, object)> { ("@call", callsign) };
            if (!string.IsNullOrWhiteSpace(mode))
            {
                where += " AND MODE = @mode";
                args.Add(("@mode", mode));
            }
            if (!string.IsNullOrWhiteSpace(band))
            {
                var (bottom, top) = Band.BandLimitsKhz(band);
                where += " AND (BAND = @band OR FREQ BETWEEN @bottom AND @top)";
                args.AddRange(new (string, object)[] { ("@band", band), ("@bottom", bottom), ("@top", top) });
            }
            if (grid != null && grid.Length >= 4)
            {
                where += " AND LEFT(GRIDSQUARE, 4) = @grid";
                args.Add(("@grid", grid.Left(4)));
            }
            if (IsValidDateThreshold(dateThreshold))
            {
                where += " AND DATE(QSO_DATE) <= CURDATE() - INTERVAL @days DAY";
                args.Add(("@days", dateThreshold));
            }

            var count = Count(where, args.ToArray());
            OnQsoB4Result(new QsoB4CheckResult { Result = count > 0, Date = count, Elapsed = stopWatch.Elapsed });
            return (count > 0, count);
        }

        /// <summary>
        /// The whole log as records, FREQ in Hz as the SQLite logs give it. An error part way
        /// through is logged and the records read so far are returned.
        /// </summary>
        public List<LogRecord> ReadLogToList()
        {
            var records = new List<LogRecord>();
            try
            {
                using (var dr = qso.GetRows("SELECT `CALL`, DXCC, CONT, STATE, CNTY, CQZ, PFX, GRIDSQUARE, BAND, FREQ, MODE, SUBMODE, QSO_DATE, LOTW_QSL_RCVD, EQSL_QSL_RCVD, QSL_RCVD, STATION_CALLSIGN FROM " + Translations.log4om))
                {
                    while (dr.Read())
                    {
                        var callsign = dr.GetStringSafe("CALL").ToUpper();
                        var dxcc = dr.GetInt32Safe("DXCC");
                        var freq = dr.GetDoubleSafe("FREQ") * 1000d;
                        var band = dr.GetStringSafe("BAND").ToLower();
                        var qsoDate = dr.GetDateTimeSafe("QSO_DATE");
                        var pfx = dr.GetStringSafe("PFX").ToUpper();
                        records.Add(new LogRecord
                        {
                            CALL = callsign,
                            DXCC = dxcc,
                            APP_DXCCWAE = DxccWae(callsign, dxcc, DateTimeLib.AdifDate(qsoDate)).ToString(),
                            CONT = dr.GetStringSafe("CONT").ToUpper(),
                            STATE = HamMisc.StripComments(dr.GetStringSafe("STATE").ToUpper()),
                            CNTY = HamMisc.StripComments(dr.GetStringSafe("CNTY")),
                            CQZ = dr.GetInt32Safe("CQZ"),
                            PFX = pfx,
                            APP_PFXOLD = pfx,
                            GRIDSQUARE = dr.GetStringSafe("GRIDSQUARE").ToUpper().Left(4),
                            BAND = string.IsNullOrWhiteSpace(band) ? Band.BandString((long)freq) : band,
                            FREQ = freq.ToString(CultureInfo.InvariantCulture),
                            MODE = dr.GetStringSafe("MODE").ToUpper(),
                            SUBMODE = dr.GetStringSafe("SUBMODE").ToUpper(),
                            QSO_DATE = DateTimeLib.AdifDate(qsoDate),
                            TIME_ON = DateTimeLib.AdifTime(qsoDate),
                            LOTW_QSL_RCVD = Received(dr.GetStringSafe("LOTW_QSL_RCVD")),
                            EQSL_QSL_RCVD = Received(dr.GetStringSafe("EQSL_QSL_RCVD")),
                            QSL_RCVD = Received(dr.GetStringSafe("QSL_RCVD")),
                            STATION_CALLSIGN = dr.GetStringSafe("STATION_CALLSIGN").ToUpper()
                        });
                    }
                }
            }
            catch (MySqlException e)
            {
                _logger.Error(e);
            }
            return records;
        }

        public int ToSqlite(GALNONIX.Common.DB.SQLite db)
        {
            return ToSqlite(ReadLogToList, db);
        }

        public QsoHistory QsoHistory(string callsign) => BuildQsoHistory(ReadLogToList(), callsign);

        /// <summary>
        /// Only "Y" or "YES", in any case, counts as received.
        /// </summary>
        private static string Received(string value)
        {
            value = value.ToUpper();
            return value == "Y" || value == "YES" ? "Y" : string.Empty;
        }

        private int Count(string where, params (string Name, object Value)[] args)
        {
            using (var conn = new MySqlConnection(ConnString))
            using (var cmd = new MySqlCommand("SELECT COUNT(*) FROM " + Translations.log4om + " WHERE " + where, conn))
            {
                foreach (var (name, value) in args)
                    cmd.Parameters.AddWithValue(name, value);
                conn.Open();
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
        }
    }
}
