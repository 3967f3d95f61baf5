using System;
using System.Data.SqlTypes;
using System.Globalization;
using System.Text;
using GALNONIX.Common;
using GALNONIX.Common.DB;
using GALNONIX.Common.DateTimes;
using GALNONIX.Core;
using GALNONIX.Common.Mixed.DB;
using JetBrains.Annotations;
using static GALNONIX.Logbooks.ILogbook;
using MySql.Data.MySqlClient;
using NLog;
using static GALNONIX.Common.DateTimes.TimeSpans;

namespace GALNONIX.Logbooks.Log4OM2.MySQL
{
    /// <summary>
    ///     Access to a Log4OM logbook
    /// </summary>
    /// <see href="http://log4om.com/SQLTableStructure.asp">
    ///     The structure of a Log4OM logbook
    /// </see>
    [PublicAPI]
    public sealed partial class Log : LogBook, ILogbook, IDisposable
    {
        private static readonly Logger _logger = MyNLogger.LogManager(typeof(Log).FullName);
        private bool disposedValue;
        private GALNONIX.Common.DB.MySQL qso;

        private string connString;
        private string longName;
        private string shortName;

        /// <summary>
        /// Timeout value, default 30; its unit is not fixed by this class.
        /// </summary>
        private int qsoLoggedConfirmationTimeout = 30;

        public Log(string connString)
        {
            Initialise(connString);
        }

        public string ConnString
        {
            get => connString;
            set => connString = value;
        }

        public string LongName
        {
            get => longName;
            set => longName = value;
        }

        public string ShortName
        {
            get => shortName;
            set => shortName = value;
        }

        public int QSOLoggedConfirmationTimeout
        {
            get => qsoLoggedConfirmationTimeout;
            set => qsoLoggedConfirmationTimeout = value;
        }

        /// <summary>
        /// Names and connection string are set before the connection is built, so they hold even
        /// when construction fails; the failure is logged and then rethrown.
        /// </summary>
        public void Initialise(string connString)
        {
            ShortName = Translations.MySQL;
            LongName = Translations.MySql_Database;
            ConnString = connString;
            try
            {
                qso = new GALNONIX.Common.DB.MySQL(connString);
            }
            catch (Exception e)
            {
                _logger.Error(e);
                throw;
            }
        }

        /// <summary>
        ///     Count the number of QSOs in the logbook.
        /// </summary>
        /// <returns>The total number of QSOs in the logbook.</returns>
        public long RecordCount()
        {
            return qso.RecordCount(Translations.log4om);
        }

        /// <summary>
        ///     Get the last QSO in the logbook or the last QSO with a specific callsign.
        /// </summary>
        /// <param name="callsign">The callsign to check for in the logbook, string.empty is returned if no previous QSO with the station.</param>
        /// <returns>The LogRecord for the QSO with the callsign.</returns>
        public LogRecord LastQSO(string callsign = "")
        {
            var rec = new LogRecord();

            // An empty or whitespace callsign means no filter, giving the latest contact overall;
            // otherwise the callsign is escaped before being placed in the query text.
            var callSignSection = string.IsNullOrWhiteSpace(callsign) ? string.Empty : Translations.where_CALL___ + MySqlHelper.EscapeString(callsign) + Translations.____;
            var sqlString = Translations.select_CALL__MODE__BAND__FREQ__QSO_DATE__TIME_ON_from__Translations_log4om_ + callSignSection + Translations.order_by_QSO_DATE_DESC__TIME_ON_DESC_limit_1_;

            try
            {
                using (var results = qso.GetRows(sqlString))
                {
                    // With no rows the record stays empty, so callers get a blank LogRecord rather
                    // than null.
                    if (results != null && results.HasRows)
                    {
                        var callIndex = results.GetOrdinal(Translations.CALL);
                        var modeIndex = results.GetOrdinal(Translations.MODE);
                        var bandIndex = results.GetOrdinal(Translations.BAND);
                        var freqIndex = results.GetOrdinal(Translations.FREQ);
                        var qsoDateIndex = results.GetOrdinal(Translations.QSO_DATE);

                        // reads the first row which is the most recent.
                        results.Read();

                        rec.CALL = results.GetStringSafe(callIndex);
                        rec.MODE = results.GetStringSafe(modeIndex);
                        rec.BAND = results.GetStringSafe(bandIndex).ToLower();
                        // The stored frequency is divided by 1000, so 14074000 becomes "14074";
                        // invariant culture keeps a dot as the decimal separator on any locale.
                        rec.FREQ = (results.GetDoubleSafe(freqIndex) / 1000d).ToString(CultureInfo.InvariantCulture);
                        // Date and time both come from the single QSO_DATE column.
                        var qsoDateTime = results.GetDateTimeSafe(qsoDateIndex);
                        rec.QSO_DATE = DateTimeLib.AdifDate(qsoDateTime);
                        rec.TIME_ON = DateTimeLib.AdifTime(qsoDateTime);
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are logged and an empty record is returned, so callers cannot tell a
                // failed query from no contacts.
                _logger.Error(e);
                // ignored, if it fails then we just return the empty LogRecord.
            }

            return rec;
        }

        /// <summary>
        ///     Check if the schema looks like the inputted one.
        /// </summary>
        /// <returns><c>true</c> if the database schema is as expected.<br />
        ///     <c>false</c> if the database schema is not correct.
        /// </returns>
        public bool IsValidSchema()
        {
            // The schema counts as valid if the Id lookup succeeds; only MySqlException maps to
            // false, other exceptions still propagate.
            try
            {
                qso.GetObject(Translations.Id);
                return true;
            }
            catch (MySqlException)
            {
                return false;
            }
        }

        public override string ToString()
        {
            var sb = new StringBuilder();

            sb.AppendLine(Translations.Short_Name____ + ShortName);
            sb.AppendLine(Translations.Long_Name____ + LongName);
            // The directory and file shown come from Log4OMv1Lib, not from Log4OM2Lib.
            sb.AppendLine(string.Format(Translations.Config_Directory____0_, Log4OMv1Lib.ConfigDir()));
            sb.AppendLine(string.Format(Translations.Config_File_______0_, Log4OMv1Lib.ConfigFile()));
            // Building this text runs three database queries, so it can be slow or throw on a
            // broken connection.
            sb.AppendLine(string.Format(Translations.Number_of_Records__0_, RecordCount()));
            sb.AppendLine(string.Format(Translations.Last_QSO__________0_, LastQSO()));
            sb.AppendLine(string.Format(Translations.Is_valid_Schema____0_, IsValidSchema()));

            return sb.ToString();
        }

        // IDisposable
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The guard makes repeated Dispose calls harmless; the connection is closed before being
        /// disposed.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposedValue) return;
            if (disposing)
            {
                qso?.Close();
                qso?.Dispose();
            }

            disposedValue = true;
        }
    }
}
