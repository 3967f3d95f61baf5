/*
 * Code-behind for a WPF activity window. Once the native window exists, it takes its view model
 * from the DataContext and applies the OS light or dark theme to the title bar. It also hooks the
 * window procedure so the user cannot move the window while the configuration locks its position.
 * Other handlers switch title-bar colours on activation, forward Ctrl+wheel to the view model's
 * zoom command, and re-margin the activity bands after each layout pass.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Controls;
using GALNONIX.CommonControls;
using JTAlertV2.Wpf;
using JTAlertV2.Manager.Windows;
using System.Windows.Input;

namespace JTAlertV2.Manager.Windows.Activity
{
  /// <summary>
  /// Interaction logic for ActivityWindowEx.xaml
  /// </summary>
  public partial class ActivityWindowEx : MyWindow
  {
    private const int WM_SYSCOMMAND = 0x0112;
    private const int SC_MOVE = 0xF010;


    /// <summary>
    /// Set in OnSourceInitialized from the DataContext; stays null if the DataContext is not an
    /// ActivityWindowExVM.
    /// </summary>
    private ActivityWindowExVM vm;

    private readonly bool isAllowDarkTheme;

    private nint hWnd;

    public ActivityWindowEx()
    {
      InitializeComponent();

      // The options popup takes its position from a shared placement callback.
      PopupOptions.CustomPopupPlacementCallback = Common.OptionsPopupPlacement;

      isAllowDarkTheme = true;
    }

    protected override void OnSourceInitialized(EventArgs e)
    {
      base.OnSourceInitialized(e);

      vm = DataContext as ActivityWindowExVM;

      hWnd = new WindowInteropHelper(this).EnsureHandle();

      bool isLightTheme = GALNONIX.Common.Resources.OS.Theme.IsLightTheme();
      // Dark mode is used only when the OS is not in light theme and the window allows a dark
      // theme.
      GALNONIX.Common.Resources.OS.Theme.UseImmersiveDarkMode(hWnd, !isLightTheme && isAllowDarkTheme);
      GALNONIX.Common.Resources.OS.Theme.SetActiveColors(hWnd);

      var hwndSource = HwndSource.FromHwnd(hWnd);
      // Routes every native message to WndProc so move commands can be swallowed.
      hwndSource?.AddHook(WndProc);

    }


    private void ActivityWindow_SourceInitialized(object sender, EventArgs e)
    {
      var windowHandle = new WindowInteropHelper(this).Handle;
      var hwndSource = HwndSource.FromHwnd(windowHandle);
      hwndSource?.AddHook(WndProc);

      AdjustHeaders();
    }

    private nint WndProc(nint hwnd, int msg, nint wParam, nint lParam, ref bool handled)
    {

      if (msg == WM_SYSCOMMAND)
      {
        // The low four bits of a system command are used by the system, so they are masked off; a
        // caption drag sends 0xF012, which masks to 0xF010 and counts as a move.
        var cmd = ((IntPtr)wParam).ToInt32() & 0xfff0;
        if (cmd == SC_MOVE)
        {
          // Marking the message handled stops default processing, so a locked window stays in
          // place.
          if (vm != null) handled = vm.Config.Window.IsPositionLocked;
        }
      }

      return IntPtr.Zero;
    }

    private void This_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
      // Only Ctrl by itself triggers zoom; Ctrl+Shift with the wheel does not.
      if (Keyboard.Modifiers == ModifierKeys.Control)
      {
        if (vm.MouseZoomCommand.CanExecute(e)) vm.MouseZoomCommand.Execute(e);
      } 
    }

    private void ControlSetFocused(object sender, ContextMenuEventArgs e)
    {
      Control control = sender as Control;
      if (control != null)
        control.Focus();
    }

    private void AllCommands_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = true;
    }

    private void This_SizeChanged(object sender, SizeChangedEventArgs e)
    {

    }

    private void AdjustHeaders()
    {
      foreach (UIElement child in BandsWrapPanel.Children)
      {
        ActivityBandEx element = child as ActivityBandEx;
        if (element != null)
        {
          // Bands at Y of 1 or less sit on the first row and keep a zero top margin. Bands on
          // later rows get -1, which pulls them up by one unit.
          if (GALNONIX.Common.Wpf.UIElement.Visual.RelativeLocation(element).Y <= 1d)
          {
            element.Margin = new Thickness(4, 0, 4, 0);
          }
          else
          {
            element.Margin = new Thickness(4, -1, 4, 0);
          }
        }
      }
    }

    private void BandsWrapPanel_LayoutUpdated(object sender, EventArgs e)
    {
      // Runs after every layout pass, so the margins follow the bands when the wrap panel
      // rearranges them.
      AdjustHeaders();
    }

    private void This_Activated(object sender, EventArgs e)
    {
      GALNONIX.Common.Resources.OS.Theme.SetActiveColors(hWnd);
    }

    private void This_Deactivated(object sender, EventArgs e)
    {
      GALNONIX.Common.Resources.OS.Theme.SetInactiveColors(hWnd);
    }

    private void This_GotFocus(object sender, System.Windows.RoutedEventArgs e)
    {

    }

    private void This_StateChanged(object sender, EventArgs e)
    {

    }

    private void This_ContentRendered(object sender, EventArgs e)
    {

    }
  }
}
