/*
 * Manages the QSO partner window as a lazy singleton. When no window is open, Open builds one on
 * its own STA background thread and runs that thread's dispatcher loop. The window is given the
 * config, messenger, instance number, callsign information and app type. Closing the window clears
 * Instance.
 */
using CommunityToolkit.Mvvm.Messaging;
using JTAlertV2.Manager.Windows.Models;
using JTAlertV2.Manager.Windows.QSOPartner;
using JTAlertV2.Manager.Windows.QSOPartner.Config;
using JTAlertV2.Manager.Windows.QSOPartner.Models;

namespace JTAlertV2.Manager.Window;

public class QSOPartner
{
    private static readonly Lazy<QSOPartner> Lazy = new(() => new QSOPartner());
    public QSOPartnerWindow? Instance;

    private QSOPartner()
    {
    }

    public static QSOPartner Singleton => Lazy.Value;

    public void Open(QSOPartnerConfig config, IMessenger messenger, int jtalertInstance, CallsignInfo callsignInfo, JTAppType jtAppType)
    {
        if (Instance != null)
        {
            // A reused window keeps the callsign information it was built with, and the arguments
            // of this call are ignored.
            Instance.WinShow();
            return;
        }

        var thread = new Thread(() =>
        {
            Instance = new QSOPartnerWindow(config, messenger, jtalertInstance, callsignInfo, jtAppType);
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
