/*
 * Holds the application's active set of WPF theme colors as process-wide static properties and
 * picks which theme should be used. SetThemeColors fills every color property from either the dark
 * or the light default string table, parsing each string with ColorConverter, and records the
 * choice in IsUsingDark. The static constructor runs it once with the light set, so the properties
 * hold real colors before their first read. ThemeRequired decides a ThemeType from a number stored
 * in a Theme.ini file under the per-user local application data folder and falls back to the
 * operating system's light or dark setting. ThemeRequired only returns the decision and does not
 * call SetThemeColors, so applying the result is up to the caller.
 */
using System;
using System.Windows.Media;

namespace GALNONIX.Common.Resources;

/// <summary>
/// Everything here is static, so one palette is shared by the whole process. The color setters are
/// public, so a single color can be overridden after a theme is applied, but the next
/// SetThemeColors call overwrites every color again.
/// </summary>
public static class ThemeHelper
{
    /// <summary>
    /// The runtime runs this before the first access to any member. Even a first call of
    /// SetThemeColors(true) therefore fills the light colors first and then the dark ones. If a
    /// conversion throws here, the exception surfaces as a TypeInitializationException and the type
    /// stays unusable for the rest of the process.
    /// </summary>
    static ThemeHelper()
    {
        // Passing false selects the light defaults, so IsUsingDark starts out false.
        SetThemeColors(false);
    }


    /// <summary>
    /// Only SetThemeColors assigns this, so it reports the argument of the last SetThemeColors
    /// call. It does not reflect ThemeRequired or the presence of the IsDarkTheme.ini file.
    /// </summary>
    public static bool IsUsingDark { get; private set; }


    /// <summary>
    /// Each color below is a plain auto-property of the value type Color, so reading one gives a
    /// copy. It keeps whatever the last SetThemeColors call or a direct assignment put there.
    /// </summary>
    public static Color WindowForeground { get; set; }
    public static Color WindowBackground { get; set; }
    public static Color WindowActiveBorder { get; set; }
    public static Color WindowActiveCaptionForeground { get; set; }
    public static Color WindowActiveCaptionBackground { get; set; }
    public static Color WindowInactiveBorder { get; set; }
    public static Color WindowInactiveCaptionForeground { get; set; }
    public static Color WindowInactiveCaptionBackground { get; set; }
    public static Color WindowStatusForeground { get; set; }
    public static Color WindowStatusBackground { get; set; }
    public static Color WindowStatusBorder { get; set; }
    public static Color GridLines { get; set; }
    public static Color GridSplitter { get; set; }
    public static Color HotTrack { get; set; }
    public static Color HotTrackHover { get; set; }
    public static Color ButtonForeground { get; set; }
    public static Color ButtonBackground { get; set; }
    public static Color ButtonBorder { get; set; }
    public static Color ButtonHoverBackground { get; set; }
    public static Color ButtonHoverBorder { get; set; }
    public static Color ButtonPressedBackground { get; set; }
    public static Color ButtonPressedBorder { get; set; }
    public static Color TextBoxForeground { get; set; }
    public static Color TextBoxBackground { get; set; }
    public static Color TextBoxBorder { get; set; }
    public static Color ComboBoxStaticBorder { get; set; }
    public static Color ComboBoxStaticBackground { get; set; }
    public static Color ComboBoxStaticGlyph { get; set; }
    public static Color ComboBoxMouseOverBorder { get; set; }
    public static Color ComboBoxMouseOverBackground { get; set; }
    public static Color ComboBoxMouseOverGlyph { get; set; }
    public static Color ComboBoxPressedBorder { get; set; }
    public static Color ComboBoxPressedBackground { get; set; }
    public static Color ComboBoxPressedGlyph { get; set; }
    public static Color ComboBoxDropdownBorder { get; set; }
    public static Color ComboBoxDropdownBackground { get; set; }
    public static Color ComboBoxItemBorder { get; set; }
    public static Color ComboBoxItemBackground { get; set; }
    public static Color MenuPopupBackground { get; set; }
    public static Color MenuPopupBorder { get; set; }
    public static Color MenuSelectedBackground { get; set; }
    public static Color MenuSelectedBorder { get; set; }
    public static Color MenuDisabledForeground { get; set; }
    public static Color MenuSeparator { get; set; }
    public static Color MenuIcon { get; set; }
    public static Color MenuGlyph { get; set; }
    public static Color ScrollBarStaticBackground { get; set; }
    public static Color ScrollBarStaticThumb { get; set; }
    public static Color ScrollbarMouseOverThumb { get; set; }
    public static Color ScrollbarDraggingThumb { get; set; }
    public static Color ToolTipBackground { get; set; }
    public static Color ToolTipBorder { get; set; }
    public static Color ListBoxBackground { get; set; }
    public static Color ListBoxBorder { get; set; }
    public static Color CheckboxCheckedBackground { get; set; }


