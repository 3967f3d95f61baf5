/*
 * Default foreground and background colors for panels 0 through 6 under the light theme. Every
 * foreground is the named color Black; backgrounds are #AARRGGBB hex strings except panel 0, which
 * uses the named color White, so the values mix both forms.
 */
namespace JTAlertV2.Manager.Windows.Callsigns.Config
{
    /// <summary>
    /// Colors for Light theme
    /// </summary>
    public static class ColorDefaultsLight
    {
        /// <summary>
        /// Field names match ColorDefaultsDark one for one, so each panel index has a counterpart
        /// in either theme.
        /// </summary>
        public static readonly string Panel_0_Foreground = "Black";
        public static readonly string Panel_0_Background = "White";

        public static readonly string Panel_1_Foreground = "Black";
        public static readonly string Panel_1_Background = "#FFF5F5DC";

        public static readonly string Panel_2_Foreground = "Black";
        public static readonly string Panel_2_Background = "#FFFDF5E6";

        public static readonly string Panel_3_Foreground = "Black";
        public static readonly string Panel_3_Background = "#FFF0FFFF";

        public static readonly string Panel_4_Foreground = "Black";
        public static readonly string Panel_4_Background = "#FFFFF0F5";

        public static readonly string Panel_5_Foreground = "Black";
        public static readonly string Panel_5_Background = "#FFF5F5F5";

        public static readonly string Panel_6_Foreground = "Black";
        public static readonly string Panel_6_Background = "#FFF8F8FF";
    }
}
