/*
 * Code-behind for a WPF window that, once its native handle exists, requests immersive dark mode
 * when Theme reports no light theme, and passes that handle to Theme on activation and
 * deactivation.
 */
using GALNONIX.Common.Resources.OS;
using System;
using System.Windows;
using System.Windows.Interop;

namespace JTAlertV2.Manager.Windows.SettingsManage;

public partial class SettingsManageWindow : Wpf.MyWindow
{
    private readonly bool isAllowDarkTheme;

    private nint hWnd;

    public SettingsManageWindow()
    {
        InitializeComponent();
        isAllowDarkTheme = true;
    }

    protected override void OnSourceInitialized(EventArgs e)
    {
        base.OnSourceInitialized(e);
        // EnsureHandle creates the HWND if needed; until this runs, hWnd stays zero for the
        // handlers below.
        hWnd = new WindowInteropHelper(this).EnsureHandle();
        var isLight = Theme.IsLightTheme();
        Theme.UseImmersiveDarkMode(hWnd, !isLight && isAllowDarkTheme);
    }

    private void This_Activated(object sender, EventArgs e)
         => Theme.SetActiveColors(hWnd);

    private void This_Deactivated(object sender, EventArgs e)
        => Theme.SetInactiveColors(hWnd);
}
