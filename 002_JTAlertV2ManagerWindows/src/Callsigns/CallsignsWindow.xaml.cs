/*
 * Code-behind for a window that shows callsign tiles in sub panels. The constructor enables
 * cross-thread binding on each view collection and creates the view model. It gives the view model
 * its close, rebuild and resize actions, and creates the sub-panel borders and splitters once.
 * BuildSubPanelsGrid then places the visible ones into SubPanelsGrid as rows or columns, with
 * sizes bound two-way to the config. A window-procedure hook swallows system move commands while
 * the config locks the position. Mouse handlers turn clicks into view-model commands or popup
 * state, and any config change refreshes the wanted-call nickname resource strings.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interop;
using CommunityToolkit.Mvvm.Messaging;
using GALNONIX.Common.Resources;
using GALNONIX.Common.Resources.OS;
using JTAlertV2.Manager.Windows.Callsigns.Config;
using JTAlertV2.Manager.Windows.Callsigns.Models;
using JTAlertV2.Manager.Windows.Callsigns.Views;
using JTAlertV2.Manager.Windows.Models;
#pragma warning disable CA1416 // , PresentationFramework 6.0 issue on server.linux, PresentationFramework 7.0 issue on server.linux, PresentationCore 6.0 issue on server.linux, PresentationCore 7.0 issue on server.linux

namespace JTAlertV2.Manager.Windows.Callsigns;

/// <summary>
/// Interaction logic for CallsignsWindow.xaml
/// </summary>
[SuppressMessage("Style", "VSTHRD200:Use \"Async\" suffix for async methods", Justification = "<Pending>")]
public partial class CallsignsWindow
{
	/// <summary>
	/// Win32 system-command message and its move command, compared in WndProc.
	/// </summary>
	private const int WM_SYSCOMMAND = 0x0112;
	private const int SC_MOVE = 0xF010;
	private readonly CallsignsWindowVM vm;
	/// <summary>
	/// Evaluated once per window; the same value drives the theme colors, the view model and the
	/// caption.
	/// </summary>
	private readonly bool isAllowDarkTheme = ThemeHelper.ThemeRequired() == ThemeType.Dark;
	/// <summary>
	/// Zero until OnSourceInitialized runs; the activation handlers pass it to the theme colour
	/// calls.
	/// </summary>
	private nint hWnd;
	/// <summary>
	/// Key i holds the border for config view i+1, so keys 0..5 map to View[1]..View[6].
	/// </summary>
	private Dictionary<int, Border>? SubPanelBorders;
	private Dictionary<int, GridSplitter>? VerticalSplitters;
	private Dictionary<int, GridSplitter>? HorizontalSplitters;

	public CallsignsWindow(CallsignsConfig cfg, List<ViewCollection> viewCollection, int instance, IMessenger messenger, JTAppType jtAppType)
	{
		ThemeHelper.SetThemeColors(isAllowDarkTheme);

		// allow cross thread collection access, important!
		for (int i = 0; i < viewCollection.Count; i++)
		{
			// WPF binding takes LockObject while reading the collection, so any thread changing it
			// must lock the same object.
			BindingOperations.EnableCollectionSynchronization(viewCollection[i].Collection, viewCollection[i].LockObject);
		}

		InitializeComponent();

		vm = new CallsignsWindowVM(cfg, viewCollection, instance, messenger, isAllowDarkTheme);
		DataContext = vm;

		PopupOptions.CustomPopupPlacementCallback = Common.OptionsPopupPlacement;
		Icon = JTAlertV2.Manager.Windows.Helpers.IconHelper.WindowIcon(jtAppType);

		// hook up the view model actions that are not already assigned
		if (vm.CloseAction == null)
		{
			// Only assigned when the view model has no action yet, so a preset action is kept.
			vm.CloseAction = Close;
		}

		if (vm.BuildSubPanelsGrid == null)
		{
			vm.BuildSubPanelsGrid = BuildSubPanelsGrid;
		}

		if (vm.ResetSubPanelsSize == null)
		{
			vm.ResetSubPanelsSize = ResetSubPanelsSize;
		}

		// View[0] is left out of the sub panels; for example, Count 7 gives 6 sub panels, borders
		// 0..5 and 6 splitters of each kind.
		int maxPanels = vm.Config.Panels.View.Count - 1;
		InitPanels(maxPanels);
		InitVerticalSplitters(maxPanels);
		InitHorizontalSplitters(maxPanels);

		vm.SubPanelOrientation = vm.Config.Panels.SubPanelOrientation;
		vm.SubPanelPlacement = vm.Config.Panels.SubPanelPlacement;

		// Indexes 1..6 require the config to hold at least seven views.
		vm.SubPanel_1_Enabled = vm.Config.Panels.View[1].IsVisible;
		vm.SubPanel_2_Enabled = vm.Config.Panels.View[2].IsVisible;
		vm.SubPanel_3_Enabled = vm.Config.Panels.View[3].IsVisible;
		vm.SubPanel_4_Enabled = vm.Config.Panels.View[4].IsVisible;
		vm.SubPanel_5_Enabled = vm.Config.Panels.View[5].IsVisible;
		vm.SubPanel_6_Enabled = vm.Config.Panels.View[6].IsVisible;

		// Built only after orientation and enabled flags are copied, since the layout reads the
		// view model's orientation.
		BuildSubPanelsGrid();
		SetWantedCallNicks();

		vm.Config.PropertyChanged += OnConfigPropertyChanged;
	}

	protected override void OnSourceInitialized(EventArgs e)
	{
		base.OnSourceInitialized(e);
		// EnsureHandle creates the native handle if it does not exist yet, so hWnd is usable here.
		hWnd = new WindowInteropHelper(this).EnsureHandle();

		// use the dark caption when the dark theme is required
		Theme.UseImmersiveDarkMode(hWnd, isAllowDarkTheme);

		// block moving the window when Window.IsPositionLocked = true
		HwndSource? src = HwndSource.FromHwnd(hWnd);
		// If no HwndSource is found, no hook is added and the position lock has no effect.
		src?.AddHook(WndProc);
	}

	/// <summary>
	/// Dispatcher.Invoke runs the refresh on the UI thread whatever thread raised the event, and
	/// blocks the caller until it finishes.
	/// </summary>
	private void OnConfigPropertyChanged(object? sender, PropertyChangedEventArgs e)
	{
		// rebuild the WantedCall nicknames on any config change
		Dispatcher.Invoke(() => { SetWantedCallNicks(); });
	}

	private void SetWantedCallNicks()
	{
		SetWantedCallNick(1, vm.Config.WantedCallNickname_1);
		SetWantedCallNick(2, vm.Config.WantedCallNickname_2);
		SetWantedCallNick(3, vm.Config.WantedCallNickname_3);
	}

	private void SetWantedCallNick(int i, string value)
	{
		// Example: value "DX" gives "Wanted Callsign #1 (DX)"; a blank value leaves a trailing
		// space after "#1". Any i other than 1..3 changes nothing.
		string nick;
		switch (i)
		{
			case 1:
				nick = string.IsNullOrWhiteSpace(value) ? string.Empty : $"({value})";
				Resources["WantedCallNick1"] = $"Wanted Callsign #1 {nick}";
				Resources["AddWantedCallNick1"] = $"Add to Wanted Callsign list #1 {nick}";
				break;
			case 2:
				nick = string.IsNullOrWhiteSpace(value) ? string.Empty : $"({value})";
				Resources["WantedCallNick2"] = $"Wanted Callsign #2 {nick}";
				Resources["AddWantedCallNick2"] = $"Add to Wanted Callsign list #2 {nick}";
				break;
			case 3:
				nick = string.IsNullOrWhiteSpace(value) ? string.Empty : $"({value})";
				Resources["WantedCallNick3"] = $"Wanted Callsign #3 {nick}";
				Resources["AddWantedCallNick3"] = $"Add to Wanted Callsign list #3 {nick}";
				break;
		}
	}

	private void ResetSubPanelsSize()
	{
		// Uses the full Count, unlike the layout code, so View[0] is reset as well.
		int maxPanels = vm.Config.Panels.View.Count;
		EqualizeColumnWidths(maxPanels);
		EqualizeRowHeights(maxPanels);
	}

	/// <summary>
	/// Rebuilds the whole grid from the current orientation and visibility; an unknown orientation
	/// throws.
	/// </summary>
	private void BuildSubPanelsGrid()
	{
		int maxPanels = vm.Config.Panels.View.Count - 1;

		switch (vm.SubPanelOrientation)
		{
			case SubPanelOrientation.Horizontal:
				LayoutHorizontalSubPanels(SubPanelsGrid, maxPanels);
				break;
			case SubPanelOrientation.Vertical:
				LayoutVerticalSubPanels(SubPanelsGrid, maxPanels);
				break;
			default:
				throw new ArgumentOutOfRangeException();
		}
	}

	private nint WndProc(nint hwnd, int msg, nint wParam, nint lParam, ref bool handled)
	{
		if (msg == WM_SYSCOMMAND)
		{
			// The mask clears the low four bits of wParam before comparing with SC_MOVE.
			int command = ((IntPtr)wParam).ToInt32() & 0xfff0;
			// Setting handled to true swallows the move command while the position is locked; zero
			// is returned either way.
			if (command == SC_MOVE && vm != null!)
			{
				// user trying to drag window
				handled = vm.Config.Window.IsPositionLocked;
			}
		}

		return IntPtr.Zero;
	}

	private void This_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
	{
		// Zooms only when Ctrl is the sole modifier; Ctrl+Shift does not. The event is not marked
		// handled.
		if (Keyboard.Modifiers == ModifierKeys.Control && vm.MouseZoomCommand.CanExecute(e))
		{
			vm.MouseZoomCommand.Execute(e);
		}
	}

	private void ControlSetFocused(object sender, ContextMenuEventArgs e)
	{
		// make sure that the control is focused when right clicked
		if (sender is Control control)
		{
			control.Focus();
		}
	}

	private void MenuCloseWindow_Click(object sender, RoutedEventArgs e)
	{
		Close();
	}

	private void AllCommands_CanExecute(object sender, CanExecuteRoutedEventArgs e)
	{
		// Every command routed here is always enabled.
		e.CanExecute = true;
	}

	private void BtnPopupClose_Click(object sender, RoutedEventArgs e)
	{
		vm.SettingsVisible = false;
	}

	private void This_Closing(object sender, CancelEventArgs e)
	{
		// The close is not cancelled here; the view model only gets a chance to react.
		vm.WindowClosingCommand.Execute(null);
	}

	private void CallView_MouseEnter(object sender, MouseEventArgs e)
	{
		// the hovered tile becomes the selected call and the tooltip target
		vm.Cmd.CallViewMouseEnterCommand.Execute(sender);
	}

	private void CallView_MouseLeave(object sender, MouseEventArgs e)
	{
		vm.Cmd.CallViewMouseLeaveCommand.Execute(sender);
	}

	private void InitPanels(int maxPanels)
	{
		// Fixed at six borders regardless of the argument.
		SubPanelBorders = new Dictionary<int, Border>
		{
			{ 0, SubPanelBorder_0 },
			{ 1, SubPanelBorder_1 },
			{ 2, SubPanelBorder_2 },
			{ 3, SubPanelBorder_3 },
			{ 4, SubPanelBorder_4 },
			{ 5, SubPanelBorder_5 }
		};
	}

	private void InitHorizontalSplitters(int maxPanels)
	{
		HorizontalSplitters = new Dictionary<int, GridSplitter>();

		// One splitter per sub panel, created once and reused on each rebuild; key i pairs with
		// border i.
		for (int i = 0; i < maxPanels; i++)
		{
			var splitter = new GridSplitter
			{
				Style = (Style)Resources["SubSplitter.H"]
			};

			HorizontalSplitters.Add(i, splitter);
		}
	}

	private void InitVerticalSplitters(int maxPanels)
	{
		VerticalSplitters = new Dictionary<int, GridSplitter>();

		for (int i = 0; i < maxPanels; i++)
		{
			var splitter = new GridSplitter
			{
				Style = (Style)Resources["SubSplitter.V"]
			};

			VerticalSplitters.Add(i, splitter);
		}
	}

	private void EqualizeColumnWidths(int maxPanels)
	{
		for (int i = 0; i < maxPanels; i++)
		{
			// Equal star values share space evenly; for example, three visible columns at 100*
			// each get a third.
			vm.Config.Panels.View[i].ColumnWidth = new GridLength(100, GridUnitType.Star);
		}
	}

	private void EqualizeRowHeights(int maxPanels)
	{
		for (int i = 0; i < maxPanels; i++)
		{
			vm.Config.Panels.View[i].RowHeight = new GridLength(100, GridUnitType.Star);
		}
	}

	private void LayoutVerticalSubPanels(Grid grid, int maxPanels)
	{
		// Clearing Children detaches the reused borders and splitters, which can have only one
		// parent, so they can be added again.
		grid.Children.Clear();
		grid.ColumnDefinitions.Clear();
		grid.RowDefinitions.Clear();

		int column = 0;

		for (int i = 0; i < maxPanels; i++)
		{
			if (vm.Config.Panels.View[i + 1].IsVisible)
			{
				var col = new ColumnDefinition();
				// The path resolves against the view model as DataContext; TwoWay lets dragging a
				// splitter write the width back into the config.
				col.SetBinding(ColumnDefinition.WidthProperty, new Binding($"Config.Panels.View[{i + 1}].ColumnWidth") { Mode = BindingMode.TwoWay });
				grid.ColumnDefinitions.Add(col);

				// column counts only visible panels, so hidden ones leave no gap; for example,
				// with View[2] hidden, border 0 goes to column 0 and border 2 to column 1.
				Grid.SetColumn(SubPanelBorders![i], column);
				Grid.SetColumn(VerticalSplitters![i], column);
				grid.Children.Add(SubPanelBorders[i]);
				grid.Children.Add(VerticalSplitters[i]);

				column++;
			}
		}

		// A splitter after the last panel would have nothing to resize, so it is taken out.
		HideLastVerticalSplitter(grid);
	}

	private void LayoutHorizontalSubPanels(Grid grid, int maxPanels)
	{
		grid.Children.Clear();
		grid.RowDefinitions.Clear();
		grid.ColumnDefinitions.Clear();

		int row = 0;

		for (int i = 0; i < maxPanels; i++)
		{
			if (vm.Config.Panels.View[i + 1].IsVisible)
			{
				var col = new RowDefinition();
				col.SetBinding(RowDefinition.HeightProperty, new Binding($"Config.Panels.View[{i + 1}].RowHeight") { Mode = BindingMode.TwoWay });
				grid.RowDefinitions.Add(col);

				// row counts only visible panels, as column does in the vertical layout.
				Grid.SetRow(SubPanelBorders![i], row);
				Grid.SetRow(HorizontalSplitters![i], row);
				grid.Children.Add(SubPanelBorders[i]);
				grid.Children.Add(HorizontalSplitters[i]);

				row++;
			}
		}

		HideLastHorizontalSplitter(grid);
	}

	private static void HideLastVerticalSplitter(Grid grid)
	{
		// With no visible panels lastCol is -1 and no child matches.
		int lastCol = grid.ColumnDefinitions.Count - 1;

		var items = grid.Children
			.Cast<UIElement>()
			.Where(e => Grid.GetColumn(e) == lastCol);

		UIElement? e0 = null;

		foreach (UIElement e in items)
		{
			// The exact type is compared, and the last splitter found in child order is the one
			// removed.
			if (e.GetType() == typeof(GridSplitter))
			{
				e0 = e;
			}
		}

		grid.Children.Remove(e0);
	}

	private static void HideLastHorizontalSplitter(Grid grid)
	{
		int lastRow = grid.RowDefinitions.Count - 1;
		var items = grid.Children
			.Cast<UIElement>()
			.Where(e => Grid.GetRow(e) == lastRow);

		UIElement? e0 = null;

		foreach (UIElement e in items)
		{
			if (e.GetType() == typeof(GridSplitter))
			{
				e0 = e;
			}
		}

		grid.Children.Remove(e0);
	}

	private void This_Activated(object sender, EventArgs e)
	{
		Theme.SetActiveColors(hWnd);
	}

	private void This_Deactivated(object sender, EventArgs e)
	{
		Theme.SetInactiveColors(hWnd);
	}

	private void CallsignWrapPanelLeftMouseDown(object sender, MouseButtonEventArgs e)
	{
		// Any left click closes the context menu first.
		vm.IsMenuPopupOpen = false; // close active context menu

		// NOTE: the callsign popup requires the config.Tooltip.IsAllowManualOpen = true
		if (!vm.Config.Tooltip.IsAllowManualOpen)
		{
			vm.IsTooltipPopupOpen = false; // close any open tooltips
		}

		// get the callview being left clicked
		if (e.Source is CallView || e.Source is CallViewMono)
		{
			// Only index 1 (single click) and 2 (double click) reach the command; 0 and any other
			// value mark the click handled and stop.
			if (vm.Config.WsjtxReplyIndex == 0)
			{
				// 0 = disabled
				e.Handled = true;
				return;
			}

			// With index 2, the first click of a double click stops here and only the second one,
			// ClickCount 2, goes on.
			if (e.ClickCount == 1 && vm.Config.WsjtxReplyIndex != 1)
			{
				// single click
				// 1 = single click
				e.Handled = true;
				return;
			}

			// With index 1, the second click of a double click stops here, so only single clicks
			// reach the command.
			if (e.ClickCount >= 2 && vm.Config.WsjtxReplyIndex != 2)
			{
				// double click (n clicks)
				// 2 = double click
				e.Handled = true;
				return;
			}

			if (vm.Cmd.CallsignClickCommand.CanExecute(e.Source))
			{
				vm.Cmd.CallsignClickCommand.Execute(e.Source);
			}
		}
	}

	private void CallsignWrapPanelRightMouseDown(object sender, MouseButtonEventArgs e)
	{
		vm.IsMenuPopupOpen = false; // close active context menu
	}

	private void CallsignWrapPanelRightMouseUp(object sender, MouseButtonEventArgs e)
	{
		// get the callview being right clicked
		if (e.Source is CallView || e.Source is CallViewMono)
		{
			// Opens on right-button release over a tile, after the mouse-down handler has closed
			// it; a release anywhere else keeps it closed.
			vm.IsMenuPopupOpen = true;
		}
		else
		{
			vm.IsMenuPopupOpen = false;
		}
	}
}
