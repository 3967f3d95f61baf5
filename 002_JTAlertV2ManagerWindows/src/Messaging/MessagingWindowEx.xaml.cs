/*
 * Code-behind for a WPF messaging window. Once the native handle exists, it takes the view model
 * from DataContext and registers a lock object for each of three collections, so bindings can
 * follow changes made on other threads. It then applies title-bar theming and hooks the window
 * procedure to veto moves. The activation handlers swap the colours on the stored handle, and two
 * handlers return keyboard focus to txtMessage.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using GALNONIX.Common.Resources.OS;

using JTAlertV2.Wpf;

namespace JTAlertV2.Manager.Windows.Messaging
{
	public partial class MessagingWindowEx : MyWindow
	{
		private const int WM_SYSCOMMAND = 0x0112;
		private const int SC_MOVE = 0xF010;

		private MessagingWindowExVM vm;
		private readonly bool isAllowDarkTheme;
		private IntPtr hWnd;

		public MessagingWindowEx()
		{
			InitializeComponent();

			PopupOptions.CustomPopupPlacementCallback = Common.OptionsPopupPlacement;

			isAllowDarkTheme = true;
		}

		protected override void OnSourceInitialized(EventArgs e)
		{
			base.OnSourceInitialized(e);

			// DataContext must already be a MessagingWindowExVM here, because the next call reads
			// vm.Data without a null check.
			vm = DataContext as MessagingWindowExVM;

			EnableCollectionSynchronization();

			// EnsureHandle creates the HWND if it does not exist yet; the handle is kept for the
			// Activated and Deactivated handlers.
			hWnd = new WindowInteropHelper(this).EnsureHandle();
			bool isLightTheme = Theme.IsLightTheme();
			// A dark title bar is used only when the OS theme is not light, since isAllowDarkTheme
			// is always true.
			Theme.UseImmersiveDarkMode(hWnd, !isLightTheme && isAllowDarkTheme);
			Theme.SetActiveColors(hWnd);

			HwndSource source = HwndSource.FromHwnd(hWnd);
			source?.AddHook(new HwndSourceHook(WndProc));
		}

		private void EnableCollectionSynchronization()
		{
			System.Windows.Data.BindingOperations.EnableCollectionSynchronization(
				vm.Data.Messages, vm.Data.MessagesLockObject);

			System.Windows.Data.BindingOperations.EnableCollectionSynchronization(
				vm.Data.Receivers, vm.Data.ReceiversLockObject);

			System.Windows.Data.BindingOperations.EnableCollectionSynchronization(
				vm.Data.SavedMessages, vm.Data.SavedMessagesLockObject);
		}

		// Block the system move command while the window position is locked
		private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
		{
			if (msg == WM_SYSCOMMAND)
			{
				// The low four bits of wParam are reserved for the system, so 0xF012 masks to
				// 0xF010 and still counts as SC_MOVE.
				int command = wParam.ToInt32() & 0xfff0;
				if (command == SC_MOVE && vm != null)
				{
					// When this is true, default processing is skipped and the move never starts;
					// when false, the move proceeds.
					handled = vm.Config.Window.IsPositionLocked;
				}
			}
			return IntPtr.Zero;
		}

		private void This_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
		{
			// If the user is scrolling the mouse wheel with the control key pressed, we want to zoom
			if (Keyboard.Modifiers == ModifierKeys.Control)
			{
				// The wheel event args are passed as the command parameter.
				if (vm.MouseZoomCommand.CanExecute(e))
				{
					vm.MouseZoomCommand.Execute(e);
				}
			}
		}

		private void BtnDefault_Click(object sender, RoutedEventArgs e)
		{
			Keyboard.Focus(txtMessage);   // Return focus to UI element
		}

		private void CboReceiver_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			Keyboard.Focus(txtMessage);     // Return focus to UI element
		}

		private void ControlSetFocused(object sender, ContextMenuEventArgs e)
		{
			if (sender is Control control)
			{
				control.Focus();
			}
		}

		private void AllCommands_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// Every command routed to this handler is always enabled.
			e.CanExecute = true;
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
}
