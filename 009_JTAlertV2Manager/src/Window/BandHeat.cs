/*
 * Gives the band heat window a lazily created singleton on a dedicated background STA thread with
 * its own dispatcher. Open passes the config, heat data, messenger and app type to a new window
 * each time. If a window is already held, it is closed first, so fresh heat data is shown in a new
 * window rather than the old one being brought forward.
 */
using CommunityToolkit.Mvvm.Messaging;
using JTAlertV2.Manager.Windows.BandHeat;
using JTAlertV2.Manager.Windows.Models;
using JTAlertV2.Shared;
using System;
using System.Threading;
using System.Windows.Threading;

namespace JTAlertV2.Manager.Window
{
    public class BandHeat
    {
        public BandHeatWindow Instance;

        private static readonly Lazy<BandHeat> Lazy = new(() => new BandHeat());

        private BandHeat()
        {
        }

        public static BandHeat Singleton
        {
            get
            {
                return Lazy.Value;
            }
        }

        public void Open(BandHeatConfig config, ActivityBandHeat heat, IMessenger messenger, JTAppType jtAppType)
        {
            if (Instance != null)
            {
                // Closing the existing window raises its Closed handler, which clears Instance
                // before the replacement is assigned on the new thread.
                ChildWindow.WinClose(Instance);
            }

            var thread = new Thread(() =>
            {
                Instance = new BandHeatWindow(config, heat, messenger, jtAppType);

                ChildWindow.WinOpen(Instance);
                ChildWindow.WinShow(Instance);

                Thread.Sleep(100);

                Instance.Closed += OnClosed;

                // Pumps messages for the window created on this thread.
                Dispatcher.Run();
            });

            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
        }

        private void OnClosed(object sender, EventArgs e)
        {
            Instance.Closed -= OnClosed;
            // Cleared so the window is no longer treated as open.
            Instance = null;
        }
    }
}
