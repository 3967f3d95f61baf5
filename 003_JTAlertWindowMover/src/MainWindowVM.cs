/*
 * View model that lists top-level windows and screens and moves a chosen window onto a chosen
 * screen. A dispatcher timer re-reads both lists every two seconds. The same refresh also runs at
 * construction, after a move and when the JTAlert-only filter changes. The lists are updated in
 * place so that bound controls keep unchanged items. A move keeps the window's size and places its
 * top-left corner 10 pixels inside the selected screen's bounds.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using JTAlert.WindowMover.Helpers;
using JTAlert.WindowMover.Models;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Threading;
using WpfScreenHelper;

namespace JTAlert.WindowMover;

public partial class MainWindowVM : ObservableObject
{
    private readonly System.Threading.Timer timer;
    private readonly DispatcherTimer _timer;
    private ScreenInfo? _primaryScreen;

    public ObservableCollection<WindowInfo> Windows { get; set; } = [];
    public ObservableCollection<ScreenInfo> Screens { get; set; } = [];

    [ObservableProperty, NotifyCanExecuteChangedFor(nameof(MoveWindowCommand))]
    private WindowInfo? _SelectedWindow;

    [ObservableProperty, NotifyCanExecuteChangedFor(nameof(MoveWindowCommand))]
    private ScreenInfo? _SelectedScreen;

    [ObservableProperty]
    private bool _IsJTAlertOnly = true;

    public MainWindowVM()
    {
        _timer = new DispatcherTimer
        {
            Interval = TimeSpan.FromSeconds(2)
        };

        _timer.Tick += Timer_Tick;
        Refresh();
        _timer.Start();
    }

    private void Timer_Tick(object? sender, EventArgs e)
    {
        // The timer is stopped while refreshing and restarted in finally. Ticks cannot pile up
        // behind a slow refresh, and polling resumes even if Refresh throws.
        _timer.Stop();

        try
        {
            Refresh();
        }
        finally
        {
            _timer.Start();
        }
    }

    private void OnTimerTick(object? state) => Refresh();

    /// <summary>
    /// Only the window selection gates the command. A missing screen is handled by
    /// MoveWindowToScreen returning early.
    /// </summary>
    private bool CanExecute() => SelectedWindow is not null;

    [RelayCommand(CanExecute = nameof(CanExecute))]
    private void MoveWindow() => OnMoveWindow();

    private void OnMoveWindow()
    {
        if (SelectedWindow is null) return;
        nint hwnd = SelectedWindow.Hwnd;
        if (hwnd == IntPtr.Zero) return;

        MoveWindowToScreen(hwnd);
        // Clearing the selection after a move disables the command until the user picks another
        // window.
        SelectedWindow = null;
        Refresh();
    }

    /// <summary>
    /// Runs on the generated property setter, so toggling the filter re-reads the window list at
    /// once.
    /// </summary>
    partial void OnIsJTAlertOnlyChanged(bool value)
    {
        Refresh();
    }

    private void Refresh()
    {
        RefreshWindows();
        RefreshScreens();

        ProcessHelper.EmptyWorkingSet();
    }


    private void MoveWindowToScreen(nint hwnd)
    {
        if (SelectedScreen is null) return;

        Rect area = SelectedScreen.Bounds;
        // For example, a screen with bounds X=1920, Y=0 puts the window at (1930, 10).
        WindowManager.MoveNoResizeWindow(hwnd, (int)(area.X + 10), (int)(area.Y + 10));
    }

    private void RefreshScreens()
    {
        // Rebuilding the list clears SelectedScreen; the user's choice is put back below while that
        // screen is still there, otherwise the primary screen is selected.
        ScreenInfo? chosen = SelectedScreen;
        Screens.Clear();

        Screen[] screens = Screen.AllScreens;
        foreach (Screen screen in screens)
        {
            string? adapter = MonitorHelper.AdapterName(screen.DeviceName);
            string? monitor = MonitorHelper.FriendlyName(screen.DeviceName);
            ScreenInfo screenInfo = new(screen.DeviceName, screen.Bounds, screen.Primary, monitor, adapter);
            Screens.Add(screenInfo);

            if (screen.Primary) SelectedScreen = screenInfo;
        }
        // ScreenInfo is a record, so Contains compares by value. A newly built entry with the same
        // name, bounds, primary flag, monitor and adapter counts as the old choice.
        if (chosen is not null && Screens.Contains(chosen)) SelectedScreen = chosen;
    }

    private void RefreshWindows()
    {
        List<WindowInfo>? windows = [];

        if (IsJTAlertOnly)
        {
            windows = GetWindowsEx("JTAlert");
        }
        else
        {
            windows = GetWindows();
        }

        // Remove windows that no longer exist
        int count = Windows.Count;
        // The loop walks backwards so that RemoveAt does not shift items not yet visited.
        for (int i = count - 1; i >= 0; i--)
        {
            WindowInfo? win = Windows[i];
            // An item is dropped when no current window has the same handle and title. A window
            // whose title changed is therefore removed here and re-added below with its new title.
            if (windows.All(wi => (wi.Hwnd != win.Hwnd) || (wi.Hwnd == win.Hwnd && wi.Title != win.Title)))
            {
                Windows.RemoveAt(i);
            }
        }

        // Add new windows
        foreach (WindowInfo? windowInfo in windows)
        {
            // New entries are matched by handle only, and existing ones keep their place.
            if (!Windows.Any(wi => wi.Hwnd == windowInfo.Hwnd))
            {
                Windows.Add(windowInfo);
            }
        }
    }

    private List<WindowInfo> GetWindows()
    {
        List<WindowInfo>? windows = [];

        Process[] processes = Process.GetProcesses();
        foreach (Process process in processes)
        {
            // Only processes with a non-empty main window title are listed, one window per
            // process.
            if (process.MainWindowTitle != string.Empty)
            {
                nint hwnd = process.MainWindowHandle;
                windows.Add(new WindowInfo(process.MainWindowTitle, hwnd, WindowIconHelper.GetWindowIcon(hwnd).ToImageSource()));
            }
        }

        return windows;
    }

    private List<WindowInfo> GetWindowsEx(string processName)
    {
        List<WindowInfo>? windows = [];

        // StartsWith is case-sensitive here, so only process names beginning with the exact prefix
        // match. Every window of each such process is listed.
        var processes = Process.GetProcesses().Where(p => p.ProcessName.StartsWith(processName)).ToList();
        foreach (var process in processes)
        {
            var windowHandles = WindowHelper.GetProcessWindows(process.Id);
            if (windowHandles.Count > 0)
            {
                foreach (var hwnd in windowHandles)
                {
                    windows.Add(new WindowInfo(WindowHelper.GetWindowTitle(hwnd), hwnd, WindowIconHelper.GetWindowIcon(hwnd).ToImageSource()));
                }
            }
        }

        return windows;
    }
}
