/*
 * Default dark-theme colours as hex strings in #AARRGGBB form. Every alpha is FF, so each colour
 * is fully opaque. The member names match ColorDefaultsLight one for one, so the two sets line up
 * name for name.
 */
namespace JTAlertV2.Manager.Windows
{
    public static class ColorDefaultsDark
    {
        /// <summary>
        /// Kept as strings rather than colour objects, so each value is converted where it is used.
        /// </summary>
        public static readonly string WindowForeground = "#FFFFFFFF";
        public static readonly string WindowBackground = "#FF121212";
        public static readonly string GridLines = "#FF808080";
        public static readonly string HotTrack = "#FF4CC2FF";
        public static readonly string HotTrackHover = "#FF696969";
        public static readonly string ButtonForeground = "#FFFFFFFF";
        public static readonly string ButtonBackground = "#FF3D3D3D";
        /// <summary>
        /// Each button border matches its background in this theme, so buttons show no separate
        /// outline in any state.
        /// </summary>
        public static readonly string ButtonBorder = "#FF3D3D3D";
        public static readonly string ButtonHoverBackground = "#FF4D4D4D";
        public static readonly string ButtonHoverBorder = "#FF4D4D4D";
        public static readonly string ButtonPressedBackground = "#FF333333";
        public static readonly string ButtonPressedBorder = "#FF333333";
        public static readonly string TextBoxForeground = "#FFFAFAFA";
        public static readonly string TextBoxBackground = "#FF383838";
        public static readonly string TextBoxBorder = "#FF424242";
    }
}
