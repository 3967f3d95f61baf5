/*
 * Default foreground and background colors for panels 0 through 6 under the dark theme. Every
 * foreground is the named color White, while every background is a #AARRGGBB hex string, so
 * whatever converts these values has to accept both named and hex forms.
 */
namespace JTAlertV2.Manager.Windows.Callsigns.Config
{
    /// <summary>
    /// Colors for Dark theme
    /// </summary>
    public static class ColorDefaultsDark
    {
        /// <summary>
        /// Field names match ColorDefaultsLight one for one, so each panel index has a counterpart
        /// in either theme.
        /// </summary>
        public static readonly string Panel_0_Foreground = "White";
        public static readonly string Panel_0_Background = "#FF141414";

        public static readonly string Panel_1_Foreground = "White";
        public static readonly string Panel_1_Background = "#FF12171A";

        public static readonly string Panel_2_Foreground = "White";
        public static readonly string Panel_2_Background = "#FF211413";

        public static readonly string Panel_3_Foreground = "White";
        public static readonly string Panel_3_Background = "#FF231918";

        public static readonly string Panel_4_Foreground = "White";
        public static readonly string Panel_4_Background = "#FF060A23";

        public static readonly string Panel_5_Foreground = "White";
        public static readonly string Panel_5_Background = "#FF0C112E";

        public static readonly string Panel_6_Foreground = "White";
        public static readonly string Panel_6_Background = "#FF07211C";
    }
}
