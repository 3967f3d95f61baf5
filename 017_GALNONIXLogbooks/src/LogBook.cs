using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using NLog;

namespace GALNONIX.Logbooks
{
    /// <summary>
    /// What every logbook shares: sending a QSO to the running logging program by TCP or UDP,
    /// polling the log until a QSO shows up, copying the log into SQLite, QSO history and the
    /// two result events.
    /// </summary>
    public abstract class LogBook
    {
        static readonly Logger logger = Core.MyNLogger.LogManager(typeof(LogBook).FullName);

        /// <summary>
        /// Pause between two looks into the log while QsoLoggedCheck waits.
        /// </summary>
        const int QsoLoggedPollMs = 500;

        /// <summary>
        /// How long UdpSend waits for a reply.
        /// </summary>
        const int UdpReplyTimeoutMs = 1000;

        const string SqliteTable = "CREATE TABLE IF NOT EXISTS log (CALL TEXT, DXCC INTEGER, APP_DXCCWAE TEXT, CONT TEXT, STATE TEXT, CNTY TEXT, CQZ INTEGER, PFX TEXT, APP_PFXOLD TEXT, GRIDSQUARE TEXT, BAND TEXT, FREQ TEXT, MODE TEXT, SUBMODE TEXT, QSO_DATE TEXT, TIME_ON TEXT, LOTW_QSL_RCVD TEXT, EQSL_QSL_RCVD TEXT, QSL_RCVD TEXT, STATION_CALLSIGN TEXT)";

        static readonly string[] SqliteColumns = { "CALL", "DXCC", "APP_DXCCWAE", "CONT", "STATE", "CNTY", "CQZ", "PFX", "APP_PFXOLD", "GRIDSQUARE", "BAND", "FREQ", "MODE", "SUBMODE", "QSO_DATE", "TIME_ON", "LOTW_QSL_RCVD", "EQSL_QSL_RCVD", "QSL_RCVD", "STATION_CALLSIGN" };

        /// <summary>
        /// WAE-only entities of the Worked All Europe list that a call prefix shows inside their
        /// DXCC entity. No numbering for them is given anywhere, so they are numbered from 1001 up.
        /// </summary>
        static readonly (string Prefix, int Dxcc, int Wae)[] WaeEntities =
        {
            ("IT9", 248, 1001), ("IG9", 248, 1002), ("IH9", 248, 1002), ("4U1V", 206, 1003), ("TA1", 390, 1004)
        };

        static readonly HashSet<string> AnalogModes = new HashSet<string> { "CW", "SSB", "USB", "LSB", "AM", "FM" };

        public event EventHandler<QsoLoggedResult> QsoLogged;

        public event EventHandler<QsoB4CheckResult> QsoB4Checked;

        protected void OnQsoLoggedResult(QsoLoggedResult result) => QsoLogged?.Invoke(this, result);

        protected void OnQsoB4Result(QsoB4CheckResult result) => QsoB4Checked?.Invoke(this, result);

        /// <summary>
        /// A threshold of 0 or less means no date limit.
        /// </summary>
        protected static bool IsValidDateThreshold(int dateThreshold) => dateThreshold > 0;

        /// <summary>
        /// The DXCC entity, or the WAE entity when the call lies in one of the WAE-only entities.
        /// </summary>
        protected static int DxccWae(string callsign, int dxcc, string adifDate)
        {
            foreach (var wae in WaeEntities)
                if (wae.Dxcc == dxcc && (callsign ?? string.Empty).StartsWith(wae.Prefix, StringComparison.OrdinalIgnoreCase))
                    return wae.Wae;
            return dxcc;
        }

