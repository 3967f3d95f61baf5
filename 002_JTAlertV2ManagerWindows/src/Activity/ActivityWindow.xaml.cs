/*
 * Hosts the activity view. It builds the view model from the config, data and messenger, and
 * applies the system theme to both the WPF colours and the native title bar. It also hooks the
 * native message loop to block moving the window while its position is locked. Layout passes
 * re-run AdjustHeaders, so band headers in the first row sit flush and later rows overlap by one
 * pixel. Closing is forwarded to the view model's command.
 */
using CommunityToolkit.Mvvm.Messaging;
using GALNONIX.CommonControls;
using GALNONIX.Common.Resources.OS;
using JTAlertV2.Manager.Windows.Helpers;
using JTAlertV2.Manager.Windows.Models;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.TextFormatting;
using GALNONIX.Common.Resources;
using GALNONIX.Common.Wpf;

namespace JTAlertV2.Manager.Windows.Activity
{
	public partial class ActivityWindow : Window
	{
		private const int WM_SYSCOMMAND = 0x0112;
		private const int SC_MOVE = 0xF010;

		private readonly ActivityWindowVM vm;
		private readonly bool isAllowDarkTheme;

		private IntPtr hWnd;

		public ActivityWindow(ActivityConfig cfg, ActivityData data, IMessenger messenger, JTAppType jtAppType)
		{
			// The theme colours are set before InitializeComponent so the XAML picks them up as it
			// loads.
			this.isAllowDarkTheme = ThemeHelper.ThemeRequired() == ThemeType.Dark;
			ThemeHelper.SetThemeColors(isAllowDarkTheme);

			InitializeComponent();
			vm = new ActivityWindowVM(cfg, data, messenger);
			this.DataContext = vm;

			this.PopupOptions.CustomPopupPlacementCallback = new CustomPopupPlacementCallback(Common.OptionsPopupPlacement);


			// Keeps any close action the view model already has; otherwise a close requested by
			// the view model closes this window.
			if (vm.CloseAction == null) vm.CloseAction = this.Close;

			this.Icon = IconHelper.WindowIcon(jtAppType);
		}

		protected override void OnSourceInitialized(EventArgs e)
		{
			base.OnSourceInitialized(e);

			// EnsureHandle creates the native handle if needed; it is stored for the colour
			// changes on activation and deactivation.
			hWnd = new WindowInteropHelper(this).EnsureHandle();
			Theme.UseImmersiveDarkMode(hWnd, isAllowDarkTheme);

			HwndSource source = HwndSource.FromHwnd(hWnd);
			// If no HwndSource is found, the hook is skipped and the move lock has no effect.
			source?.AddHook(WndProc);
		}

		private void ActivityWindow_SourceInitialized(object sender, EventArgs e)
		{
			// Adds the same hook and then fixes the header margins once for the first layout.
			WindowInteropHelper helper = new WindowInteropHelper(this);
			HwndSource source = HwndSource.FromHwnd(helper.Handle);
			source?.AddHook(WndProc);

			AdjustHeaders();
		}

		private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
		{
			// https://learn.microsoft.com/en-us/windows/win32/menurc/wm-syscommand
			if (msg == WM_SYSCOMMAND)
			{
				// Swallow the move command while the window position is locked
				int command = wParam.ToInt32() & 0xfff0;
				// The command was masked with 0xfff0 because the system uses the low four bits.
				// Setting handled stops the move only while the position is locked.
				if (command == SC_MOVE)
				{
					if (vm != null) handled = vm.Config.Window.IsPositionLocked;
				}
			}
			// Returns zero in every case; only the handled flag decides whether the message goes
			// on.
			return IntPtr.Zero;
		}

		private void This_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
		{
			// Zooms only when Control is the sole modifier held, so Ctrl+Shift and other
			// combinations fall through to normal wheel handling.
			if (Keyboard.Modifiers == ModifierKeys.Control && vm.MouseZoomCommand.CanExecute(e))
			{
				vm.MouseZoomCommand.Execute(e);
			}
		}
		
		private void ControlSetFocused(object sender, ContextMenuEventArgs e)
		{
			// Focuses the control whose context menu is opening so that it holds keyboard focus
			// while the menu is shown.
			Control ctrl = sender as Control;
			if (ctrl != null) ctrl.Focus();
		}

		private void AllCommands_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// Every routed command bound to this handler is always enabled.
			e.CanExecute = true;
		}

		private void This_SizeChanged(object sender, SizeChangedEventArgs e)
		{
		}

		private void AdjustHeaders()
		{
			// Only ActivityBandEx children are adjusted; any other child keeps its margin.
			foreach(UIElement band in this.BandsWrapPanel.Children)
			{
				ActivityBandEx bandEx = band as ActivityBandEx;
				if(bandEx != null)
				{
					Point pt = GALNONIX.Common.Wpf.UIElement.Visual.RelativeLocation(bandEx);
					// A Y of at most 1 is treated as the top row.
					if (pt.Y <= 1)
					{
						bandEx.Margin = new Thickness(4, 0, 4, 0);			// larger top margin for first header
					}
					else
					{
						bandEx.Margin = new Thickness(4, -1, 4, 0);			// overlap any headers on the subsequent headers
					}
				}
			}
		}

		/// <summary>
		/// Runs after every layout pass, so the margins follow the bands as they re-wrap on resize
		/// or zoom.
		/// </summary>
		private void BandsWrapPanel_LayoutUpdated(object sender, EventArgs e)
		{

			AdjustHeaders();

		}

		// Tells the view model the window is going, so it announces the close and drops its
		// messenger registrations.
		private void This_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			vm.WindowClosingCommand.Execute(null);
		}

		private void This_Activated(object sender, EventArgs e)
		{
			// Uses the handle stored in OnSourceInitialized.
			Theme.SetActiveColors(hWnd);
		}

		private void This_Deactivated(object sender, EventArgs e)
		{
			Theme.SetInactiveColors(hWnd);
		}
		
		private void This_GotFocus(object sender, RoutedEventArgs e)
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
