/*
 * Holds one record per callsign: the time it was last seen, its decode count, DF, DXCC, grid and
 * message text. BadDecodesHelper updates these fields in place when the same callsign comes back.
 */
namespace JTAlertV2.Manager.Windows.Callsigns.Helpers
{
    public class BadDecode
    {
        #region Public constructors.

        /// <summary>
        /// Stores all seven values exactly as given, with no checks.
        /// </summary>
        public BadDecode ( string callsign, DateTime dateTime, int count, int df,
                           int dxcc, string grid, string decode ) { Callsign = callsign;
            DateTime = dateTime;
            Count = count;
            Df = df;
            Dxcc = dxcc;
            Grid = grid;
            Decode = decode; }

        #endregion Public constructors.

        #region Public Properties.

        public string Callsign { get; set; }
        public DateTime DateTime { get; set; }
        public int Count { get; set; }
        public int Df { get; set; }
        public int Dxcc { get; set; }
        public string Grid { get; set; }
        public string Decode { get; set; }

        #endregion Public Properties.
    }
}
