/*
 * Backs an About window with dark-theme window chrome and zoomable content. When the window's
 * source is initialized, the code-behind takes its AboutWindowExVM from DataContext, gets the
 * native handle, turns on immersive dark mode only when the required theme is dark, and then swaps
 * active and inactive colours as the window gains and loses focus. Ctrl plus mouse wheel is passed
 * to the view model. The view model's commands copy the license or status text to the clipboard
 * and step Config.Window.ZoomScale by 0.05. Its constructor also writes the title and icon into
 * Config.Window, so it changes the config object it is given.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using GALNONIX.Common.Resources;
using GALNONIX.Common.Resources.OS;
using GALNONIX.Core;
using JTAlertV2.Manager.Windows.Models;
using NLog;

namespace JTAlertV2.Manager.Windows.About;

/// <summary>
///     Interaction logic for AboutWindowEx.xaml
/// </summary>
public partial class AboutWindowEx
{
    #region Private Fields ...
    /// <summary>
    /// Set in OnSourceInitialized from DataContext, so DataContext must already hold an
    /// AboutWindowExVM by then.
    /// </summary>
    private AboutWindowExVM? vm = null;

    private bool isAllowDarkTheme;

    /// <summary>
    /// Native handle, kept so the Activated and Deactivated handlers can swap colours.
    /// </summary>
    private nint hWnd;
    #endregion Private Fields ...

    public AboutWindowEx ()
    {
        InitializeComponent ();
    }

    protected override void OnSourceInitialized (EventArgs e)
    {
        base.OnSourceInitialized (e);

        vm = DataContext as AboutWindowExVM;

        // Get window handle
        hWnd = new WindowInteropHelper (this).EnsureHandle (); // FYI, this line should come after the source is initialized.

        // Apply dark theme
        // Ensure a custom drop shadow, in dark theme only
        isAllowDarkTheme = ThemeHelper.ThemeRequired () == ThemeType.Dark;
        // Dark mode is set from the theme read at this moment, and the colours start in their
        // active form.
        Theme.UseImmersiveDarkMode (hWnd, isAllowDarkTheme);
        Theme.SetActiveColors (hWnd);
    }

    /// <summary>
    /// Only a wheel turn with Ctrl held zooms, and the event is never marked handled here.
    /// </summary>
    private void This_PreviewMouseWheel (object sender, MouseWheelEventArgs e)
    {
        // Control panel zoom
        if (Keyboard.Modifiers == ModifierKeys.Control)
        {
#pragma warning disable CA1416
            if (vm.MouseZoomCommand.CanExecute (e))
#pragma warning restore CA1416
            {
#pragma warning disable CA1416
                vm.MouseZoomCommand.Execute (e);
#pragma warning restore CA1416
            }
        }
    }

    private void This_Activated (object sender, EventArgs e)
    {
        Theme.SetActiveColors (hWnd);
    }

    private void This_Deactivated (object sender, EventArgs e)
    {
        Theme.SetInactiveColors (hWnd);
    }
}

public class AboutWindowExVM : ObservableObject
{
    #region Data Members ...
    private static readonly Logger          Nlog     = MyNLogger.LogManager (typeof (AboutWindowExVM).FullName);
    private readonly        FileVersionInfo fvi;
    private                 string          operatingState;
    private                 string          license;
    #endregion Data Members ...

    #region Constructor ...
    /// <summary>
    /// Sets the window title from the instance number, so Instance 2 gives "About JTAlertV2 : #2",
    /// and picks the icon for jtAppType.
    /// </summary>
    public AboutWindowExVM (
        AboutConfig config, 
        AboutData   data,
        JTAppType   jtAppType)
    {
        Config = config;
        Data   = data;
        
        // Window title
        Config.Window.Title = $"About JTAlertV2 : #{data.Instance}";

        // Window icon
        Config.Window.Icon = Helpers.IconHelper.WindowIcon (jtAppType);
        
        // Refresh WSJT-X operating state
        RefreshStateCommand = new RelayCommand (OnRefreshState);

        // Copies
        CopyStateCommand   = new RelayCommand (OnCopyState);
        CopyLicenseCommand = new RelayCommand (OnCopyLicense);

        // Mouse zoom control
        MouseZoomCommand        = new RelayCommand<MouseWheelEventArgs> (OnMouseZoom);
        KeyboardZoomInCommand   = new RelayCommand (OnKeyboardZoomIn);
        KeyboardZoomOutCommand  = new RelayCommand (OnKeyboardZoomOut);
        KeyboardZoomResetCommand = new RelayCommand (OnKeyboardZoomReset);
    }

    public AboutData Data   { get; }
    public AboutConfig  Config { get; }

#pragma warning disable CA1416
    public RelayCommand<MouseWheelEventArgs> MouseZoomCommand { get; }
#pragma warning restore CA1416

    public RelayCommand KeyboardZoomInCommand   { get; }
    public RelayCommand KeyboardZoomOutCommand  { get; }
    public RelayCommand KeyboardZoomResetCommand { get; }

    public RelayCommand RefreshStateCommand { get; }

    public RelayCommand CopyStateCommand   { get; }
    public RelayCommand CopyLicenseCommand { get; }
    #endregion Constructor ...

    #region Commands ...
    private void OnCopyLicense ()
    {
        // Copies Data.License, not this view model's License property.
        GALNONIX.Common.Mixed.Helpers.Clipboard.SetDataObject (Data.License, false, 10, 50);
    }

    private void OnCopyState ()
    {
        GALNONIX.Common.Mixed.Helpers.Clipboard.SetDataObject (Data.Status, false, 10, 50);
    }

    private void OnRefreshState ()
    {
    }

    private void OnKeyboardZoomIn ()
    {
        ZoomIn ();
    }

    private void OnKeyboardZoomOut ()
    {
        ZoomOut ();
    }

    private void OnKeyboardZoomReset ()
    {
        ZoomReset ();
    }

    private void OnMouseZoom (MouseWheelEventArgs e)
    {
        // A Delta of zero matches neither branch and leaves the zoom unchanged.
        if (e.Delta > 0)
        {
            ZoomIn ();
        }
        else if (e.Delta < 0)
        {
            ZoomOut ();
        }
    }

    private void ZoomIn ()
    {
        // The limit is checked before the step, so the scale can pass it by up to one step. From
        // the reset value 1.0001, forty steps up give about 3.0001 and then stop. Ten steps down
        // give about 0.5001, which is still above 0.5, so one more step reaches about 0.4501.
        if (Config.Window.ZoomScale >= 3.0)
        {
            return;
        }

        Config.Window.ZoomScale += 0.05;
    }

    private void ZoomOut ()
    {
        if (Config.Window.ZoomScale <= 0.5)
        {
            return;
        }

        Config.Window.ZoomScale -= 0.05;
    }

    private void ZoomReset ()
    {
        // Reset uses 1.0001 rather than exactly 1.0, and later 0.05 steps start from that value.
        Config.Window.ZoomScale = 1.0001;
    }
    #endregion Commands ...

    #region Public Properties ...
    /// <summary>
    /// Raises change notifications through SetProperty; nothing in this class assigns it.
    /// </summary>
    public string License
    {
        get => license;
        set => SetProperty (ref license, value);
    }

    public string OperatingState
    {
        get => operatingState;
        set => SetProperty (ref operatingState, value);
    }
    #endregion Public Properties ...

}
