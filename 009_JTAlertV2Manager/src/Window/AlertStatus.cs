/*
 * Gives the alert status window a lazily created singleton, hosting it on its own background STA
 * thread and dispatcher loop. Open forwards the config, messenger, app type and dark-theme flag to
 * the window constructor, but only when no window is held. Otherwise it shows the existing window,
 * so the new arguments are not applied. The Closed handler resets Instance for the next Open.
 */
using CommunityToolkit.Mvvm.Messaging;
using JTAlertV2.Manager.Windows.AlertStatus;
using JTAlertV2.Manager.Windows.Models;
using System;
using System.Threading;
using System.Windows.Threading;

namespace JTAlertV2.Manager.Window
{
    public class AlertStatus
    {
        public AlertStatusWindow Instance;

        private static readonly Lazy<AlertStatus> Lazy = new(() => new AlertStatus());

        private AlertStatus()
        {
        }

        public static AlertStatus Singleton
        {
            get
            {
                return Lazy.Value;
            }
        }

        public void Open(AlertStatusConfig config, IMessenger messenger, JTAppType jtAppType, bool isAllowDarkTheme)
        {
            if (Instance != null)
            {
                ChildWindow.WinShow(Instance);
                return;
            }

            var thread = new Thread(() =>
            {
                Instance = new AlertStatusWindow(config, messenger, jtAppType, isAllowDarkTheme);

                ChildWindow.WinOpen(Instance);
                ChildWindow.WinShow(Instance);

                Thread.Sleep(100);

                Instance.Closed += OnClosed;

                Dispatcher.Run();
            });

            // The STA apartment is required for WPF windows. Marking the thread as background
            // keeps it from holding the process open.
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
        }

        private void OnClosed(object sender, EventArgs e)
        {
            Instance.Closed -= OnClosed;
            // Releases the closed window so Open creates a fresh one next time.
            Instance = null;
        }
    }
}
