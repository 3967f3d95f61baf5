using CommunityToolkit.Mvvm.ComponentModel;

namespace JTAlertV2.Manager.Windows;

/// <summary>
/// The window colours every window's colour set shares, as #AARRGGBB strings starting from the
/// light theme.
/// </summary>
public partial class ColorsStateBase : ObservableObject
{
    [ObservableProperty] private string _windowForeground = ColorDefaultsLight.WindowForeground;
    [ObservableProperty] private string _windowBackground = ColorDefaultsLight.WindowBackground;
}
