/*
 * Hosts a window of callsign views split into a row or column of resizable sub-panels, wiring
 * together a view model, window theming and input handling. The full constructor lets other
 * threads change each view collection, creates the view model and gives it callbacks for closing,
 * rebuilding the grid and resetting sizes, then makes the splitters and the first layout. A
 * rebuild clears the grid and re-adds the border and splitter for each visible sub-panel, binding
 * every new row or column size two-way to the configuration. Once the native handle exists, a
 * message hook blocks moves while the position is locked, and activation events switch the frame
 * colours.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interop;
using GALNONIX.Common.Resources.OS;
using JTAlertV2.Manager.Windows.Callsigns.Models;
using JTAlertV2.Manager.Windows.Helpers;
using JTAlertV2.Manager.Windows.Models;
using JTAlertV2.Wpf;
using NLog;
using CommunityToolkit.Mvvm.Messaging;
using JTAlertV2.Manager.Windows.Callsigns.Config;

namespace JTAlertV2.Manager.Windows.Callsigns;

public partial class CallsignsWindowEx : MyWindow
{
    /// <summary>
    /// The system-command message and its move command; WndProc compares against these to veto
    /// window dragging.
    /// </summary>
    private const int WM_SYSCOMMAND = 0x112;
    private const int SC_MOVE       = 0xF010;

    /// <summary>
    /// The view model used by every handler; with the parameterless constructor it stays null until
    /// OnSourceInitialized reads DataContext.
    /// </summary>
    private CallsignsWindowExVM vm;

    /// <summary>
    /// Whether a dark title bar may be applied; the parameterless constructor allows it, and the
    /// full one takes it from the caller.
    /// </summary>
    private readonly bool isAllowDarkTheme;

    /// <summary>
    /// The native handle, captured in OnSourceInitialized and reused by the activation handlers to
    /// recolour the frame.
    /// </summary>
    private IntPtr hWnd;

    /// <summary>
    /// Keyed by sub-panel slot from 0; slot i belongs to configuration view i + 1, because view 0
    /// is not laid out in the sub-panel grid.
    /// </summary>
    private Dictionary<int, Border>        SubPanelBorders;
    private Dictionary<int, GridSplitter>  VerticalSplitters;
    private Dictionary<int, GridSplitter>  HorizontalSplitters;

    public CallsignsWindowEx()
    {
        InitializeComponent();
        PopupOptions.CustomPopupPlacementCallback = Common.OptionsPopupPlacement;
        isAllowDarkTheme = true;
    }

    public CallsignsWindowEx(
        CallsignsConfig                cfg,
        List<ViewCollection>           viewCollection,
        int instance, IMessenger messenger, 
        JTAppType jtAppType,
        bool isAllowDarkTheme)
    {
        // Registers each collection with its lock so bindings can follow changes made on other
        // threads that take the same lock; it is done before InitializeComponent creates the
        // bindings.
        for (var i = 0; i < viewCollection.Count; ++i)
        {
            BindingOperations.EnableCollectionSynchronization(viewCollection[i].Collection, viewCollection[i].LockObject);
        }

        InitializeComponent();

        // Setting the view model as DataContext makes the Config.Panels bindings built later
        // resolve against it.
        vm = new CallsignsWindowExVM(cfg, viewCollection, instance, jtAppType);
        DataContext = vm;

        PopupOptions.CustomPopupPlacementCallback = Common.OptionsPopupPlacement;

        // A bit ugly to do these here, but it's not really neccessary to pass
        // them in via the ctor.
        if (vm.CloseAction == null)
        {
            // Each callback is assigned only if the view model has none yet, so one set earlier is
            // kept.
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

        // Done this way to avoid warnings about Content Paths and Pack URIs
        // that would occur if static (XAML defined) panels were used.
        var maxPanels = vm.Config.Panels.View.Count - 1;
        // maxPanels is the number of sub-panel slots, one less than the view count; with seven
        // views, six splitters of each kind are made and slots 0 to 5 are used.
        InitPanels(maxPanels);
        InitVerticalSplitters(maxPanels);
        InitHorizontalSplitters(maxPanels);

        // The sub-panel settings are seeded from the saved configuration before the first build,
        // which reads the orientation.
        vm.SubPanelOrientation = vm.Config.Panels.SubPanelOrientation;
        vm.SubPanelPlacement   = vm.Config.Panels.SubPanelPlacement;
        vm.SubPanel_1_Enabled  = vm.Config.Panels.View[1].IsVisible;
        vm.SubPanel_2_Enabled  = vm.Config.Panels.View[2].IsVisible;
        vm.SubPanel_3_Enabled  = vm.Config.Panels.View[3].IsVisible;
        vm.SubPanel_4_Enabled  = vm.Config.Panels.View[4].IsVisible;
        vm.SubPanel_5_Enabled  = vm.Config.Panels.View[5].IsVisible;
        vm.SubPanel_6_Enabled  = vm.Config.Panels.View[6].IsVisible;

        BuildSubPanelsGrid();
            
        Icon = IconHelper.WindowIcon(jtAppType);

        // Assigned after InitializeComponent but read only in OnSourceInitialized, which runs
        // later, when the handle is made.
        this.isAllowDarkTheme = isAllowDarkTheme;

        // Any configuration property change refreshes the wanted-call nickname texts.
        vm.Config.PropertyChanged += OnConfigPropertyChanged;
    }

    protected override void OnSourceInitialized(EventArgs e)
    {
        base.OnSourceInitialized(e);

        // The view model comes from the DataContext: the one the constructor made, or, for the
        // parameterless constructor, the one set from outside.
        vm = DataContext as CallsignsWindowExVM;

        // EnsureHandle creates the handle if needed, so the theme calls and the hook get a valid
        // window.
        hWnd = new WindowInteropHelper(this).EnsureHandle();
        var isLightTheme = Theme.IsLightTheme();
        // The dark frame is used only when the system theme is dark and this window allows it.
        Theme.UseImmersiveDarkMode(hWnd, !isLightTheme && isAllowDarkTheme);
        Theme.SetActiveColors(hWnd);

        var source = HwndSource.FromHwnd(hWnd);
        // The hook lets WndProc see system commands before default handling.
        source?.AddHook(WndProc);
    }

    private void OnConfigPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // Dispatcher.Invoke runs the updates on the window's thread even if the event is raised
        // elsewhere; all three nicknames are rewritten whichever property changed.
        Dispatcher.Invoke((Action)(() =>
        {
            SetWantedCallNick(1, vm.Config.WantedCallNickname_1);
            SetWantedCallNick(2, vm.Config.WantedCallNickname_2);
            SetWantedCallNick(3, vm.Config.WantedCallNickname_3);
        }));
    }

    /// <summary>
    /// Writes the label and menu texts for wanted list 1, 2 or 3 into window resources; other
    /// values do nothing. Example: nickname DX gives "Wanted Callsign #1 (DX)", while a blank one
    /// leaves the text ending in a space after #1.
    /// </summary>
    private void SetWantedCallNick(int i, string value)
    {
        switch (i)
        {
            case 1:
                string name1 = string.IsNullOrWhiteSpace(value) ? string.Empty : $"({value})";
                Resources["WantedCallNick1"] = $"Wanted Callsign #1 {name1}";
                Resources["AddWantedCallNick1"] = $"Add to Wanted Callsign list #1 {name1}";
                break;
            case 2:
                string name2 = string.IsNullOrWhiteSpace(value) ? string.Empty : $"({value})";
                Resources["WantedCallNick2"] = $"Wanted Callsign #2 {name2}";
                Resources["AddWantedCallNick2"] = $"Add to Wanted Callsign list #2 {name2}";
                break;
            case 3:
                string name3 = string.IsNullOrWhiteSpace(value) ? string.Empty : $"({value})";
                Resources["WantedCallNick3"] = $"Wanted Callsign #3 {name3}";
                Resources["AddWantedCallNick3"] = $"Add to Wanted Callsign list #3 {name3}";
                break;
        }
    }

    private void ResetSubPanelsSize()
    {
        // Uses the full view count, so view 0 is reset too, unlike the layout, which covers only
        // views 1 onward.
        var maxPanels = vm.Config.Panels.View.Count;

        EqualizeColumnWidths(maxPanels);
        EqualizeRowHeights(maxPanels);
    }

    /// <summary>
    /// Horizontal stacks the panels in rows, Vertical places them in columns, and any other value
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

    private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
    {
        if (msg == WM_SYSCOMMAND)
        {
            // The low four bits of wParam are used by the system, so they are masked off before
            // comparing with SC_MOVE.
            int command = wParam.ToInt32() & 0xfff0;
            if (command == SC_MOVE && vm != null)
            {
                // If the Window is locked, effectively cancel the move operation
                // to simulate the missing title.
                handled = vm.Config.Window.IsPositionLocked;
            }
        }

        // Zero is returned either way; only handled decides whether default processing goes on. vm
        // is null when DataContext is not this view model, and then moves are never blocked.
        return IntPtr.Zero;
    }

    private void This_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
        // Zooms only with Ctrl alone held; the exact comparison means Ctrl plus another modifier
        // scrolls normally. The wheel event itself is the command parameter.
        if (Keyboard.Modifiers == ModifierKeys.Control && vm.MouseZoomCommand.CanExecute(e))
        {
            vm.MouseZoomCommand.Execute(e);
        }
    }
    
    [SuppressMessage("ReSharper", "UnusedParameter.Local")]
    private void CallsignWrapPanelMouseDown(object sender, MouseButtonEventArgs e)
    {
        // just filter on call column; WrapPanes contain CallsignViews (individually)
        if (e.Source is CallsignViewEx callsignItem)
        {
            // By the checks below, 1 replies on a single click and 2 on a double click. Example:
            // with 2, the first click of a double click arrives with ClickCount 1 and is
            // swallowed, and the second, with ClickCount 2, runs the command.
            if (vm.Config.WsjtxReplyIndex == 0)
            {
                // if click to reply feature is disabled, do nothing
                e.Handled = true;
                return;
            }

            if (e.ClickCount == 1 && vm.Config.WsjtxReplyIndex != 1)
            {
                // if configure to reply on double-click only, ignore single clicks
                e.Handled = true;
                return;
            }

            if (e.ClickCount >= 2 && vm.Config.WsjtxReplyIndex != 2)
            {
                // if configured to reply on single click only, ignore double clicks
                e.Handled = true;
                return;
            }

            // Clicks whose source is not a callsign view pass through untouched.
            if (vm.CallsignClickCommand.CanExecute(callsignItem))
            {
                vm.CallsignClickCommand.Execute(callsignItem);
            }
        }
    }

    /// <summary>
    /// Focuses the control whose context menu is opening.
    /// </summary>
    private void ControlSetFocused(object sender, ContextMenuEventArgs e)
    {
        if (sender is Control c)
        {
            c.Focus();
        }
    }

    private void MenuCloseWindow_Click(object sender, RoutedEventArgs e)
    {
        Close();
    }

    /// <summary>
    /// Lets every routed command handled here run unconditionally.
    /// </summary>
    private void AllCommands_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = true;
    }

    private void BtnPopupClose_Click(object sender, RoutedEventArgs e)
    {
        // Closes the settings popup by clearing the view-model flag.
        vm.SettingsVisible = false;
    }

    private void InitPanels(int maxPanels)
    {
        // All six borders are mapped whatever maxPanels is; the layouts read slots 0 to maxPanels
        // - 1 from here.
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

        for (var i = 0; i < maxPanels; ++i)
        {
            // One splitter per slot, styled from the window resources; the same objects are reused
            // across rebuilds.
            var s = new GridSplitter { Style = (Style)Resources["SubSplitter.H"] };
            HorizontalSplitters.Add(i, s);
        }
    }

    private void InitVerticalSplitters(int maxPanels)
    {
        VerticalSplitters = new Dictionary<int, GridSplitter>();

        for (var i = 0; i < maxPanels; ++i)
        {
            var s = new GridSplitter { Style = (Style)Resources["SubSplitter.V"] };
            VerticalSplitters.Add(i, s);
        }
    }

    /// <summary>
    /// Equal star values give each column the same share; for example, three visible panels at 100*
    /// each get a third apiece.
    /// </summary>
    private void EqualizeColumnWidths(int maxPanels)
    {
        for (var i = 0; i < maxPanels; ++i)
        {
            vm.Config.Panels.View[i].ColumnWidth = new GridLength(100.0, GridUnitType.Star);
        }
    }

    private void EqualizeRowHeights(int maxPanels)
    {
        for (var i = 0; i < maxPanels; ++i)
        {
            vm.Config.Panels.View[i].RowHeight = new GridLength(100.0, GridUnitType.Star);
        }
    }

    private void LayoutVerticalSubPanels(Grid grid, int maxPanels)
    {
        // Clearing first lets a rebuild after a visibility or orientation change start empty
        // before the same borders and splitters are re-added.
        grid.Children.Clear();
        grid.ColumnDefinitions.Clear();
        grid.RowDefinitions.Clear();

        var col = 0;
        for (var i = 0; i < maxPanels; ++i)
        {
            // Hidden views get no column, so visible panels pack together without gaps. Example:
            // with views 2 and 4 hidden, slots 0, 2, 4 and 5 take columns 0 to 3.
            if (!vm.Config.Panels.View[i + 1].IsVisible)
            {
                continue;
            }
            
            var cd = new ColumnDefinition();
            // The two-way binding writes splitter drags back to that view's ColumnWidth in the
            // configuration.
            cd.SetBinding(ColumnDefinition.WidthProperty, new Binding($"Config.Panels.View[{i+1}].ColumnWidth") { Mode = BindingMode.TwoWay });
            grid.ColumnDefinitions.Add(cd);

            Grid.SetColumn(SubPanelBorders[i], col);
            // The splitter shares its panel's column.
            Grid.SetColumn(VerticalSplitters[i], col);

            grid.Children.Add(SubPanelBorders[i]);
            grid.Children.Add(VerticalSplitters[i]);

            ++col;
        }

        // The last column has no neighbour after it, so its splitter is taken out.
        HideLastVerticalSplitter(grid);
    }

    private void LayoutHorizontalSubPanels(Grid grid, int maxPanels)
    {
        grid.Children.Clear();
        grid.RowDefinitions.Clear();
        grid.ColumnDefinitions.Clear();

        var row = 0;
        for (var i = 0; i < maxPanels; ++i)
        {
            if (!vm.Config.Panels.View[i + 1].IsVisible)
            {
                continue;
            }

            var rd = new RowDefinition();

            // Works like the vertical layout, but uses rows bound to each view's RowHeight.
            rd.SetBinding(RowDefinition.HeightProperty, new Binding($"Config.Panels.View[{i+1}].RowHeight") { Mode = BindingMode.TwoWay });

            grid.RowDefinitions.Add(rd);

            Grid.SetRow(SubPanelBorders[i], row);
            Grid.SetRow(HorizontalSplitters[i], row);

            grid.Children.Add(SubPanelBorders[i]);
            grid.Children.Add(HorizontalSplitters[i]);

            ++row;
        }

        HideLastHorizontalSplitter(grid);
    }

    private static void HideLastVerticalSplitter(Grid grid)
    {
        // Picks the splitter among the children in the highest column index and removes it.
        var lastCol = grid.ColumnDefinitions.Count - 1;

        var q = from e in grid.Children.Cast<UIElement>()
            where Grid.GetColumn(e) == lastCol
            select e;

        UIElement e2 = null;
        foreach (var temp in q)
        {
            if (temp.GetType() == typeof(GridSplitter))
            {
                e2 = temp;
            }
        }

        grid.Children.Remove(e2);
    }

    private static void HideLastHorizontalSplitter(Grid grid)
    {
        // Mirrors the vertical case, using row indexes.
        var lastRow = grid.RowDefinitions.Count - 1;

        var q = from e in grid.Children.Cast<UIElement>()
            where Grid.GetRow(e) == lastRow
            select e;

        UIElement e2 = null;
        foreach (var temp in q)
        {
            if (temp.GetType() == typeof(GridSplitter))
            {
                e2 = temp;
            }
        }

        grid.Children.Remove(e2);
    }

    private void This_Activated(object sender, EventArgs e)
    {
        // The frame colours follow the window's focus state, using the handle from
        // OnSourceInitialized.
        Theme.SetActiveColors(hWnd);
    }

    private void This_Deactivated(object sender, EventArgs e)
    {
        Theme.SetInactiveColors(hWnd);
    }

    private void CmBtnClick(object sender, RoutedEventArgs e)
    {
        var mnuItem = sender as Button;
    }
}
