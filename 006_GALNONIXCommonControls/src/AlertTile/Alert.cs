/*
 * Holds eleven independent on/off flags, one per alert criterion, in a serializable reference
 * type; nothing in the class links the flags to each other or checks them.
 */
using System;

namespace GALNONIX.CommonControls.AlertTile {
    [Serializable]
    public class Alert {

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
