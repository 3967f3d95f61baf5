namespace JTAlertV2.Manager.Windows.BandHeat.Models;

/// <summary>
///     This class defines the set of Heat Level colors. These string values must be convertible to a brush color.
/// </summary>
public class ColorsState : ColorsStateBase
{
    /// <summary>
    /// Levels bundles the six single level strings. It is rebuilt after every level assignment so
    /// that bindings to Levels follow each change.
    /// </summary>
    private HeatLevelColors levels;

#pragma warning disable S1104
    /// <summary>
    /// Fields start at the light defaults, matching the Levels built in the constructor.
    /// </summary>
    private string level0 = ColorDefaultsLight.Level0;
    private string level1 = ColorDefaultsLight.Level1;
    private string level2 = ColorDefaultsLight.Level2;
    private string level3 = ColorDefaultsLight.Level3;
    private string level4 = ColorDefaultsLight.Level4;
    private string level5 = ColorDefaultsLight.Level5;
#pragma warning restore S1104

    public ColorsState()
    {
        // Arguments run from level 5 down to level 0, the order HeatLevelColors expects.
        Levels = new HeatLevelColors(ColorDefaultsLight.Level5, ColorDefaultsLight.Level4,
            ColorDefaultsLight.Level3, ColorDefaultsLight.Level2, ColorDefaultsLight.Level1, ColorDefaultsLight.Level0);
    }

    public string Level_0
    {
        get => level0;

        set
        {
            SetProperty(ref level0, value);
            // Levels is rebuilt on every assignment, even when the value is unchanged.
            SetLevels();
        }
    }

    public string Level_1
    {
        get => level1;

        set
        {
            SetProperty(ref level1, value);
            SetLevels();
        }
    }

    public string Level_2
    {
        get => level2;

        set
        {
            SetProperty(ref level2, value);
            SetLevels();
        }
    }

    public string Level_3
    {
        get => level3;

        set
        {
            SetProperty(ref level3, value);
            SetLevels();
        }
    }

    public string Level_4
    {
        get => level4;

        set
        {
            SetProperty(ref level4, value);
            SetLevels();
        }
    }

    public string Level_5
    {
        get => level5;

        set
        {
            SetProperty(ref level5, value);
            SetLevels();
        }
    }

    /// <summary>
    ///     The Levels are used for toggling the values when the HTML/XAML for the popup
    ///     is updated.
    /// </summary>
    public HeatLevelColors Levels
    {
        get => levels; set => SetProperty(ref levels, value);
    }

    public override string ToString()
    {
        // Comma list from level 5 down to level 0, then WindowBackground from the base class:
        // seven values in all.
        return $"{Level_5},{Level_4},{Level_3},{Level_2},{Level_1},{Level_0},{WindowBackground}";
    }

    /// <summary>
    ///     Sets the Levels structure with the correct values
    /// </summary>
    private void SetLevels()
    {
        // A new struct is built rather than editing Levels in place, because the getter returns a
        // copy and a change to that copy would never reach the stored value.
        Levels = new HeatLevelColors(Level_5, Level_4, Level_3, Level_2, Level_1, Level_0);
    }
}
