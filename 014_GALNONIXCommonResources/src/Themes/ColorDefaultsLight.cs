/*
 * Holds the light palette as string color values, one static readonly field per window or control
 * element and state, with field names that match ColorDefaultsDark one for one. The fields are set
 * once at type initialization and cannot be reassigned. Hex values use #AARRGGBB with alpha first,
 * and alpha is FF in every one of them. MenuDisabledForeground uses the short #RGB form, and a few
 * fields use named colors.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALNONIX.Common.Resources.Themes
{
    public static class ColorDefaultsLight
    {
        public static readonly string WindowForeground = "#FF000000";
        /// <summary>
        /// Pure white, 0xFF in each of red, green and blue; MenuPopupBackground below repeats it.
        /// </summary>
        public static readonly string WindowBackground = "#FFFFFFFF";
        public static readonly string WindowActiveBorder = "Red";

        public static readonly string WindowActiveCaptionForeground = "#FF000000";
        /// <summary>
        /// Both caption states share #FFF0F0F0, which is 240 per channel, and both caption
        /// foregrounds are black, so of these window fields only the border differs between the
        /// active and inactive states.
        /// </summary>
        public static readonly string WindowActiveCaptionBackground = "#FFF0F0F0";

        public static readonly string WindowInactiveBorder = "#FFB7B8BC";
        public static readonly string WindowInactiveCaptionForeground = "#FF000000";
        public static readonly string WindowInactiveCaptionBackground = "#FFF0F0F0";

        public static readonly string WindowStatusForeground = "#FF000000";
        public static readonly string WindowStatusBackground = "#FFF0F0F0";
        public static readonly string WindowStatusBorder = "#FFD3D3D3";

        public static readonly string GridLines = "#FFD3D3D3";
        public static readonly string GridSplitter = "#FFA0A0A0";

        public static readonly string HotTrack = "#FF0067C0";
        public static readonly string HotTrackHover = "#FFEAEAEA";

        // ButtonStyle colors
        public static readonly string ButtonForeground = "#FF000000";
        /// <summary>
        /// Button backgrounds darken from rest F2F5FC to hover DAE4FF to pressed B4CDFF, and hover
        /// and pressed share the #FF1F3C76 border.
        /// </summary>
        public static readonly string ButtonBackground = "#FFF2F5FC";
        public static readonly string ButtonBorder = "#FF8591A2";

        public static readonly string ButtonHoverBackground = "#FFDAE4FF";
        public static readonly string ButtonHoverBorder = "#FF1F3C76";

        public static readonly string ButtonPressedBackground = "#FFB4CDFF";
        public static readonly string ButtonPressedBorder = "#FF1F3C76";

        // TextboxEx colors
        public static readonly string TextBoxForeground = "#FF1E1E1E";
        public static readonly string TextBoxBackground = "#FFFCFCFC";
        /// <summary>
        /// Uses the same #FF8591A2 as ButtonBorder and ComboBoxStaticBorder.
        /// </summary>
        public static readonly string TextBoxBorder = "#FF8591A2";

        // ComboBox - ComboBoxStyle1 colors

        public static readonly string ComboBoxStaticBorder = "#FF8591A2";
        /// <summary>
        /// The static, mouse-over and pressed combo values repeat the button colors for the same
        /// states, so edits to one group should be mirrored in the other.
        /// </summary>
        public static readonly string ComboBoxStaticBackground = "#FFF2F5FC";
        public static readonly string ComboBoxStaticGlyph = "#FF1E1E1E";

        public static readonly string ComboBoxMouseOverBorder = "#FF1F3C76";
        public static readonly string ComboBoxMouseOverBackground = "#FFDAE4FF";
        public static readonly string ComboBoxMouseOverGlyph = "#FF1E1E1E";

        public static readonly string ComboBoxPressedBorder = "#FF1F3C76";
        public static readonly string ComboBoxPressedBackground = "#FFB4CDFF";
        /// <summary>
        /// The pressed glyph turns blue, #FF006CBE, while the static and mouse-over glyphs stay
        /// #FF1E1E1E.
        /// </summary>
        public static readonly string ComboBoxPressedGlyph = "#FF006CBE";

        public static readonly string ComboBoxDropdownBorder = "#FFCCCEDB";
        public static readonly string ComboBoxDropdownBackground = "#FFF6F6F6";

        public static readonly string ComboBoxItemBorder = "#FF203D77";
        public static readonly string ComboBoxItemBackground = "#FFC4D5FF";

        //Menu colors
        public static readonly string MenuPopupBackground = "#FFFFFFFF";  // match popup bg to menu bg
        public static readonly string MenuPopupBorder = "#FFCCCEDB";

        /// <summary>
        /// Selected menu items reuse the ComboBoxItem pair: background #FFC4D5FF and border
        /// #FF203D77.
        /// </summary>
        public static readonly string MenuSelectedBackground = "#FFC4D5FF";
        public static readonly string MenuSelectedBorder = "#FF203D77";

        public static readonly string MenuDisabledForeground = "#888";
        public static readonly string MenuSeparator = "#FFCCCEDB";
        public static readonly string MenuIcon = "#FF1E1E1E";
        public static readonly string MenuGlyph = "#FF1E1E1E";

        // ScrollBar

        public static readonly string ScrollBarStaticBackground = "#FFE8E8EC";
        public static readonly string ScrollBarStaticThumb = "#FFC2C3C9";
        /// <summary>
        /// Unlike the dark palette, the thumb darkens in two steps, to 0x68 = 104 per channel on
        /// hover and to 0x5B = 91 while dragging.
        /// </summary>
        public static readonly string ScrollbarMouseOverThumb = "#FF686868";
        public static readonly string ScrollbarDraggingThumb = "#FF5B5B5B";

        // ToolTip

        public static readonly string ToolTipBackground = "#FFF1F1F7";
        /// <summary>
        /// The tooltip and the list box share background #FFF1F1F7 and border #FF767676.
        /// </summary>
        public static readonly string ToolTipBorder = "#FF767676";

        // ListBox

        public static readonly string ListBoxBackground = "#FFF1F1F7";
        public static readonly string ListBoxBorder = "#FF767676";

        /// <summary>
        /// A named color, like WindowActiveBorder; the dark palette uses DarkGreen for this field.
        /// </summary>
        public static readonly string CheckboxCheckedBackground = "LightBlue";
    }
}
