/*
 * Manages the macros window through a lazy singleton. Open re-shows a live window or creates one
 * on its own STA background thread running a dispatcher loop.
 */
using CommunityToolkit.Mvvm.Messaging;
using JTAlertV2.Manager.Windows.Macros;

namespace JTAlertV2.Manager.Window;

public class Macros
{
    private static readonly Lazy<Macros> Lazy = new(() => new Macros());
    public MacrosWindow? Instance;

    private Macros()
    {
    }

    public static Macros Singleton => Lazy.Value;

    public void Open(MacrosConfig config, IMessenger messenger)
    {
        if (Instance != null)
        {
            Instance.WinShow();
            return;
        }

        var thread = new Thread(() =>
        {
            Instance = new MacrosWindow(config, messenger);
            Instance.WinOpen();
            Instance.WinShow();
            Instance.Closed += OnClosed;
            System.Windows.Threading.Dispatcher.Run();
        });
        thread.SetApartmentState(ApartmentState.STA);
        thread.IsBackground = true;
        thread.Start();
    }

    /// <summary>
    /// Unhooks itself and clears Instance, so a later Open creates a new window instead of showing
    /// a closed one.
    /// </summary>
    private void OnClosed(object? sender, EventArgs e)
    {
        Instance!.Closed -= OnClosed;
        Instance = null;
    }
}
