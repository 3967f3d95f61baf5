/*
 * Holds the dark palette as string color values, one static readonly field per window or control
 * element and state, with field names that match ColorDefaultsLight one for one. Being static
 * readonly, the fields are set once when the type initializes and cannot be reassigned afterwards.
 * The values come in three forms: eight-digit #AARRGGBB hex, the short #RGB form and named colors
 * such as Red, so any code that reads these strings must accept all three.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALNONIX.Common.Resources.Themes
{
    public static class ColorDefaultsDark
    {
        public static readonly string WindowForeground = "#FFFFFFFF";
        /// <summary>
        /// #FF121212 reads as alpha 0xFF = 255 (fully opaque), then red, green and blue at 0x12 =
        /// 18 each; every eight-digit value in this palette starts with FF, so none is transparent.
        /// </summary>
        public static readonly string WindowBackground = "#FF121212";
        /// <summary>
        /// A named color rather than hex, and the same Red as the light palette, so the active
        /// border is identical in both themes.
        /// </summary>
        public static readonly string WindowActiveBorder = "Red";

        public static readonly string WindowActiveCaptionForeground = "#FFFFFFFF";
        /// <summary>
        /// Active and inactive caption backgrounds are both #FF333333, so in this palette a caption
        /// keeps the same fill whether or not its window has focus.
        /// </summary>
        public static readonly string WindowActiveCaptionBackground = "#FF333333";

        public static readonly string WindowInactiveBorder = "#FF3F3F3F";
        public static readonly string WindowInactiveCaptionForeground = "#FFFFFFFF";
        public static readonly string WindowInactiveCaptionBackground = "#FF333333";

        public static readonly string WindowStatusForeground = "#FFFFFFFF";
        public static readonly string WindowStatusBackground = "#FF333333";
        public static readonly string WindowStatusBorder = "#FF333333";

        public static readonly string GridLines = "#FF808080";
        public static readonly string GridSplitter = "#FF424242";

        public static readonly string HotTrack = "#FF4CC2FF";
        public static readonly string HotTrackHover = "#FF696969";

        // ButtonStyle colors
        public static readonly string ButtonForeground = "#FFFFFFFF";
        /// <summary>
        /// Button backgrounds go from rest 0x3D to hover 0x4D (lighter) to pressed 0x33 (darker),
        /// and each border equals its background, so no separate outline shows.
        /// </summary>
        public static readonly string ButtonBackground = "#FF3D3D3D";
        public static readonly string ButtonBorder = "#FF3D3D3D";

        public static readonly string ButtonHoverBackground = "#FF4D4D4D";
        public static readonly string ButtonHoverBorder = "#FF4D4D4D";

        public static readonly string ButtonPressedBackground = "#FF333333";
        public static readonly string ButtonPressedBorder = "#FF333333";

        // TextboxEx colors
        public static readonly string TextBoxForeground = "#FFFAFAFA";
        public static readonly string TextBoxBackground = "#FF2D2D2D";
        public static readonly string TextBoxBorder = "#FF686868";

        // ComboBox - ComboBoxStyle1 colors

        public static readonly string ComboBoxStaticBorder = "#FF3D3D3D";
        /// <summary>
        /// The static, mouse-over and pressed borders and backgrounds repeat the button values for
        /// the same states; change both groups together to keep them matching.
        /// </summary>
        public static readonly string ComboBoxStaticBackground = "#FF3D3D3D";
        public static readonly string ComboBoxStaticGlyph = "#FFD6D6D6";

        public static readonly string ComboBoxMouseOverBorder = "#FF4D4D4D";
        public static readonly string ComboBoxMouseOverBackground = "#FF4D4D4D";
        public static readonly string ComboBoxMouseOverGlyph = "#FFD6D6D6";

        public static readonly string ComboBoxPressedBorder = "#FF333333";
        public static readonly string ComboBoxPressedBackground = "#FF333333";
        /// <summary>
        /// The pressed glyph is a named color, the only glyph state here that is not the #FFD6D6D6
        /// gray.
        /// </summary>
        public static readonly string ComboBoxPressedGlyph = "LightCyan";

        public static readonly string ComboBoxDropdownBorder = "#FF424242";
        public static readonly string ComboBoxDropdownBackground = "#FF2E2E2E";

        public static readonly string ComboBoxItemBorder = "#FF707070";
        public static readonly string ComboBoxItemBackground = "#FF3D3D3D";

        //Menu colors
        public static readonly string MenuPopupBackground = "#FF121212";   // match popup bg to menu bg
        /// <summary>
        /// The popup background above equals WindowBackground, #FF121212, so changing one without
        /// the other breaks that match.
        /// </summary>
        public static readonly string MenuPopupBorder = "#FF424242";

        public static readonly string MenuSelectedBackground = "#FF4D4D4D";
        public static readonly string MenuSelectedBorder = "#FF707070";

        /// <summary>
        /// #888 is the short #RGB form, where each digit stands for a doubled pair (8 → 0x88 = 136)
        /// and full opacity is implied.
        /// </summary>
        public static readonly string MenuDisabledForeground = "#888";
        public static readonly string MenuSeparator = "#FF424242";
        public static readonly string MenuIcon = "#FFD6D6D6";
        public static readonly string MenuGlyph = "#FFD6D6D6";

        // ScrollBar

        public static readonly string ScrollBarStaticBackground = "#FF2E2E2E";
        public static readonly string ScrollBarStaticThumb = "#FF4D4D4D";
        /// <summary>
        /// Mouse-over and dragging thumbs share #FF999999, so the thumb color does not change when
        /// a drag starts from hover.
        /// </summary>
        public static readonly string ScrollbarMouseOverThumb = "#FF999999";
        public static readonly string ScrollbarDraggingThumb = "#FF999999";

        // ToolTip

        public static readonly string ToolTipBackground = "#FF2B2A33";
        public static readonly string ToolTipBorder = "#FF7C7D81";

        // ListBox

        public static readonly string ListBoxBackground = "#FF2D2D2D";
        /// <summary>
        /// The list background equals TextBoxBackground, #FF2D2D2D.
        /// </summary>
        public static readonly string ListBoxBorder = "#FF4D4D4D";

        public static readonly string CheckboxCheckedBackground = "DarkGreen";


    }
}
