/*
 * Extension methods that let any thread drive a WPF window. Each one runs its work on the window's
 * own dispatcher with a blocking Invoke, so the caller waits until the change has been applied on
 * the thread that owns the window. A null window turns every call into a no-op through the
 * null-conditional operator. The per-window singleton classes call WinOpen and WinShow right after
 * they create a window on its dedicated thread.
 */
using System.Runtime.InteropServices;
using System.Windows;

namespace JTAlertV2.Manager.Window;

public static class ChildWindow
{
    private const uint SWP_NOSIZE = 0x0001;
    private const uint SWP_NOMOVE = 0x0002;
    private const uint SWP_SHOWWINDOW = 0x0040;
    private const uint SWP_NOACTIVATE = 0x0010;

    [DllImport("user32.dll")]
    public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy,
        uint uFlags);

    public static void WinActivate(this System.Windows.Window window)
    {
        window?.Dispatcher.Invoke(() => window.Activate());
    }

    public static void WinClose(this System.Windows.Window window)
    {
        window?.Dispatcher.Invoke(() =>
        {
            window.Close();
            window = null;
        });
    }

    /// <summary>
    /// Setting Topmost on and then off raises the window above the others without leaving it pinned
    /// on top.
    /// </summary>
    public static void WinForward(this System.Windows.Window window)
    {
        window?.Dispatcher.Invoke(() =>
        {
            window.Topmost = true;
            window.Topmost = false;
        });
    }

    public static void WinHide(this System.Windows.Window window)
    {
        window?.Dispatcher.Invoke(() => window.Visibility = Visibility.Hidden);
    }

    public static void WinMinimize(this System.Windows.Window window)
    {
        window?.Dispatcher.Invoke(() => window.WindowState = WindowState.Minimized);
    }

    public static void WinRestore(this System.Windows.Window window)
    {
        window?.Dispatcher.Invoke(() =>
        {
            window.WindowState = WindowState.Normal;
            window.Show();
        });
    }

    public static void WinOnTop(this System.Windows.Window window)
    {
        window?.Dispatcher.Invoke(() => { window.Topmost = true; });
    }

    /// <summary>
    /// Puts the window back in the normal state before showing it, so a minimized window reappears;
    /// with activate true it also takes focus.
    /// </summary>
    public static void WinShow(this System.Windows.Window window, bool activate = false)
    {
        window?.Dispatcher.Invoke(() =>
        {
            window.WindowState = WindowState.Normal;
            window.Show();
            if (activate)
            {
                window.Activate();
            }
        });
    }

    public static void WinOpen(this System.Windows.Window window)
    {
        window?.Dispatcher.Invoke(() => { });
    }

    /// <summary>
    /// Leaves the minimized or maximized state first so the new Left and Top apply, then shows and
    /// activates the window.
    /// </summary>
    public static void WinMove(this System.Windows.Window window, double left, double top)
    {
        window?.Dispatcher.Invoke(() =>
        {
            window.WindowState = WindowState.Normal;
            window.Left = left;
            window.Top = top;
            window.Show();
            window.Activate();
        });
    }
}
