/*
 * Holds one window's saved settings as bindable properties. The constructor seeds placement, size
 * and taskbar visibility; every other setting keeps its starting value until a setter runs. Each
 * setter passes its private backing field to SetProperty from BindableBase, so these fields are
 * the whole state and only the constructor and the setters write them.
 */
using GALNONIX.Core;

namespace GALNONIX.Common.Mixed.Interfaces;

/// <summary>
/// The saved window settings of one window; every change is raised through PropertyChanged, so
/// a window bound to it follows zoom, lock and placement changes made by its view model.
/// </summary>
public class WindowConfig : BindableBase, IWindowConfig
{
    private bool isTopMost;
    private bool isShowInTaskbar;
    private double left;
    private double top;
    private double width;
    private double height;
    private bool isAutoRestore;
    private bool isFollowJTAlert;
    private bool isShowStatusBar;
    private bool isPositionLocked;
    private bool isSizeLocked;
    /// <summary>
    /// Zoom starts at 1.0 and the title at an empty string, while the flags start false, so a new
    /// window reads these values until its view model changes them.
    /// </summary>
    private double zoomScale = 1.0;
    private string title = string.Empty;
    /// <summary>
    /// Icon and tray icon are typed object and may stay null; this class never reads or checks
    /// them.
    /// </summary>
    private object? icon;
    private object? trayIcon;

    /// <summary>
    /// Placement and size in device-independent units; isShowInTaskbar gives the window a
    /// taskbar button.
    /// </summary>
    public WindowConfig(double left, double top, double width, double height, bool isShowInTaskbar = true)
    {
        // The fields are written directly, not through the properties, so building the object
        // raises no PropertyChanged.
        this.left = left;
        this.top = top;
        this.width = width;
        this.height = height;
        this.isShowInTaskbar = isShowInTaskbar;
    }

    public bool IsTopMost { get => isTopMost; set => SetProperty(ref isTopMost, value); }
    public bool IsShowInTaskbar { get => isShowInTaskbar; set => SetProperty(ref isShowInTaskbar, value); }
    public double Left { get => left; set => SetProperty(ref left, value); }
    public double Top { get => top; set => SetProperty(ref top, value); }
    public double Width { get => width; set => SetProperty(ref width, value); }
    public double Height { get => height; set => SetProperty(ref height, value); }
    public bool IsAutoRestore { get => isAutoRestore; set => SetProperty(ref isAutoRestore, value); }
    public bool IsFollowJTAlert { get => isFollowJTAlert; set => SetProperty(ref isFollowJTAlert, value); }
    public bool IsShowStatusBar { get => isShowStatusBar; set => SetProperty(ref isShowStatusBar, value); }
    public bool IsPositionLocked { get => isPositionLocked; set => SetProperty(ref isPositionLocked, value); }
    public bool IsSizeLocked { get => isSizeLocked; set => SetProperty(ref isSizeLocked, value); }
    /// <summary>
    /// Any double is accepted; no range is enforced here.
    /// </summary>
    public double ZoomScale { get => zoomScale; set => SetProperty(ref zoomScale, value); }
    public string Title { get => title; set => SetProperty(ref title, value); }
    public object? Icon { get => icon; set => SetProperty(ref icon, value); }
    public object? TrayIcon { get => trayIcon; set => SetProperty(ref trayIcon, value); }
}
