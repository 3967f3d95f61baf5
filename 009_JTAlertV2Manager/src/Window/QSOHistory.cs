/*
 * Manages the QSO history window as a lazy singleton. Open re-shows a live window or builds one on
 * a dedicated STA background thread with its own dispatcher loop, and Closed resets Instance.
 */
using CommunityToolkit.Mvvm.Messaging;
using JTAlertV2.Manager.Windows.QSOHistory;

namespace JTAlertV2.Manager.Window;

public class QSOHistory
{
    private static readonly Lazy<QSOHistory> Lazy = new(() => new QSOHistory());
    public QSOHistoryWindow? Instance;

    private QSOHistory()
    {
    }

    public static QSOHistory Singleton => Lazy.Value;

    public void Open(QSOHistoryConfig config, IMessenger messenger)
    {
        if (Instance != null)
        {
            // An open window is only shown again, restored if minimized but not activated, and no
            // new thread is started.
            Instance.WinShow();
            return;
        }

        var thread = new Thread(() =>
        {
            Instance = new QSOHistoryWindow(config, messenger);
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
