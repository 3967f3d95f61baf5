/*
 * Gives the Activity window a lazily created singleton, running it on a dedicated background STA
 * thread with its own dispatcher. Open passes the config, activity data, messenger and app type
 * straight to the window constructor. When a window is already held, Open only shows it again and
 * ignores the new arguments.
 */
using CommunityToolkit.Mvvm.Messaging;
using JTAlertV2.Manager.Windows.Activity;
using JTAlertV2.Manager.Windows.Models;
using System;
using System.Threading;
using System.Windows.Threading;

namespace JTAlertV2.Manager.Window
{
    public class Activity
    {
        public ActivityWindow Instance;

        private static readonly Lazy<Activity> Lazy = new(() => new Activity());

        private Activity()
        {
        }

        public static Activity Singleton
        {
            get
            {
                return Lazy.Value;
            }
        }

        public void Open(ActivityConfig config, ActivityData data, IMessenger messenger, JTAppType jtAppType)
        {
            if (Instance != null)
            {
                ChildWindow.WinShow(Instance);
                return;
            }

            var thread = new Thread(() =>
            {
                Instance = new ActivityWindow(config, data, messenger, jtAppType);

                ChildWindow.WinOpen(Instance);
                ChildWindow.WinShow(Instance);

                Thread.Sleep(100);

                Instance.Closed += OnClosed;

                // Keeps this thread pumping messages for the window it created.
                Dispatcher.Run();
            });

            // WPF windows need a single-threaded apartment. The background flag lets the process
            // exit without waiting for this thread.
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
        }

        private void OnClosed(object sender, EventArgs e)
        {
            Instance.Closed -= OnClosed;
            // Cleared so a later Open builds a new window with fresh arguments.
            Instance = null;
        }
    }
}