        /// <summary>
        /// Sends text to a logging program listening on this machine and waits up to timeoutMs
        /// for its reply. With stripMessageCrlf the text goes as one line.
        /// </summary>
        protected static TcpResult TcpSend(string name, int port, string text, int timeoutMs = 1000, bool stripMessageCrlf = false)
        {
            var result = new TcpResult();
            try
            {
                if (stripMessageCrlf)
                    text = text.Replace("\r", string.Empty).Replace("\n", string.Empty);
                using (var client = new TcpClient())
                {
                    client.Connect(IPAddress.Loopback, port);
                    client.SendTimeout = timeoutMs;
                    client.ReceiveTimeout = timeoutMs;
                    NetworkStream stream = client.GetStream();
                    byte[] data = Encoding.UTF8.GetBytes(text + "\r\n");
                    stream.Write(data, 0, data.Length);
                    result.ReceivedText = ReadReply(stream);
                }
            }
            catch (Exception ex) when (ex is SocketException || ex is IOException || ex is ArgumentException)
            {
                logger.Warn(ex, "{0}: TCP send to port {1} failed", name, port);
                result.Success = false;
                result.ErrorCode = (ex as SocketException)?.ErrorCode ?? -1;
                result.ErrorText = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// No reply within the receive timeout is not an error.
        /// </summary>
        static string ReadReply(NetworkStream stream)
        {
            var buffer = new byte[8192];
            try
            {
                int read = stream.Read(buffer, 0, buffer.Length);
                return Encoding.UTF8.GetString(buffer, 0, read).Trim();
            }
            catch (IOException)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Sends text as one UDP datagram; with waitForReply, a reply received within one second
        /// goes into ReceivedText.
        /// </summary>
        protected static TcpResult UdpSend(string ip, int port, string text, bool waitForReply)
        {
            var result = new TcpResult();
            try
            {
                using (var udp = new UdpClient())
                {
                    udp.Client.ReceiveTimeout = UdpReplyTimeoutMs;
                    udp.Connect(ip, port);
                    byte[] data = Encoding.UTF8.GetBytes(text);
                    udp.Send(data, data.Length);
                    if (waitForReply)
                    {
                        try
                        {
                            var remote = new IPEndPoint(IPAddress.Any, 0);
                            result.ReceivedText = Encoding.UTF8.GetString(udp.Receive(ref remote)).Trim();
                        }
                        catch (SocketException ex) when (ex.SocketErrorCode == SocketError.TimedOut)
                        {
                        }
                    }
                }
            }
            catch (Exception ex) when (ex is SocketException || ex is ArgumentException)
            {
                logger.Warn(ex, "UDP send to {0}:{1} failed", ip, port);
                result.Success = false;
                result.ErrorCode = (ex as SocketException)?.ErrorCode ?? -1;
                result.ErrorText = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Looks for the record with qsoExists until it is found or timeoutSeconds have passed.
        /// </summary>
        protected static QsoLoggedResult QsoLoggedCheck(Func<LogRecord, bool> qsoExists, LogRecord logRecord, int timeoutSeconds)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (true)
            {
                if (qsoExists(logRecord))
                    return new QsoLoggedResult { Success = true, Elapsed = sw.Elapsed, Message = logRecord.ToString() };
                if (sw.Elapsed.TotalSeconds >= timeoutSeconds)
                    return new QsoLoggedResult { Success = false, Elapsed = sw.Elapsed, Message = logRecord + " not found in the log" };
                Thread.Sleep(QsoLoggedPollMs);
            }
        }

        /// <summary>
        /// Writes the records readLog returns into table "log" of db (created when absent), in one
        /// transaction; returns the number written.
        /// </summary>
        protected static int ToSqlite(Func<List<LogRecord>> readLog, Common.DB.SQLite db)
        {
            List<LogRecord> records = readLog();
            db.ExecuteNonQuery(SqliteTable);
            using (SQLiteTransaction transaction = db.Connection.BeginTransaction())
            using (var insert = new SQLiteCommand($"INSERT INTO log ({string.Join(",", SqliteColumns)}) VALUES (@{string.Join(",@", SqliteColumns)})", db.Connection, transaction))
            {
                foreach (LogRecord r in records)
                {
                    object[] values = { r.CALL, r.DXCC, r.APP_DXCCWAE, r.CONT, r.STATE, r.CNTY, r.CQZ, r.PFX, r.APP_PFXOLD, r.GRIDSQUARE, r.BAND, r.FREQ, r.MODE, r.SUBMODE, r.QSO_DATE, r.TIME_ON, r.LOTW_QSL_RCVD, r.EQSL_QSL_RCVD, r.QSL_RCVD, r.STATION_CALLSIGN };
                    insert.Parameters.Clear();
                    for (int i = 0; i < SqliteColumns.Length; i++)
                        insert.Parameters.AddWithValue("@" + SqliteColumns[i], values[i]);
                    insert.ExecuteNonQuery();
                }
                transaction.Commit();
            }
            return records.Count;
        }

        /// <summary>
        /// Counts the QSOs with callsign per mode and band, and collects the bands worked and
        /// confirmed with the callsign and with its DXCC entity, state, continent and CQ zone.
        /// </summary>
        protected static QsoHistory BuildQsoHistory(List<LogRecord> log, string callsign)
        {
            string call = (callsign ?? string.Empty).Trim().ToUpper();
            List<LogRecord> own = log.Where(r => r.CALL == call).ToList();
            LogRecord like = own.LastOrDefault() ?? new LogRecord { CALL = call, DXCC = -1, CQZ = -1, CONT = null };
            var history = new QsoHistory
            {
                Mode = new QsoHistory.ModeCounts(),
                Band = new QsoHistory.BandModeCounts(),
                BandsWorked = BandLists(log, like, false),
                BandsConfirmed = BandLists(log, like, true)
            };
            foreach (LogRecord r in own)
            {
                Count(history.Mode, r);
                QsoHistory.ModeCounts band = BandCounts(history.Band, r.BAND);
                if (band != null)
                    Count(band, r);
            }
            return history;
        }

        static QsoHistory.EntityModeBandList BandLists(List<LogRecord> log, LogRecord like, bool confirmed)
        {
            QsoHistory.ModeBandList Bands(Func<LogRecord, bool> match)
            {
                var list = new QsoHistory.ModeBandList();
                foreach (LogRecord r in log.Where(r => match(r) && (!confirmed || r.QSL_RCVD == "Y" || r.LOTW_QSL_RCVD == "Y" || r.EQSL_QSL_RCVD == "Y")))
                {
                    list.Any.Add(r.BAND);
                    if (IsDigital(r)) list.Digital.Add(r.BAND);
                    if (IsMode(r, "JT9")) list.JT9.Add(r.BAND);
                    if (IsMode(r, "JT65")) list.JT65.Add(r.BAND);
                    if (IsMode(r, "MSK144")) list.MSK144.Add(r.BAND);
                }
                return list;
            }

            return new QsoHistory.EntityModeBandList
            {
                Callsign = Bands(r => r.CALL == like.CALL),
                Dxcc = Bands(r => r.DXCC == like.DXCC),
                State = Bands(r => !string.IsNullOrEmpty(r.STATE) && r.STATE == like.STATE && r.DXCC == like.DXCC),
                Continent = Bands(r => r.CONT == like.CONT),
                CqZone = Bands(r => r.CQZ == like.CQZ)
            };
        }

        static void Count(QsoHistory.ModeCounts counts, LogRecord r)
        {
            counts.Any++;
            if (IsDigital(r)) counts.Digital++;
            if (IsMode(r, "JT9")) counts.JT9++;
            if (IsMode(r, "JT65")) counts.JT65++;
            if (IsMode(r, "MSK144")) counts.MSK144++;
        }

        static bool IsMode(LogRecord r, string mode) => string.Equals(r.MODE, mode, StringComparison.OrdinalIgnoreCase) || string.Equals(r.SUBMODE, mode, StringComparison.OrdinalIgnoreCase);

        static bool IsDigital(LogRecord r) => !string.IsNullOrWhiteSpace(r.MODE) && !AnalogModes.Contains(r.MODE.ToUpper());

        static QsoHistory.ModeCounts BandCounts(QsoHistory.BandModeCounts b, string band)
        {
            switch ((band ?? string.Empty).ToLower())
            {
                case "160m": return b.B160;
                case "80m": return b.B80;
                case "60m": return b.B60;
                case "40m": return b.B40;
                case "30m": return b.B30;
                case "20m": return b.B20;
                case "17m": return b.B17;
                case "15m": return b.B15;
                case "12m": return b.B12;
                case "10m": return b.B10;
                case "6m": return b.B6;
                case "4m": return b.B4;
                case "2m": return b.B2;
                default: return null;
            }
        }
    }
}
