/*
 * Hosts a WPF window of type T on its own background STA thread with a private dispatcher loop, so
 * the window runs apart from the caller's thread. Open starts that thread and returns at once. The
 * thread creates the window, applies the data context, shows it, sets its native owner and then
 * pumps messages until the window closes; OnClosed then shuts the dispatcher down and the thread
 * ends. The other public methods marshal onto that thread with a blocking Invoke and do nothing
 * until the window field is set.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using JTAlertV2.Interop;
using System.ComponentModel;
using System.Threading;
using System.Windows.Threading;

namespace JTAlertV2.Wpf
{
    public class ManagedWindowEx<T> where T : Window, new()
    {
        public T Instance;

        public Action<object, CancelEventArgs> Closing;

        public Action<object, RoutedEventArgs> Loaded;

        /// <summary>
        /// Assigned on the window thread inside Open and null until that thread has run, so calls
        /// made right after Open may be skipped.
        /// </summary>
        private T window;
        private Window owner;
        private readonly object dataContext;

        public ManagedWindowEx()
        {
        }

        public ManagedWindowEx(object dataContext)
        {
            this.dataContext = dataContext;
        }

        public void Close()
        {
            window?.Dispatcher.Invoke(() => window.Close());
        }

        public void Minimize()
        {
            window?.Dispatcher.Invoke(() => window.WindowState = WindowState.Minimized);
        }

        public void Move(double left, double top)
        {
            window?.Dispatcher.Invoke(() =>
            {
                window.Left = left;
                window.Top = top;
            });
        }

        public void Open()
        {
            Open(null);
        }

        public void Open(Window ownerWindow)
        {
            var ownerHandle = GetHandle(ownerWindow);

            owner = ownerWindow;

            var thread = new Thread(() =>
            {
                window = new T();
                Instance = window;

                window.Loaded += OnLoaded;
                window.Closing += OnClosing;
                window.Closed += OnClosed;
                // This runs on the window's own thread, so Invoke executes the assignment
                // directly.
                window.Dispatcher.Invoke(() => window.DataContext = dataContext);
                window.Show();

                var instanceHandle = GetHandle(window);

                User32.SetOwnerWindow(instanceHandle, ownerHandle);

                // Blocks this thread in the message loop until InvokeShutdown is called from
                // OnClosed.
                Dispatcher.Run();
            });

            thread.SetApartmentState(ApartmentState.STA);
            // A background thread does not keep the process alive if the window is still open at
            // exit.
            thread.IsBackground = true;
            thread.Start();
        }

        public void Restore()
        {
            window?.Dispatcher.Invoke(() =>
            {
                window.WindowState = WindowState.Normal;
                window.Activate();
            });
        }

        public void SetShowInTaskbar(bool value)
        {
            window?.Dispatcher.Invoke(() => window.ShowInTaskbar = value);
        }

        public void SetSize(double width, double height)
        {
            window?.Dispatcher.Invoke(() =>
            {
                window.Width = width;
                window.Height = height;
            });
        }

        public void SetVisibility(Visibility visibility)
        {
            window?.Dispatcher.Invoke(() => window.Visibility = visibility);
        }

        private static IntPtr GetHandle(Window window)
        {
            if (window == null)
            {
                return IntPtr.Zero;
            }

            return new WindowInteropHelper(window).EnsureHandle();
        }

        private void OnClosed(object sender, EventArgs e)
        {
            window?.Dispatcher.InvokeShutdown();
        }

        private void OnClosing(object sender, CancelEventArgs e)
        {
            Closing?.Invoke(sender, e);
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            Loaded?.Invoke(sender, e);
        }
    }
}
