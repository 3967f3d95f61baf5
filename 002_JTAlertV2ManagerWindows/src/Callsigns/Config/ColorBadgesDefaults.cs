/*
 * Fixed foreground and background color pairs for each badge kind: CQ, DX1, DX2, 73, POTA and
 * SOTA. Each value is an eight-digit hex string in #AARRGGBB form with an FF alpha.
 */
namespace JTAlertV2.Manager.Windows.Callsigns.Config
{
    /// <summary>
    /// Badge colors.  These are fixed and cannot be changed by user.
    /// </summary>
    public static class ColorBadgesDefaults
    {
        /// <summary>
        /// Declared static readonly rather than const, so the values are read at run time instead
        /// of being copied into calling code.
        /// </summary>
        public static readonly string BadgeCQForeground = "#FFFFFFFF";
        public static readonly string BadgeCQBackground = "#FF008000";
        public static readonly string BadgeDX1Foreground = "#FFFFFF00";
        public static readonly string BadgeDX1Background = "#FFFF0000";
        public static readonly string BadgeDX2Foreground = "#FFFFFFFF";
        public static readonly string BadgeDX2Background = "#FF0025FF";
        public static readonly string Badge73Foreground = "#FF000000";
        public static readonly string Badge73Background = "#FF00FF00";
        public static readonly string BadgePOTAForeground = "#FFFFFF00";
        public static readonly string BadgePOTABackground = "#FF880000";
        public static readonly string BadgeSOTAForeground = "#FFFFFF00";
        public static readonly string BadgeSOTABackground = "#FF006400";
    }
}
