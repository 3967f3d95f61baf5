/*
 * Keeps the decodes window reachable through Instance. Open either shows the existing window again
 * or builds a new one on its own thread running a dispatcher loop. The Closed handler clears
 * Instance so the next Open builds a fresh window.
 */
using CommunityToolkit.Mvvm.Messaging;
using JTAlertV2.Manager.Windows.Decodes;
using JTAlertV2.Manager.Windows.Decodes.Config;
using JTAlertV2.Manager.Windows.Models;

namespace JTAlertV2.Manager.Window;

public class Decodes
{
    private static readonly Lazy<Decodes> Lazy = new(() => new Decodes());
    public DecodesWindow? Instance;

    private Decodes()
    {
    }

    public static Decodes Singleton => Lazy.Value;

    public void Open(DecodesConfig config, IMessenger messenger, JTAppType jtAppType)
    {
        if (Instance != null)
        {
            Instance.WinShow();
            return;
        }

        var thread = new Thread(() =>
        {
            Instance = new DecodesWindow(config, messenger, jtAppType);
            Instance.WinOpen();
            Instance.WinShow();
            Instance.Closed += OnClosed;
            System.Windows.Threading.Dispatcher.Run();
        });
        // WPF windows need an STA thread, and a background thread does not hold the process open
        // on exit.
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
