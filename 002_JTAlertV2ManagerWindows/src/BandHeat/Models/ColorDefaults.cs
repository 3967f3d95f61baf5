/*
 * Fixed #AARRGGBB default colours for the band heat display: six levels, Level0 to Level5, plus
 * the window background and foreground, none read from system colours.
 */
using System.Windows;

namespace JTAlertV2.Manager.Windows.BandHeat.Models;

public static class ColorDefaults
{
    public static readonly string Level0 = "#FF696969";
    public static readonly string Level1 = "#FFADD8E6";
    public static readonly string Level2 = "#FFFFA500";
    public static readonly string Level3 = "#FFFF0000";
    public static readonly string Level4 = "#FFFFFF00";
    public static readonly string Level5 = "#FFFFFFFF";
    public static readonly string WindowBackground = "#FF000000";
    public static readonly string WindowForeground = "#FFFFFFFF";
}
