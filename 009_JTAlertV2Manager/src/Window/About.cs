/*
 * Gives the About window a lazily created singleton, and hosts the window on its own background
 * STA thread with its own WPF dispatcher loop. If a window is already held, Open just shows it
 * again. Otherwise it starts a thread that builds, opens and shows a new window, then pumps
 * messages for it. Closing the window clears Instance, so the next Open builds a fresh one.
 */
using JTAlertV2.Manager.Windows.About;
using System;
using System.Threading;
using System.Windows.Threading;

namespace JTAlertV2.Manager.Window
{
    public class About
    {
        public AboutWindow Instance;

        private static readonly Lazy<About> Lazy = new(() => new About());

        private About()
        {
        }

        public static About Singleton
        {
            get
            {
                return Lazy.Value;
            }
        }

        public void Open(AboutConfig config, AboutData data)
        {
            if (Instance != null)
            {
                ChildWindow.WinShow(Instance);
                return;
            }

            var thread = new Thread(() =>
            {
                Instance = new AboutWindow(config, data);

                ChildWindow.WinOpen(Instance);
                ChildWindow.WinShow(Instance);

                Thread.Sleep(100);

                Instance.Closed += OnClosed;

                // Runs this thread's message loop. Without it the window on this thread would get
                // no input or redraws.
                Dispatcher.Run();
            });

            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
        }

        private void OnClosed(object sender, EventArgs e)
        {
            Instance.Closed -= OnClosed;
            // Dropping the closed window makes the next Open create a new one instead of trying to
            // show a closed window.
            Instance = null;
        }
    }
}
