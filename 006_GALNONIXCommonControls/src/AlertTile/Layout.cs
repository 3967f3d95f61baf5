/*
 * Groups the settings for every part of one tile into a single object, so a whole tile layout can
 * be saved and loaded together. It raises no events of its own; listeners subscribe to each part's
 * own change event.
 */
using System;
using GALNONIX.CommonControls.AlertTile;

namespace GALNONIX.CommonControls.AlertTile
{
    [Serializable]
    public class Layout
    {
        /// <summary>
        /// Each part starts as a new default instance. When XmlSerializer reads XML that lacks an
        /// element, that part keeps its defaults instead of becoming null.
        /// </summary>
        public TileProps Tile { get; set; } = new TileProps();
        public TextProps Callsign { get; set; } = new TextProps();
        public TextProps Country { get; set; } = new TextProps();
        public TextProps State { get; set; } = new TextProps();
        public TextProps Signal { get; set; } = new TextProps();
        public TextProps Mode { get; set; } = new TextProps();
        public TextProps B4 { get; set; } = new TextProps();
        public StatusProps Status { get; set; } = new StatusProps();
        public LevelProps Level { get; set; } = new LevelProps();
        public FlagProps FlagLotw { get; set; } = new FlagProps();
        public FlagProps FlagEqsl { get; set; } = new FlagProps();
        public FlagProps FlagB4 { get; set; } = new FlagProps();
        public FlagProps FlagCq { get; set; } = new FlagProps();
        public FlagProps FlagTxtMsg { get; set; } = new FlagProps();
        public BorderProps Border { get; set; } = new BorderProps();
    }
}
