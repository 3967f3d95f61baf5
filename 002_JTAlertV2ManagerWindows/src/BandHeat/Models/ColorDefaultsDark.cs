namespace JTAlertV2.Manager.Windows.BandHeat.Models
{
    /// <summary>
    /// Contains the default values used to tint the overlay layer for each in the field bands.
    /// </summary>
    public static class ColorDefaultsDark
    {
        /// <summary>
        /// Values are #AARRGGBB strings; the leading FF keeps every tint fully opaque. Level0 and
        /// Level4 match the light set, so only Level1 to Level5 differ.
        /// </summary>
        public static readonly string Level0 = "#FF696969";  // Baseline (background)
        public static readonly string Level1 = "#FF3DB9F4";
        public static readonly string Level2 = "#FF00FF00";
        public static readonly string Level3 = "#FFFFFF00";
        public static readonly string Level4 = "#FFFF0000";
        public static readonly string Level5 = "#FFFFFFFF";  // Selected
    }
}
