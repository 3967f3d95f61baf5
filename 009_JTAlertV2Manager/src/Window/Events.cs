/*
 * Manages the events window through a lazy singleton. Open re-shows a live window or creates one
 * on a dedicated STA background thread with its own message loop. Closing the window clears
 * Instance.
 */
using CommunityToolkit.Mvvm.Messaging;
using JTAlertV2.Manager.Windows.Events;

namespace JTAlertV2.Manager.Window;

public class Events
{
    private static readonly Lazy<Events> Lazy = new(() => new Events());
    public EventsWindow? Instance;

    private Events()
    {
    }

    public static Events Singleton => Lazy.Value;

    public void Open(EventsConfig config, IMessenger messenger)
    {
        if (Instance != null)
        {
            Instance.WinShow();
            return;
        }

        var thread = new Thread(() =>
        {
            Instance = new EventsWindow(config, messenger);
            Instance.WinOpen();
            Instance.WinShow();
            Instance.Closed += OnClosed;
            // Dispatcher.Run blocks here and pumps this thread's messages, which keeps the window
            // responsive and the thread alive.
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
