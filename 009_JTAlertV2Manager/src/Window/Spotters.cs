/*
 * Manages the spotters window as a lazy singleton. Open either re-shows the live window or creates
 * one with the given spotters data on a dedicated STA background thread that runs its own
 * dispatcher loop. The Closed handler resets Instance for the next Open.
 */
using CommunityToolkit.Mvvm.Messaging;
using JTAlertV2.Manager.Windows.Models;
using JTAlertV2.Manager.Windows.Spotters;
using JTAlertV2.Manager.Windows.Spotters.Config;
using JTAlertV2.Manager.Windows.Spotters.Models;

namespace JTAlertV2.Manager.Window;

public class Spotters
{
    private static readonly Lazy<Spotters> Lazy = new(() => new Spotters());
    public SpottersWindow? Instance;

    private Spotters()
    {
    }

    public static Spotters Singleton => Lazy.Value;

    public void Open(SpottersConfig config, IMessenger messenger, SpottersInfo spottersInfo, JTAppType jtAppType)
    {
        if (Instance != null)
        {
            // The existing window keeps the spotters data it was created with, and this call's
            // arguments are not applied to it.
            Instance.WinShow();
            return;
        }

        var thread = new Thread(() =>
        {
            Instance = new SpottersWindow(config, messenger, spottersInfo, jtAppType);
            Instance.WinOpen();
            Instance.WinShow();
            Instance.Closed += OnClosed;
            System.Windows.Threading.Dispatcher.Run();
        });
        thread.SetApartmentState(ApartmentState.STA);
        thread.IsBackground = true;
        thread.Start();
    }

    private void OnClosed(object? sender, EventArgs e)
    {
        Instance!.Closed -= OnClosed;
        Instance = null;
    }
}
