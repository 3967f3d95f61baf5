namespace JTAlertV2.Manager.Windows.Activity;

/// <summary>
/// Light theme activity colours: the mode pairs of ColorDefaults plus FT2 and the grid lines.
/// Member names match ColorDefaultsDark one for one.
/// </summary>
public static class ColorDefaultsLight
{
    public static readonly string ActivityGridLines = ColorDefaults.GridLines;
    public static readonly string ActivityModeFT8Background = ColorDefaults.ActivityModeFT8Background;
    public static readonly string ActivityModeFT8Foreground = ColorDefaults.ActivityModeFT8Foreground;
    public static readonly string ActivityModeFT4Background = ColorDefaults.ActivityModeFT4Background;
    public static readonly string ActivityModeFT4Foreground = ColorDefaults.ActivityModeFT4Foreground;
    public static readonly string ActivityModeFT2Background = "#FFE0D4FF";
    public static readonly string ActivityModeFT2Foreground = "#FF000000";
    public static readonly string ActivityModeJT9Background = ColorDefaults.ActivityModeJT9Background;
    public static readonly string ActivityModeJT9Foreground = ColorDefaults.ActivityModeJT9Foreground;
    public static readonly string ActivityModeJT65Background = ColorDefaults.ActivityModeJT65Background;
    public static readonly string ActivityModeJT65Foreground = ColorDefaults.ActivityModeJT65Foreground;
    public static readonly string ActivityModeFST4Background = ColorDefaults.ActivityModeFST4Background;
    public static readonly string ActivityModeFST4Foreground = ColorDefaults.ActivityModeFST4Foreground;
    public static readonly string ActivityModeQ65Background = ColorDefaults.ActivityModeQ65Background;
    public static readonly string ActivityModeQ65Foreground = ColorDefaults.ActivityModeQ65Foreground;
}
