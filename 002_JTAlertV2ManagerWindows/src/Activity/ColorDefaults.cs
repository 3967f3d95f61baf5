/*
 * Default colour strings for the activity display. Each digital mode gets a fixed background and
 * foreground pair, and the window, grid line and highlight colours come from the Windows system
 * colours. Callers convert the strings to brushes themselves.
 */
using System.Windows;

namespace JTAlertV2.Manager.Windows.Activity;

public static class ColorDefaults
{
    /// <summary>
    /// Mode colours are fixed #AARRGGBB literals, so they do not follow the system theme.
    /// </summary>
    public static readonly string ActivityModeFT8Background = "#FFBFD4FD";
    public static readonly string ActivityModeFT8Foreground = "#FF000000";
    public static readonly string ActivityModeFT4Background = "#FFFFFFC0";
    public static readonly string ActivityModeFT4Foreground = "#FF000000";
    public static readonly string ActivityModeJT9Background = "#FFFFD4FF";
    public static readonly string ActivityModeJT9Foreground = "#FF000000";
    public static readonly string ActivityModeJT65Background = "#FFC9FDC9";
    public static readonly string ActivityModeJT65Foreground = "#FF000000";
    public static readonly string ActivityModeFST4Background = "#FFFFEBCD";
    public static readonly string ActivityModeFST4Foreground = "#FF000000";
    public static readonly string ActivityModeQ65Background = "#FFB0E0E6";
    public static readonly string ActivityModeQ65Foreground = "#FF000000";

    /// <summary>
    /// Static readonly initializers run once, when the class is first used, so these keep the
    /// system brush colours from that moment as ToString text.
    /// </summary>
    public static readonly string WindowForeground = SystemColors.WindowTextBrush.ToString();
    public static readonly string WindowBackground = SystemColors.WindowBrush.ToString();
    public static readonly string GridLines = SystemColors.ControlLightBrush.ToString();
    public static readonly string Highlight = SystemColors.HotTrackBrush.ToString();
}
