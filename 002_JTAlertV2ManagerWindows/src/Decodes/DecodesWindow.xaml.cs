using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using CommunityToolkit.Mvvm.Messaging;
using GALNONIX.Common.Mixed;
using GALNONIX.Common.Resources;
using GALNONIX.Common.Resources.OS;
using JTAlertV2.Manager.Windows.Decodes.Config;
using JTAlertV2.Manager.Windows.Helpers;
using JTAlertV2.Manager.Windows.Models;

namespace JTAlertV2.Manager.Windows.Decodes;

/// <summary>
/// Interaction logic for DecodesWindow.xaml: the decodes grid with its status bar, the options
/// popup (window, colours, help) and the column popup.
/// </summary>
public partial class DecodesWindow : Window
{
    private const int WM_SYSCOMMAND = 0x0112;
    private const int SC_MOVE = 0xF010;

    private readonly DecodesWindowVM vm;
    private readonly bool isAllowDarkTheme = ThemeHelper.ThemeRequired() == ThemeType.Dark;
    private IntPtr hWnd;

    public DecodesWindow(DecodesConfig config, IMessenger messenger, JTAppType jtAppType)
    {
        // The palette is set before the XAML loads, so the shared brushes take its colours.
        ThemeHelper.SetThemeColors(isAllowDarkTheme);

        InitializeComponent();

        vm = new DecodesWindowVM(config, messenger);
        DataContext = vm;

        PopupOptions.CustomPopupPlacementCallback = Common.OptionsPopupPlacement;

        if (vm.CloseAction is null)
        {
            vm.CloseAction = Close;
        }

        Icon = IconHelper.WindowIcon(jtAppType);
    }

    protected override void OnSourceInitialized(EventArgs e)
    {
        base.OnSourceInitialized(e);
        hWnd = new WindowInteropHelper(this).EnsureHandle();
        Theme.UseImmersiveDarkMode(hWnd, isAllowDarkTheme);

        // Blocks the system menu Move while Window.IsPositionLocked is set.
        HwndSource.FromHwnd(hWnd)?.AddHook(WndProc);
    }

    private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
    {
        if (msg == WM_SYSCOMMAND && (wParam.ToInt32() & 0xfff0) == SC_MOVE)
        {
            handled = vm.Config.Window.IsPositionLocked;
        }

        return IntPtr.Zero;
    }

    private void This_Closing(object sender, CancelEventArgs e)
    {
        vm.WindowClosingCommand.Execute(null);
    }

    private void This_Activated(object sender, EventArgs e)
        => Theme.SetActiveColors(hWnd);

    private void This_Deactivated(object sender, EventArgs e)
        => Theme.SetInactiveColors(hWnd);

    private void This_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
        // Only Ctrl alone zooms; a plain wheel scrolls the grid.
        if (Keyboard.Modifiers == ModifierKeys.Control && vm.MouseZoomCommand.CanExecute(e))
        {
            vm.MouseZoomCommand.Execute(e);
        }
    }

    private void DataGridColumnHeader_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
    {
        vm.ColumnHideCommand.Execute(null);
    }

    /// <summary>
    /// Each check box of the column popup carries its column in Tag.
    /// </summary>
    private void Column_Toggled(object sender, RoutedEventArgs e)
    {
        if (sender is CheckBox { Tag: DataGridColumn column } checkBox)
        {
            column.Visibility = checkBox.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
