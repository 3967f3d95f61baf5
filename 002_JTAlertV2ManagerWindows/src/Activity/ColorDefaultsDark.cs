/*
 * Dark theme colour strings for the activity view: one grid line colour, then a background and
 * foreground pair for each of seven modes, read as static fields.
 */
namespace JTAlertV2.Manager.Windows.Activity;

/// <summary>
/// Dark theme activity colours in #AARRGGBB form: the shared dark grid lines, and white text on
/// dimmed versions of the light mode colours.
/// </summary>
public static class ColorDefaultsDark
{
    /// <summary>
    /// Copies the window-wide dark grid line value once, when this class is first used, so both
    /// places start with the same colour.
    /// </summary>
    public static readonly string ActivityGridLines = Windows.ColorDefaultsDark.GridLines;
    /// <summary>
    /// The leading FF is full opacity; "#FF2B3F66" reads as red 2B, green 3F, blue 66.
    /// </summary>
    public static readonly string ActivityModeFT8Background = "#FF2B3F66";
    public static readonly string ActivityModeFT8Foreground = "#FFFFFFFF";
    public static readonly string ActivityModeFT4Background = "#FF5C5C1F";
    public static readonly string ActivityModeFT4Foreground = "#FFFFFFFF";
    public static readonly string ActivityModeFT2Background = "#FF4A3A66";
    public static readonly string ActivityModeFT2Foreground = "#FFFFFFFF";
    public static readonly string ActivityModeJT9Background = "#FF5C2E5C";
    public static readonly string ActivityModeJT9Foreground = "#FFFFFFFF";
    public static readonly string ActivityModeJT65Background = "#FF2E5C2E";
    public static readonly string ActivityModeJT65Foreground = "#FFFFFFFF";
    public static readonly string ActivityModeFST4Background = "#FF5C4A2E";
    public static readonly string ActivityModeFST4Foreground = "#FFFFFFFF";
    public static readonly string ActivityModeQ65Background = "#FF2E5259";
    public static readonly string ActivityModeQ65Foreground = "#FFFFFFFF";
}
