namespace Decodes
{
    using System.Data.SQLite;
    using System.Globalization;

    using GALNONIX.Common.DateTimes;

    /// <summary>
    /// The statistics drill-down: one row per distinct value of the chosen kind (entity, state,
    /// zone, callsign ...) with the first decode of that value in the period. Columns are the
    /// grouped value, callsign, band, mode, dB and tstamp, in that order, as FormStatsDialog reads
    /// them. A period of 0 to 0 means the whole file.
    /// </summary>
    public class StatsQuery
    {
        public StatsQuery(StatsQueryType type, long start, long end)
        {
            Type = type;
            Start = start;
            End = end;
        }

        public StatsQueryType Type { get; }
        public long Start { get; }
        public long End { get; }

        /// <summary>
        /// The period bounds, bound to @start and @end in Sql.
        /// </summary>
        public SQLiteParameter[] Parameters => new[] { new SQLiteParameter("@start", Start), new SQLiteParameter("@end", End) };

        public string Sql
        {
            get
            {
                string key;
                string where;

                switch (Type)
                {
                    case StatsQueryType.State:
                        key = "call.state_id";
                        where = "call.state_id != 0 AND call.dxcc_id != 1";
                        break;
                    case StatsQueryType.Continent:
                        key = "call.cont";
                        where = "call.cont != ''";
                        break;
                    case StatsQueryType.Cqzone:
                        key = "call.cqz";
                        where = "call.cqz != 0";
                        break;
                    case StatsQueryType.Ituzone:
                        key = "call.ituz";
                        where = "call.ituz != 0";
                        break;
                    case StatsQueryType.Cnty:
                        key = "call.cnty_id";
                        where = "call.cnty_id != 0";
                        break;
                    case StatsQueryType.Gridsquare:
                        key = "call.grid";
                        where = "call.grid != ''";
                        break;
                    case StatsQueryType.Prefix:
                        key = "call.prefix";
                        where = "call.prefix != ''";
                        break;
                    case StatsQueryType.Callsign:
                        key = "data.call_id";
                        where = "1=1";
                        break;
                    default:
                        key = "call.dxcc_id";
                        where = "call.dxcc_id != 0";
                        break;
                }

                if (Start != 0 || End != 0)
                {
                    where += " AND data.tstamp >= @start AND data.tstamp <= @end";
                }

                // SQLite takes the bare columns from the row that holds MIN(tstamp).
                return $"SELECT {key} AS item, call.callsign AS callsign, band.name AS band, mode.name AS mode, data.db AS db, MIN(data.tstamp) AS tstamp "
                    + "FROM main.data AS data "
                    + "INNER JOIN main.call AS call ON (call.id = data.call_id) "
                    + "INNER JOIN lookup.band AS band ON (band.id = data.band_id) "
                    + "INNER JOIN lookup.mode AS mode ON (mode.id = data.mode_id) "
                    + $"WHERE ({where}) GROUP BY {key} ORDER BY tstamp ASC;";
            }
        }

        /// <summary>
        /// The period in words, e.g. "All records" or "2024-05-01 00:00 to 2024-05-01 23:59 UTC".
        /// </summary>
        public override string ToString()
        {
            if (Start == 0 && End == 0)
            {
                return "All records";
            }

            return UnixTimeLib.UnixDateTime(Start).ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture) + " to "
                + UnixTimeLib.UnixDateTime(End).ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture) + " UTC";
        }
    }
}
