namespace JTAlertV2.Manager.Windows.BandHeat.Models
{
    /// <summary>
    /// Contains the default values used to tint the overlay layer for each in the field bands.
    /// </summary>
    public static class ColorDefaultsLight
    {
        /// <summary>
        /// Same #AARRGGBB layout and level order as the dark set, so either class can supply a
        /// level by the same index.
        /// </summary>
        public static readonly string Level0 = "#FF696969";  // Baseline (background)
        public static readonly string Level1 = "#FF0E5999";
        public static readonly string Level2 = "#FF5B8B37";
        public static readonly string Level3 = "#FFF8BD3C";
        public static readonly string Level4 = "#FFFF0000";
        public static readonly string Level5 = "#FF273238";  // Selected
    }
}
