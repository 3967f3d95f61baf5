/*
 * Base class that wraps one WPF window so its methods can be called from any thread. Each method
 * runs on the window's dispatcher through a blocking Invoke and does nothing once Instance is
 * null. A derived class calls Open to hook the Closed event, and from then on a closed window
 * clears Instance itself.
 */
using System.Windows;

namespace JTAlertV2.Manager.Window;

public abstract class WindowControlBase
{
    protected System.Windows.Window? Instance;

    public WindowControlBase(System.Windows.Window window)
    {
        Instance = window;
    }

    public void Activate()
    {
        Instance?.Dispatcher.Invoke(() => Instance.Activate());
    }

    /// <summary>
    /// Instance is set to null after the call, so every later call on this object becomes a no-op.
    /// </summary>
    public void Close()
    {
        Instance?.Dispatcher.Invoke(() => Instance.Close());
        Instance = null;
    }

    public void Forward()
    {
        Instance?.Dispatcher.Invoke(() =>
        {
            Instance.Topmost = true;
            Instance.Topmost = false;
            Instance.Focus();
        });
    }

    public void Hide()
    {
        Instance?.Dispatcher.Invoke(() => Instance.Visibility = Visibility.Hidden);
    }

    public void Minimize()
    {
        Instance?.Dispatcher.Invoke(() => Instance.WindowState = WindowState.Minimized);
    }

    public void Restore()
    {
        Instance?.Dispatcher.Invoke(() =>
        {
            Instance.WindowState = WindowState.Normal;
            Instance.Show();
        });
    }

    public void Show(bool activate = false)
    {
        Instance?.Dispatcher.Invoke(() =>
        {
            Instance.WindowState = WindowState.Normal;
            Instance.Show();
            if (activate)
            {
                Instance.Activate();
            }
        });
    }

    /// <summary>
    /// Subscribes on the window's own thread. Without this, a window closed by the user leaves
    /// Instance still pointing at it.
    /// </summary>
    protected void Open()
    {
        Instance?.Dispatcher.Invoke(() => Instance.Closed += OnClosed);
    }

    private void OnClosed(object? sender, EventArgs e)
    {
        Instance!.Closed -= OnClosed;
        Instance = null;
    }
}
