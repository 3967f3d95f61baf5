/*
 * Gives the callsigns window a lazily created singleton and runs it on its own background STA
 * thread with a dedicated dispatcher loop. Open forwards the config, the list of views, the
 * JTAlert instance number, the messenger and the app type to the window constructor. That happens
 * only when no window is held. Otherwise the existing window is shown again and the new arguments
 * are ignored. Closing the window unhooks the handler and clears Instance.
 */
using CommunityToolkit.Mvvm.Messaging;
using JTAlertV2.Manager.Windows.Callsigns;
using JTAlertV2.Manager.Windows.Callsigns.Config;
using JTAlertV2.Manager.Windows.Callsigns.Models;
using JTAlertV2.Manager.Windows.Models;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Threading;

namespace JTAlertV2.Manager.Window
{
    public class Callsigns
    {
        public CallsignsWindow Instance;

        private static readonly Lazy<Callsigns> Lazy = new(() => new Callsigns());

        private Callsigns()
        {
        }

        public static Callsigns Singleton
        {
            get
            {
                return Lazy.Value;
            }
        }

        public void Open(CallsignsConfig config, List<ViewCollection> views, int jtalertInstance, IMessenger messenger, JTAppType jtAppType)
        {
            if (Instance != null)
            {
                ChildWindow.WinShow(Instance);
                return;
            }

            var thread = new Thread(() =>
            {
                Instance = new CallsignsWindow(config, views, jtalertInstance, messenger, jtAppType);

                ChildWindow.WinOpen(Instance);
                ChildWindow.WinShow(Instance);

                Thread.Sleep(100);

                Instance.Closed += OnClosed;

                // Runs this thread's message loop so the window receives input and redraws.
                Dispatcher.Run();
            });

            // WPF needs an STA thread for windows, and the background flag lets the application
            // exit while this window is still open.
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
        }

        private void OnClosed(object sender, EventArgs e)
        {
            Instance.Closed -= OnClosed;
            // Cleared so the next Open builds a new window with the arguments it is given.
            Instance = null;
        }
    }
}
