/*
 * Drives the About window: the constructor picks light or dark theme colours before the XAML loads
 * and binds a view model built from the config and data. Once the native handle exists, the dark
 * title bar is applied, and activation events later swap the active and inactive colours on that
 * handle. Ctrl plus mouse wheel zooms through the view model. On load, the current WSJT-X status
 * is requested over the messenger and copied into the view model.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using CommunityToolkit.Mvvm.Messaging;
using GALNONIX.Common.Resources;
using GALNONIX.Common.Resources.OS;

namespace JTAlertV2.Manager.Windows.About;

public partial class AboutWindow : Window
{
    #region Private Properties

    private readonly AboutWindowVM vm;

    private bool isAllowDarkTheme;
    /// <summary>
    /// Set in OnSourceInitialized, and used by the activation handlers that follow it.
    /// </summary>
    private nint hWnd;
    #endregion

    #region Constructor

    public AboutWindow(AboutConfig config, AboutData data)
    {
        // The colours are chosen before InitializeComponent, so the XAML loads after they are set.
        isAllowDarkTheme = ThemeHelper.ThemeRequired() == ThemeType.Dark;
        ThemeHelper.SetThemeColors(isAllowDarkTheme);

        InitializeComponent();

        vm = new AboutWindowVM(config, data);

        DataContext = vm;
    }
    #endregion

    #region Protected Methods

    protected override void OnSourceInitialized(EventArgs e)
    {
        base.OnSourceInitialized(e);
        // OnSourceInitialized is where the native window first exists; EnsureHandle returns its
        // handle for the Theme calls.
        hWnd = new WindowInteropHelper(this).EnsureHandle();
        Theme.UseImmersiveDarkMode(hWnd, isAllowDarkTheme);
    }
    #endregion

    #region Event Handlers

    private void This_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
        // Only the Control modifier alone counts, so Ctrl+Shift plus the wheel does not zoom.
        if (Keyboard.Modifiers == ModifierKeys.Control && vm.MouseZoomCommand.CanExecute(e))
            vm.MouseZoomCommand.Execute(e);
    }
    private void This_Activated(object sender, EventArgs e)
        => Theme.SetActiveColors(hWnd);

    private void This_Deactivated(object sender, EventArgs e)
        => Theme.SetInactiveColors(hWnd);


    private void This_Loaded(object sender, RoutedEventArgs e)
    {
        #pragma warning disable MVVMTK0034
        // Send returns the request message itself after recipients have run; its Response is then
        // read field by field.
        var statusRequest = WeakReferenceMessenger.Default.Send
            (new WsjtxStatusRequestMessage());
        #pragma warning restore MVVMTK0034

        vm.WsjtxStatus.Band = statusRequest.Response.Band;
        vm.WsjtxStatus.Mode = statusRequest.Response.Mode;
        vm.WsjtxStatus.DXCall = statusRequest.Response.DXCall;
        vm.WsjtxStatus.DecodeCount = statusRequest.Response.DecodeCount;
    }
    #endregion
}
