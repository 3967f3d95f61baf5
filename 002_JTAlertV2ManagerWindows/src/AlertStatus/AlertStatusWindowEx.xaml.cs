/*
 * Code-behind for the extended alert status window, a MyWindow subclass that turns on a dark
 * native title bar when the OS theme is dark and switches between active and inactive title colors
 * as focus changes.
 */
using System;
using System.Windows.Interop;
using JTAlertV2.Wpf;
using GALNONIX.Common.Resources.OS;

namespace JTAlertV2.Manager.Windows.AlertStatus;

/// <summary>
/// Interaction logic for AlertStatusWindowEx.xaml
/// </summary>
public partial class AlertStatusWindowEx : MyWindow
{
    public AlertStatusWindowEx()
    {
        InitializeComponent();
        isAllowDarkTheme = true;
    }

    private readonly AlertStatusWindowExVM vm;
    private nint hWnd;
    private readonly bool isAllowDarkTheme;


    protected override void OnSourceInitialized(EventArgs e)
    {
        base.OnSourceInitialized(e);

        // The handle is kept for the focus handlers below.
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
