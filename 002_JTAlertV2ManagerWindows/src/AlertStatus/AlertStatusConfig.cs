/*
 * Holds the alert status window's configuration as one observable property that raises change
 * notification when replaced.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using GALNONIX.Common.Mixed.Interfaces;

namespace JTAlertV2.Manager.Windows.AlertStatus;

public class AlertStatusConfig : ObservableObject, IConfig
{
    private IWindowConfig window = new WindowConfig(0, 0, 200, 400, false);
    
    /// <summary>
    ///     Gets or sets the window.
    /// </summary>
    /// <value>The window.</value>
    public IWindowConfig Window
    {
        get => window;
        // SetProperty only notifies when the new value differs from the stored one.
        set => SetProperty(ref window, value);
    }
}
