using GALNONIX.Common;
using GALNONIX.Common.DB;

namespace GALNONIX.Logbooks
{
    /// <summary>
    /// Common contract for every logbook storage type.
    /// </summary>
    public interface ILogbook
    {
        /// <summary>
        /// How long to wait for a logged contact to be confirmed; units are set by the
        /// implementation.
        /// </summary>
        int QSOLoggedConfirmationTimeout { get; set; }
        string ShortName { get; set; }
        string LongName { get; set; }

        /// <summary>
        /// Returns the number of records in the log
        /// </summary>
        long RecordCount();

        /// <returns>result = true/false , count = amount of times worked</returns>
        (bool result, int count) WorkedB4(string callsign, string band, string mode, string grid, int dateThreshold);
        /// <summary>
        /// Writes one record; QsoLoggedCheck can then poll until it appears or the timeout passes.
        /// </summary>
        void LogQSO(LogRecord logRecord);
        /// <summary>
        /// An empty callsign asks for the last contact with anyone.
        /// </summary>
        LogRecord LastQSO(string callsign = "");

        /// <param name="db">The open database to write into</param>
        /// <returns>the number of records written</returns>
        int ToSqlite(SQLite db);

        /// <param name="rec">the record to be searched for</param>
        /// <returns>true if a confident match is found</returns>
        bool QSOExists(LogRecord rec);
        /// <summary>
        /// Returns with Success false when the record is not found within timeoutSeconds.
        /// </summary>
        QsoLoggedResult QsoLoggedCheck(LogRecord logRecord, int timeoutSeconds);

        bool IsValidSchema();

        QsoHistory QsoHistory(string callsign);
    }

    /// <summary>
    /// Values start at 1, so a default of 0 marks no type chosen. The numbers may be stored, so do
    /// not renumber them.
    /// </summary>
    public enum LogType
    {
        SQLite = 1,
        MySQL = 2,
        MSSQL = 3,
        Mdb = 4,
        Adi = 5,
        Adx = 6
    }
}
