/*
 * Default light-theme colours as hex strings in #AARRGGBB form, all fully opaque with alpha FF.
 * The member names match ColorDefaultsDark, so code can swap themes by reading the same names from
 * the other class.
 */
namespace JTAlertV2.Manager.Windows
{
    public static class ColorDefaultsLight
    {
        public static readonly string WindowForeground = "#FF000000";
        public static readonly string WindowBackground = "#FFFFFFFF";
        public static readonly string GridLines = "#FFD3D3D3";
        public static readonly string HotTrack = "#FF0067C0";
        public static readonly string HotTrackHover = "#FFEAEAEA";
        public static readonly string ButtonForeground = "#FF000000";
        public static readonly string ButtonBackground = "#FFF2F5FC";
        /// <summary>
        /// ButtonBorder and TextBoxBorder share one value here, and the hover and pressed borders
        /// share another, darker one.
        /// </summary>
        public static readonly string ButtonBorder = "#FF8591A2";
        public static readonly string ButtonHoverBackground = "#FFDAE4FF";
        public static readonly string ButtonHoverBorder = "#FF1F3C76";
        public static readonly string ButtonPressedBackground = "#FFB4CDFF";
        public static readonly string ButtonPressedBorder = "#FF1F3C76";
        public static readonly string TextBoxForeground = "#FF1E1E1E";
        public static readonly string TextBoxBackground = "#FFFCFCFC";
        public static readonly string TextBoxBorder = "#FF8591A2";
    }
}
