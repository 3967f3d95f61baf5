/*
 * Acts as the view model behind a callsigns window that shows decoded calls in several panels. It
 * turns button, menu, key and mouse actions into messages on the shared weak-reference messenger,
 * and it reacts to band, mode, filter, DX call, median DT and layout messages from elsewhere. All
 * settings live in the CallsignsConfig it is given. Panel i in Config.Panels.View pairs with
 * ViewCollection[i], whose default collection view is re-sorted by the Sort methods. A one-second
 * age timer prunes persisted panels and a separate timer drives the clock. The host view must
 * supply BuildSubPanelsGrid and ResetSubPanelsSize, and must call OnWindowClosing at the end.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using GALNONIX.Common.Mixed;
using GALNONIX.Common.Mixed.Extensions;
using GALNONIX.Common.Mixed.Interfaces;
using GALNONIX.Common.Resources;
using GALNONIX.Core;
using JTAlertV2.Manager.Windows.Callsigns.Config;
using JTAlertV2.Manager.Windows.Callsigns.Helpers;
using JTAlertV2.Manager.Windows.Callsigns.Models;
using JTAlertV2.Manager.Windows.Helpers;
using JTAlertV2.Manager.Windows.Models;
using JTAlertV2.Manager.Windows.MvvmMessages;
using JTAlertV2.Services.DxLab;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Color = System.Windows.Media.Color;

namespace JTAlertV2.Manager.Windows.Callsigns;

/// <summary>
/// Derives from DependencyObject so that bound properties notify the UI and the sub-panel
/// property-changed callbacks run. For that reason every dependency-property write from a messenger
/// handler goes through Dispatcher.Invoke, because a DependencyObject may only be touched on the
/// thread that created it.
/// </summary>
public class CallsignsWindowExVM : DependencyObject, IVersionInfo
{
    /// <summary>
    /// At 150 ms the clock text is refreshed about 6.7 times a second (1000 / 150), often enough
    /// for the hundredths field of the millisecond format to move visibly.
    /// </summary>
    private const int ClockIntervalMilliseconds = 150;
    /// <summary>
    /// The logger is named after the full type name, so its log lines can be filtered by this
    /// class.
    /// </summary>
    private static readonly NLog.Logger Nlog = MyNLogger.LogManager(typeof(CallsignsWindowExVM).FullName);
    /// <summary>
    /// Toggled by OnShowSettings and F2. Hiding the settings is what triggers the config-write
    /// message.
    /// </summary>
    public static readonly DependencyProperty SettingsVisibleProperty = DependencyProperty.Register("SettingsVisible", typeof(bool), typeof(CallsignsWindowExVM), new FrameworkPropertyMetadata(false));

    /// <summary>
    /// Stays true until the first band message arrives. After that, OnBandChanged sets it from
    /// membership in hfBands.
    /// </summary>
    public static readonly DependencyProperty IsHfProperty = DependencyProperty.Register("IsHf", typeof(bool), typeof(CallsignsWindowExVM), new FrameworkPropertyMetadata(true));

    /// <summary>
    /// Written only by TmrClock_Tick, as UTC time in clockFormat.
    /// </summary>
    public static readonly DependencyProperty ClockValueProperty = DependencyProperty.Register("ClockValue", typeof(string), typeof(CallsignsWindowExVM), new PropertyMetadata(string.Empty));
    /// <summary>
    /// The default title is "Calls". Nothing in this class writes it later.
    /// </summary>
    public static readonly DependencyProperty WindowTitleProperty = DependencyProperty.Register("WindowTitle", typeof(string), typeof(CallsignsWindowExVM), new FrameworkPropertyMetadata("Calls"));
    /// <summary>
    /// Rebuilt by SetStatus from the cached band, mode and filter values.
    /// </summary>
    public static readonly DependencyProperty StatusProperty = DependencyProperty.Register("Status", typeof(string), typeof(CallsignsWindowExVM), new FrameworkPropertyMetadata(string.Empty));
    public static readonly DependencyProperty LayoutNameProperty = DependencyProperty.Register("LayoutName", typeof(string), typeof(CallsignsWindowExVM), new FrameworkPropertyMetadata(string.Empty));
    /// <summary>
    /// Mirrors the latest DXCallChangedMessage. F5 sends a text-message command for whatever call
    /// is held here.
    /// </summary>
    public static readonly DependencyProperty DXCallProperty = DependencyProperty.Register("DXCall", typeof(string), typeof(CallsignsWindowExVM), new FrameworkPropertyMetadata(string.Empty));
    /// <summary>
    /// DT holds the formatted median time offset and DTSample the multi-line explanation of its
    /// sample. Both are set together in OnMedianDTChanged.
    /// </summary>
    public static readonly DependencyProperty DTProperty = DependencyProperty.Register("DT", typeof(string), typeof(CallsignsWindowExVM), new FrameworkPropertyMetadata(string.Empty));
    public static readonly DependencyProperty DTSampleProperty = DependencyProperty.Register("DTSample", typeof(string), typeof(CallsignsWindowExVM), new FrameworkPropertyMetadata(string.Empty));

    /// <summary>
    /// Default grid column 1 and row 0. This class never changes them; they exist only for binding.
    /// </summary>
    public static readonly DependencyProperty CallersGridColProperty = DependencyProperty.Register("CallersGridCol", typeof(int), typeof(CallsignsWindowExVM), new PropertyMetadata(1));
    public static readonly DependencyProperty CallersGridRowProperty = DependencyProperty.Register("CallersGridRow", typeof(int), typeof(CallsignsWindowExVM), new PropertyMetadata(0));

    /// <summary>
    /// Refilled by GetLayoutFiles. The instance is created once in the constructor and then cleared
    /// and refilled, never replaced.
    /// </summary>
    public static readonly DependencyProperty LayoutFilesProperty = DependencyProperty.Register("LayoutFiles", typeof(ObservableCollection<LayoutFileModel>), typeof(CallsignsWindowExVM), new PropertyMetadata());
    /// <summary>
    /// ViewTypeList is exposed both directly and through ViewTypeSource, which sorts the same list
    /// by Name.
    /// </summary>
    public static readonly DependencyProperty ViewTypeListProperty = DependencyProperty.Register("ViewTypeList", typeof(List<ViewTypeModel>), typeof(CallsignsWindowExVM), new PropertyMetadata());
    public static readonly DependencyProperty BandTypeListProperty = DependencyProperty.Register("BandTypeList", typeof(List<BandTypeModel>), typeof(CallsignsWindowExVM), new PropertyMetadata());
    /// <summary>
    /// Keys are auto-clear periods in seconds. They are the values stored in AutoClearPeriod and
    /// checked by TmrAge_Tick.
    /// </summary>
    public static readonly DependencyProperty PersistTimeoutCollectionProperty = DependencyProperty.Register("PersistTimeoutCollection", typeof(ObservableCollection<KeyValuePair<int, string>>), typeof(CallsignsWindowExVM), new PropertyMetadata());
    public static readonly DependencyProperty SymbolsCollectionProperty = DependencyProperty.Register("SymbolsCollection", typeof(ObservableCollection<System.Windows.Shapes.Path>), typeof(CallsignsWindowExVM), new PropertyMetadata());
    /// <summary>
    /// The change callback copies the new placement into Config.Panels and rebuilds the sub-panel
    /// grid. WPF runs it only when the value actually differs.
    /// </summary>
    public static readonly DependencyProperty SubPanelPlacementProperty = DependencyProperty.Register("SubPanelPlacement", typeof(SubPanelPlacement), typeof(CallsignsWindowExVM), new FrameworkPropertyMetadata(SubPanelPlacement.Bottom, OnSubPanelPlacementPropertyChange));

    /// <summary>
    /// Works the same way as placement: the callback stores the new orientation in Config.Panels
    /// and rebuilds the grid.
    /// </summary>
    public static readonly DependencyProperty SubPanelOrientationProperty = DependencyProperty.Register("SubPanelOrientation", typeof(SubPanelOrientation), typeof(CallsignsWindowExVM), new FrameworkPropertyMetadata(SubPanelOrientation.Vertical, OnSubPanelOrientationPropertyChange));

    /// <summary>
    /// Flags 1 to 6 map onto Config.Panels.View[1] through View[6]. Panel 0 has no flag here. Each
    /// callback calls BuildSubPanelsGrid, so that action must be assigned before any flag changes.
    /// </summary>
    public static readonly DependencyProperty SubPanel_1_EnabledProperty = DependencyProperty.Register("SubPanel_1_Enabled", typeof(bool), typeof(CallsignsWindowExVM), new FrameworkPropertyMetadata(false, OnSubPanel_1_EnabledChange));
    public static readonly DependencyProperty SubPanel_2_EnabledProperty = DependencyProperty.Register("SubPanel_2_Enabled", typeof(bool), typeof(CallsignsWindowExVM), new FrameworkPropertyMetadata(false, OnSubPanel_2_EnabledChange));
    public static readonly DependencyProperty SubPanel_3_EnabledProperty = DependencyProperty.Register("SubPanel_3_Enabled", typeof(bool), typeof(CallsignsWindowExVM), new FrameworkPropertyMetadata(false, OnSubPanel_3_EnabledChange));
    public static readonly DependencyProperty SubPanel_4_EnabledProperty = DependencyProperty.Register("SubPanel_4_Enabled", typeof(bool), typeof(CallsignsWindowExVM), new FrameworkPropertyMetadata(false, OnSubPanel_4_EnabledChange));
    public static readonly DependencyProperty SubPanel_5_EnabledProperty = DependencyProperty.Register("SubPanel_5_Enabled", typeof(bool), typeof(CallsignsWindowExVM), new FrameworkPropertyMetadata(false, OnSubPanel_5_EnabledChange));
    public static readonly DependencyProperty SubPanel_6_EnabledProperty = DependencyProperty.Register("SubPanel_6_Enabled", typeof(bool), typeof(CallsignsWindowExVM), new FrameworkPropertyMetadata(false, OnSubPanel_6_EnabledChange));

    /// <summary>
    /// Matched by exact, case-sensitive string comparison against the band message value. For
    /// example, "20m" sets IsHf to true, while any band not listed here sets it to false.
    /// </summary>
    private readonly string[] hfBands = { "2190m", "630m", "560m", "160m", "80m", "60m", "40m", "30m", "20m", "17m", "15m", "12m", "10m" };

    /// <summary>
    /// Read from the entry assembly at the end of the constructor. The version properties below all
    /// derive from it.
    /// </summary>
    private readonly FileVersionInfo fvi;
    /// <summary>
    /// band, mode and filter cache the last message values. SetStatus builds Status from all three,
    /// and band and mode also let repeated messages be skipped.
    /// </summary>
    private string band = string.Empty;
    /// <summary>
    /// Fixed at construction. A later change to Config.IsShowMilliseconds does not alter the clock
    /// format of this instance.
    /// </summary>
    private string clockFormat;
    private string mode = string.Empty;
    private string filter = string.Empty;
    /// <summary>
    /// tmrAge always runs once a second. tmrClock runs only while the clock is enabled. Both are
    /// stopped and detached in OnWindowClosing.
    /// </summary>
    private DispatcherTimer tmrAge;
    private DispatcherTimer tmrClock;

    /// <summary>
    /// The order matters below: commands and messenger registrations come first, then lookup lists
    /// and timers, then the layout file list, and finally sorts and display flags. The sorts index
    /// both ViewCollection and Config.Panels.View, so both must be fully populated before this
    /// runs.
    /// </summary>
    public CallsignsWindowExVM(CallsignsConfig config, List<ViewCollection> viewCollection, int instance, JTAppType jtAppType)
    {
        Config = config;
        ViewCollection = viewCollection;
        Instance = instance;

        // With WeakReferenceMessenger the registrations below do not keep this instance alive.
        // OnWindowClosing still unregisters explicitly.
        Messenger = WeakReferenceMessenger.Default;

        // The window icon is chosen from the application type passed in and written into the
        // config that the window binds to.
        Config.Window.Icon = IconHelper.WindowIcon(jtAppType);

        WindowCloseCommand = new RelayCommand(OnWindowClose);
        ShowSettingsCommand = new RelayCommand(OnShowSettings);
        LayoutSaveCommand = new RelayCommand(OnLayoutSave);
        LayoutSaveAsCommand = new RelayCommand(OnLayoutSaveAs);
        LayoutOpenCommand = new RelayCommand(OnLayoutOpen);
        ClockEnabledCommand = new RelayCommand<bool>(OnClockEnabled);
        SNRSortChangedCommand = new RelayCommand<object>(OnSNRSortChanged);
        AlphaSortChangedCommand = new RelayCommand<object>(OnAlphaSortChanged);
        CallersSortChangedCommand = new RelayCommand<object>(OnCallersSortChanged);
        PersistCallSortChangedCommand = new RelayCommand<object>(OnPersistCallSortChanged);
        DistanceSortChangedCommand = new RelayCommand<object>(OnDistanceSortChanged);
        TooltipPositionChangedCommand = new RelayCommand<object>(OnTooltipPositionChanged);
        BadgePositionChangedCommand = new RelayCommand<object>(OnBadgePositionChanged);
        ContentWidthChangedCommand = new RelayCommand<object>(OnContentWidthChanged);
        RemoveCallsignCommand = new RelayCommand<Guid>(OnRemoveCallsign);
        ClearViewCollectionCommand = new RelayCommand<int>(OnClearViewCollection);
        ClearAllViewsCommand = new RelayCommand(OnClearAllViews);
        ClearNonPersistViewsCommand = new RelayCommand(OnClearNonPersistViews);
        ViewTypeSelectedCommand = new RelayCommand<object>(OnViewTypeSelected);
        CallsignClickCommand = new RelayCommand<object>(OnCallsignClick);
        OpenHelpCommand = new RelayCommand<object>(OnOpenHelp);
        PanelViewTypeChangedCommand = new RelayCommand<object>(OnPanelViewTypeChanged);
        PanelPersistChangedCommand = new RelayCommand<object>(OnPanelPersistChanged);
        PersistSettingsChangedCommand = new RelayCommand<object>(OnPersistSettingsChanged);
        PanelPersistCommand = new RelayCommand<int>(OnPanelPersist);
        PanelCloseCommand = new RelayCommand<int>(OnPanelClose);
        MouseZoomCommand = new RelayCommand<MouseWheelEventArgs>(OnMouseZoom);
        KeyboardZoomInCommand = new RelayCommand(OnKeyboardZoomIn);
        KeyboardZoomOutCommand = new RelayCommand(OnKeyboardZoomOut);
        KeyboardZoomResetCommand = new RelayCommand(OnKeyboardZoomReset);
        KeyboardF2Command = new RelayCommand(OnKeyboardF2);
        KeyboardF5Command = new RelayCommand(OnKeyboardF5);

        MenuReplyCommand = new RelayCommand<object>(OnMenuReply);
        MenuTooltipCommand = new RelayCommand<object>(OnMenuTooltip);
        MenuQsoHistoryCommand = new RelayCommand<object>(OnMenuQsoHistory);
        MenuQrzBrowseCommand = new RelayCommand<object>(OnMenuQrzBrowse);
        MenuAddWanted1Command = new RelayCommand<object>(OnMenuAddWanted1);
        MenuAddWanted2Command = new RelayCommand<object>(OnMenuAddWanted2);
        MenuAddWanted3Command = new RelayCommand<object>(OnMenuAddWanted3);
        MenuDelWantedCommand = new RelayCommand<object>(OnMenuDelWanted);
        MenuAddIgnoredCommand = new RelayCommand<object>(OnMenuAddIgnored);
        MenuDelIgnoredCommand = new RelayCommand<object>(OnMenuDelIgnored);
        MenuAddTempIgnoredCommand = new RelayCommand<object>(OnMenuAddTempIgnored);
        MenuDelTempIgnoredCommand = new RelayCommand<object>(OnMenuDelTempIgnored);
        MenuDeleteCallCommand = new RelayCommand<object>(OnMenuDeleteCall);
        MenuCopyCallCommand = new RelayCommand<object>(OnMenuCopyCall);
        MenuCopyDfCommand = new RelayCommand<object>(OnMenuCopyDf);
        MenuTextMessageCommand = new RelayCommand<object>(OnMenuTextMessage);
        MenuDXLabMultiLookupCommand = new RelayCommand<object>(OnMenuDXLabMultiLookup);
        MenuDXKeeperLookupCommand = new RelayCommand<object>(OnMenuDXKeeperLookup);
        MenuDXViewLookupCommand = new RelayCommand<object>(OnMenuDXViewLookup);
        MenuPathfinderLookupCommand = new RelayCommand<object>(OnMenuPathfinderLookup);
        DefaultColorsCommand = new RelayCommand<object>(OnDefaultColors);
        DefaultSubPanelsCommand = new RelayCommand<object>(OnDefaultSubPanels);

        LayoutSelectedChangedCommand = new RelayCommand<int>(OnLayoutSelectedChanged);

        // Each registration passes the recipient as r, so the lambdas capture nothing. The
        // handlers use Dispatcher.Invoke before touching dependency properties, because messages
        // may be sent from other threads.
        Messenger.Register<CallsignsWindowExVM, BandChangedMessage>(this, (r, m) => { r.OnBandChanged(m); });
        Messenger.Register<CallsignsWindowExVM, ModeChangedMessage>(this, (r, m) => { r.OnModeChanged(m); });
        Messenger.Register<CallsignsWindowExVM, FilterChangedMessage>(this, (r, m) => { r.OnFilterChanged(m); });
        Messenger.Register<CallsignsWindowExVM, DXCallChangedMessage>(this, (r, m) => { r.OnDXCallChanged(m); });
        Messenger.Register<CallsignsWindowExVM, MedianDTChangedMessage>(this, (r, m) => { r.OnMedianDTChanged(m); });
        // Only layout messages sent with this exact string token reach OnLayoutOperation.
        // ChangeLayout and the layout save, save-as and open commands send with the same token.
        Messenger.Register<CallsignsWindowExVM, LayoutOperationMessage, string>(this, "Callsigns {A8958352-E0C5-4FF4-8268-71CCED7B08D6}", (r, m) => { r.OnLayoutOperation(m); });

        // These lists are built once and never change, so the settings UI can bind to them
        // directly.
        PersistTimeoutCollection = NewPersistTimeoutCollection();
        ViewTypeList = NewViewTypeList();
        BandTypeList = NewBandTypeList();

        // The view source wraps ViewTypeList and orders it by the description text in Name rather
        // than by enum order.
        ViewTypeSource = new CollectionViewSource();
        ViewTypeSource.Source = ViewTypeList;
        ViewTypeSource.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));

        // With milliseconds the clock shows hundredths after a colon, for example 14:03:07:42.
        // Without them it shows 14:03:07.
        clockFormat = Config.IsShowMilliseconds ? "HH:mm:ss:ff" : "HH:mm:ss";

        // Calling OnClockEnabled here starts the clock only when the saved config has it enabled.
        tmrClock = new DispatcherTimer();
        tmrClock.Tick += TmrClock_Tick;
        tmrClock.Interval = TimeSpan.FromMilliseconds(ClockIntervalMilliseconds);
        OnClockEnabled(Config.IsClockEnabled);

        // The age timer starts unconditionally. Panels that are hidden or not persisted are
        // skipped inside the tick.
        tmrAge = new DispatcherTimer();
        tmrAge.Tick += TmrAge_Tick;
        tmrAge.Interval = TimeSpan.FromMilliseconds(1000);
        tmrAge.Start();

        // The layout name is derived from the config's current layout file path.
        LayoutName = Utility.NameOfLayoutFile(Config.LayoutFile);

        // The collection must exist before GetLayoutFiles, which clears and fills it.
        LayoutFiles = new ObservableCollection<LayoutFileModel>();
        GetLayoutFiles();

        // These calls apply the saved sort choices to every matching panel's collection view.
        // SortAlpha and SortPersistCalls read their index per view type from Config.ViewTypes
        // instead of taking it as a parameter.
        SortCallers(Config.CallersSortIndex);
        SortSNR(Config.SNRSortIndex);
        SortDistance(Config.DistanceSortIndex);
        SortAlpha();
        SortPersistCalls();

        // The saved indexes are turned into the concrete tooltip and badge settings that the
        // window binds to.
        AdjustTooltipPosition(Config.ToolTipPositionIndex);
        AdjustBadgePosition(Config.BadgePositionIndex);

        // Each panel's persist flag and header are copied from the per-view-type settings, so the
        // panels agree with Config.ViewTypes from the start.
        SetPersistIconVisible();
        SetPanelHeaders();

        // The null-forgiving operator assumes an entry assembly exists. In a host without one,
        // this line throws.
        fvi = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly()!.Location);
    }

    private void OnLayoutSelectedChanged(int rangeNo)
    {
        ChangeLayout(rangeNo);
    }

    /// <summary>
    /// Rebuilds LayoutFiles from every "*.callsigns.layout" file in the folder of the current
    /// layout file, without searching subfolders. If the folder cannot be found, the list is left
    /// empty.
    /// </summary>
    private void GetLayoutFiles()
    {
        LayoutFiles.Clear();

        // GetDirectoryName can still return null, for example for a root path, despite the
        // null-forgiving operator. The check below handles that case.
        string layoutFolder = Path.GetDirectoryName(Config.LayoutFile)!;
        if (layoutFolder == null || !Directory.Exists(layoutFolder))
            return;

        string[] files = Directory.GetFiles(layoutFolder, "*.callsigns.layout");
        foreach (string file in files)
        {
            LayoutFileModel lfm = new LayoutFileModel();
            lfm.ShortName = Utility.NameOfLayoutFile(file);
            lfm.LongName = Path.GetFileName(file);
            lfm.Path = file;

            // A file named exactly "default.callsigns.layout" is deleted together with its ".json"
            // companion and never listed. File.Delete does not throw when the companion is
            // missing.
            if (lfm.LongName == "default.callsigns.layout")
            {
                File.Delete(file);
                File.Delete(file + ".json");
                continue;
            }
            LayoutFiles.Add(lfm);
        }
    }

    public CollectionViewSource ViewTypeSource { get; set; }

    /// <summary>
    /// Resets each panel's Name to the header of its current view type, overwriting any stored
    /// name.
    /// </summary>
    private void SetPanelHeaders()
    {
        for (int i = 0; i < Config.Panels.Count; i++)
        {
            ViewType vt = Config.Panels.View[i].ViewType;
            Config.Panels.View[i].Name = vt.GetHeader();
        }
    }

    /// <summary>
    /// The persisted state is kept per view type. This copies it onto each panel, so two panels
    /// with the same view type always show the same flag.
    /// </summary>
    private void SetPersistIconVisible()
    {
        for (int i = 0; i < Config.Panels.Count; i++)
        {
            ViewType vt = Config.Panels.View[i].ViewType;
            bool isPersisted = Config.ViewTypes.Property[vt].IsPersisted;
            Config.Panels.View[i].IsPersisted = isPersisted;
        }
    }

    /// <summary>
    /// Expects a two-element array of the form [bool isPersisted, int panelNo], as built by a
    /// multi-value binding. UnsetValue arrives while bindings are incomplete and is ignored.
    /// </summary>
    private void OnPanelPersistChanged(object parameter)
    {
        if (parameter == DependencyProperty.UnsetValue)
            return;

        object[] values = (object[])parameter;
        if (values.Length != 2)
            return;

        // The casts throw if the binding supplies other types. Nothing in this method catches the
        // exception.
        bool isPersisted = (bool)values[0];
        int panelNo = (int)values[1];
        // The panel is cleared before the flag changes, so calls gathered under the old
        // persistence mode do not carry over.
        if (panelNo >= 0 && panelNo < Config.Panels.View.Count)
        {
            OnClearViewCollection(panelNo);
            Config.Panels.View[panelNo].IsPersisted = isPersisted;

            ViewType vt = Config.Panels.View[panelNo].ViewType;
            // The flag is also written to the view type's settings, which every panel using that
            // view type reads on the next SetPersistIconVisible.
            Config.ViewTypes.Property[vt].IsPersisted = isPersisted;
        }
    }

    /// <summary>
    /// Expects [int panelNo, ViewTypeModel]. Any failure, such as a bad cast, is logged as a
    /// warning and swallowed, so a broken binding cannot crash the window.
    /// </summary>
    private void OnPanelViewTypeChanged(object parameter)
    {
        try
        {
            if (parameter == DependencyProperty.UnsetValue || parameter == null)
                return;
            object[] values = (object[])parameter;
            if (values.Length != 2)
            {
                Nlog.Warn($"{MethodName.Show()} : values.Length = {values.Length}");
                return;
            }

            if (values[0] == null || values[1] == null)
            {
                Nlog.Warn($"{MethodName.Show()} : ViewType is null");
                return;
            }

            int panelNo = (int)values[0];
            ViewTypeModel vtm = (ViewTypeModel)values[1];
            ViewType vt = vtm.Value;
            if (panelNo >= 0 && panelNo < Config.Panels.View.Count)
            {
                // The panel is cleared first so that calls collected for the old view type are not
                // shown under the new header. The persisted flag is then taken from the new view
                // type's settings.
                OnClearViewCollection(panelNo);
                Config.Panels.View[panelNo].ViewType = vt;
                Config.Panels.View[panelNo].Name = vtm.Header;
                Config.Panels.View[panelNo].IsPersisted = Config.ViewTypes.Property[vt].IsPersisted;
            }
        }
        catch (Exception e)
        {
            Nlog.Warn(e);
        }
    }

    /// <summary>
    /// Expects [ViewType, ViewTypePersistProperty, value], where value is a boxed int or bool that
    /// matches the selected property. For example, an AutoClearPeriod selector with 300 makes
    /// TmrAge_Tick drop calls older than five minutes from persisted panels of that view type.
    /// </summary>
    private void OnPersistSettingsChanged(object parameter)
    {
        if (parameter == DependencyProperty.UnsetValue)
            return;

        object[] values = (object[])parameter;
        if (values.Length != 3)
            return;

        ViewType vt = (ViewType)values[0];
        ViewTypePersistProperty vtpp = (ViewTypePersistProperty)values[1];
        object value = values[2];
        switch (vtpp)
        {
            case ViewTypePersistProperty.AutoClearPeriod:
                Config.ViewTypes.Property[vt].AutoClearPeriod = (int)value;
                break;
            case ViewTypePersistProperty.IsShowInfo:
                Config.ViewTypes.Property[vt].IsShowInfo = (bool)value;
                break;
            case ViewTypePersistProperty.IsShowLevel:
                Config.ViewTypes.Property[vt].IsShowLevel = (bool)value;
                break;
            case ViewTypePersistProperty.IsShowCount:
                Config.ViewTypes.Property[vt].IsShowCount = (bool)value;
                break;
            case ViewTypePersistProperty.IsShowTime:
                Config.ViewTypes.Property[vt].IsShowTime = (bool)value;
                break;
            case ViewTypePersistProperty.CallSortIndex:
                Config.ViewTypes.Property[vt].CallSortIndex = (int)value;
                break;
            // An unknown selector throws instead of being ignored, so a binding that passes a new
            // selector fails visibly.
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    public Action CloseAction { get; set; }
    public CallsignsConfig Config { get; }
    private IMessenger Messenger { get; }
    /// <summary>
    /// ProductVersion joins the major, minor and build parts, so parts 2, 5 and 3 give "2.5.3".
    /// Build pads the private part to four digits, so 7 gives "0007".
    /// </summary>
    public string ProductName => fvi.ProductName!;
    public string ProductVersion => $"{fvi.ProductMajorPart}.{fvi.ProductMinorPart}.{fvi.ProductBuildPart}";
    public string Build => $"{fvi.FilePrivatePart:0000}";
    public string BuildType => Common.ArchitectureType();

    /// <summary>
    /// These actions are set by the view and invoked without null checks. BuildSubPanelsGrid runs
    /// from every sub-panel flag change, and ResetSubPanelsSize runs from the default sub-panels
    /// command.
    /// </summary>
    public Action BuildSubPanelsGrid { get; set; }
    public Action ResetSubPanelsSize { get; set; }

    private void OnOpenHelp(object obj)
    {
        // The help file path is relative, so it resolves against the process's current directory.
        HelpLib.ShowHelpTopic(".\\Help\\JTAlertV2Help.chm", "T_Callsigns_Window.html");
    }

    private void OnKeyboardF2()
    {
        OnShowSettings();
    }

    private void OnKeyboardF5()
    {
        // Uses the DXCall property, so pressing F5 with no DX call set sends an empty callsign
        // string.
        Messenger.Send(new CallsignCommandMessage(DXCall, CallsignCommandType.TextMessage));
    }

    /// <summary>
    /// DT becomes "DT" followed by the formatted median. DTSample reports how many decodes and how
    /// many seconds that median covers.
    /// </summary>
    private void OnMedianDTChanged(MedianDTChangedMessage message)
    {
        Dispatcher.Invoke(() =>
        {
            DT = "DT" + Ham.Misc.DTFormatted(message.Median);
            DTSample = $"Sample size : {message.Samples} decodes{Environment.NewLine}Time period : {message.Age} seconds";
        });
    }

    public System.Windows.Controls.ItemsControl ItemsControl { get; set; }
    public double SettingsHeight { get; set; }

    /// <summary>
    /// Bindings read and write the dependency property directly and bypass these CLR wrappers. Any
    /// logic tied to a change belongs in a metadata callback, as with the sub-panel properties, and
    /// not in a setter.
    /// </summary>
    public bool SettingsVisible
    {
        get => (bool)GetValue(SettingsVisibleProperty);
        set => SetValue(SettingsVisibleProperty, value);
    }

    public bool IsHf
    {
        get => (bool)GetValue(IsHfProperty);
        set => SetValue(IsHfProperty, value);
    }

    public string ClockValue
    {
        get => (string)GetValue(ClockValueProperty);
        set => SetValue(ClockValueProperty, value);
    }

    public string WindowTitle
    {
        get => (string)GetValue(WindowTitleProperty);
        set => SetValue(WindowTitleProperty, value);
    }

    public string Status
    {
        get => (string)GetValue(StatusProperty);
        set => SetValue(StatusProperty, value);
    }

    public string LayoutName
    {
        get => (string)GetValue(LayoutNameProperty);
        set => SetValue(LayoutNameProperty, value);
    }

    public string DXCall
    {
        get => (string)GetValue(DXCallProperty);
        set => SetValue(DXCallProperty, value);
    }

    public string DT
    {
        get => (string)GetValue(DTProperty);
        set => SetValue(DTProperty, value);
    }

    public string DTSample
    {
        get => (string)GetValue(DTSampleProperty);
        set => SetValue(DTSampleProperty, value);
    }

    public int CallersGridCol
    {
        get => (int)GetValue(CallersGridColProperty);
        set => SetValue(CallersGridColProperty, value);
    }

    public int CallersGridRow
    {
        get => (int)GetValue(CallersGridRowProperty);
        set => SetValue(CallersGridRowProperty, value);
    }

    /// <summary>
    /// Index i pairs with Config.Panels.View[i]. Every loop over ViewCollection.Count also reads
    /// Config.Panels.View[i], so the config must hold at least as many panels.
    /// </summary>
    public List<ViewCollection> ViewCollection { get; set; }

    public ObservableCollection<LayoutFileModel> LayoutFiles
    {
        get => (ObservableCollection<LayoutFileModel>)GetValue(LayoutFilesProperty);
        set => SetValue(LayoutFilesProperty, value);
    }

    public List<ViewTypeModel> ViewTypeList
    {
        get => (List<ViewTypeModel>)GetValue(ViewTypeListProperty);
        set => SetValue(ViewTypeListProperty, value);
    }

    public List<BandTypeModel> BandTypeList
    {
        get => (List<BandTypeModel>)GetValue(BandTypeListProperty);
        set => SetValue(BandTypeListProperty, value);
    }

    public ObservableCollection<KeyValuePair<int, string>> PersistTimeoutCollection
    {
        get => (ObservableCollection<KeyValuePair<int, string>>)GetValue(PersistTimeoutCollectionProperty);
        set => SetValue(PersistTimeoutCollectionProperty, value);
    }

    public ObservableCollection<System.Windows.Shapes.Path> SymbolsCollection
    {
        get => (ObservableCollection<System.Windows.Shapes.Path>)GetValue(SymbolsCollectionProperty);
        set => SetValue(SymbolsCollectionProperty, value);
    }

    public int Instance { get; }

    public SubPanelPlacement SubPanelPlacement
    {
        get => (SubPanelPlacement)GetValue(SubPanelPlacementProperty);
        set => SetValue(SubPanelPlacementProperty, value);
    }

    /// <summary>
    /// Static because WPF metadata needs a static callback. It forwards to the instance that owns
    /// the property.
    /// </summary>
    private static void OnSubPanelPlacementPropertyChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        CallsignsWindowExVM vm = (CallsignsWindowExVM)d;
        vm.OnSubPanelPlacementChange();
    }

    public SubPanelOrientation SubPanelOrientation
    {
        get => (SubPanelOrientation)GetValue(SubPanelOrientationProperty);
        set => SetValue(SubPanelOrientationProperty, value);
    }

    private static void OnSubPanelOrientationPropertyChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        CallsignsWindowExVM vm = (CallsignsWindowExVM)d;
        vm.OnSubPanelOrientationChange();
    }

    public bool SubPanel_1_Enabled
    {
        get => (bool)GetValue(SubPanel_1_EnabledProperty);
        set => SetValue(SubPanel_1_EnabledProperty, value);
    }

    public bool SubPanel_2_Enabled
    {
        get => (bool)GetValue(SubPanel_2_EnabledProperty);
        set => SetValue(SubPanel_2_EnabledProperty, value);
    }

    public bool SubPanel_3_Enabled
    {
        get => (bool)GetValue(SubPanel_3_EnabledProperty);
        set => SetValue(SubPanel_3_EnabledProperty, value);
    }

    public bool SubPanel_4_Enabled
    {
        get => (bool)GetValue(SubPanel_4_EnabledProperty);
        set => SetValue(SubPanel_4_EnabledProperty, value);
    }

    public bool SubPanel_5_Enabled
    {
        get => (bool)GetValue(SubPanel_5_EnabledProperty);
        set => SetValue(SubPanel_5_EnabledProperty, value);
    }

    public bool SubPanel_6_Enabled
    {
        get => (bool)GetValue(SubPanel_6_EnabledProperty);
        set => SetValue(SubPanel_6_EnabledProperty, value);
    }

    /// <summary>
    /// Runs only when the flag actually changes. It records the new visibility on panel 1 and
    /// rebuilds the grid so the layout matches. The five callbacks below do the same for panels 2
    /// to 6.
    /// </summary>
    private static void OnSubPanel_1_EnabledChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        CallsignsWindowExVM vm = (CallsignsWindowExVM)d;
        vm.Config.Panels.View[1].IsVisible = vm.SubPanel_1_Enabled;
        vm.BuildSubPanelsGrid();
    }

    private static void OnSubPanel_2_EnabledChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        CallsignsWindowExVM vm = (CallsignsWindowExVM)d;
        vm.Config.Panels.View[2].IsVisible = vm.SubPanel_2_Enabled;
        vm.BuildSubPanelsGrid();
    }

    private static void OnSubPanel_3_EnabledChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        CallsignsWindowExVM vm = (CallsignsWindowExVM)d;
        vm.Config.Panels.View[3].IsVisible = vm.SubPanel_3_Enabled;
        vm.BuildSubPanelsGrid();
    }

    private static void OnSubPanel_4_EnabledChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        CallsignsWindowExVM vm = (CallsignsWindowExVM)d;
        vm.Config.Panels.View[4].IsVisible = vm.SubPanel_4_Enabled;
        vm.BuildSubPanelsGrid();
    }

    private static void OnSubPanel_5_EnabledChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        CallsignsWindowExVM vm = (CallsignsWindowExVM)d;
        vm.Config.Panels.View[5].IsVisible = vm.SubPanel_5_Enabled;
        vm.BuildSubPanelsGrid();
    }

    private static void OnSubPanel_6_EnabledChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        CallsignsWindowExVM vm = (CallsignsWindowExVM)d;
        vm.Config.Panels.View[6].IsVisible = vm.SubPanel_6_Enabled;
        vm.BuildSubPanelsGrid();
    }

    /// <summary>
    /// A repeated band is ignored, so layout automation fires once per real band change. The band
    /// field is written on the messenger's thread, while IsHf is set on the UI thread.
    /// </summary>
    private void OnBandChanged(BandChangedMessage message)
    {
        if (band == message.Value)
            return;
        band = message.Value;
        Dispatcher.Invoke(() => { IsHf = hfBands.Contains(band); });
        SetStatus();
        ChangeLayout(band);
    }

    /// <summary>
    /// Mode is cached so that SetStatus can include it. A repeated mode value causes no status
    /// update.
    /// </summary>
    private void OnModeChanged(ModeChangedMessage message)
    {
        if (mode == message.Value)
            return;
        mode = message.Value;
        SetStatus();
    }

    /// <summary>
    /// Unlike band and mode, the filter value is not compared first, so every filter message
    /// rebuilds Status.
    /// </summary>
    private void OnFilterChanged(FilterChangedMessage message)
    {
        filter = message.Value;
        SetStatus();
    }

    private void ChangeLayout(int rangeNo)
    {
    }

    /// <summary>
    /// Runs only when band-triggered layouts are enabled. Each BandRange is a comma-separated list
    /// matched exactly, without trimming. The first range that contains the band and has a layout
    /// set wins. For example, BandRange1 "20m,40m" with Layout1 "dx.callsigns.layout" on band "40m"
    /// sends a Load for "dx".
    /// </summary>
    private void ChangeLayout(string band)
    {
        if (!Config.Automation.IsLayoutByBandChange)
            return;

        // When a range matches but its layout is empty, the check falls through to the next range
        // instead of returning.
        bool isSelected = Config.Automation.BandRange1.Split(',').Any(x => x == band);
        if (isSelected && !string.IsNullOrEmpty(Config.Automation.Layout1)) // load layout 1
        {
            string selectedLayout = Config.Automation.Layout1.Replace(".callsigns.layout", string.Empty);
            // The message is sent with the same token this instance registered, so its own
            // OnLayoutOperation is one of the receivers.
            WeakReferenceMessenger.Default.Send<LayoutOperationMessage, string>(new LayoutOperationMessage(LayoutOperationType.Load, null, selectedLayout), "Callsigns {A8958352-E0C5-4FF4-8268-71CCED7B08D6}");
            return;
        }

        isSelected = Config.Automation.BandRange2.Split(',').Any(x => x == band);
        if (isSelected && !string.IsNullOrEmpty(Config.Automation.Layout2)) // load layout 2
        {
            string selectedLayout = Config.Automation.Layout2.Replace(".callsigns.layout", string.Empty);
            WeakReferenceMessenger.Default.Send<LayoutOperationMessage, string>(new LayoutOperationMessage(LayoutOperationType.Load, null, selectedLayout), "Callsigns {A8958352-E0C5-4FF4-8268-71CCED7B08D6}");
            return;
        }

        isSelected = Config.Automation.BandRange3.Split(',').Any(x => x == band);
        if (isSelected && !string.IsNullOrEmpty(Config.Automation.Layout3)) // load layout 3
        {
            string selectedLayout = Config.Automation.Layout3.Replace(".callsigns.layout", string.Empty);
            WeakReferenceMessenger.Default.Send<LayoutOperationMessage, string>(new LayoutOperationMessage(LayoutOperationType.Load, null, selectedLayout), "Callsigns {A8958352-E0C5-4FF4-8268-71CCED7B08D6}");
        }
    }

    private void OnDXCallChanged(DXCallChangedMessage message)
    {
        Dispatcher.Invoke(() => { DXCall = message.Value; });
    }

    /// <summary>
    /// A filter value of "True", in any letter case, adds "[Filtered]". For example, band "20m",
    /// mode "FT8" and filter "true" give "20m FT8 [Filtered]", while empty values give an empty
    /// status after Trim.
    /// </summary>
    private void SetStatus()
    {
        string f = string.Equals(filter, "True", StringComparison.OrdinalIgnoreCase) ? "[Filtered]" : string.Empty;
        Dispatcher.Invoke(() => { Status = $"{band} {mode} {f}".Trim(); });
    }

    /// <summary>
    /// Anything other than a CallsignViewEx is ignored. The Ctrl and Alt keys are read at the
    /// moment the command runs and travel in the reply message with the call's Id and text.
    /// </summary>
    private void OnCallsignClick(object obj)
    {
        if (obj is not CallsignViewEx cv)
            return;
        Nlog.Debug($"{MethodName.Show()} : CtrlKey={Keyboard.Modifiers.HasFlag(ModifierKeys.Control)} : AltKey={Keyboard.Modifiers.HasFlag(ModifierKeys.Alt)} : {cv.CallsignText}, {cv.Id} ");
        Messenger.Send(new CallsignWsjtxReplyMessage(cv.Id, Keyboard.Modifiers.HasFlag(ModifierKeys.Control), Keyboard.Modifiers.HasFlag(ModifierKeys.Alt), cv.CallsignText));
    }

    public RelayCommand WindowCloseCommand { get; }
    public RelayCommand ShowSettingsCommand { get; }
    public RelayCommand SettingsClosedCommand { get; }
    public RelayCommand LayoutSaveCommand { get; }
    public RelayCommand LayoutSaveAsCommand { get; }
    public RelayCommand LayoutOpenCommand { get; }
    public RelayCommand<Guid> RemoveCallsignCommand { get; }
    public RelayCommand<int> ClearViewCollectionCommand { get; }
    public RelayCommand ClearAllViewsCommand { get; }
    public RelayCommand ClearNonPersistViewsCommand { get; }
    public RelayCommand<object> ViewTypeSelectedCommand { get; }
    public RelayCommand ClearCallerCollectionCommand { get; }
    public RelayCommand ClearCallsignCollectionCommand { get; }
    public RelayCommand<object> CallersSortChangedCommand { get; }
    public RelayCommand<object> PersistCallSortChangedCommand { get; }
    public RelayCommand<object> SNRSortChangedCommand { get; }
    public RelayCommand<object> AlphaSortChangedCommand { get; }
    public RelayCommand<object> DistanceSortChangedCommand { get; }
    public RelayCommand<object> TooltipPositionChangedCommand { get; }
    public RelayCommand<object> BadgePositionChangedCommand { get; }
    public RelayCommand<object> ContentWidthChangedCommand { get; }
    public RelayCommand<bool> ClockEnabledCommand { get; }
    public RelayCommand<object> CallsignClickCommand { get; }
    public RelayCommand<int> PanelCloseCommand { get; }
    public RelayCommand<int> PanelPersistCommand { get; }
    public RelayCommand<MouseWheelEventArgs> MouseZoomCommand { get; }
    public RelayCommand KeyboardZoomInCommand { get; }
    public RelayCommand KeyboardZoomOutCommand { get; }
    public RelayCommand KeyboardZoomResetCommand { get; }
    public RelayCommand KeyboardF2Command { get; }
    public RelayCommand KeyboardF5Command { get; }

    public RelayCommand<object> MenuReplyCommand { get; }
    public RelayCommand<object> MenuTooltipCommand { get; }
    public RelayCommand<object> MenuQsoHistoryCommand { get; }
    public RelayCommand<object> MenuQrzBrowseCommand { get; }
    public RelayCommand<object> MenuAddWanted1Command { get; }
    public RelayCommand<object> MenuDelWantedCommand { get; }
    public RelayCommand<object> MenuAddWanted2Command { get; }
    public RelayCommand<object> MenuAddWanted3Command { get; }
    public RelayCommand<object> MenuDelWanted2Command { get; }

    public RelayCommand<object> MenuAddIgnoredCommand { get; }
    public RelayCommand<object> MenuDelIgnoredCommand { get; }

    public RelayCommand<object> MenuAddTempIgnoredCommand { get; }
    public RelayCommand<object> MenuDelTempIgnoredCommand { get; }

    public RelayCommand<object> MenuDeleteCallCommand { get; }

    public RelayCommand<object> MenuCopyCallCommand { get; }
    public RelayCommand<object> MenuCopyDfCommand { get; }
    public RelayCommand<object> MenuTextMessageCommand { get; }

    public RelayCommand<object> MenuDXLabMultiLookupCommand { get; }
    public RelayCommand<object> MenuDXKeeperLookupCommand { get; }
    public RelayCommand<object> MenuDXViewLookupCommand { get; }
    public RelayCommand<object> MenuPathfinderLookupCommand { get; }

    public RelayCommand<object> DefaultColorsCommand { get; }
    public RelayCommand<object> DefaultSubPanelsCommand { get; }
    public RelayCommand<object> OpenHelpCommand { get; }

    public RelayCommand<object> PanelViewTypeChangedCommand { get; }
    public RelayCommand<object> PanelPersistChangedCommand { get; }
    public RelayCommand<object> PersistSettingsChangedCommand { get; }

    public RelayCommand<int> LayoutSelectedChangedCommand { get; }

    /// <summary>
    /// Keys are seconds. Zero means never clear, which matches TmrAge_Tick, where it skips any
    /// period that is zero or less.
    /// </summary>
    private static ObservableCollection<KeyValuePair<int, string>> NewPersistTimeoutCollection()
    {
        ObservableCollection<KeyValuePair<int, string>> kvpList = new ObservableCollection<KeyValuePair<int, string>>
        {
            new KeyValuePair<int, string>(0, "no auto clear"),
            new KeyValuePair<int, string>(60, "1 minute"),
            new KeyValuePair<int, string>(120, "2 minutes"),
            new KeyValuePair<int, string>(180, "3 minutes"),
            new KeyValuePair<int, string>(240, "4 minutes"),
            new KeyValuePair<int, string>(300, "5 minutes"),
            new KeyValuePair<int, string>(600, "10 minutes"),
            new KeyValuePair<int, string>(900, "15 minutes"),
            new KeyValuePair<int, string>(1800, "30 minutes"),
            new KeyValuePair<int, string>(2700, "45 minutes"),
            new KeyValuePair<int, string>(3600, "60 minutes")
        };

        return kvpList;
    }

    /// <summary>
    /// Builds one model per ViewType value in enum order. Display ordering comes from
    /// ViewTypeSource, which sorts by Name.
    /// </summary>
    private static List<ViewTypeModel> NewViewTypeList()
    {
        List<ViewTypeModel> models = new List<ViewTypeModel>();

        foreach (ViewType vt in Enum.GetValues<ViewType>())
        {
            ViewTypeModel vtm = new ViewTypeModel
            {
                Value = vt,
                Name = vt.GetDescription(),
                Header = vt.GetHeader(),
                IsAllowPersist = vt.IsAllowPersist()
            };
            models.Add(vtm);
        }

        return models;
    }

    /// <summary>
    /// Builds one model per BandType value, named by its enum description, in enum order.
    /// </summary>
    private static List<BandTypeModel> NewBandTypeList()
    {
        List<BandTypeModel> models = new List<BandTypeModel>();

        foreach (BandType bt in Enum.GetValues<BandType>())
        {
            BandTypeModel btm = new BandTypeModel
            {
                Value = bt,
                Name = bt.GetEnumDescription()
            };
            models.Add(btm);
        }

        return models;
    }

    /// <summary>
    /// This view model only requests the removal by Guid. Whatever receives the message changes the
    /// collections.
    /// </summary>
    private void OnRemoveCallsign(Guid id)
    {
        Messenger.Send(new CallsignsRemoveCallsignMessage(id));
    }

    /// <summary>
    /// Sends the panel index. The panel-type and persist handlers above also use this, to empty a
    /// panel before they reconfigure it.
    /// </summary>
    private void OnClearViewCollection(int i)
    {
        Messenger.Send(new CallsignsClearCallsignsViewMessage(i));
    }

    /// <summary>
    /// Both clear commands pass ClearType.None. One targets all panels and the other only panels
    /// that are not persisted.
    /// </summary>
    private void OnClearAllViews()
    {
        Messenger.Send(new CallsignsClearAllCallsignsMessage(ClearType.None));
    }

    private void OnClearNonPersistViews()
    {
        Messenger.Send(new CallsignsClearNonPersistedCallsignsMessage(ClearType.None));
    }

    private void OnViewTypeSelected(object obj)
    {
    }

    /// <summary>
    /// A null parameter is ignored. A non-int parameter falls back to index 0, which removes the
    /// sort.
    /// </summary>
    private void OnSNRSortChanged(object obj)
    {
        if (obj == null)
            return;
        int index = obj is int i ? i : 0;
        SortSNR(index);
    }

    /// <summary>
    /// Applies only to panels showing either SNR view type. Index 0 leaves them unsorted, 1 sorts
    /// by DB ascending and 2 by DB descending. Any other index also leaves them unsorted, because
    /// existing sorts are cleared first.
    /// </summary>
    private void SortSNR(int index)
    {
        for (int i = 0; i < ViewCollection.Count; i++)
        {
            ViewType vt = Config.Panels.View[i].ViewType;
            if (vt is not ViewType.SNR_High_Decodes and not ViewType.SNR_Low_Decodes)
                continue;

            ListCollectionView view = GetListCollectionView(i);
            view.SortDescriptions.Clear();
            view.LiveSortingProperties.Clear();
            // With live sorting, WPF moves an item when its DB value changes, without a refresh.
            // IsLiveSorting is switched on even when no property is listed.
            view.IsLiveSorting = true;

            switch (index)
            {
                case 0:
                    break;
                case 1:
                    view.SortDescriptions.Add(new SortDescription("DB", ListSortDirection.Ascending));
                    view.LiveSortingProperties.Add("DB");
                    break;
                case 2:
                    view.SortDescriptions.Add(new SortDescription("DB", ListSortDirection.Descending));
                    view.LiveSortingProperties.Add("DB");
                    break;
            }
        }
    }

    /// <summary>
    /// Same conversion as SNR: a null parameter is ignored and a non-int parameter means no sort.
    /// </summary>
    private void OnDistanceSortChanged(object obj)
    {
        if (obj == null)
            return;
        int index = obj is int i ? i : 0;
        SortDistance(index);
    }

    /// <summary>
    /// Applies only to Distance_Decodes panels. Index 1 sorts by Distance ascending and 2 by
    /// Distance descending. Index 0 or any other value leaves them unsorted.
    /// </summary>
    private void SortDistance(int index)
    {
        for (int i = 0; i < ViewCollection.Count; i++)
        {
            ViewType vt = Config.Panels.View[i].ViewType;
            if (vt != ViewType.Distance_Decodes)
                continue;

            ListCollectionView view = GetListCollectionView(i);
            view.SortDescriptions.Clear();
            view.LiveSortingProperties.Clear();
            view.IsLiveSorting = true;

            switch (index)
            {
                case 0:
                    break;
                case 1:
                    view.SortDescriptions.Add(new SortDescription("Distance", ListSortDirection.Ascending));
                    view.LiveSortingProperties.Add("Distance");
                    break;
                case 2:
                    view.SortDescriptions.Add(new SortDescription("Distance", ListSortDirection.Descending));
                    view.LiveSortingProperties.Add("Distance");
                    break;
            }
        }
    }

    private void OnCallersSortChanged(object obj)
    {
        if (obj == null)
            return;
        int index = obj is int i ? i : 0;
        SortCallers(index);
    }

    /// <summary>
    /// Applies only to Alert_Callers panels. Index 1 puts the newest StatsDateTime first, 2 the
    /// oldest first, 3 the lowest StatsViewCount first and 4 the highest first.
    /// </summary>
    private void SortCallers(int index)
    {
        for (int i = 0; i < ViewCollection.Count; i++)
        {
            ViewType vt = Config.Panels.View[i].ViewType;
            if (vt != ViewType.Alert_Callers)
                continue;

            ListCollectionView view = GetListCollectionView(i);
            view.SortDescriptions.Clear();
            view.LiveSortingProperties.Clear();
            view.IsLiveSorting = true;

            switch (index)
            {
                case 0:
                    break;
                case 1:
                    view.SortDescriptions.Add(new SortDescription("StatsDateTime", ListSortDirection.Descending));
                    view.LiveSortingProperties.Add("StatsDateTime");
                    break;
                case 2:
                    view.SortDescriptions.Add(new SortDescription("StatsDateTime", ListSortDirection.Ascending));
                    view.LiveSortingProperties.Add("StatsDateTime");
                    break;
                case 3:
                    view.SortDescriptions.Add(new SortDescription("StatsViewCount", ListSortDirection.Ascending));
                    view.LiveSortingProperties.Add("StatsViewCount");
                    break;
                case 4:
                    view.SortDescriptions.Add(new SortDescription("StatsViewCount", ListSortDirection.Descending));
                    view.LiveSortingProperties.Add("StatsViewCount");
                    break;
            }
        }
    }

    /// <summary>
    /// The parameter only gates the call. The index is read per view type from Config.ViewTypes, so
    /// that setting must already hold the new value when the command runs.
    /// </summary>
    private void OnPersistCallSortChanged(object obj)
    {
        if (obj == null)
            return;
        SortPersistCalls();
    }

    /// <summary>
    /// Applies to panels whose view type reports IsPersistSortable. Indexes 1 and 2 sort the
    /// callsign A–Z and Z–A, 3 and 4 sort by time newest and oldest first, and 5 and 6 sort by DB
    /// ascending and descending.
    /// </summary>
    private void SortPersistCalls()
    {
        for (int i = 0; i < ViewCollection.Count; i++)
        {
            ViewType vt = Config.Panels.View[i].ViewType;

            if (!vt.IsPersistSortable())
                continue;

            int index = Config.ViewTypes.Property[vt].CallSortIndex;

            ListCollectionView view = GetListCollectionView(i);
            view.SortDescriptions.Clear();
            view.LiveSortingProperties.Clear();
            view.IsLiveSorting = true;

            switch (index)
            {
                case 0:
                    break;
                case 1:
                    view.SortDescriptions.Add(new SortDescription("CallsignText", ListSortDirection.Ascending));
                    view.LiveSortingProperties.Add("CallsignText");
                    break;
                case 2:
                    view.SortDescriptions.Add(new SortDescription("CallsignText", ListSortDirection.Descending));
                    view.LiveSortingProperties.Add("CallsignText");
                    break;
                case 3:
                    view.SortDescriptions.Add(new SortDescription("StatsDateTime", ListSortDirection.Descending));
                    view.LiveSortingProperties.Add("StatsDateTime");
                    break;
                case 4:
                    view.SortDescriptions.Add(new SortDescription("StatsDateTime", ListSortDirection.Ascending));
                    view.LiveSortingProperties.Add("StatsDateTime");
                    break;
                case 5:
                    view.SortDescriptions.Add(new SortDescription("DB", ListSortDirection.Ascending));
                    view.LiveSortingProperties.Add("DB");
                    break;
                case 6:
                    view.SortDescriptions.Add(new SortDescription("DB", ListSortDirection.Descending));
                    view.LiveSortingProperties.Add("DB");
                    break;
            }
        }
    }

    private void OnAlphaSortChanged(object obj)
    {
        if (obj == null)
            return;
        SortAlpha();
    }

    /// <summary>
    /// Shares the CallSortIndex field with SortPersistCalls but maps it differently: here 3 means
    /// DB ascending, whereas there it means newest first. If a view type is both alpha and persist
    /// sortable, whichever method runs last sets its sort; in the constructor that is
    /// SortPersistCalls.
    /// </summary>
    private void SortAlpha()
    {
        for (int i = 0; i < ViewCollection.Count; i++)
        {
            ViewType vt = Config.Panels.View[i].ViewType;

            if (!vt.IsAlphaSortable())
                continue;

            int index = Config.ViewTypes.Property[vt].CallSortIndex;

            ListCollectionView view = GetListCollectionView(i);
            view.SortDescriptions.Clear();
            view.LiveSortingProperties.Clear();
            view.IsLiveSorting = true;

            switch (index)
            {
                case 0:
                    break;
                case 1:
                    view.SortDescriptions.Add(new SortDescription("CallsignText", ListSortDirection.Ascending));
                    view.LiveSortingProperties.Add("CallsignText");
                    break;
                case 2:
                    view.SortDescriptions.Add(new SortDescription("CallsignText", ListSortDirection.Descending));
                    view.LiveSortingProperties.Add("CallsignText");
                    break;
                case 3:
                    view.SortDescriptions.Add(new SortDescription("DB", ListSortDirection.Ascending));
                    view.LiveSortingProperties.Add("DB");
                    break;
                case 4:
                    view.SortDescriptions.Add(new SortDescription("DB", ListSortDirection.Descending));
                    view.LiveSortingProperties.Add("DB");
                    break;
            }
        }
    }

    /// <summary>
    /// WPF creates a ListCollectionView as the default view for IList sources. Because the default
    /// view is shared, every control bound to the same collection sees the sort applied here.
    /// </summary>
    private ListCollectionView GetListCollectionView(int viewIndex)
    {
        return (ListCollectionView)CollectionViewSource.GetDefaultView(ViewCollection[viewIndex].Collection);
    }

    /// <summary>
    /// The argument is ignored and the width is always set to "100".
    /// </summary>
    private void OnContentWidthChanged(object obj)
    {
        Config.ContentWidth = "100";
    }

    private void OnBadgePositionChanged(object obj)
    {
        if (obj == null)
            return;
        int index = obj is int i ? i : 0;
        AdjustBadgePosition(index);
    }

    /// <summary>
    /// Index 0 puts the badge on the left and 1 on the right. Any other index leaves the current
    /// setting unchanged.
    /// </summary>
    private void AdjustBadgePosition(int index)
    {
        switch (index)
        {
            case 0:
                Config.IsBadgeOnLeft = true;
                break;
            case 1:
                Config.IsBadgeOnLeft = false;
                break;
        }
    }

    private void OnTooltipPositionChanged(object obj)
    {
        if (obj == null)
            return;
        int index = obj is int i ? i : 0;
        AdjustTooltipPosition(index);
    }

    /// <summary>
    /// Index 0 hides tooltips, and 1 to 4 show them at the bottom, top, left or right. Any other
    /// index shows them at the bottom, so an out-of-range saved value still gives a visible
    /// tooltip.
    /// </summary>
    private void AdjustTooltipPosition(int index)
    {
        switch (index)
        {
            case 0:
                Config.IsToolTipVisible = false;
                break;
            case 1:
                Config.IsToolTipVisible = true;
                Config.ToolTipPlacement = PlacementMode.Bottom;
                break;
            case 2:
                Config.IsToolTipVisible = true;
                Config.ToolTipPlacement = PlacementMode.Top;
                break;
            case 3:
                Config.IsToolTipVisible = true;
                Config.ToolTipPlacement = PlacementMode.Left;
                break;
            case 4:
                Config.IsToolTipVisible = true;
                Config.ToolTipPlacement = PlacementMode.Right;
                break;
            default:
                Config.IsToolTipVisible = true;
                Config.ToolTipPlacement = PlacementMode.Bottom;
                break;
        }
    }

    /// <summary>
    /// Each call flips visibility. The config-write request goes out only when settings are being
    /// hidden, so edits are saved once the panel closes rather than on every change.
    /// </summary>
    private void OnShowSettings()
    {
        SettingsVisible = !SettingsVisible;
        if (!SettingsVisible) Messenger.Send(new WidowOperationMessage("Callsigns {A8958352-E0C5-4FF4-8268-71CCED7B08D6}"), MessageToken.ConfigWrite!);
    }

    /// <summary>
    /// The layout commands all use the class token. OnLayoutOperation here acts only on Load and
    /// NoOp, but it refreshes the file list after any operation it receives.
    /// </summary>
    private void OnLayoutSave()
    {
        Messenger.Send(new LayoutOperationMessage(LayoutOperationType.Save, null, ""), "Callsigns {A8958352-E0C5-4FF4-8268-71CCED7B08D6}");
    }

    private void OnLayoutSaveAs()
    {
        Messenger.Send(new LayoutOperationMessage(LayoutOperationType.SaveAs, null, ""), "Callsigns {A8958352-E0C5-4FF4-8268-71CCED7B08D6}");
    }

    private void OnLayoutOpen()
    {
        Messenger.Send(new LayoutOperationMessage(LayoutOperationType.Open, null, ""), "Callsigns {A8958352-E0C5-4FF4-8268-71CCED7B08D6}");
    }

    private void OnClockEnabled(bool b)
    {
        if (b)
            tmrClock.Start();
        else
            tmrClock.Stop();
    }

    /// <summary>
    /// The view model does not close the window itself. It sends a close request with the
    /// WindowClose token and leaves the rest to the receiver.
    /// </summary>
    private void OnWindowClose()
    {
        Messenger.Send(new WidowOperationMessage("Callsigns {A8958352-E0C5-4FF4-8268-71CCED7B08D6}"), MessageToken.WindowClose!);
    }

    /// <summary>
    /// Detaching the tick handlers and stopping both timers keeps ticks from touching the config
    /// after close. UnregisterAll removes every messenger registration, including the token-based
    /// layout one.
    /// </summary>
    public void OnWindowClosing()
    {
        tmrAge.Tick -= TmrAge_Tick;
        tmrAge.Stop();

        tmrClock.Tick -= TmrClock_Tick;
        tmrClock.Stop();

        Nlog.Factory.Flush();
        Messenger.UnregisterAll(this);
    }

    /// <summary>
    /// Runs on the UI thread once a second. It only ages panels that are both visible and
    /// persisted. The per-collection LockObject is the same lock OnPanelPersist takes, so pruning
    /// cannot overlap with clearing the collection.
    /// </summary>
    private void TmrAge_Tick(object sender, EventArgs e)
    {
        if (ViewCollection == null || Config == null)
            return;
        DateTime utcNow = DateTime.UtcNow;
        for (int i = 0; i < ViewCollection.Count; i++)
        {
            if (!Config.Panels.View[i].IsVisible || !Config.Panels.View[i].IsPersisted) continue;
            lock (ViewCollection[i].LockObject)
            {
                ViewType vt = Config.Panels.View[i].ViewType;
                int clearPeriod = Config.ViewTypes.Property[vt].AutoClearPeriod;
                // The loop walks backwards so that RemoveAt does not shift items that have not
                // been checked yet.
                for (int j = ViewCollection[i].Collection.Count - 1; j > -1; j--)
                {
                    CallsignModel call = ViewCollection[i].Collection[j];
                    // StatsDateTime is compared with UtcNow, so it must be UTC for the age to be
                    // right. Every checked call gets its StatsTimeSpan refreshed, including calls
                    // in panels where auto-clear is off.
                    TimeSpan timeSpan = utcNow - call.StatsDateTime;
                    call.StatsTimeSpan = timeSpan;

                    // A call is removed once its age reaches the period. With a period of 300, a
                    // call stamped 12:00:00 stays at 12:04:59 and is removed on the first tick at
                    // or after 12:05:00.
                    if (clearPeriod <= 0 || !(timeSpan.TotalSeconds >= clearPeriod))
                        continue;
                    ViewCollection[i].Collection.RemoveAt(j);
                }
            }
        }
    }

    /// <summary>
    /// The clock shows UTC, not local time.
    /// </summary>
    private void TmrClock_Tick(object sender, EventArgs e)
    {
        ClockValue = DateTime.UtcNow.ToString(clockFormat);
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

    /// <summary>
    /// A positive wheel delta zooms in and a negative one zooms out. A delta of zero does nothing.
    /// </summary>
    private void OnMouseZoom(MouseWheelEventArgs e)
    {
        if (e.Delta > 0)
            ZoomIn();
        else if (e.Delta < 0) ZoomOut();
    }

    /// <summary>
    /// Each step is 0.05. The bound is tested before stepping, so zooming in is refused once the
    /// scale is at or above 3, and zooming out once it is at or below 0.5.
    /// </summary>
    private void ZoomIn()
    {
        if (Config.Window.ZoomScale >= 3)
            return;
        Config.Window.ZoomScale += 0.05;
    }

    private void ZoomOut()
    {
        if (Config.Window.ZoomScale <= 0.5)
            return;
        Config.Window.ZoomScale -= 0.05;
    }

    private void ZoomReset()
    {
        Config.Window.ZoomScale = 1.0001;
    }

    /// <summary>
    /// Replying from the context menu goes through the same path as clicking the callsign,
    /// including the modifier-key check.
    /// </summary>
    private void OnMenuReply(object obj)
    {
        OnCallsignClick(obj);
    }

    /// <summary>
    /// Toggles the callsign's popup only when manual tooltip opening is allowed in the config.
    /// Otherwise the menu item does nothing.
    /// </summary>
    private void OnMenuTooltip(object obj)
    {
        if (!Config.IsAllowManualTooltipOpen)
            return;

        if (obj is CallsignViewEx cv)
            cv.PopupTT.IsOpen = !cv.PopupTT.IsOpen;
    }

    /// <summary>
    /// Each menu handler below follows the same pattern: ignore anything that is not a
    /// CallsignViewEx, otherwise send a CallsignCommandMessage with the callsign text and the
    /// command type for a receiver to carry out.
    /// </summary>
    private void OnMenuQsoHistory(object obj)
    {
        if (obj is CallsignViewEx cv)
            Messenger.Send(new CallsignCommandMessage(cv.CallsignText, CallsignCommandType.QsoHistory));
    }

    private void OnMenuQrzBrowse(object obj)
    {
        if (obj is CallsignViewEx cv)
            Messenger.Send(new CallsignCommandMessage(cv.CallsignText, CallsignCommandType.QrzBrowse));
    }

    private void OnMenuAddWanted1(object obj)
    {
        if (obj is CallsignViewEx cv)
            Messenger.Send(new CallsignCommandMessage(cv.CallsignText, CallsignCommandType.AddWanted1));
    }

    private void OnMenuAddWanted2(object obj)
    {
        if (obj is CallsignViewEx cv)
            Messenger.Send(new CallsignCommandMessage(cv.CallsignText, CallsignCommandType.AddWanted2));
    }

    private void OnMenuAddWanted3(object obj)
    {
        if (obj is CallsignViewEx cv)
            Messenger.Send(new CallsignCommandMessage(cv.CallsignText, CallsignCommandType.AddWanted3));
    }

    /// <summary>
    /// The delete is sent only when the tooltip data marks the call as wanted in at least one of
    /// the three lists.
    /// </summary>
    private void OnMenuDelWanted(object obj)
    {
        if (obj is CallsignViewEx cv)
        {
            if (cv.TTipData.IsWantedCall1 || cv.TTipData.IsWantedCall2 || cv.TTipData.IsWantedCall3)
                Messenger.Send(new CallsignCommandMessage(cv.CallsignText, CallsignCommandType.DelWanted));
        }
    }

    private void OnMenuAddIgnored(object obj)
    {
        if (obj is CallsignViewEx cv)
            Messenger.Send(new CallsignCommandMessage(cv.CallsignText, CallsignCommandType.AddIgnored));
    }

    private void OnMenuDelIgnored(object obj)
    {
        if (obj is CallsignViewEx cv)
            Messenger.Send(new CallsignCommandMessage(cv.CallsignText, CallsignCommandType.DelIgnored));
    }

    private void OnMenuAddTempIgnored(object obj)
    {
        if (obj is CallsignViewEx cv)
            Messenger.Send(new CallsignCommandMessage(cv.CallsignText, CallsignCommandType.AddTempIgnored));
    }

    private void OnMenuDelTempIgnored(object obj)
    {
        if (obj is CallsignViewEx cv)
            Messenger.Send(new CallsignCommandMessage(cv.CallsignText, CallsignCommandType.DelTempIgnored));
    }

    /// <summary>
    /// Removal is keyed by the entry's Id rather than its callsign text, so only this entry is
    /// targeted.
    /// </summary>
    private void OnMenuDeleteCall(object obj)
    {
        if (obj is CallsignViewEx cv)
            Messenger.Send(new CallsignsRemoveCallsignMessage(cv.Id));
    }

    private void OnMenuCopyCall(object obj)
    {
        if (obj is CallsignViewEx cv)
            Messenger.Send(new CallsignCommandMessage(cv.CallsignText, CallsignCommandType.CopyCall));
    }

    /// <summary>
    /// Sends the tooltip's DF value instead of the callsign text.
    /// </summary>
    private void OnMenuCopyDf(object obj)
    {
        if (obj is CallsignViewEx cv)
            Messenger.Send(new CallsignCommandMessage(cv.TTipData.DF, CallsignCommandType.CopyDF));
    }

    private void OnMenuTextMessage(object obj)
    {
        if (obj is CallsignViewEx cv)
            Messenger.Send(new CallsignCommandMessage(cv.CallsignText, CallsignCommandType.TextMessage));
    }

    /// <summary>
    /// One message instance is sent three times, with Target changed between sends. A recipient
    /// that keeps the instance after Send returns will see the later Target value.
    /// </summary>
    private void OnMenuDXLabMultiLookup(object obj)
    {
        if (obj is CallsignViewEx cv)
        {
            DxlabCommandMessage mm = new DxlabCommandMessage(DxlabTarget.DXKeeper, DxlabCommandType.FindCall, cv.CallsignText);
            Messenger.Send(mm);
            mm.Target = DxlabTarget.DXView;
            Messenger.Send(mm);
            mm.Target = DxlabTarget.Pathfinder;
            Messenger.Send(mm);
        }
    }

    private void OnMenuDXKeeperLookup(object obj)
    {
        if (obj is CallsignViewEx cv)
        {
            DxlabCommandMessage mm = new DxlabCommandMessage { Target = DxlabTarget.DXKeeper, Type = DxlabCommandType.FindCall, Data = cv.CallsignText };
            Messenger.Send(mm);
        }
    }

    private void OnMenuDXViewLookup(object obj)
    {
        if (obj is CallsignViewEx cv)
        {
            DxlabCommandMessage mm = new DxlabCommandMessage { Target = DxlabTarget.DXView, Type = DxlabCommandType.FindCall, Data = cv.CallsignText };
            Messenger.Send(mm);
        }
    }

    private void OnMenuPathfinderLookup(object obj)
    {
        if (obj is CallsignViewEx cv)
        {
            DxlabCommandMessage mm = new DxlabCommandMessage { Target = DxlabTarget.Pathfinder, Type = DxlabCommandType.FindCall, Data = cv.CallsignText };
            Messenger.Send(mm);
        }
    }

    /// <summary>
    /// Indexes outside 1 to 7 are ignored. The collection is emptied under its lock, so the age
    /// timer cannot be iterating over it at the same time.
    /// </summary>
    private void OnPanelPersist(int i)
    {
        if (i < 1 || i > 7)
            return;

        lock (ViewCollection[i].LockObject)
        {
            ViewCollection[i].Collection.Clear();
        }
    }

    /// <summary>
    /// Setting a flag to false already triggers a rebuild through its callback. The explicit
    /// rebuild after the switch also covers a panel that was already disabled, where no callback
    /// fires.
    /// </summary>
    private void OnPanelClose(int i)
    {
        if (i < 1 || i > 6)
            return;

        switch (i)
        {
            case 1:
                SubPanel_1_Enabled = false;
                break;
            case 2:
                SubPanel_2_Enabled = false;
                break;
            case 3:
                SubPanel_3_Enabled = false;
                break;
            case 4:
                SubPanel_4_Enabled = false;
                break;
            case 5:
                SubPanel_5_Enabled = false;
                break;
            case 6:
                SubPanel_6_Enabled = false;
                break;
            default:
                return;
        }

        BuildSubPanelsGrid();
    }

    /// <summary>
    /// The sizing reset is handled entirely by the view-supplied action.
    /// </summary>
    private void OnDefaultSubPanels(object obj)
    {
        ResetSubPanelsSize();
    }

    /// <summary>
    /// The value is copied into the config so it is saved with the layout, then the grid is rebuilt
    /// with it.
    /// </summary>
    private void OnSubPanelPlacementChange()
    {
        Config.Panels.SubPanelPlacement = SubPanelPlacement;
        BuildSubPanelsGrid();
    }

    private void OnSubPanelOrientationChange()
    {
        Config.Panels.SubPanelOrientation = SubPanelOrientation;
        BuildSubPanelsGrid();
    }

    public void ClearViewCollection(int panelNumber)
    {
        OnClearViewCollection(panelNumber);
    }

    /// <summary>
    /// Load applies the layout carried by the message and refreshes the shown layout name. NoOp
    /// refreshes only the name. Every operation then rebuilds the file list.
    /// </summary>
    private void OnLayoutOperation(LayoutOperationMessage m)
    {
        switch (m.Operation)
        {
            case LayoutOperationType.Load:
            {
                ApplyNewLayout(m.Layout!);
                Dispatcher.Invoke(() => { LayoutName = Utility.NameOfLayoutFile(Config.LayoutFile); });
            }
                break;

            case LayoutOperationType.NoOp:
                Dispatcher.Invoke(() => { LayoutName = Utility.NameOfLayoutFile(Config.LayoutFile); });
                break;
        }

        // The three automation layout names are captured before the file list is rebuilt and
        // written back after it. This way they come out of the rebuild unchanged, whatever side
        // effects clearing and refilling LayoutFiles has through bindings.
        string l1 = Config.Automation.Layout1;
        string l2 = Config.Automation.Layout2;
        string l3 = Config.Automation.Layout3;

        // LayoutFiles is bound to the UI, so it is rebuilt on the dispatcher thread.
        Dispatcher.Invoke(GetLayoutFiles);

        Config.Automation.Layout1 = l1;
        Config.Automation.Layout2 = l2;
        Config.Automation.Layout3 = l3;
    }

    /// <summary>
    /// Anything that is not a CallsignsConfig is ignored. Window geometry and row heights are
    /// copied first. The sub-panel properties are then set on the UI thread, where each changed
    /// flag triggers its own grid rebuild. Finally, per-panel settings are copied for as many
    /// panels as ViewCollection holds.
    /// </summary>
    private void ApplyNewLayout(object newLayout)
    {
        if (newLayout is not CallsignsConfig layout)
            return;

        Config.Window.Top = layout.Window.Top;
        Config.Window.Left = layout.Window.Left;
        Config.Window.Width = layout.Window.Width;
        Config.Window.Height = layout.Window.Height;
        Config.RowBottomHeight = layout.RowBottomHeight;
        Config.RowTopHeight = layout.RowTopHeight;

        Dispatcher.Invoke(() =>
        {
            SubPanelPlacement = layout.Panels.SubPanelPlacement;
            SubPanelOrientation = layout.Panels.SubPanelOrientation;
            SubPanel_1_Enabled = layout.Panels.View[1].IsVisible;
            SubPanel_2_Enabled = layout.Panels.View[2].IsVisible;
            SubPanel_3_Enabled = layout.Panels.View[3].IsVisible;
            SubPanel_4_Enabled = layout.Panels.View[4].IsVisible;
            SubPanel_5_Enabled = layout.Panels.View[5].IsVisible;
            SubPanel_6_Enabled = layout.Panels.View[6].IsVisible;
        });

        // Indexing layout.Panels.View by ViewCollection.Count requires the loaded layout to have
        // at least that many panels. A shorter one makes this loop throw part way through.
        for (int i = 0; i < ViewCollection.Count; i++)
        {
            Config.Panels.View[i].ViewType = layout.Panels.View[i].ViewType;
            Config.Panels.View[i].IsPersisted = layout.Panels.View[i].IsPersisted;
            Config.Panels.View[i].Background = layout.Panels.View[i].Background;
            Config.Panels.View[i].Foreground = layout.Panels.View[i].Foreground;
            Config.Panels.View[i].ColumnWidth = layout.Panels.View[i].ColumnWidth;
            Config.Panels.View[i].RowHeight = layout.Panels.View[i].RowHeight;
        }
    }

    /// <summary>
    /// The dark or light defaults are chosen from the current theme. All seven panels, 0 to 6, are
    /// reset in both cases.
    /// </summary>
    private void OnDefaultColors(object obj)
    {
        if (ThemeHelper.IsUsingDark)
        {
            Config.Panels.View[0].Background = ColorDefaultsDark.Panel_0_Background;
            Config.Panels.View[0].Foreground = ColorDefaultsDark.Panel_0_Foreground;
            Config.Panels.View[1].Background = ColorDefaultsDark.Panel_1_Background;
            Config.Panels.View[1].Foreground = ColorDefaultsDark.Panel_1_Foreground;
            Config.Panels.View[2].Background = ColorDefaultsDark.Panel_2_Background;
            Config.Panels.View[2].Foreground = ColorDefaultsDark.Panel_2_Foreground;
            Config.Panels.View[3].Background = ColorDefaultsDark.Panel_3_Background;
            Config.Panels.View[3].Foreground = ColorDefaultsDark.Panel_3_Foreground;
            Config.Panels.View[4].Background = ColorDefaultsDark.Panel_4_Background;
            Config.Panels.View[4].Foreground = ColorDefaultsDark.Panel_4_Foreground;
            Config.Panels.View[5].Background = ColorDefaultsDark.Panel_5_Background;
            Config.Panels.View[5].Foreground = ColorDefaultsDark.Panel_5_Foreground;
            Config.Panels.View[6].Background = ColorDefaultsDark.Panel_6_Background;
            Config.Panels.View[6].Foreground = ColorDefaultsDark.Panel_6_Foreground;
            return;
        }

        Config.Panels.View[0].Background = ColorDefaultsLight.Panel_0_Background;
        Config.Panels.View[0].Foreground = ColorDefaultsLight.Panel_0_Foreground;
        Config.Panels.View[1].Background = ColorDefaultsLight.Panel_1_Background;
        Config.Panels.View[1].Foreground = ColorDefaultsLight.Panel_1_Foreground;
        Config.Panels.View[2].Background = ColorDefaultsLight.Panel_2_Background;
        Config.Panels.View[2].Foreground = ColorDefaultsLight.Panel_2_Foreground;
        Config.Panels.View[3].Background = ColorDefaultsLight.Panel_3_Background;
        Config.Panels.View[3].Foreground = ColorDefaultsLight.Panel_3_Foreground;
        Config.Panels.View[4].Background = ColorDefaultsLight.Panel_4_Background;
        Config.Panels.View[4].Foreground = ColorDefaultsLight.Panel_4_Foreground;
        Config.Panels.View[5].Background = ColorDefaultsLight.Panel_5_Background;
        Config.Panels.View[5].Foreground = ColorDefaultsLight.Panel_5_Foreground;
        Config.Panels.View[6].Background = ColorDefaultsLight.Panel_6_Background;
        Config.Panels.View[6].Foreground = ColorDefaultsLight.Panel_6_Foreground;
    }
}
