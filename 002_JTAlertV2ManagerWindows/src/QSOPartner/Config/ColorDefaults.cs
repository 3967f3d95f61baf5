/*
 * Supplies default colours for the QSO partner views as strings. Each one is taken from a WPF
 * system brush and turned into text with ToString. Because the fields are static readonly, they
 * are read once, the first time the class is used, and they do not follow later changes to the
 * system colours.
 */
using System.Windows;

namespace JTAlertV2.Manager.Windows.QSOPartner.Config;

public static class ColorDefaults
{
    /// <summary>
    /// Several entries share the same brush. The window, grid, worked and confirmed pairs all use
    /// WindowTextBrush and WindowBrush, so they start out identical.
    /// </summary>
    public static readonly string WindowForeground = SystemColors.WindowTextBrush.ToString();
    public static readonly string WindowBackground = SystemColors.WindowBrush.ToString();
    public static readonly string GridForeground = SystemColors.WindowTextBrush.ToString();
    public static readonly string GridBackground = SystemColors.WindowBrush.ToString();
    public static readonly string GridHeaderForeground = SystemColors.ControlTextBrush.ToString();
    public static readonly string GridHeaderBackground = SystemColors.ControlBrush.ToString();
    public static readonly string GridLines = SystemColors.ControlLightBrush.ToString();
    public static readonly string BandModeHighlight = SystemColors.HotTrackBrush.ToString();
    public static readonly string BandWorkedForeground = SystemColors.WindowTextBrush.ToString();
    public static readonly string BandWorkedBackground = SystemColors.WindowBrush.ToString();
    public static readonly string BandConfirmedForeground = SystemColors.WindowTextBrush.ToString();
    public static readonly string BandConfirmedBackground = SystemColors.WindowBrush.ToString();
    /// <summary>
    /// Only the verified pair uses the highlight brushes, so verified bands are the one band state
    /// that differs from plain window colours by default.
    /// </summary>
    public static readonly string BandVerifiedForeground = SystemColors.HighlightTextBrush.ToString();
    public static readonly string BandVerifiedBackground = SystemColors.HighlightBrush.ToString();
}
