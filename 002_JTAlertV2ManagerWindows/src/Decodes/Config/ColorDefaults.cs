/*
 * Default colors kept as strings, mostly taken from the current Windows system brushes; the two
 * row colors are fixed ARGB hex values instead.
 */
using System.Windows;

namespace JTAlertV2.Manager.Windows.Decodes.Config;

public static class ColorDefaults
{
    /// <summary>
    /// These are static readonly, so they are read once when the class is first used, and a later
    /// system color change does not update them.
    /// </summary>
    public static readonly string WindowForeground = SystemColors.WindowTextBrush.ToString();
    public static readonly string WindowBackground = SystemColors.WindowBrush.ToString();
    public static readonly string GridForeground = SystemColors.WindowTextBrush.ToString();
    public static readonly string GridBackground = SystemColors.WindowBrush.ToString();
    public static readonly string GridHeaderForeground = SystemColors.ControlTextBrush.ToString();
    public static readonly string GridHeaderBackground = SystemColors.ControlBrush.ToString();
    public static readonly string GridLines = SystemColors.ControlLightBrush.ToString();
    public static readonly string GridRow1 = "#FFFFFFFF";
    public static readonly string GridRow2 = "#FFFAFAFA";
}
