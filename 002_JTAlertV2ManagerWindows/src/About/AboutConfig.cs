/*
 * Holds the About window's saved settings, its placement and size plus its colour set, and raises
 * change notifications through SetProperty whenever either is replaced.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using GALNONIX.Common.Mixed.Interfaces;
using JTAlertV2.Manager.Windows.Activity;

namespace JTAlertV2.Manager.Windows.About;

public class AboutConfig : ObservableObject, IConfig
{
    #region Public Properties

    /// <summary>
    /// Starts at position 0,0 with a 400 by 400 size.
    /// </summary>
    private IWindowConfig window = new WindowConfig(0, 0, 400, 400, false);
    public IWindowConfig Window
    {
        get => window;
        set => SetProperty(ref window, value);
    }

    private ColorsState color = new();
    public ColorsState Color
    {
        get => color;
        set => SetProperty(ref color, value);
    }
    #endregion
}
