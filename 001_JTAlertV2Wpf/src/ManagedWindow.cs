/*
 * Wraps a WPF window of type T that is created and shown on the thread calling Open, optionally
 * tied to an owner window through a native owner handle. After Open, the other public methods
 * marshal their changes onto the window's dispatcher with a blocking Invoke, so any thread can
 * drive the window. Before Open they do nothing, because Instance is null. The window's Closing
 * and Loaded events are forwarded to the matching callback fields.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Interop;
using JTAlertV2.Interop;

namespace JTAlertV2.Wpf
{
    public class ManagedWindow<T> where T : Window, new()
    {
        private Window owner;
        private readonly object dataContext;

        public Window Instance { get; private set; }

        /// <summary>
        /// Read when the window raises Closing, so it can be assigned after Open; the same event
        /// arguments are passed on, so setting Cancel here cancels the close.
        /// </summary>
        public Action<object, CancelEventArgs> Closing;

        public Action<object, RoutedEventArgs> Loaded;

        public ManagedWindow()
        {
        }

        public ManagedWindow(object dataContext)
        {
            this.dataContext = dataContext;
        }

        public void Close()
        {
            Instance?.Dispatcher.Invoke(() => Instance.Close());
        }

        public void Minimize()
        {
            Instance?.Dispatcher.Invoke(() => Instance.WindowState = WindowState.Minimized);
        }

        public void Move(double left, double top)
        {
            Instance?.Dispatcher.Invoke(() =>
            {
                Instance.Left = left;
                Instance.Top = top;
            });
        }

        public void Open()
        {
            Open(null);
        }

        /// <summary>
        /// The window is created here, so this must run on a thread that can host WPF windows. Each
        /// call makes a new T and replaces Instance.
        /// </summary>
        public void Open(Window ownerWindow)
        {
            var ownerHandle = GetHandle(ownerWindow);

            owner = ownerWindow;

            Instance = new T
            {
                DataContext = dataContext
            };

            Instance.Loaded += OnLoaded;
            Instance.Closing += OnClosing;
            Instance.Closed += OnClosed;
            Instance.Show();

            var instanceHandle = GetHandle(Instance);

            User32.SetOwnerWindow(instanceHandle, ownerHandle);
        }

        public void Restore()
        {
            Instance?.Dispatcher.Invoke(() =>
            {
                Instance.WindowState = WindowState.Normal;
                Instance.Activate();
            });
        }

        public void SetShowInTaskbar(bool value)
        {
            Instance?.Dispatcher.Invoke(() => Instance.ShowInTaskbar = value);
        }

        public void SetSize(double width, double height)
        {
            Instance?.Dispatcher.Invoke(() =>
            {
                Instance.Width = width;
                Instance.Height = height;
            });
        }

        public void SetVisibility(Visibility visibility)
        {
            Instance?.Dispatcher.Invoke(() => Instance.Visibility = visibility);
        }

        private static IntPtr GetHandle(Window window)
        {
            if (window == null)
            {
                return IntPtr.Zero;
            }

            // EnsureHandle creates the native handle if the window has none yet, so an owner that
            // has not been shown still yields a usable handle.
            return new WindowInteropHelper(window).EnsureHandle();
        }

        private void OnClosed(object sender, EventArgs e)
        {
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
