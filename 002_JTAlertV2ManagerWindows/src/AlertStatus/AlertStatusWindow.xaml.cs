/*
 * Code-behind for the alert status window: it makes a view model from the config and messenger as
 * its data context, then, once the native handle exists, chooses a dark or light title bar and
 * recolors it as the window gains or loses focus.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using CommunityToolkit.Mvvm.Messaging;
using GALNONIX.Common.Resources.OS;
using JTAlertV2.Manager.Windows.Models;

namespace JTAlertV2.Manager.Windows.AlertStatus;

/// <summary>
/// Interaction logic for AlertStatusWindow.xaml
/// </summary>
public partial class AlertStatusWindow
{
    private readonly AlertStatusWindowVM vm;

    private nint hWnd;

    #region Constructor

    public AlertStatusWindow(AlertStatusConfig config, IMessenger messenger, JTAppType jtAppType, bool isAllowDarkTheme)
    {
        InitializeComponent();

        vm = new AlertStatusWindowVM(config, messenger);

        DataContext = vm;

        this.isAllowDarkTheme = true;
    }

    #endregion
    private readonly bool isAllowDarkTheme;
    protected override void OnSourceInitialized(EventArgs e)
    {
        base.OnSourceInitialized(e);

        // EnsureHandle yields the Win32 handle that every theme call needs; the Activated and
        // Deactivated handlers reuse the stored value, so they rely on this having run first.
        hWnd = new WindowInteropHelper(this).EnsureHandle();

        var isLightTheme = Theme.IsLightTheme();

        Theme.UseImmersiveDarkMode(hWnd, !isLightTheme && isAllowDarkTheme);
    }
    private void This_Activated(object sender, EventArgs e)
    {
        Theme.SetActiveColors(hWnd);
    }

    private void This_Deactivated(object sender, EventArgs e)
    {
        Theme.SetInactiveColors(hWnd);
    }
}
