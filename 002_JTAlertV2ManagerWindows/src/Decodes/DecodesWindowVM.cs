/*
 * View model for the decodes window that turns view commands into changes to its shared
 * DecodesConfig and into messenger requests. Key and mouse-wheel zoom commands all step
 * Config.Window.ZoomScale through the shared ZoomIn, ZoomOut and ZoomReset, while the color
 * command resets Config.Color. Hiding the settings panel, saving the layout and closing the window
 * each send a WidowOperationMessage carrying one fixed window identifier, with a ConfigWrite or
 * WindowClose token. The view must set CloseAction before the close command is used.
 */
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using System.Windows.Input;

using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using GALNONIX.Common.Mixed;
using GALNONIX.Common.Mixed.Interfaces;
using GALNONIX.Core;
using JTAlertV2.Core;
using JTAlertV2.Manager.Windows.Decodes.Config;
using JTAlertV2.Manager.Windows.MvvmMessages;

using Newtonsoft.Json;

using NLog;

namespace JTAlertV2.Manager.Windows.Decodes;

public class DecodesWindowVM : DependencyObject, IVersionInfo
{
    /// <summary>
    /// Used only to flush pending log output while the window is closing.
    /// </summary>
    private static readonly Logger Nlog = MyNLogger.LogManager(typeof(DecodesWindowVM).FullName!);

