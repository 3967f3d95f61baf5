namespace JTAlertV2.Manager.Windows.BandHeat.Models;

/// <summary>
///     Define the set of colors to use for the Heatmap display. These strings need to be able to translate to a Brush
///     color.
/// </summary>
public struct HeatLevelColors
{
    /// <summary>
    /// Parameters run from level 5 down to level 0. All six are strings, so a swapped argument is
    /// not caught when compiling.
    /// </summary>
    public HeatLevelColors(string lvl5, string lvl4, string lvl3, string lvl2, string lvl1, string lvl0)
    {
        Lvl5 = lvl5;
        Lvl4 = lvl4;
        Lvl3 = lvl3;
        Lvl2 = lvl2;
        Lvl1 = lvl1;
        Lvl0 = lvl0;
    }

    public string Lvl5 { get; set; }

    public string Lvl4 { get; set; }

    public string Lvl3 { get; set; }

    public string Lvl2 { get; set; }

    public string Lvl1 { get; set; }

    public string Lvl0 { get; set; }

    /// <summary>
    /// Same level 5 to level 0 order as the constructor, comma-separated with no spaces.
    /// </summary>
    public override string ToString()
    {
        return $"{Lvl5},{Lvl4},{Lvl3},{Lvl2},{Lvl1},{Lvl0}";
    }
}
