/*
 * Carries the same eleven flags as Alert but as a value type, so assigning or passing an AlertS
 * copies every flag instead of sharing one instance.
 */
namespace GALNONIX.CommonControls.AlertTile {
    public struct AlertS {
        public bool OwnCall { get; set; }
        public bool Callsign { get; set; }
        public bool Keyword { get; set; }
        public bool Dxcc { get; set; }
        public bool Continent { get; set; }
        public bool CqZone { get; set; }
        public bool State { get; set; }
        public bool Grid { get; set; }
        public bool Prefix { get; set; }
        public bool Marathon { get; set; }
        public bool County { get; set; }
    }
}
