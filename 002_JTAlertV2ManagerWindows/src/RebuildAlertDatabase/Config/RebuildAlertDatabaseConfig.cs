/*
 * Holds the window settings, starting from a fixed default WindowConfig, and raises a change
 * notification when Window is replaced.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using GALNONIX.Common.Mixed.Interfaces;

namespace JTAlertV2.Manager.Windows.RebuildAlertDatabase.Config;
public class RebuildAlertDatabaseConfig : ObservableObject, IConfig
{
    private IWindowConfig window = new WindowConfig(0, 0, 400, 600, false);

    public IWindowConfig Window
    {
        get => window;
        // SetProperty raises PropertyChanged only when the new value differs from the stored one.
        set => SetProperty(ref window, value);
    }
}