    /// <summary>
    /// The optional parameter defaults to false, so a call with no argument applies the light
    /// palette. Both branches assign every color property in the same order, so switching themes
    /// leaves no color from the previous palette behind, provided no conversion fails.
    /// </summary>
    public static void SetThemeColors(bool isAllowDarkTheme = false)
    {
        // This is set before any conversion runs, so it already reports the new choice even if a
        // later ConvertFromString call throws. In that case the properties assigned before the
        // failure hold new-theme colors and the rest keep their old ones.
        IsUsingDark = isAllowDarkTheme;

        // This flag is the only input that selects between the two default tables,
        // ColorDefaultsDark and ColorDefaultsLight.
        if (isAllowDarkTheme)
        {
            // ConvertFromString returns object, and the cast unboxes it as a Color. A string that
            // is not a recognizable color makes the call throw, which aborts the rest of this
            // method.
            WindowForeground = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.WindowForeground);
            WindowBackground = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.WindowBackground);
            WindowActiveBorder = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.WindowActiveBorder);
            WindowActiveCaptionForeground =
                (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.WindowActiveCaptionForeground);
            WindowActiveCaptionBackground =
                (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.WindowActiveCaptionBackground);
            WindowInactiveBorder =
                (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.WindowInactiveBorder);
            WindowInactiveCaptionForeground =
                (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.WindowInactiveCaptionForeground);
            WindowInactiveCaptionBackground =
                (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.WindowInactiveCaptionBackground);
            WindowStatusForeground = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.WindowStatusForeground);
            WindowStatusBackground = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.WindowStatusBackground);
            WindowStatusBorder = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.WindowStatusBorder);

            // Grid and hot-track colors come from the same table as the window colors, so they
            // always belong to the same theme.
            GridLines = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.GridLines);
            GridSplitter = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.GridSplitter);
            HotTrack = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.HotTrack);
            HotTrackHover = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.HotTrackHover);

            // The button colors are assigned as separate normal, hover and pressed values. A
            // button style that reads them therefore has to choose the right state itself.
            ButtonForeground = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.ButtonForeground);
            ButtonBackground = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.ButtonBackground);
            ButtonBorder = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.ButtonBorder);
            ButtonHoverBackground = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.ButtonHoverBackground);
            ButtonHoverBorder = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.ButtonHoverBorder);
            ButtonPressedBackground = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.ButtonPressedBackground);
            ButtonPressedBorder = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.ButtonPressedBorder);

            TextBoxForeground = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.TextBoxForeground);
            TextBoxBackground = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.TextBoxBackground);
            TextBoxBorder = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.TextBoxBorder);

            // Combo box colors come per state: static, mouse-over and pressed each have a border,
            // a background and a glyph color. The dropdown and item colors only have a border and
            // a background.
            ComboBoxStaticBorder = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.ComboBoxStaticBorder);
            ComboBoxStaticBackground =
                (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.ComboBoxStaticBackground);
            ComboBoxStaticGlyph = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.ComboBoxStaticGlyph);
            ComboBoxMouseOverBorder =
                (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.ComboBoxMouseOverBorder);
            ComboBoxMouseOverBackground =
                (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.ComboBoxMouseOverBackground);
            ComboBoxMouseOverGlyph = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.ComboBoxMouseOverGlyph);
            ComboBoxPressedBorder =
                (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.ComboBoxPressedBorder);
            ComboBoxPressedBackground =
                (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.ComboBoxPressedBackground);
            ComboBoxPressedGlyph = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.ComboBoxPressedGlyph);
            ComboBoxDropdownBorder =
                (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.ComboBoxDropdownBorder);
            ComboBoxDropdownBackground =
                (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.ComboBoxDropdownBackground);
            ComboBoxItemBorder = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.ComboBoxItemBorder);
            ComboBoxItemBackground = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.ComboBoxItemBackground);

            // The menu colors include a disabled foreground, a separator, an icon and a glyph
            // color, alongside the popup and selected-item backgrounds and borders.
            MenuPopupBackground = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.MenuPopupBackground);
            MenuPopupBorder = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.MenuPopupBorder);
            MenuSelectedBackground = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.MenuSelectedBackground);
            MenuSelectedBorder = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.MenuSelectedBorder);
            MenuDisabledForeground = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.MenuDisabledForeground);
            MenuSeparator = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.MenuSeparator);
            MenuIcon = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.MenuIcon);
            MenuGlyph = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.MenuGlyph);

            // ScrollBarStatic and Scrollbar differ in capitalization, and the names in the
            // defaults table match exactly. A rename must therefore keep the property and the
            // table entry in step.
            ScrollBarStaticBackground =
                (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.ScrollBarStaticBackground);
            ScrollBarStaticThumb = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.ScrollBarStaticThumb);
            ScrollbarMouseOverThumb =
                (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.ScrollbarMouseOverThumb);
            ScrollbarDraggingThumb =
                (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.ScrollbarDraggingThumb);

            ToolTipBackground = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.ToolTipBackground);
            ToolTipBorder = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.ToolTipBorder);

            ListBoxBackground = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.ListBoxBackground);
            ListBoxBorder = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.ListBoxBorder);

            CheckboxCheckedBackground =
                (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsDark.CheckboxCheckedBackground);
        }
        else
        {
            // This light branch mirrors the dark one entry for entry. A new color property needs a
            // line in both branches and a matching entry in both default tables, or one theme
            // leaves it at its previous value.
            WindowForeground = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.WindowForeground);
            WindowBackground = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.WindowBackground);
            WindowActiveBorder = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.WindowActiveBorder);
            WindowActiveCaptionForeground =
                (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.WindowActiveCaptionForeground);
            WindowActiveCaptionBackground =
                (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.WindowActiveCaptionBackground);
            WindowInactiveBorder =
                (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.WindowInactiveBorder);
            WindowInactiveCaptionForeground =
                (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.WindowInactiveCaptionForeground);
            WindowInactiveCaptionBackground =
                (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.WindowInactiveCaptionBackground);
            WindowStatusForeground = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.WindowStatusForeground);
            WindowStatusBackground = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.WindowStatusBackground);
            WindowStatusBorder = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.WindowStatusBorder);

            GridLines = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.GridLines);
            GridSplitter = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.GridSplitter);
            HotTrack = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.HotTrack);
            HotTrackHover = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.HotTrackHover);

            ButtonForeground = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.ButtonForeground);
            ButtonBackground = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.ButtonBackground);
            ButtonBorder = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.ButtonBorder);
            ButtonHoverBackground = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.ButtonHoverBackground);
            ButtonHoverBorder = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.ButtonHoverBorder);
            ButtonPressedBackground = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.ButtonPressedBackground);
            ButtonPressedBorder = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.ButtonPressedBorder);

            TextBoxForeground = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.TextBoxForeground);
            TextBoxBackground = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.TextBoxBackground);
            TextBoxBorder = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.TextBoxBorder);

            ComboBoxStaticBorder = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.ComboBoxStaticBorder);
            ComboBoxStaticBackground =
                (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.ComboBoxStaticBackground);
            ComboBoxStaticGlyph = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.ComboBoxStaticGlyph);
            ComboBoxMouseOverBorder =
                (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.ComboBoxMouseOverBorder);
            ComboBoxMouseOverBackground =
                (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.ComboBoxMouseOverBackground);
            ComboBoxMouseOverGlyph = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.ComboBoxMouseOverGlyph);
            ComboBoxPressedBorder = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.ComboBoxPressedBorder);
            ComboBoxPressedBackground = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.ComboBoxPressedBackground);
            ComboBoxPressedGlyph = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.ComboBoxPressedGlyph);
            ComboBoxDropdownBorder =
                (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.ComboBoxDropdownBorder);
            ComboBoxDropdownBackground =
                (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.ComboBoxDropdownBackground);
            ComboBoxItemBorder = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.ComboBoxItemBorder);
            ComboBoxItemBackground = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.ComboBoxItemBackground);

            MenuPopupBackground = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.MenuPopupBackground);
            MenuPopupBorder = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.MenuPopupBorder);
            MenuSelectedBackground = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.MenuSelectedBackground);
            MenuSelectedBorder = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.MenuSelectedBorder);
            MenuDisabledForeground = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.MenuDisabledForeground);
            MenuSeparator = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.MenuSeparator);
            MenuIcon = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.MenuIcon);
            MenuGlyph = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.MenuGlyph);

            ScrollBarStaticBackground =
                (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.ScrollBarStaticBackground);
            ScrollBarStaticThumb = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.ScrollBarStaticThumb);
            ScrollbarMouseOverThumb =
                (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.ScrollbarMouseOverThumb);
            ScrollbarDraggingThumb =
                (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.ScrollbarDraggingThumb);

            ToolTipBackground = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.ToolTipBackground);
            ToolTipBorder = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.ToolTipBorder);

            ListBoxBackground = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.ListBoxBackground);
            ListBoxBorder = (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.ListBoxBorder);

            CheckboxCheckedBackground =
                (Color)ColorConverter.ConvertFromString(Themes.ColorDefaultsLight.CheckboxCheckedBackground);
        }
    }

    /// <summary>
    /// This only tests whether the IsDarkTheme.ini file exists. The file's content is never read,
    /// so an empty file counts as present. It is independent of ThemeRequired, which reads a
    /// different file, Theme.ini, in the same folder.
    /// </summary>
    public static bool IsDarkThemeStatusFilePresent()
    {
        // LocalApplicationData resolves to the per-user local data folder of the current account,
        // so the result can differ between users on one machine.
        var localPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        // Path.Combine inserts the directory separators, giving the IsDarkTheme.ini file inside a
        // VelsaVo subfolder of that folder.
        var path = System.IO.Path.Combine(localPath, "VelsaVo", "IsDarkTheme.ini");
        return System.IO.File.Exists(path);
    }

    /// <summary>
    /// This resolves the requested theme from the stored setting. 0 means Light, 1 means Dark, and
    /// 2 means follow the operating system. Every other case also follows the operating system: a
    /// missing file, text that is not an integer, or any other number. Errors while reading the
    /// file, for example when it is locked or access is denied, are not caught and reach the
    /// caller.
    /// </summary>
    public static ThemeType ThemeRequired()
    {
        var localPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        // Theme.ini sits in the same VelsaVo folder that IsDarkThemeStatusFilePresent checks.
        var path = System.IO.Path.Combine(localPath, "VelsaVo", "Theme.ini");

        // A missing file is treated like setting 2, so a fresh install follows the operating
        // system theme.
        if (!System.IO.File.Exists(path))
            return OsTheme();

        // The file is read whole and trimmed, so a trailing newline or spaces from a text editor
        // do not affect parsing. For example, " 1\r\n" becomes "1".
        var inString = System.IO.File.ReadAllText(path).Trim();
        // TryParse fails on empty text, on words, on decimals such as "1.0" and on numbers outside
        // the int range. Each of those fails over to the operating system theme instead of
        // throwing.
        var ret = int.TryParse(inString, out var setting);
        if (!ret)
            return OsTheme();

        // Case 2 and the discard arm both call OsTheme, so "-1" or "5" behave the same as "2".
        // Only exactly 0 or 1 forces a fixed theme.
        return setting switch
        {
            0 => ThemeType.Light,
            1 => ThemeType.Dark,
            2 => OsTheme(),
            _ => OsTheme()
        };
    }

    /// <summary>
    /// This maps the boolean from OS.Theme.IsLightTheme onto ThemeType: true gives Light and
    /// anything else gives Dark. It is consulted at each call, so the result follows the system
    /// setting at that moment.
    /// </summary>
    private static ThemeType OsTheme()
    {
        return GALNONIX.Common.Resources.OS.Theme.IsLightTheme() ? ThemeType.Light : ThemeType.Dark;
    }
}
