/*
 * Holds per-callsign summary data: a decode count, location and zone details, distance and
 * bearing, two membership flags and a list of recent brief decode records.
 */
namespace Decodes {
    using System.Collections.Generic;

    public class CallsignStats {
        #region Constructors

        public CallsignStats() {
        }

        /// <summary>
        /// Only this constructor creates LastDecodes; the parameterless one leaves Callsign,
        /// LastDecodes and every other string null, so a caller using it must assign them before
        /// reading.
        /// </summary>
        public CallsignStats(string callsign) {
            Callsign    = callsign;

            LastDecodes = new List<DecodeRecordBrief>();
        }

        #endregion


        #region Properties

        public string              Callsign    { get; set; } = null!;

        public int                 DecodesCount { get; set; }
        public string              Grid        { get; set; } = null!;
        public string              Country     { get; set; } = null!;
        public string              State       { get; set; } = null!;
        public string              Cnty        { get; set; } = null!;
        public string              Continent   { get; set; } = null!;
        public int                 CQZone      { get; set; }
        public int                 Distance    { get; set; }
        public int                 Bearing     { get; set; }

        public bool                Lotw        { get; set; }
        public bool                Eqsl        { get; set; }

        public List<DecodeRecordBrief> LastDecodes { get; set; } = null!;

        #endregion
    }
}