    public DecodesWindowVM(DecodesConfig config, IMessenger messenger)
    {
        Config = config;
        Messenger = messenger;

        // None of these commands is given a CanExecute predicate, so each one is always enabled.
        WindowCloseCommand = new RelayCommand<object>(OnWindowClose);
        WindowClosingCommand = new RelayCommand<object>(OnWindowClosing);
        ShowSettingsCommand = new RelayCommand(OnShowSettings);
        LayoutSaveCommand = new RelayCommand(OnLayoutSave);
        DefaultColorsCommand = new RelayCommand<object>(OnDefaultColors);
        OpenHelpCommand = new RelayCommand<object>(OnOpenHelp);
        MouseZoomCommand = new RelayCommand<MouseWheelEventArgs>(OnMouseZoom);
        KeyboardZoomInCommand = new RelayCommand(OnKeyboardZoomIn);
        KeyboardZoomOutCommand = new RelayCommand(OnKeyboardZoomOut);
        KeyboardZoomResetCommand = new RelayCommand(OnKeyboardZoomReset);
        KeyboardF2Command = new RelayCommand(OnKeyboardF2);
        ColumnHideCommand = new RelayCommand<object>(OnColumnHide);

        fvi = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly()!.Location);
    }

    /// <summary>
    /// Ignores its parameter and just flips the column popup's visibility.
    /// </summary>
    private void OnColumnHide(object obj)
    {
        PopupColumnsVisible = !PopupColumnsVisible;
    }

    /// <summary>
    /// Set by the view; if it is left null, WindowCloseCommand throws when it invokes it.
    /// </summary>
    public Action CloseAction { get; set; } = null!;

    public DecodesConfig Config { get; }

    private IMessenger Messenger { get; }

    private readonly FileVersionInfo fvi;

    public string ProductName => fvi.ProductName;
    public string ProductVersion => $"{fvi.ProductMajorPart}.{fvi.ProductMinorPart}.{fvi.ProductBuildPart}";
    public string BuildType => Common.ArchitectureType();
    /// <summary>
    /// FilePrivatePart is padded to four digits, so 7 becomes 0007, while 12345 stays as it is.
    /// </summary>
    public string Build => $"{fvi.FilePrivatePart:0000}";

    /// <summary>
    /// Stored as a dependency property on the view model itself, so it follows DependencyObject's
    /// rule of access only from the thread that created it.
    /// </summary>
    public static readonly DependencyProperty SettingsVisibleProperty = DependencyProperty.Register("SettingsVisible", typeof(bool), typeof(DecodesWindowVM), new FrameworkPropertyMetadata(false));
    public bool SettingsVisible
    {
        get => (bool) GetValue(SettingsVisibleProperty);
        set => SetValue(SettingsVisibleProperty, value);
    }

    public static readonly DependencyProperty PopupColumnsVisibleProperty = DependencyProperty.Register("PopupColumnsVisible", typeof(bool), typeof(DecodesWindowVM), new PropertyMetadata(false));
    public bool PopupColumnsVisible
    {
        get => (bool) GetValue(PopupColumnsVisibleProperty);
        set => SetValue(PopupColumnsVisibleProperty, value);
    }

    public RelayCommand<object> WindowCloseCommand { get; }
    public RelayCommand<object> WindowClosingCommand { get; }
    public RelayCommand ShowSettingsCommand { get; }
    public RelayCommand LayoutSaveCommand { get; }
    public RelayCommand<object> DefaultColorsCommand { get; }
    public RelayCommand<object> OpenHelpCommand { get; }
    public RelayCommand<object> ColumnHideCommand { get; }
    public RelayCommand<MouseWheelEventArgs> MouseZoomCommand { get; }
    public RelayCommand KeyboardZoomInCommand { get; }
    public RelayCommand KeyboardZoomOutCommand { get; }
    public RelayCommand KeyboardZoomResetCommand { get; }
    public RelayCommand KeyboardF2Command { get; }

    private void OnWindowClose(object obj)
    {
        CloseAction.Invoke();
    }

    /// <summary>
    /// Announces the close first, then flushes logs, then drops this instance's messenger
    /// registrations so no message reaches it afterwards.
    /// </summary>
    private void OnWindowClosing(object obj)
    {
        // This identifier text appears verbatim in three handlers; keep the copies identical.
        Messenger.Send(new WidowOperationMessage("Decodes {C3E223DA-89DE-4099-9766-FA80C3E305E2}"), MessageToken.WindowClose);

        Nlog.Factory.Flush();

        Messenger.UnregisterAll(this);
    }

    /// <summary>
    /// Opening the panel only toggles it; the write request goes out only on the toggle that hides
    /// it, so pressing F2 twice sends one request.
    /// </summary>
    private void OnShowSettings()
    {
        SettingsVisible = !SettingsVisible;
        if (!SettingsVisible)
        {
            Messenger.Send(new WidowOperationMessage("Decodes {C3E223DA-89DE-4099-9766-FA80C3E305E2}"), MessageToken.ConfigWrite);
        }
    }

    /// <summary>
    /// Requests a write without changing SettingsVisible.
    /// </summary>
    private void OnLayoutSave()
    {
        Messenger.Send(new WidowOperationMessage("Decodes {C3E223DA-89DE-4099-9766-FA80C3E305E2}"), MessageToken.ConfigWrite);
    }

    private void OnKeyboardZoomIn()
    {
        ZoomIn();
    }

    private void OnKeyboardZoomOut()
    {
        ZoomOut();
    }

    private void OnKeyboardZoomReset()
    {
        ZoomReset();
    }

    private void OnOpenHelp(object obj)
    {
        HelpLib.ShowHelpTopic(".\\Help\\JTAlertV2Help.chm", "T_Decodes_Window.html");
    }

    private void OnKeyboardF2()
    {
        OnShowSettings();
    }

    /// <summary>
    /// Only the sign of Delta counts: each event gives one 0.05 step whatever its size, and a Delta
    /// of zero changes nothing.
    /// </summary>
    private void OnMouseZoom(MouseWheelEventArgs e)
    {
        if (e.Delta > 0)
        {
            ZoomIn();
        }
        else
        {
            if (e.Delta < 0)
            {
                ZoomOut();
            }
        }
    }

    /// <summary>
    /// The limit is tested before stepping, so the top can pass 3 slightly: from the 1.0001 reset,
    /// 40 steps reach about 3.0001, and later calls return.
    /// </summary>
    private void ZoomIn()
    {
        if (Config.Window.ZoomScale >= 3d)
        {
            return;
        }

        Config.Window.ZoomScale += 0.05;
    }

    /// <summary>
    /// Same pattern downward: from 1.0001, ten steps give about 0.5001, which is still above 0.5,
    /// so one more step lands near 0.4501 before the guard stops it.
    /// </summary>
    private void ZoomOut()
    {
        if (Config.Window.ZoomScale <= 0.5)
        {
            return;
        }

        Config.Window.ZoomScale -= 0.05;
    }

    private void ZoomReset()
    {
        Config.Window.ZoomScale = 1.0001;
    }

    /// <summary>
    /// Resets the ColorState held in Config in place; nothing is saved here, since a write request
    /// comes only from the settings toggle or the layout save.
    /// </summary>
    private void OnDefaultColors(object obj)
    {
        Config.Color.SetDefaults();
    }
}
