/*
 * A window subclass whose minimize, move and restore methods marshal onto its dispatcher so any
 * thread can call them, while Open shows it directly.
 */
using System.Windows;
using JTAlertV2.Interop;

namespace JTAlertV2.Wpf
{
    public class MyWindow : Window
    {
        public MyWindow()
        {
        }

        /// <summary>
        /// Calls Show without marshalling, so it must be called on the window's thread.
        /// </summary>
        public void Open()
        {
            Show();
        }

        public void Minimize()
        {
            Dispatcher.Invoke(() => WindowState = WindowState.Minimized);
        }

        public void Move(double left, double top)
        {
            Dispatcher.Invoke(() =>
            {
                Left = left;
                Top = top;
            });
        }

        public void Restore()
        {
            Dispatcher.Invoke(() =>
            {
                WindowState = WindowState.Normal;
                Activate();
            });
        }
    }
}
