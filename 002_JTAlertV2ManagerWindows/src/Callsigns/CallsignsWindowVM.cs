/*
 * Runs the callsigns window as a WPF view model. It keeps the per-panel call collections in
 * ViewsList sorted, aged and refreshed, and turns UI commands into messenger messages. Band, mode,
 * filter, DX call, median DT, refresh and layout messages arrive through the injected IMessenger,
 * and their handlers hop onto the dispatcher before they touch dependency properties. Two
 * DispatcherTimers run on the UI thread: one formats a UTC clock, the other ages calls and
 * auto-clears persisted ones, while a Quartz job fires every 15 seconds. Config is shared state:
 * panel index n pairs Config.Panels.View[n] with ViewsList[n], and Config section changes rebuild
 * every visible call and the settings preview.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Shapes;
using System.Windows.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using GALNONIX.Common.Ham;
using GALNONIX.Common.Mixed;
using GALNONIX.Common.Mixed.Extensions;
using GALNONIX.Common.Mixed.Ham;
using GALNONIX.Common.Mixed.Interfaces;
using GALNONIX.Common.Resources;
using GALNONIX.Core;
using JTAlertV2.Core;
using JTAlertV2.Manager.Windows.Callsigns.Config;
using JTAlertV2.Manager.Windows.Callsigns.Helpers;
using JTAlertV2.Manager.Windows.Callsigns.Models;
using JTAlertV2.Manager.Windows.Callsigns.Styles;
using JTAlertV2.Manager.Windows.Callsigns.ViewModels;
using JTAlertV2.Manager.Windows.Callsigns.Views;
using JTAlertV2.Manager.Windows.Models;
using JTAlertV2.Manager.Windows.MvvmMessages;
using JTAlertV2.Services.DxLab;
using Quartz;
using Quartz.Impl;
using Quartz.Logging;

namespace JTAlertV2.Manager.Windows.Callsigns;
using ColorDefaultsDark = JTAlertV2.Manager.Windows.Callsigns.Config.ColorDefaultsDark;
using ColorDefaultsLight = JTAlertV2.Manager.Windows.Callsigns.Config.ColorDefaultsLight;

[ObservableObject]
public partial class CallsignsWindowVM : DependencyObject, IVersionInfo
    {
        /// <summary>
        /// Class-wide NLog logger keyed by the full type name. The panel command handlers log their
        /// warnings here, the click handler logs a debug trace, and OnWindowClosing flushes the
        /// factory.
        /// </summary>
        private static readonly NLog.Logger Nlog = MyNLogger.LogManager(typeof(CallsignsWindowVM).FullName!);

        /// <summary>
        /// Element the tooltip popup anchors to. OnCallViewMouseEnter stores the hovered CallView
        /// or CallViewMono here before the popup can open; the default is null.
        /// </summary>
        public static readonly DependencyProperty PlacementTargetProperty =
            DependencyProperty.Register("PlacementTarget", typeof(object), typeof(CallsignsWindowVM),
                new PropertyMetadata(null));

        /// <summary>
        /// Toggled by OnShowSettings. Only the change to false sends the ConfigWrite window
        /// message.
        /// </summary>
        public static readonly DependencyProperty SettingsVisibleProperty =
            DependencyProperty.Register("SettingsVisible", typeof(bool), typeof(CallsignsWindowVM),
                new FrameworkPropertyMetadata(false));

        /// <summary>
        /// True when the current band string appears in hfBands; OnBandChanged sets it on the
        /// dispatcher. It starts true before any band message arrives.
        /// </summary>
        public static readonly DependencyProperty IsHfProperty = DependencyProperty.Register("IsHf",
            typeof(bool), typeof(CallsignsWindowVM), new FrameworkPropertyMetadata(true));

        /// <summary>
        /// Formatted UTC time that TmrClock_Tick writes every 150 ms while the clock is enabled. It
        /// stays empty until the first tick.
        /// </summary>
        public static readonly DependencyProperty ClockValueProperty =
            DependencyProperty.Register("ClockValue", typeof(string), typeof(CallsignsWindowVM),
                new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty WindowTitleProperty =
            DependencyProperty.Register("WindowTitle", typeof(string), typeof(CallsignsWindowVM),
                new FrameworkPropertyMetadata("Calls"));

        /// <summary>
        /// Combined band, mode and filter text built by SetStatus, e.g. '20m FT8 [Filtered]'.
        /// </summary>
        public static readonly DependencyProperty StatusProperty = DependencyProperty.Register("Status",
            typeof(string), typeof(CallsignsWindowVM),
            new FrameworkPropertyMetadata(string.Empty));

        public static readonly DependencyProperty DXCallProperty = DependencyProperty.Register("DXCall",
            typeof(string), typeof(CallsignsWindowVM),
            new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// OnMedianDTChanged writes DT and DTSample together; DTSample holds a two-line text with
        /// the sample size and the time period.
        /// </summary>
        public static readonly DependencyProperty DTProperty = DependencyProperty.Register("DT", typeof(string),
            typeof(CallsignsWindowVM), new FrameworkPropertyMetadata(string.Empty));

        public static readonly DependencyProperty DTSampleProperty = DependencyProperty.Register("DTSample",
            typeof(string), typeof(CallsignsWindowVM),
            new FrameworkPropertyMetadata(string.Empty));

        public static readonly DependencyProperty CallersGridColProperty = DependencyProperty.Register(
            "CallersGridCol", typeof(int), typeof(CallsignsWindowVM), new PropertyMetadata(1));

        public static readonly DependencyProperty CallersGridRowProperty = DependencyProperty.Register(
            "CallersGridRow", typeof(int), typeof(CallsignsWindowVM), new PropertyMetadata(0));

        /// <summary>
        /// Layout file entries for the layout picker. GetLayoutFiles rebuilds it with a blank first
        /// entry followed by the files found beside Config.Layout.File.
        /// </summary>
        public static readonly DependencyProperty LayoutFilesProperty = DependencyProperty.Register(
            "LayoutFiles", typeof(ObservableCollection<LayoutFileModel>), typeof(CallsignsWindowVM),
            new PropertyMetadata(null));

        /// <summary>
        /// The constructor builds ViewTypeList and BandTypeList once from their enums.
        /// ViewTypeSource wraps ViewTypeList with a sort on Name.
        /// </summary>
        public static readonly DependencyProperty ViewTypeListProperty = DependencyProperty.Register(
            "ViewTypeList", typeof(List<ViewTypeModel>), typeof(CallsignsWindowVM), new PropertyMetadata(null));

        public static readonly DependencyProperty BandTypeListProperty = DependencyProperty.Register(
            "BandTypeList", typeof(List<BandTypeModel>), typeof(CallsignsWindowVM), new PropertyMetadata(null));

        /// <summary>
        /// Choices for a view type's AutoClearPeriod, keyed in seconds; see
        /// NewPersistTimeoutCollection.
        /// </summary>
        public static readonly DependencyProperty PersistTimeoutCollectionProperty = DependencyProperty.Register(
            "PersistTimeoutCollection",
            typeof(ObservableCollection<KeyValuePair<int, string>>), typeof(CallsignsWindowVM),
            new PropertyMetadata(null));

        public static readonly DependencyProperty SymbolsCollectionProperty = DependencyProperty.Register(
            "SymbolsCollection",
            typeof(ObservableCollection<System.Windows.Shapes.Path>), typeof(CallsignsWindowVM), new PropertyMetadata(null));

        /// <summary>
        /// Placement and orientation changes copy the new value into Config.Panels. They then
        /// rebuild the sub-panel grid through the view-supplied BuildSubPanelsGrid action.
        /// </summary>
        public static readonly DependencyProperty SubPanelPlacementProperty = DependencyProperty.Register(
            "SubPanelPlacement", typeof(SubPanelPlacement), typeof(CallsignsWindowVM),
            new FrameworkPropertyMetadata(SubPanelPlacement.Bottom, OnSubPanelPlacementPropertyChange));

        public static readonly DependencyProperty SubPanelOrientationProperty = DependencyProperty.Register(
            "SubPanelOrientation", typeof(SubPanelOrientation), typeof(CallsignsWindowVM),
            new FrameworkPropertyMetadata(SubPanelOrientation.Vertical, OnSubPanelOrientationPropertyChange));

        /// <summary>
        /// SubPanel_n_Enabled for n = 1..6 mirrors Config.Panels.View[n].IsVisible, and each change
        /// callback writes that flag and rebuilds the grid. Panel 0 has no such property, so it is
        /// never hidden from here. WPF runs a callback only when the value actually changes.
        /// </summary>
        public static readonly DependencyProperty SubPanel_1_EnabledProperty = DependencyProperty.Register(
            "SubPanel_1_Enabled", typeof(bool), typeof(CallsignsWindowVM),
            new FrameworkPropertyMetadata(false, OnSubPanel_1_EnabledChange));

        public static readonly DependencyProperty SubPanel_2_EnabledProperty = DependencyProperty.Register(
            "SubPanel_2_Enabled", typeof(bool), typeof(CallsignsWindowVM),
            new FrameworkPropertyMetadata(false, OnSubPanel_2_EnabledChange));

        public static readonly DependencyProperty SubPanel_3_EnabledProperty = DependencyProperty.Register(
            "SubPanel_3_Enabled", typeof(bool), typeof(CallsignsWindowVM),
            new FrameworkPropertyMetadata(false, OnSubPanel_3_EnabledChange));

        public static readonly DependencyProperty SubPanel_4_EnabledProperty = DependencyProperty.Register(
            "SubPanel_4_Enabled", typeof(bool), typeof(CallsignsWindowVM),
            new FrameworkPropertyMetadata(false, OnSubPanel_4_EnabledChange));

        public static readonly DependencyProperty SubPanel_5_EnabledProperty = DependencyProperty.Register(
            "SubPanel_5_Enabled", typeof(bool), typeof(CallsignsWindowVM),
            new FrameworkPropertyMetadata(false, OnSubPanel_5_EnabledChange));

        public static readonly DependencyProperty SubPanel_6_EnabledProperty = DependencyProperty.Register(
            "SubPanel_6_Enabled", typeof(bool), typeof(CallsignsWindowVM),
            new FrameworkPropertyMetadata(false, OnSubPanel_6_EnabledChange));

        /// <summary>
        /// Band names counted as HF for IsHf. Contains matches exactly and case-sensitively, so
        /// '20m' matches but '20M' or '6m' does not.
        /// </summary>
        private readonly string[] hfBands = ["2200m", "2190m", "630m", "560m", "160m", "80m", "60m", "40m", "30m", "20m", "17m", "15m", "12m", "10m"];
        /// <summary>
        /// Clock refresh period. At 150 ms the display updates about seven times a second, often
        /// enough for the optional hundredths field to move visibly.
        /// </summary>
        private const int ClockIntervalMilliseconds = 150;
        /// <summary>
        /// Version data of the entry assembly, assigned as the constructor's last step.
        /// ProductName, ProductVersion and Build read it, so they need construction to have
        /// finished.
        /// </summary>
        private readonly FileVersionInfo fvi;

        /// <summary>
        /// Last band, mode and filter values received from the messenger. SetStatus combines all
        /// three, so each handler stores its field before calling it.
        /// </summary>
        private string band = string.Empty;
        private string mode = string.Empty;
        private string filter = string.Empty;

        /// <summary>
        /// tmrAge ticks once a second to age and auto-clear calls, and tmrClock drives ClockValue.
        /// Both are DispatcherTimers created in the constructor and unhooked in OnWindowClosing.
        /// </summary>
        private DispatcherTimer tmrAge;
        private DispatcherTimer tmrClock;
        /// <summary>
        /// Chosen once in the constructor from StatusBar.IsShowMilliseconds, so later changes to
        /// that setting do not reach the running clock.
        /// </summary>
        private string clockFormat;

        /// <summary>
        /// The CommunityToolkit generator turns these fields into IsMenuPopupOpen and
        /// IsTooltipPopupOpen properties with change notification.
        /// </summary>
        [ObservableProperty] private bool _isMenuPopupOpen;
        [ObservableProperty] private bool _isTooltipPopupOpen;

        /// <summary>
        /// Decides which colour pair the sample preview uses for alert 1; the constructor sets it
        /// from its argument.
        /// </summary>
        public bool IsAllowDarkTheme { get; set; }

        /// <summary>
        /// Continent list with its first entry removed in the constructor.
        /// </summary>
        public List<Continent> Conts { get; set; }

        public ObservableCollection<DxccCountry> Countries { get; set; }

        /// <summary>
        /// Preview call tile shown in the settings; OnSetSampleCallVM fills it from Config.
        /// </summary>
        public SampleCallVM SampleCallVM { get; } = new();

        /// <summary>
        /// Details shown in the tooltip popup, refreshed from the hovered call in
        /// OnCallViewMouseEnter.
        /// </summary>
        public CallInfoVM CallInfoVM { get; } = new();

        public ObservableCollection<CallDisplayTypeModel> CallDisplayTypeList { get; set; } = new();

        public ObservableCollection<BandRangeTypeModel> BandRangeTypeList { get; set; } = new();

        public ObservableCollection<SizeTypeModel> ContentSizeTypeList { get; set; } = new();

        /// <summary>
        /// Display style of the settings preview. The generated OnSampleCallDisplayTypeChanged hook
        /// rebuilds the preview whenever it changes.
        /// </summary>
        [ObservableProperty] private CallDisplayType _sampleCallDisplayType;

        partial void OnSampleCallDisplayTypeChanged(CallDisplayType value)
        {
            OnSetSampleCallVM(value);
        }

        /// <summary>
        /// Rebuilds SampleCallVM from the current Config so the settings page shows how a call
        /// would look. Callers are the constructor, the SampleCallDisplayType hook and every Config
        /// section change handler. Each call rewrites every preview field, so the order of
        /// assignments below decides the final colours. An unknown CallDisplayType throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void OnSetSampleCallVM(CallDisplayType value)
        {
            CallsignsConfig? cfg = Config;
            if (cfg == null) return;

            SampleCallVM.ContentWidth = cfg.Display.ContentWidth;
            SampleCallVM.CallsignFontWeight = cfg.Font.CallsignWeight;
            SampleCallVM.CountryFontWeight = cfg.Font.CountryWeight;
            SampleCallVM.StatusFontWeight = cfg.Font.StatusWeight;
            CallsignModelHelper.SetFontSizes(SampleCallVM, cfg.Display.ContentSize);
            SampleCallVM.IsBlink = cfg.Display.IsAllowBlinking;
            SampleCallVM.IconType = cfg.Icon.MainIcon;
            // Fixed demonstration colours: a lime border, and for alert 1 blue text on yellow in
            // dark mode or yellow text on blue otherwise.
            SampleCallVM.Color.Border = Colors.Lime.ToString();
            if (IsAllowDarkTheme)
            {
                SampleCallVM.Color.Alert1Foreground = Colors.Blue.ToString();
                SampleCallVM.Color.Alert1Background = Colors.Yellow.ToString();
            }
            else
            {
                SampleCallVM.Color.Alert1Foreground = Colors.Yellow.ToString();
                SampleCallVM.Color.Alert1Background = Colors.Blue.ToString();
            }
            // Alert 2 starts as black on cyan and alert 3 copies alert 1; the dual-alerting check
            // below can override both.
            SampleCallVM.Color.Alert2Foreground = Colors.Black.ToString();
            SampleCallVM.Color.Alert2Background = Colors.Cyan.ToString();
            SampleCallVM.Color.Alert3Foreground = SampleCallVM.Color.Alert1Foreground;
            SampleCallVM.Color.Alert3Background = SampleCallVM.Color.Alert1Background;
            // Without dual alerting every alert level shows the alert 1 colours, e.g. in light
            // mode all three become yellow on blue.
            if (!cfg.Display.IsDualAlerting)
            {
                SampleCallVM.Color.Alert2Foreground = SampleCallVM.Color.Alert1Foreground;
                SampleCallVM.Color.Alert2Background = SampleCallVM.Color.Alert1Background;
                SampleCallVM.Color.Alert3Foreground = SampleCallVM.Color.Alert1Foreground;
                SampleCallVM.Color.Alert3Background = SampleCallVM.Color.Alert1Background;
            }

            SampleCallVM.Color.BadgeForeground = Colors.Black.ToString();
            SampleCallVM.Color.BadgeBackground = Colors.Lime.ToString();

            // Preview status values. B4Date uses an invariant-culture pattern, so the month is
            // always an English abbreviation.
            SampleCallVM.Status.B4Date = DateTime.UtcNow.ToString("yyyy-MMM-dd", CultureInfo.InvariantCulture);
            SampleCallVM.Status.DecodeCount = 25;
            SampleCallVM.Status.CalledCount = 2;
            SampleCallVM.Decode.DB = -22;
            SampleCallVM.Status.Text = "GRID";
            // Sets the suffix text for each display type. The Callsign case clears only
            // CallsignSuffix, so CountrySuffix keeps the value from an earlier call.
            // CallsignStatus copies alert 2's colours into alert 3: with dual alerting on that
            // gives black on cyan, and with it off alert 2 already equals alert 1, so nothing
            // visibly changes.
            switch (value)
            {
                case CallDisplayType.CallsignCountryStatus:
                    SampleCallVM.CallsignSuffix = "";
                    SampleCallVM.CountrySuffix = "";
                    break;
                case CallDisplayType.Callsign:
                    SampleCallVM.CallsignSuffix = "";
                    break;
                case CallDisplayType.CallsignCountry:
                    SampleCallVM.CallsignSuffix = "";
                    SampleCallVM.CountrySuffix = "Grid";
                    break;
                case CallDisplayType.CallsignStatus:
                    SampleCallVM.CallsignSuffix = "";
                    SampleCallVM.Color.Alert3Background = SampleCallVM.Color.Alert2Background;
                    SampleCallVM.Color.Alert3Foreground = SampleCallVM.Color.Alert2Foreground;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // The prefix shows 'dB' unless B4-instead-of-SNR is set. The country line shows the B4
            // date instead of a country name when that option is on.
            SampleCallVM.CallsignText = "AAAAAA";
            SampleCallVM.CallsignPrefix = "dB";
            if (cfg.Display.IsB4InsteadOfSnr) SampleCallVM.CallsignPrefix = "B4";
            if (cfg.Display.IsB4DateInsteadOfCountry)
                SampleCallVM.CountryText = SampleCallVM.Status.B4Date;
            else
                SampleCallVM.CountryText = "Country Name [ST]";

            // Each status icon starts collapsed and becomes visible only when its Config.Icon flag
            // is set, so turning an option off hides the icon on the next rebuild.
            SampleCallVM.Status.LotwVisibility = Visibility.Collapsed;
            if (cfg.Icon.IsStatusLotw) SampleCallVM.Status.LotwVisibility = Visibility.Visible;

            SampleCallVM.Status.EqslVisibility = Visibility.Collapsed;
            if (cfg.Icon.IsStatusEqsl) SampleCallVM.Status.EqslVisibility = Visibility.Visible;

            SampleCallVM.Status.OqrsVisibility = Visibility.Collapsed;
            if (cfg.Icon.IsStatusOqrs) SampleCallVM.Status.OqrsVisibility = Visibility.Visible;

            SampleCallVM.Status.OnlineVisibility = Visibility.Collapsed;
            if (cfg.Icon.IsStatusOnline) SampleCallVM.Status.OnlineVisibility = Visibility.Visible;

            SampleCallVM.Status.B4Visibility = Visibility.Collapsed;
            if (cfg.Icon.IsStatusB4) SampleCallVM.Status.B4Visibility = Visibility.Visible;

            SampleCallVM.Status.CalledCountVisibility = Visibility.Collapsed;
            if (cfg.Icon.IsCalledCount) SampleCallVM.Status.CalledCountVisibility = Visibility.Visible;

            SampleCallVM.Status.DecodeCountVisibility = Visibility.Collapsed;
            if (cfg.Icon.IsDecodeCount) SampleCallVM.Status.DecodeCountVisibility = Visibility.Visible;

            // The badge always shows a CQ sample; only its visibility follows
            // Config.Badge.IsEnabled.
            SampleCallVM.BadgeText = "CQ";
            SampleCallVM.BadgeType = BadgeType.CQ;
            SampleCallVM.BadgeVisibility = Visibility.Collapsed;
            if (cfg.Badge.IsEnabled) SampleCallVM.BadgeVisibility = Visibility.Visible;
        }

        public ObservableCollection<IconTypeModel> IconTypeList { get; set; } = new();

        /// <summary>
        /// Command helper built in the constructor with a reference to this view model.
        /// </summary>
        public RelayCommandHelper Cmd { get; set; }

        /// <summary>
        /// Call the context-menu handlers act on. Mouse enter sets it and mouse leave leaves it
        /// alone, so it stays on the last hovered call.
        /// </summary>
        public CallVM? SelectedCallVM { get; set; }

        /// <summary>
        /// Handles hover over a call tile; only CallView and CallViewMono senders with a CallVM
        /// data context get past the checks. With manual tooltip opening allowed, entering a tile
        /// while the popup is open only closes it. Otherwise the tooltip data, selection and anchor
        /// are updated first, so the context menu targets this call even when tooltips are hidden.
        /// The popup opens automatically only when manual opening is off.
        /// </summary>
        internal void OnCallViewMouseEnter(object o)
        {
            CallVM? callVM = null;
            if (o is CallView callView)
            {
                callVM = callView.DataContext as CallVM;
                if(callVM == null)
                    return;
            }
            if (o is CallViewMono callViewMono)
            {
                callVM = callViewMono.DataContext as CallVM;
                if(callVM == null)
                    return;
            }
            if(callVM == null)
                return;
            
            // In manual mode the next hover closes an open popup instead of moving it to the new
            // tile.
            if(Config.Tooltip.IsAllowManualOpen)
            {
                if (IsTooltipPopupOpen)
                {
                    IsTooltipPopupOpen = false;
                    return;
                }
            }
            
            CallInfoVM.UpdateFrom(callVM);
            SelectedCallVM = callVM;
            PlacementTarget = o;
            // Selection and anchor are already updated, so returning here still lets menu commands
            // act on the hovered call.
            if (!Config.Tooltip.IsVisible) return;
            if(!Config.Tooltip.IsAllowManualOpen)
                IsTooltipPopupOpen = true;
        }

        /// <summary>
        /// Counterpart of OnCallViewMouseEnter. In manual mode an open popup stays open after the
        /// pointer leaves. Otherwise the popup closes, but only when tooltips are enabled at all.
        /// </summary>
        internal void OnCallViewMouseLeave(object o)
        {
            CallVM? callVM = null;
            if (o is CallView callView)
            {
                callVM = callView.DataContext as CallVM;
                if(callVM == null)
                    return;
            }
            if (o is CallViewMono callViewMono)
            {
                callVM = callViewMono.DataContext as CallVM;
                if (callVM == null)
                    return;
            }
            if (callVM == null)
                return;
            
            if (Config.Tooltip.IsAllowManualOpen)
            {
                if (IsTooltipPopupOpen)
                    return;
            }
            if (Config.Tooltip.IsVisible)
                IsTooltipPopupOpen = false;
        }

        /// <summary>
        /// Rebuilds LayoutFiles from the folder of Config.Layout.File. Index 0 is always an empty
        /// LayoutFileModel, and it is the only entry when the path has no folder or the folder does
        /// not exist. Files named 'default.callsigns.layout' are deleted from disk, together with
        /// the same name plus '.json', instead of being listed. LayoutFiles is a dependency
        /// property, so this must run on the UI thread, which is why OnLayoutOperation goes through
        /// the dispatcher.
        /// </summary>
        private void GetLayoutFiles()
        {
            LayoutFiles.Clear();
            LayoutFiles.Add(new LayoutFileModel());
            var ld = System.IO.Path.GetDirectoryName(Config.Layout.File);
            if(ld == null || !Directory.Exists(ld))
                return;
            // Only files ending in '.callsigns.layout' are picked up. ShortName comes from
            // LayoutHelper and LongName is the bare file name.
            string[] files = Directory.GetFiles(ld,"*.callsigns.layout");
            foreach (var f in files)
            {
                var t = new LayoutFileModel
                {
                    ShortName = LayoutHelper.NameOfLayoutFile(f),
                    LongName = System.IO.Path.GetFileName(f),
                    Path = f
                };
                
                switch (t.LongName)
                {
                    case "default.callsigns.layout":
                        File.Delete(f);
                        File.Delete(f + ".json");
                        break;
                    default:
                        LayoutFiles.Add(t);
                        break;
                }
            }
        }

        public CollectionViewSource ViewTypeSource { get; set; }

        /// <summary>
        /// Writes each panel's header text from its ViewType; the constructor runs this once so
        /// stored panels show the right headers.
        /// </summary>
        private void SetPanelHeaders()
        {
            for (int i = 0; i < Config.Panels.Count; i++)
            {
                ViewType v = Config.Panels.View[i].ViewType;
                Config.Panels.View[i].Name = ViewTypeHelper.GetHeader(v);
            }
        }

        /// <summary>
        /// Copies the per-ViewType IsPersisted flag onto every panel, so two panels of the same
        /// type start with the same persist state.
        /// </summary>
        private void SetPersistIconVisible()
        {
            for (int i = 0; i < Config.Panels.Count; i++)
            {
                ViewType v = Config.Panels.View[i].ViewType;
                bool b = Config.ViewTypes.Property[v].IsPersisted;
                Config.Panels.View[i].IsPersisted = b;
            }
        }

        /// <summary>
        /// Handles a panel's persist toggle. The parameter must be an object[] of exactly two
        /// items, {bool persisted, int panelIndex}; other lengths and out-of-range indexes are
        /// ignored. The panel is cleared first so calls gathered under the old rule are not kept.
        /// The flag then goes both on the panel and on the shared ViewTypes entry, so a panel later
        /// switched to the same type picks it up in OnPanelViewTypeChanged.
        /// </summary>
        private void OnPanelPersistChanged(object parameter)
        {
            if (parameter == DependencyProperty.UnsetValue) return;

            object[] values = (object[])parameter;
            if (values.Length != 2) return;
            bool b = (bool)values[0];
            int i = (int)values[1];

            if (i < 0 || i >= Config.Panels.View.Count) return;
            OnClearViewCollection(i);
            Config.Panels.View[i].IsPersisted = b;
            ViewType v = Config.Panels.View[i].ViewType;
            Config.ViewTypes.Property[v].IsPersisted = b;
        }
        /// <summary>
        /// Handles a panel's view type picker and expects {int panelIndex, ViewTypeModel}. A wrong
        /// length or a null item is logged and ignored, and any cast failure is caught and logged.
        /// The panel is cleared before the type changes because its calls were gathered for the old
        /// type. Header and persist state then follow the new type, e.g. choosing a type whose
        /// ViewTypes entry is persisted makes the panel persisted too.
        /// </summary>
        private void OnPanelViewTypeChanged(object parameter)
        {
            try
            {
                if (parameter == DependencyProperty.UnsetValue || parameter == null)
                    return;

                var values = (object[])parameter;
                if (values.Length != 2)
                {
                    Nlog.Warn($"{nameof(OnPanelViewTypeChanged)} : values.Length = {values.Length}");
                    return;
                }
                
                if (values[0] == null || values[1] == null)
                {
                    Nlog.Warn($"{nameof(OnPanelViewTypeChanged)} : ViewType is null");
                    return;
                }
                    
                var i = (int)values[0];
                var ct = (ViewTypeModel)values[1];
                ViewType v = ct.Value;

                if (i < 0 || i >= Config.Panels.View.Count) return;
                OnClearViewCollection(i);
                Config.Panels.View[i].ViewType = v;
                Config.Panels.View[i].Name = ct.Header;
                Config.Panels.View[i].IsPersisted = Config.ViewTypes.Property[v].IsPersisted;
            }
            catch (Exception ex)
            {
                Nlog.Warn(ex);
            }
        }
        
        /// <summary>
        /// Takes the same parameter shape as OnPanelViewTypeChanged but with a
        /// CallDisplayTypeModel. It only stores the new display type and does not clear the
        /// collection. Exceptions, including one from a bad index, are caught and logged.
        /// </summary>
        private void OnPanelCallDisplayTypeChanged(object parameter)
        {
            try
            {
                if (parameter == DependencyProperty.UnsetValue || parameter == null)
                    return;

                var values = (object[])parameter;
                if (values.Length != 2)
                {
                    Nlog.Warn($"{nameof(OnPanelCallDisplayTypeChanged)} : values.Length = {values.Length}");
                    return;
                }
                
                if (values[0] == null || values[1] == null)
                {
                    Nlog.Warn($"{nameof(OnPanelCallDisplayTypeChanged)} : ViewType is null");
                    return;
                }
                    
                var i = (int)values[0];
                var ct = (CallDisplayTypeModel)values[1];
                CallDisplayType c = ct.Value;
                Config.Panels.View[i].CallDisplayType = c;
            }
            catch (Exception ex)
            {
                Nlog.Warn(ex);
            }
        }
        /// <summary>
        /// Applies one per-ViewType setting from {ViewType, ViewTypePersistProperty, value}. The
        /// value is an int for AutoClearPeriod and CallSortIndex and a bool for the rest, and any
        /// other property throws ArgumentOutOfRangeException. AutoClearPeriod is in seconds and
        /// TmrAge_Tick reads it, e.g. 120 removes a persisted call two minutes after its
        /// Status.DateTime.
        /// </summary>
        private void OnPersistSettingsChanged(object parameter)
        {
            if (parameter == DependencyProperty.UnsetValue) return;

            object[] values = (object[])parameter;
            if (values.Length != 3) return;
            ViewType v = (ViewType)values[0];
            ViewTypePersistProperty p = (ViewTypePersistProperty)values[1];
            switch (p)
            {
                case ViewTypePersistProperty.AutoClearPeriod:
                    Config.ViewTypes.Property[v].AutoClearPeriod = (int)values[2];
                    break;
                case ViewTypePersistProperty.IsShowInfo:
                    Config.ViewTypes.Property[v].IsShowInfo = (bool)values[2];
                    break;
                case ViewTypePersistProperty.IsShowLevel:
                    Config.ViewTypes.Property[v].IsShowLevel = (bool)values[2];
                    break;
                case ViewTypePersistProperty.IsShowCount:
                    Config.ViewTypes.Property[v].IsShowCount = (bool)values[2];
                    break;
                case ViewTypePersistProperty.IsShowTime:
                    Config.ViewTypes.Property[v].IsShowTime = (bool)values[2];
                    break;
                case ViewTypePersistProperty.CallSortIndex:
                    Config.ViewTypes.Property[v].CallSortIndex = (int)values[2];
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Starts a Quartz scheduler and schedules RefreshViewsJob. The constructor runs this
        /// through Task.Run without awaiting, so an exception here is not rethrown into window
        /// creation.
        /// </summary>
        private async Task StartCron()
        {
            // Turns off Quartz's own log output before the factory is created.
            LogProvider.IsDisabled = true;
            
            StdSchedulerFactory factory = new StdSchedulerFactory();

            IScheduler scheduler = await factory.GetScheduler();

            // and start it off
            await scheduler.Start();
 
            IJobDetail job = JobBuilder.Create<RefreshViewsJob>()
                .WithIdentity("job1", "group1")
                .Build();
 
            // Quartz cron fields begin with seconds, so '0,15,30,45 * * * * ?' fires at those
            // seconds of every minute, i.e. every 15 seconds. ForJob binds the trigger to the job
            // by the same name and group used above.
            ITrigger trigger = TriggerBuilder.Create()
                .WithIdentity("trigger1", "group1")
                .WithCronSchedule("0,15,30,45 * * * * ?")
                .ForJob("job1", "group1")
                .Build();
 
            await scheduler.ScheduleJob(job, trigger);
        }
        
        /// <summary>
        /// Set by the view. OnWindowClose invokes it, so it must be assigned before the close
        /// command runs.
        /// </summary>
        public Action CloseAction { get; set; }

        /// <summary>
        /// Instance number passed to the constructor, which also writes it to Globals.Instance.
        /// </summary>
        public int Instance { get; }
        
        public CallsignsConfig Config { get; }

        private IMessenger Messenger { get; }

        /// <summary>
        /// ProductName, ProductVersion and Build read fvi. ProductVersion joins the major, minor
        /// and build parts, e.g. parts 4, 5 and 6 give '4.5.6'. Build pads the private part to four
        /// digits, so 7 becomes '0007'.
        /// </summary>
        public string ProductName => fvi.ProductName!;

        public string ProductVersion
            => $"{fvi.ProductMajorPart}.{fvi.ProductMinorPart}.{fvi.ProductBuildPart}";

        public string Build => $"{fvi.FilePrivatePart:0000}";

        public string BuildType => Common.ArchitectureType();

        public string Runtime => RuntimeInformation.FrameworkDescription;

        /// <summary>
        /// Wires the view model up in a fixed order. Order: shared state, commands, messenger
        /// handlers, picker lists, Quartz job, both timers, layout files. Then: initial sort of
        /// every panel, sample preview, tooltip placement, panel persist flags and headers. Last:
        /// Config section subscriptions and version info. The sort calls need ViewsList and Config
        /// already set. The DispatcherTimers tick only through the dispatcher queue, so no tick
        /// runs while this constructor is still running.
        /// </summary>
        public CallsignsWindowVM(CallsignsConfig config, List<ViewCollection> viewsList, int instance,
            IMessenger messenger, bool isAllowDarkTheme)
        {
            Globals.Instance = instance;
            Config = config;
            Instance = instance;
            ViewsList = viewsList;
            Messenger = messenger;
            IsAllowDarkTheme = isAllowDarkTheme;

            // Countries takes the values of the country library; Conts casts ContinentLib.List to
            // List<Continent> and drops its first entry.
            Countries = new ObservableCollection<DxccCountry>(DxccCountryLib.Countries.Values);

            Conts = (List<Continent>)ContinentLib.List;
            Conts.RemoveAt(0);
            
            Cmd = new RelayCommandHelper(this);
            WindowCloseCommand = new RelayCommand<object>(OnWindowClose);
            WindowClosingCommand = new RelayCommand<object>(OnWindowClosing);
            LayoutSaveCommand = new RelayCommand(OnLayoutSave);
            LayoutSaveAsCommand = new RelayCommand(OnLayoutSaveAs);
            LayoutOpenCommand = new RelayCommand(OnLayoutOpen);
            ClockEnabledCommand = new RelayCommand<bool>(OnClockEnabled);
            B4DateSortChangedCommand = new RelayCommand<object>(OnB4DateSortChanged);
            SNRSortChangedCommand = new RelayCommand<object>(OnSNRSortChanged);
            AlphaSortChangedCommand = new RelayCommand<object>(OnAlphaSortChanged);
            CallersSortChangedCommand = new RelayCommand<object>(OnCallersSortChanged);
            PersistCallSortChangedCommand = new RelayCommand<object>(OnPersistCallSortChanged);
            DistanceSortChangedCommand = new RelayCommand<object>(OnDistanceSortChanged);
            TooltipPositionChangedCommand = new RelayCommand<object>(OnTooltipPositionChanged);
            RemoveCallsignCommand = new RelayCommand<Guid>(OnRemoveCallsign);
            ClearViewCollectionCommand = new RelayCommand<int>(OnClearViewCollection);
            ClearAllViewsCommand = new RelayCommand(OnClearAllViews);
            ClearNonPersistViewsCommand = new RelayCommand(OnClearNonPersistViews);
            ViewTypeSelectedCommand = new RelayCommand<object>(OnViewTypeSelected);
            OpenHelpCommand = new RelayCommand<object>(OnOpenHelp);
            PanelViewTypeChangedCommand = new RelayCommand<object>(OnPanelViewTypeChanged);
            PanelCallDisplayTypeChangedCommand = new RelayCommand<object>(OnPanelCallDisplayTypeChanged);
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
            DefaultColorsCommand = new RelayCommand<object>(OnDefaultColors);
            DefaultSubPanelsCommand = new RelayCommand<object>(OnDefaultSubPanels);

            // Handlers registered without a token receive every message of that type sent through
            // this messenger. Each handler hops onto the dispatcher itself where it sets
            // dependency properties.
            Messenger.Register<RefreshViewsMessage>(this,
                (r, m) => { OnRefreshViews(m); });
            Messenger.Register<BandRecord>(this,
                (r, m) => { OnBandChanged(m); });
            Messenger.Register<ModeRecord>(this,
                (r, m) => { OnModeChanged(m); });
            Messenger.Register<DXCallRecord>(this,
                (r, m) => { OnDXCallChanged(m); });
            Messenger.Register<FilterChangedMessage>(this,
                (r, m) => { OnFilterChanged(m); });
            Messenger.Register<MedianDTChangedMessage>(this,
                (r, m) => { OnMedianDTChanged(m); });
            // Layout operations are registered with a string token, so only messages sent with
            // exactly that token reach OnLayoutOperation. The save, save-as and open commands and
            // ChangeLayout all send with it.
            Messenger.Register<LayoutOperationMessage, string>(this, "Callsigns {A8958352-E0C5-4FF4-8268-71CCED7B08D6}",
                (r, m) => { OnLayoutOperation(m); });
            Messenger.Register<CallDisplayTypeChangedMessage>(this,
                (r, m) => { OnCallDisplayTypeChanged(m); });

            PersistTimeoutCollection = NewPersistTimeoutCollection();
            ViewTypeList = NewViewTypeList();
            BandTypeList = NewBandTypeList();
            InitCallDisplayTypeList();
            InitContentSizeTypeList();
            InitBandRangeTypeList();
            InitIconTypeList();

            // ViewTypeSource shows ViewTypeList sorted by Name, the enum description, rather than
            // in enum order.
            ViewTypeSource = new CollectionViewSource();
            ViewTypeSource.Source = ViewTypeList;
            ViewTypeSource.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
            // Fire-and-forget: the constructor does not wait for the scheduler to start.
            _ = Task.Run(StartCron);
            
            // With milliseconds on, the clock shows e.g. 12:00:05:40, the last pair being
            // hundredths of a second. The clock runs only if StatusBar.IsClockEnabled is set.
            clockFormat = Config.StatusBar.IsShowMilliseconds ? "HH:mm:ss:ff" : "HH:mm:ss";
            tmrClock = new DispatcherTimer();
            tmrClock.Tick += TmrClock_Tick;
            tmrClock.Interval = TimeSpan.FromMilliseconds(ClockIntervalMilliseconds);
            OnClockEnabled(Config.StatusBar.IsClockEnabled);

            // The age timer always runs, whatever the clock setting.
            tmrAge = new DispatcherTimer();
            tmrAge.Tick += TmrAge_Tick;
            tmrAge.Interval = TimeSpan.FromMilliseconds(1000);
            tmrAge.Start();

            // The layout name is cleared on start; later NoOp or Load layout operations set it
            // again from the file.
            Config.Layout.Name = null;
            LayoutFiles = new ObservableCollection<LayoutFileModel>();
            GetLayoutFiles();

            // Applies the stored sort choices to every panel's default collection view. SortAlpha
            // runs before SortPersistCalls, so a panel type that both accept ends up with the
            // SortPersistCalls mapping.
            SortCallers(Config.CallersSortIndex);
            SortB4Date(Config.B4DateSortIndex);
            SortSNR(Config.SnrSortIndex);
            SortDistance(Config.DistanceSortIndex);
            SortAlpha();
            SortPersistCalls();
            OnSetSampleCallVM(SampleCallDisplayType);

            AdjustTooltipPosition(Config.Tooltip.PositionIndex);
            SetPersistIconVisible();
            SetPanelHeaders();

            // Any change in these Config sections rebuilds every visible call and the settings
            // preview; the Filter handler does nothing.
            Config.Display.PropertyChanged += OnConfigDisplayPropertyChanged;
            Config.Font.PropertyChanged += OnConfigFontPropertyChanged;
            Config.Icon.PropertyChanged += OnConfigIconPropertyChanged;
            Config.Badge.PropertyChanged += OnConfigBadgePropertyChanged;
            Config.Border.PropertyChanged += OnConfigBorderPropertyChanged;
            Config.Filter.PropertyChanged += OnConfigFilterPropertyChanged;

            fvi = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly()!.Location);
        }

        /// <summary>
        /// Display-type changes announced by other components redraw every visible call with the
        /// current settings.
        /// </summary>
        private void OnCallDisplayTypeChanged(CallDisplayTypeChangedMessage changedMessage)
        {
            RefreshCallViews();
        }
        
        /// <summary>
        /// Rebuilds calls on request. When message.Value is true only persisted panels are
        /// refreshed, otherwise every visible panel that has calls. Under the panel's lock each
        /// call is removed at index j, refreshed for the panel's display and view type, and
        /// appended again, so every item raises a remove and an add and its tile is regenerated.
        /// The loop bound is read once, before any item moves.
        /// </summary>
        private void OnRefreshViews(RefreshViewsMessage message)
        {
            bool ba = message.Value;
            for (int i = 0; i < Config.Panels.Count; i++)
            {
                if (!Config.Panels.View[i].IsVisible) continue;
                int vi = i;
                if (ViewsList[vi].Collection.Count == 0) continue;
                if (ba && !Config.Panels.View[i].IsPersisted) continue;
                
                lock (ViewsList[vi].LockObject)
                {
                    for (var j = ViewsList.Count(vi) - 1; j > -1; --j)
                    {
                        CallVM c = ViewsList.Get(vi, j);
                        ViewsList.RemoveAt(vi, j);
                        CallsignModelHelper.RefreshCallVM(c, Config, Config.Panels.View[i].CallDisplayType, Config.Panels.View[i].ViewType);
                        ViewsList[vi].Collection.Add(c);
                    }
                }
            }
        }
        
        private void OnConfigFilterPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Each of these five section handlers ignores which property changed and does the full
        /// rebuild of the calls and the preview.
        /// </summary>
        private void OnConfigDisplayPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            RefreshCallViews();
            OnSetSampleCallVM(SampleCallDisplayType);
        }

        private void OnConfigBadgePropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            RefreshCallViews();
            OnSetSampleCallVM(SampleCallDisplayType);
        }

        private void OnConfigBorderPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            RefreshCallViews();
            OnSetSampleCallVM(SampleCallDisplayType);
        }

        private void OnConfigFontPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            RefreshCallViews();
            OnSetSampleCallVM(SampleCallDisplayType);
        }

        private void OnConfigIconPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            RefreshCallViews();
            OnSetSampleCallVM(SampleCallDisplayType);
        }
        
        /// <summary>
        /// Same rebuild as OnRefreshViews but with no persisted filter; hidden and empty panels are
        /// skipped. Holding each panel's LockObject keeps writers that take the same lock from
        /// changing the collection mid-pass.
        /// </summary>
        private void RefreshCallViews()
        {
            CallsignsConfig? cfg = Config;
            if (cfg == null) return;

            for (int i = 0; i < cfg.Panels.Count; i++)
            {
                if (!cfg.Panels.View[i].IsVisible) continue;
                int vi = i;
                if (ViewsList[vi].Collection.Count == 0) continue;
                lock (ViewsList[vi].LockObject)
                {
                    for (var j = ViewsList.Count(vi) - 1; j > -1; --j)
                    {
                        CallVM c = ViewsList.Get(vi, j);
                        ViewsList.RemoveAt(vi, j);
                        CallsignModelHelper.RefreshCallVM(c, cfg, cfg.Panels.View[i].CallDisplayType, cfg.Panels.View[i].ViewType);
                        ViewsList[vi].Collection.Add(c);
                    }
                }
            }
        }

        /// <summary>
        /// Switches layout on band change when that is enabled. LayoutHelper maps the band to a
        /// layout name and a Load request is sent on the layout token. An empty name means no
        /// layout for that band, and nothing is sent.
        /// </summary>
        private void ChangeLayout(string b)
        {
            if (!Config.Layout.IsByBandChange)
                return;

            string nm = LayoutHelper.GetLayoutName(Config.Layout, b);
            if (string.IsNullOrEmpty(nm))
                return;

            // Sent through WeakReferenceMessenger.Default, not the injected Messenger, so it
            // reaches OnLayoutOperation only if both are the same instance.
            WeakReferenceMessenger.Default.Send<LayoutOperationMessage, string>(
                new LayoutOperationMessage(LayoutOperationType.Load, null, nm),
                "Callsigns {A8958352-E0C5-4FF4-8268-71CCED7B08D6}");
        }

        /// <summary>
        /// Median DT messages can arrive off the UI thread, hence Dispatcher.Invoke. DT gets a 'DT'
        /// prefix, and DTSample names the decode count and the period in seconds, e.g. 40 decodes
        /// over 60 seconds.
        /// </summary>
        private void OnMedianDTChanged(MedianDTChangedMessage message)
        {
            Dispatcher.Invoke(() =>
            {
                DT = "DT" + Misc.DTFormatted(message.Median);
                DTSample = "Sample size : " + message.Samples + " decodes" + Environment.NewLine +
                           "Time period : " + message.Age + " seconds";
            });
        }

        /// <summary>
        /// Stores the raw filter string. SetStatus treats the filter as active only when the string
        /// equals 'True', ignoring case.
        /// </summary>
        private void OnFilterChanged(FilterChangedMessage message)
        {
            filter = message.Value;
            SetStatus();
        }

        /// <summary>
        /// A repeated mode value is ignored, so the status is not rebuilt for nothing.
        /// </summary>
        private void OnModeChanged(ModeRecord rec)
        {
            if (mode == rec.Mode)
                return;

            mode = rec.Mode;
            SetStatus();
        }

        /// <summary>
        /// Goes on only for a real band change. IsHf is updated on the dispatcher, the status text
        /// is rebuilt, and a band-specific layout may be loaded. A repeated band therefore never
        /// reloads a layout.
        /// </summary>
        private void OnBandChanged(BandRecord rec)
        {
            if (band == rec.Band)
                return;

            band = rec.Band;
            Dispatcher.Invoke(() =>
            {
                IsHf = hfBands.Contains(band);
            });
            SetStatus();

            ChangeLayout(band);
        }

        private void OnDXCallChanged(DXCallRecord rec)
        {
            Dispatcher.Invoke(() => { DXCall = rec.Call; });
        }

        /// <summary>
        /// Joins band, mode and filter tag and trims the result. E.g. '40m', 'FT4' and 'true' give
        /// '40m FT4 [Filtered]'. With the filter inactive the trailing space is trimmed, leaving
        /// '40m FT4'. With nothing received yet the status is empty.
        /// </summary>
        private void SetStatus()
        {
            string s = string.Equals(filter, true.ToString(), StringComparison.OrdinalIgnoreCase) ? "[Filtered]" : string.Empty;
            Dispatcher.Invoke(() => { Status = $"{band} {mode} {s}".Trim(); });
        }

        /// <summary>
        /// Sends a reply request for the call, carrying whether Ctrl and Alt are held at the moment
        /// of the click.
        /// </summary>
        internal void OnCallsignClick(CallVM cm)
        {
            Nlog.Debug(
                $"{nameof(OnCallsignClick)} : CtrlKey={Keyboard.Modifiers.HasFlag(ModifierKeys.Control)} : AltKey={Keyboard.Modifiers.HasFlag(ModifierKeys.Alt)} : {cm.Decode.Callsign}, {cm.Id} ");
            Messenger.Send(new CallsignWsjtxReplyMessage(cm, 
                Keyboard.Modifiers.HasFlag(ModifierKeys.Control), 
                Keyboard.Modifiers.HasFlag(ModifierKeys.Alt)));
        }

        /// <summary>
        /// Overload for raw tile senders: senders that are not tiles, or tiles without a CallVM,
        /// are ignored.
        /// </summary>
        internal void OnCallsignClick(object o)
        {
            CallVM? cm = null;
            if (o is CallView callView)
            {
                cm = callView.DataContext as CallVM;
            }
            if (o is CallViewMono callViewMono)
            {
                cm = callViewMono.DataContext as CallVM;
            }
            if(cm == null)return;
            OnCallsignClick(cm);
        }

        /// <summary>
        /// The [RelayCommand] attribute generates ShowSettingsCommand for this method.
        /// </summary>
        [RelayCommand]
        private void ShowSettings()
        {
            OnShowSettings();
        }

        /// <summary>
        /// Closes the menu popup and toggles the settings panel. Only the change to hidden sends
        /// the window message with the ConfigWrite token; opening the settings sends nothing.
        /// </summary>
        internal void OnShowSettings()
        {
            IsMenuPopupOpen = false;
            
            SettingsVisible = !SettingsVisible;
            if (!SettingsVisible)
            {
                Messenger.Send(new WidowOperationMessage("Callsigns {A8958352-E0C5-4FF4-8268-71CCED7B08D6}"),
                    MessageToken.ConfigWrite);
            }
        }

        /// <summary>
        /// Save, save-as and open only send requests with an empty name on the layout token; this
        /// view model does no file work for them itself.
        /// </summary>
        private void OnLayoutSave()
        {
            Messenger.Send(new LayoutOperationMessage(LayoutOperationType.Save, null, ""),
                "Callsigns {A8958352-E0C5-4FF4-8268-71CCED7B08D6}");
        }

        private void OnLayoutSaveAs()
        {
            Messenger.Send(new LayoutOperationMessage(LayoutOperationType.SaveAs, null, ""),
                "Callsigns {A8958352-E0C5-4FF4-8268-71CCED7B08D6}");
        }

        private void OnLayoutOpen()
        {
            Messenger.Send(new LayoutOperationMessage(LayoutOperationType.Open, null, ""),
                "Callsigns {A8958352-E0C5-4FF4-8268-71CCED7B08D6}");
        }

        /// <summary>
        /// Starts or stops the clock timer; stopping leaves the last ClockValue on screen.
        /// </summary>
        private void OnClockEnabled(bool b)
        {
            if (b)
            {
                tmrClock.Start();
                return;
            }

            tmrClock.Stop();
        }

        private void OnWindowClose(object obj)
        {
            CloseAction();
        }

        /// <summary>
        /// Shuts down in a set order. Auto-save is requested first while everything is still live.
        /// Both timers are then unhooked and stopped so no tick touches the closing window. The
        /// close message is sent and pending log entries are flushed. Messenger registrations are
        /// removed last, so no later message reaches this instance.
        /// </summary>
        private void OnWindowClosing(object obj)
        {
            if (Config.Layout.IsAutoSave)
            {
                OnLayoutSave();
            }
            
            tmrAge.Tick -= TmrAge_Tick;
            tmrAge.Stop();
            
            tmrClock.Tick -= TmrClock_Tick;
            tmrClock.Stop();
            
            Messenger.Send(new WidowOperationMessage("Callsigns {A8958352-E0C5-4FF4-8268-71CCED7B08D6}"),
                MessageToken.WindowClose);

            Nlog.Factory.Flush();
            
            Messenger.UnregisterAll(this);
        }

        /// <summary>
        /// Once a second, for each visible and persisted panel, updates every call's age and
        /// removes calls older than the view type's AutoClearPeriod. It walks backwards so RemoveAt
        /// never shifts items not yet visited, and holds the panel lock throughout. With
        /// AutoClearPeriod 0 ages still update but nothing is removed. Hidden or non-persisted
        /// panels are skipped entirely, so their ages freeze.
        /// </summary>
        private void TmrAge_Tick(object? sender, EventArgs e)
        {
            if (ViewsList == null || Config == null) return;
            
            DateTime now = DateTime.UtcNow;
            for (int i = 0; i < ViewsList.Count; i++)
            {
                if (!Config.Panels.View[i].IsVisible) continue;
                if (!Config.Panels.View[i].IsPersisted) continue;
                lock (ViewsList[i].LockObject)
                {
                    ViewType v = Config.Panels.View[i].ViewType;
                    int m = Config.ViewTypes.Property[v].AutoClearPeriod;
                    for (int j = ViewsList[i].Collection.Count - 1; j > -1; --j)
                    {
                        CallVM cm = ViewsList[i].Collection[j];
                        var ts = now - cm.Status.DateTime;
                        cm.Status.TimeSpan = ts;
                        cm.Status.Age = DecodeAge(ts);
                        // E.g. with m = 300, a call 299.5 s old stays and one 300 s old is removed
                        // on this tick.
                        if (m > 0 && ts.TotalSeconds >= m)
                        {
                            ViewsList[i].Collection.RemoveAt(j);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Formats an age coarsely: 3725 s gives '1h 2m 5s', 125 s gives '2m 5s' and 45 s gives
        /// '45s'. Hours come from TotalHours, so ages past a day keep counting, e.g. 26 hours shows
        /// as '26h ...'.
        /// </summary>
        private static string DecodeAge(TimeSpan ts)
        {
            if (ts.TotalHours >= 1)
                return $"{(int)ts.TotalHours}h {ts.Minutes}m {ts.Seconds}s";

            if (ts.Minutes >= 1)
                return $"{ts.Minutes}m {ts.Seconds}s";

            return $"{ts.Seconds}s";
        }

        /// <summary>
        /// Removes persisted calls past their auto-clear period whether or not the panel is
        /// visible. It uses the same age test as TmrAge_Tick, but does not update ages and takes
        /// the lock only around each removal.
        /// </summary>
        private void RemoveOldPersistedCallsigns()
        {
            DateTime now = DateTime.UtcNow;
            for (int i = 0; i < ViewsList.Count; i++)
            {
                ViewType v = Config.Panels.View[i].ViewType;
                if (!Config.ViewTypes.Property[v].IsPersisted) continue;
                int m = Config.ViewTypes.Property[v].AutoClearPeriod;
                if (m <= 0) continue;
                for (int j = ViewsList[i].Collection.Count - 1; j > -1; --j)
                {
                    CallVM cm = ViewsList[i].Collection[j];
                    if ((now - cm.Status.DateTime).TotalSeconds >= m)
                    {
                        lock (ViewsList[i].LockObject)
                        {
                            ViewsList[i].Collection.RemoveAt(j);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Formats the current UTC time with the format chosen in the constructor.
        /// </summary>
        private void TmrClock_Tick(object? sender, EventArgs e)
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
        /// Wheel up zooms in, wheel down zooms out, and a zero delta does nothing.
        /// </summary>
        private void OnMouseZoom(MouseWheelEventArgs e)
        {
            if (e.Delta > 0)
            {
                ZoomIn();
                return;
            }

            if (e.Delta < 0)
            {
                ZoomOut();
            }
        }

        /// <summary>
        /// Zoom moves in 0.05 steps. The limit is tested before the step, so the largest result
        /// stays below 3.05 and the smallest above 0.45.
        /// </summary>
        private void ZoomIn()
        {
            if (Config.Window.ZoomScale >= 3.00)
                return;

            Config.Window.ZoomScale += 0.05;
        }

        private void ZoomOut()
        {
            if (Config.Window.ZoomScale <= 0.50)
                return;

            Config.Window.ZoomScale -= 0.05;
        }

        private void ZoomReset()
        {
            Config.Window.ZoomScale = 1.0001;
        }
        
        /// <summary>
        /// Every context-menu action works on SelectedCallVM and does nothing while no call has
        /// been hovered yet.
        /// </summary>
        internal void OnMenuReply()
        {
            if (SelectedCallVM == null) return;
            OnCallsignClick(SelectedCallVM);
        }

        /// <summary>
        /// Toggles the tooltip popup; this is how the popup opens when Tooltip.IsAllowManualOpen is
        /// on.
        /// </summary>
        internal void OnMenuTooltip()
        {
            if (SelectedCallVM == null) return;
            IsTooltipPopupOpen = !IsTooltipPopupOpen;
        }

        /// <summary>
        /// This and the menu handlers below it send a CallsignCommandMessage that carries only the
        /// callsign text and the command type.
        /// </summary>
        internal void OnMenuQsoHistory()
        {
            if (SelectedCallVM == null) return;
            Messenger.Send(new CallsignCommandMessage(
                SelectedCallVM.Decode.Callsign,
                CallsignCommandType.QsoHistory));
        }

        internal void OnMenuQrzBrowse()
        {
            if (SelectedCallVM == null) return;
            Messenger.Send(new CallsignCommandMessage(
                SelectedCallVM.Decode.Callsign,
                CallsignCommandType.QrzBrowse));
        }
        
        /// <summary>
        /// Adds to wanted list 1, 2 or 3; any other number is ignored.
        /// </summary>
        internal void OnMenuAddWanted(int i)
        {
            if (SelectedCallVM == null) return;
            switch (i)
            {
                case 1:
                    Messenger.Send(new CallsignCommandMessage(
                        SelectedCallVM.Decode.Callsign,
                        CallsignCommandType.AddWanted1));
                    break;
                case 2:
                    Messenger.Send(new CallsignCommandMessage(
                        SelectedCallVM.Decode.Callsign,
                        CallsignCommandType.AddWanted2));
                    break;
                case 3:
                    Messenger.Send(new CallsignCommandMessage(
                        SelectedCallVM.Decode.Callsign,
                        CallsignCommandType.AddWanted3));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Sends the delete only if the call is on at least one of the three wanted lists.
        /// </summary>
        internal void OnMenuDelWanted()
        {
            if (SelectedCallVM == null) return;
            if (SelectedCallVM.AlertState.IsWantedCall1 == false 
                && SelectedCallVM.AlertState.IsWantedCall2 == false 
                && SelectedCallVM.AlertState.IsWantedCall3 == false)
                return;
            Messenger.Send(new CallsignCommandMessage(
                SelectedCallVM.Decode.Callsign,
                CallsignCommandType.DelWanted));
        }

        internal void OnMenuAddIgnored()
        {
            if (SelectedCallVM == null) return;
            Messenger.Send(new CallsignCommandMessage(
                SelectedCallVM.Decode.Callsign,
                CallsignCommandType.AddIgnored));
        }

        internal void OnMenuDelIgnored()
        {
            if (SelectedCallVM == null) return;
            Messenger.Send(new CallsignCommandMessage(
                SelectedCallVM.Decode.Callsign,
                CallsignCommandType.DelIgnored));
        }

        internal void OnMenuAddTempIgnored()
        {
            if (SelectedCallVM == null) return;
            Messenger.Send(new CallsignCommandMessage(
                SelectedCallVM.Decode.Callsign,
                CallsignCommandType.AddTempIgnored));
        }

        internal void OnMenuDelTempIgnored()
        {
            if (SelectedCallVM == null) return;
            Messenger.Send(new CallsignCommandMessage(
                SelectedCallVM.Decode.Callsign,
                CallsignCommandType.DelTempIgnored));
        }

        /// <summary>
        /// Removal goes by the call's Id, not its callsign, so only that one entry is targeted.
        /// </summary>
        internal void OnMenuDeleteCall()
        {
            if (SelectedCallVM == null) return;
            Messenger.Send(
                new CallsignsRemoveCallsignMessage(SelectedCallVM.Id));
        }

        internal void OnMenuCopyCall()
        {
            if (SelectedCallVM == null) return;
            Messenger.Send(new CallsignCommandMessage(
                SelectedCallVM.Decode.Callsign,
                CallsignCommandType.CopyCall));
        }

        internal void OnMenuTextMessage()
        {
            if (SelectedCallVM == null) return;
            Messenger.Send(new CallsignCommandMessage(
                SelectedCallVM.Decode.Callsign,
                CallsignCommandType.TextMessage));
        }

        /// <summary>
        /// Sends one lookup message three times, changing only Target between sends: LaunchCheck,
        /// then DxView, then Pathfinder. The messenger runs handlers before Send returns, so each
        /// handler sees the target set for its own send. A handler that keeps the message object
        /// will later see Pathfinder.
        /// </summary>
        internal void OnMenuDXLabMultiLookup()
        {
            if (SelectedCallVM == null) return;
            DxlabCommandMessage m = new DxlabCommandMessage(DxlabTarget.LaunchCheck,DxlabCommandType.Lookup,
                SelectedCallVM.Decode.Callsign);
            Messenger.Send(m);
            m.Target = DxlabTarget.DxView;
            Messenger.Send(m);
            m.Target = DxlabTarget.Pathfinder;
            Messenger.Send(m);
        }

        /// <summary>
        /// Single-target lookup; the next two methods are the same with a different Target.
        /// </summary>
        internal void OnMenuDXKeeperLookup()
        {
            if (SelectedCallVM == null) return;
            DxlabCommandMessage m = new DxlabCommandMessage
            {
                Target = DxlabTarget.LaunchCheck,
                Type = DxlabCommandType.Lookup,
                Data = SelectedCallVM.Decode.Callsign
            };
            Messenger.Send(m);
        }

        internal void OnMenuDXViewLookup()
        {
            if (SelectedCallVM == null) return;
            DxlabCommandMessage m = new DxlabCommandMessage
            {
                Target = DxlabTarget.DxView,
                Type = DxlabCommandType.Lookup,
                Data = SelectedCallVM.Decode.Callsign
            };
            Messenger.Send(m);
        }

        internal void OnMenuPathfinderLookup()
        {
            if (SelectedCallVM == null) return;
            DxlabCommandMessage m = new DxlabCommandMessage
            {
                Target = DxlabTarget.Pathfinder,
                Type = DxlabCommandType.Lookup,
                Data = SelectedCallVM.Decode.Callsign
            };
            Messenger.Send(m);
        }

        /// <summary>
        /// CLR wrappers for the dependency properties registered above; GetValue and SetValue must
        /// be called on the object's own thread.
        /// </summary>
        public object PlacementTarget
        {
            get => GetValue(PlacementTargetProperty);
            set => SetValue(PlacementTargetProperty, value);
        }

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

        /// <summary>
        /// Panel call collections, indexed like Config.Panels.View. Each entry carries the
        /// Collection the views bind to and the LockObject that guards it.
        /// </summary>
        public List<ViewCollection> ViewsList { get; set; }

        public ObservableCollection<System.Windows.Shapes.Path> SymbolsCollection
        {
            get => (ObservableCollection<System.Windows.Shapes.Path>)GetValue(SymbolsCollectionProperty);
            set => SetValue(SymbolsCollectionProperty, value);
        }

        public ItemsControl ItemsControl { get; set; }

        public double SettingsHeight { get; set; }

        public SubPanelPlacement SubPanelPlacement
        {
            get => (SubPanelPlacement)GetValue(SubPanelPlacementProperty);
            set => SetValue(SubPanelPlacementProperty, value);
        }

        /// <summary>
        /// The static change callbacks route to instance methods on the owning view model.
        /// </summary>
        private static void OnSubPanelPlacementPropertyChange(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            CallsignsWindowVM w = (CallsignsWindowVM)d;
            w.OnSubPanelPlacementChange();
        }

        public SubPanelOrientation SubPanelOrientation
        {
            get => (SubPanelOrientation)GetValue(SubPanelOrientationProperty);
            set => SetValue(SubPanelOrientationProperty, value);
        }

        private static void OnSubPanelOrientationPropertyChange(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            CallsignsWindowVM w = (CallsignsWindowVM)d;
            w.OnSubPanelOrientationChange();
        }

        public bool SubPanel_1_Enabled
        {
            get => (bool)GetValue(SubPanel_1_EnabledProperty);
            set => SetValue(SubPanel_1_EnabledProperty, value);
        }

        /// <summary>
        /// Runs only on a real value change, including changes made by ApplyNewLayout and
        /// OnPanelClose.
        /// </summary>
        private static void OnSubPanel_1_EnabledChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CallsignsWindowVM v = (CallsignsWindowVM)d;
            v.Config.Panels.View[1].IsVisible = v.SubPanel_1_Enabled;
            v.BuildSubPanelsGrid();
        }

        public bool SubPanel_2_Enabled
        {
            get => (bool)GetValue(SubPanel_2_EnabledProperty);
            set => SetValue(SubPanel_2_EnabledProperty, value);
        }

        private static void OnSubPanel_2_EnabledChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CallsignsWindowVM v = (CallsignsWindowVM)d;
            v.Config.Panels.View[2].IsVisible = v.SubPanel_2_Enabled;
            v.BuildSubPanelsGrid();
        }

        public bool SubPanel_3_Enabled
        {
            get => (bool)GetValue(SubPanel_3_EnabledProperty);
            set => SetValue(SubPanel_3_EnabledProperty, value);
        }

        private static void OnSubPanel_3_EnabledChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CallsignsWindowVM v = (CallsignsWindowVM)d;
            v.Config.Panels.View[3].IsVisible = v.SubPanel_3_Enabled;
            v.BuildSubPanelsGrid();
        }

        public bool SubPanel_4_Enabled
        {
            get => (bool)GetValue(SubPanel_4_EnabledProperty);
            set => SetValue(SubPanel_4_EnabledProperty, value);
        }

        private static void OnSubPanel_4_EnabledChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CallsignsWindowVM v = (CallsignsWindowVM)d;
            v.Config.Panels.View[4].IsVisible = v.SubPanel_4_Enabled;
            v.BuildSubPanelsGrid();
        }

        public bool SubPanel_5_Enabled
        {
            get => (bool)GetValue(SubPanel_5_EnabledProperty);
            set => SetValue(SubPanel_5_EnabledProperty, value);
        }

        private static void OnSubPanel_5_EnabledChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CallsignsWindowVM v = (CallsignsWindowVM)d;
            v.Config.Panels.View[5].IsVisible = v.SubPanel_5_Enabled;
            v.BuildSubPanelsGrid();
        }

        public bool SubPanel_6_Enabled
        {
            get => (bool)GetValue(SubPanel_6_EnabledProperty);
            set => SetValue(SubPanel_6_EnabledProperty, value);
        }

        private static void OnSubPanel_6_EnabledChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CallsignsWindowVM v = (CallsignsWindowVM)d;
            v.Config.Panels.View[6].IsVisible = v.SubPanel_6_Enabled;
            v.BuildSubPanelsGrid();
        }

        public RelayCommand<object> WindowCloseCommand { get; }

        public RelayCommand<object> WindowClosingCommand { get; }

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

        public RelayCommand<object> B4DateSortChangedCommand { get; }

        public RelayCommand<object> SNRSortChangedCommand { get; }

        public RelayCommand<object> AlphaSortChangedCommand { get; }

        public RelayCommand<object> DistanceSortChangedCommand { get; }

        public RelayCommand<object> TooltipPositionChangedCommand { get; }

        public RelayCommand<object> BadgePositionChangedCommand { get; }

        public RelayCommand<bool> ClockEnabledCommand { get; }

        public RelayCommand<int> PanelCloseCommand { get; }

        public RelayCommand<int> PanelPersistCommand { get; }

        public RelayCommand<MouseWheelEventArgs> MouseZoomCommand { get; }

        public RelayCommand KeyboardZoomInCommand { get; }

        public RelayCommand KeyboardZoomOutCommand { get; }

        public RelayCommand KeyboardZoomResetCommand { get; }

        public RelayCommand KeyboardF2Command { get; }

        public RelayCommand KeyboardF5Command { get; }

        public RelayCommand<object> DefaultColorsCommand { get; }

        public RelayCommand<object> DefaultSubPanelsCommand { get; }

        public RelayCommand<object> OpenHelpCommand { get; }

        public RelayCommand<object> PanelViewTypeChangedCommand { get; }

        public RelayCommand<object> PanelCallDisplayTypeChangedCommand { get; }

        public RelayCommand<object> PanelPersistChangedCommand { get; }

        public RelayCommand<object> PersistSettingsChangedCommand { get; }

        public RelayCommand<int> LayoutSelectedChangedCommand { get; }

        /// <summary>
        /// Opens a help topic from a path relative to the current working directory.
        /// </summary>
        private void OnOpenHelp(object obj)
        {
            HelpLib.ShowHelpTopic(@".\Help\JTAlertV2Help.chm", "T_Callsigns_Window.html");
        }

        private void OnKeyboardF2()
        {
            OnShowSettings();
        }

        /// <summary>
        /// F5 sends a text-message command for the current DX call, which is empty until a DX call
        /// message arrives.
        /// </summary>
        private void OnKeyboardF5()
        {
            Messenger.Send(new CallsignCommandMessage(DXCall,CallsignCommandType.TextMessage));
        }

        /// <summary>
        /// Restores default colours for panels 0 to 6 from the dark or the light set. The choice
        /// follows the current theme, not IsAllowDarkTheme.
        /// </summary>
        private void OnDefaultColors(object? obj)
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
            }
            else
            {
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

        /// <summary>
        /// Keys are AutoClearPeriod values in seconds. 0 means a persisted call is never
        /// auto-cleared, because both age checks need a positive period.
        /// </summary>
        private static ObservableCollection<KeyValuePair<int, string>> NewPersistTimeoutCollection()
        {
            return new ObservableCollection<KeyValuePair<int, string>>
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
        }

        /// <summary>
        /// One model per ViewType value in enum order, carrying its description, header and whether
        /// persisting is allowed.
        /// </summary>
        private static List<ViewTypeModel> NewViewTypeList()
        {
            var l = new List<ViewTypeModel>();
            foreach (ViewType v in Enum.GetValues(typeof(ViewType)).Cast<ViewType>())
            {
                var m = new ViewTypeModel
                {
                    Value = v,
                    Name = ViewTypeHelper.GetDescription(v),
                    Header = ViewTypeHelper.GetHeader(v),
                    IsAllowPersist = ViewTypeHelper.IsAllowPersist(v)
                };
                l.Add(m);
            }

            return l;
        }
        
        private static List<BandTypeModel> NewBandTypeList()
        {
            var l = new List<BandTypeModel>();
            foreach (BandType b in Enum.GetValues(typeof(BandType)).Cast<BandType>())
            {
                var m = new BandTypeModel
                {
                    Value = b,
                    Name = b.GetEnumDescription()
                };
                l.Add(m);
            }

            return l;
        }

        /// <summary>
        /// These Init methods append to lists created at declaration, so each must run only once or
        /// its entries repeat.
        /// </summary>
        private void InitCallDisplayTypeList()
        {
            foreach (CallDisplayType c in Enum.GetValues(typeof(CallDisplayType)).Cast<CallDisplayType>())
            {
                var m = new CallDisplayTypeModel
                {
                    Value = c,
                    Name = c.GetEnumHeader(),
                    Description = c.GetEnumDescription()
                };
                CallDisplayTypeList.Add(m);
            }
        }

        private void InitBandRangeTypeList()
        {
            foreach (BandRangeType b in Enum.GetValues(typeof(BandRangeType)).Cast<BandRangeType>())
            {
                var m = new BandRangeTypeModel
                {
                    Value = b,
                    Name = b.GetEnumDescription()
                };
                BandRangeTypeList.Add(m);
            }
        }

        private void InitContentSizeTypeList()
        {
            foreach (SizeType c in Enum.GetValues(typeof(SizeType)).Cast<SizeType>())
            {
                var m = new SizeTypeModel
                {
                    Value = c,
                    Name = c.GetEnumDescription()
                };
                ContentSizeTypeList.Add(m);
            }
        }

        /// <summary>
        /// Loads the tile resource dictionary to fetch icon geometries. LowConfidence is left out
        /// of the choices, although GetIconGeometry still maps it.
        /// </summary>
        private void InitIconTypeList()
        {
            CallsignTileDictionary res = new CallsignTileDictionary();
            res.InitializeComponent();
            
            foreach (IconType i in Enum.GetValues(typeof(IconType)).Cast<IconType>())
            {
                if (i == IconType.LowConfidence)
                    continue;
                
                var m = new IconTypeModel
                {
                    Value = i,
                    Name = i.GetEnumDescription(),
                    Geometry = GetIconGeometry(res, i)
                };
                IconTypeList.Add(m);
            }
        }

        /// <summary>
        /// Maps an icon to its geometry resource. A missing key, or a resource of another type,
        /// gives null through the as cast; an undefined enum value throws.
        /// </summary>
        private static StreamGeometry GetIconGeometry(CallsignTileDictionary res, IconType iconType)
        {
            return iconType switch
            {
                IconType.None => res["IconNone"] as StreamGeometry,
                IconType.Lotw => res["IconLotw"] as StreamGeometry,
                IconType.Eqsl => res["IconEqsl"] as StreamGeometry,
                IconType.Oqrs => res["IconOqrs"] as StreamGeometry,
                IconType.Online => res["IconOnline"] as StreamGeometry,
                IconType.B4 => res["IconB4"] as StreamGeometry,
                IconType.LowConfidence => res["IconLowConfidence"] as StreamGeometry,
                _ => throw new ArgumentOutOfRangeException(nameof(iconType), iconType, null)
            };
        }

        /// <summary>
        /// These clear and remove actions only send requests; the collections change when a
        /// receiver handles them.
        /// </summary>
        private void OnRemoveCallsign(Guid id)
        {
            Messenger.Send(
                new CallsignsRemoveCallsignMessage(id));
        }

        private void OnClearViewCollection(int i)
        {
            Messenger.Send(new CallsignsClearCallsignsViewMessage(i));
        }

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
        /// A null value is ignored, and a non-int value falls back to index 0, which removes any
        /// sort.
        /// </summary>
        private void OnB4DateSortChanged(object obj)
        {
            if (obj == null) return;
            int x = obj is int i ? i : 0;
            SortB4Date(x);
        }

        /// <summary>
        /// Applies the B4 date sort to every panel showing Decodes_B4. Sort and live-sort lists are
        /// cleared before the switch, so index 0 or an unknown index leaves the panel in arrival
        /// order. 1 shows the newest B4 dates first and 2 the oldest first. Live sorting keeps the
        /// order right when an item's B4Date changes.
        /// </summary>
        private void SortB4Date(int index)
        {
            for (int i = 0; i < ViewsList.Count; i++)
            {
                ViewType v = Config.Panels.View[i].ViewType;
                if (v != ViewType.Decodes_B4)
                    continue;

                ListCollectionView view = GetListCollectionView(i);
                view.SortDescriptions.Clear();
                view.LiveSortingProperties.Clear();
                view.IsLiveSorting = true;
                switch (index)
                {
                    case 0:
                        continue;
                    case 1:
                        view.SortDescriptions.Add(new SortDescription("Status.B4Date", ListSortDirection.Descending));
                        view.LiveSortingProperties.Add("Status.B4Date");
                        break;
                    case 2:
                        view.SortDescriptions.Add(new SortDescription("Status.B4Date", ListSortDirection.Ascending));
                        view.LiveSortingProperties.Add("Status.B4Date");
                        break;
                    default:
                        continue;
                }
            }
        }

        private void OnSNRSortChanged(object obj)
        {
            if (obj == null) return;
            int x = obj is int i ? i : 0;
            SortSNR(x);
        }

        /// <summary>
        /// SNR sort for both SNR view types. 1 puts the weakest signal first (e.g. -22 dB before -5
        /// dB), 2 the strongest first.
        /// </summary>
        private void SortSNR(int index)
        {
            for (int i = 0; i < ViewsList.Count; i++)
            {
                ViewType v = Config.Panels.View[i].ViewType;
                if (v != ViewType.SNR_High_Decodes && v != ViewType.SNR_Low_Decodes)
                    continue;

                ListCollectionView view = GetListCollectionView(i);
                view.SortDescriptions.Clear();
                view.LiveSortingProperties.Clear();
                view.IsLiveSorting = true;
                switch (index)
                {
                    case 0:
                        continue;
                    case 1:
                        view.SortDescriptions.Add(new SortDescription("Decode.DB", ListSortDirection.Ascending));
                        view.LiveSortingProperties.Add("Decode.DB");
                        break;
                    case 2:
                        view.SortDescriptions.Add(new SortDescription("Decode.DB", ListSortDirection.Descending));
                        view.LiveSortingProperties.Add("Decode.DB");
                        break;
                    default:
                        continue;
                }
            }
        }

        private void OnDistanceSortChanged(object obj)
        {
            if (obj == null) return;
            int x = obj is int i ? i : 0;
            SortDistance(x);
        }

        /// <summary>
        /// Distance panels: 1 puts the nearest first, 2 the farthest first.
        /// </summary>
        private void SortDistance(int index)
        {
            for (int i = 0; i < ViewsList.Count; i++)
            {
                ViewType v = Config.Panels.View[i].ViewType;
                if (v != ViewType.Distance_Decodes)
                    continue;

                ListCollectionView view = GetListCollectionView(i);
                view.SortDescriptions.Clear();
                view.LiveSortingProperties.Clear();
                view.IsLiveSorting = true;
                switch (index)
                {
                    case 0:
                        continue;
                    case 1:
                        view.SortDescriptions.Add(new SortDescription("Decode.Distance", ListSortDirection.Ascending));
                        view.LiveSortingProperties.Add("Decode.Distance");
                        break;
                    case 2:
                        view.SortDescriptions.Add(new SortDescription("Decode.Distance", ListSortDirection.Descending));
                        view.LiveSortingProperties.Add("Decode.Distance");
                        break;
                    default:
                        continue;
                }
            }
        }

        private void OnCallersSortChanged(object obj)
        {
            if (obj == null) return;
            int x = obj is int i ? i : 0;
            SortCallers(x);
        }

        /// <summary>
        /// Callers panels: 1 newest first, 2 oldest first, 3 fewest calls first, 4 most calls
        /// first. 0 and any other index leave them unsorted.
        /// </summary>
        private void SortCallers(int index)
        {
            for (int i = 0; i < ViewsList.Count; i++)
            {
                ViewType v = Config.Panels.View[i].ViewType;
                if (v != ViewType.Alert_Callers)
                    continue;

                ListCollectionView view = GetListCollectionView(i);
                view.SortDescriptions.Clear();
                view.LiveSortingProperties.Clear();
                view.IsLiveSorting = true;
                switch (index)
                {
                    case 0:
                        continue;
                    case 1:
                        view.SortDescriptions.Add(new SortDescription("Status.DateTime", ListSortDirection.Descending));
                        view.LiveSortingProperties.Add("Status.DateTime");
                        break;
                    case 2:
                        view.SortDescriptions.Add(new SortDescription("Status.DateTime", ListSortDirection.Ascending));
                        view.LiveSortingProperties.Add("Status.DateTime");
                        break;
                    case 3:
                        view.SortDescriptions.Add(new SortDescription("Status.CalledCount", ListSortDirection.Ascending));
                        view.LiveSortingProperties.Add("Status.CalledCount");
                        break;
                    case 4:
                        view.SortDescriptions.Add(new SortDescription("Status.CalledCount", ListSortDirection.Descending));
                        view.LiveSortingProperties.Add("Status.CalledCount");
                        break;
                    default:
                        continue;
                }
            }
        }

        /// <summary>
        /// The parameter is only checked for null; the sort choice itself comes from each view
        /// type's CallSortIndex.
        /// </summary>
        private void OnPersistCallSortChanged(object obj)
        {
            if (obj == null) return;
            SortPersistCalls();
        }

        /// <summary>
        /// For persist-sortable view types: 1 and 2 sort callsigns A-Z and Z-A, 3 and 4 newest and
        /// oldest first, 5 and 6 weakest and strongest first. Each panel uses its own type's
        /// CallSortIndex.
        /// </summary>
        private void SortPersistCalls()
        {
            for (int i = 0; i < ViewsList.Count; i++)
            {
                ViewType v = Config.Panels.View[i].ViewType;
                if (!ViewTypeHelper.IsPersistSortable(v))
                    continue;

                int x = Config.ViewTypes.Property[v].CallSortIndex;
                ListCollectionView view = GetListCollectionView(i);
                view.SortDescriptions.Clear();
                view.LiveSortingProperties.Clear();
                view.IsLiveSorting = true;
                switch (x)
                {
                    case 0:
                        continue;
                    case 1:
                        view.SortDescriptions.Add(new SortDescription("Decode.Callsign", ListSortDirection.Ascending));
                        view.LiveSortingProperties.Add("Decode.Callsign");
                        break;
                    case 2:
                        view.SortDescriptions.Add(new SortDescription("Decode.Callsign", ListSortDirection.Descending));
                        view.LiveSortingProperties.Add("Decode.Callsign");
                        break;
                    case 3:
                        view.SortDescriptions.Add(new SortDescription("Status.DateTime", ListSortDirection.Descending));
                        view.LiveSortingProperties.Add("Status.DateTime");
                        break;
                    case 4:
                        view.SortDescriptions.Add(new SortDescription("Status.DateTime", ListSortDirection.Ascending));
                        view.LiveSortingProperties.Add("Status.DateTime");
                        break;
                    case 5:
                        view.SortDescriptions.Add(new SortDescription("Decode.DB", ListSortDirection.Ascending));
                        view.LiveSortingProperties.Add("Decode.DB");
                        break;
                    case 6:
                        view.SortDescriptions.Add(new SortDescription("Decode.DB", ListSortDirection.Descending));
                        view.LiveSortingProperties.Add("Decode.DB");
                        break;
                    default:
                        continue;
                }
            }
        }

        private void OnAlphaSortChanged(object obj)
        {
            if (obj == null) return;
            SortAlpha();
        }

        /// <summary>
        /// For alpha-sortable types the same CallSortIndex maps differently. 1 and 2 sort callsigns
        /// A-Z and Z-A, 3 and 4 weakest and strongest first. An index of 5 here leaves the panel
        /// unsorted.
        /// </summary>
        private void SortAlpha()
        {
            for (int i = 0; i < ViewsList.Count; i++)
            {
                ViewType v = Config.Panels.View[i].ViewType;
                if (!ViewTypeHelper.IsAlphaSortable(v))
                    continue;

                int x = Config.ViewTypes.Property[v].CallSortIndex;
                ListCollectionView view = GetListCollectionView(i);
                view.SortDescriptions.Clear();
                view.LiveSortingProperties.Clear();
                view.IsLiveSorting = true;
                switch (x)
                {
                    case 0:
                        continue;
                    case 1:
                        view.SortDescriptions.Add(new SortDescription("Decode.Callsign", ListSortDirection.Ascending));
                        view.LiveSortingProperties.Add("Decode.Callsign");
                        break;
                    case 2:
                        view.SortDescriptions.Add(new SortDescription("Decode.Callsign", ListSortDirection.Descending));
                        view.LiveSortingProperties.Add("Decode.Callsign");
                        break;
                    case 3:
                        view.SortDescriptions.Add(new SortDescription("Decode.DB", ListSortDirection.Ascending));
                        view.LiveSortingProperties.Add("Decode.DB");
                        break;
                    case 4:
                        view.SortDescriptions.Add(new SortDescription("Decode.DB", ListSortDirection.Descending));
                        view.LiveSortingProperties.Add("Decode.DB");
                        break;
                    default:
                        continue;
                }
            }
        }

        /// <summary>
        /// Casts the default view of the panel collection. Sort changes made on it apply to every
        /// control bound to that collection's default view.
        /// </summary>
        private ListCollectionView GetListCollectionView(int viewIndex)
        {
            return (ListCollectionView)CollectionViewSource.GetDefaultView(ViewsList[viewIndex].Collection);
        }

        private void OnTooltipPositionChanged(object obj)
        {
            if (obj == null) return;

            int x = obj is int i ? i : 0;
            AdjustTooltipPosition(x);
        }

        /// <summary>
        /// 0 hides tooltips. 1 to 4 show them below, above, left of or right of the tile, and any
        /// other index shows them below.
        /// </summary>
        private void AdjustTooltipPosition(int index)
        {
            switch (index)
            {
                case 0:
                    Config.Tooltip.IsVisible = false;
                    break;
                case 1:
                    Config.Tooltip.IsVisible = true;
                    Config.Tooltip.Placement = PlacementMode.Bottom;
                    break;
                case 2:
                    Config.Tooltip.IsVisible = true;
                    Config.Tooltip.Placement = PlacementMode.Top;
                    break;
                case 3:
                    Config.Tooltip.IsVisible = true;
                    Config.Tooltip.Placement = PlacementMode.Left;
                    break;
                case 4:
                    Config.Tooltip.IsVisible = true;
                    Config.Tooltip.Placement = PlacementMode.Right;
                    break;
                default:
                    Config.Tooltip.IsVisible = true;
                    Config.Tooltip.Placement = PlacementMode.Bottom;
                    break;
            }
        }

        private void OnPanelPinned(int i)
        {
        }

        /// <summary>
        /// Empties a panel's calls under its lock. Index 0 is ignored, so the main panel is never
        /// cleared this way.
        /// </summary>
        private void OnPanelPersist(int i)
        {
            if (i < 1 || i > 7)
                return;
            lock (ViewsList[i].LockObject)
            {
                ViewsList[i].Collection.Clear();
            }
        }

        /// <summary>
        /// Hides sub-panel 1 to 6. Setting the property to false runs its change callback, which
        /// already rebuilds the grid. The call below rebuilds again, so the grid is rebuilt even
        /// when the panel was already hidden and no callback fired.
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
        /// Supplied by the view. Every sub-panel property callback calls it, so it must be assigned
        /// before any of those properties change.
        /// </summary>
        public Action BuildSubPanelsGrid { get; set; }

        /// <summary>
        /// Also supplied by the view; the default sub-panels command invokes it.
        /// </summary>
        public Action ResetSubPanelsSize { get; set; }

        private void OnDefaultSubPanels(object obj)
        {
            ResetSubPanelsSize();
        }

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

        /// <summary>
        /// Public entry point that sends the clear request for one panel.
        /// </summary>
        public void ClearViewCollection(int panelNumber)
        {
            OnClearViewCollection(panelNumber);
        }

        /// <summary>
        /// Handles layout messages on the layout token. NoOp only refreshes the layout name; Load
        /// applies the layout first, then refreshes the name. Every operation, including ones the
        /// switch does not handle, then rebuilds the layout file list on the dispatcher.
        /// </summary>
        private void OnLayoutOperation(LayoutOperationMessage m)
        {
            switch (m.Operation)
            {
                case LayoutOperationType.NoOp:
                {
                    Dispatcher.Invoke(() =>
                    {
                        Config.Layout.Name = LayoutHelper.NameOfLayoutFile(Config.Layout.File);
                    });
                }
                    break;
                case LayoutOperationType.Load:
                {
                    ApplyNewLayout(m.Layout);
                    Dispatcher.Invoke(() =>
                    {
                        Config.Layout.Name = LayoutHelper.NameOfLayoutFile(Config.Layout.File);
                    });
                }
                    break;
                default:
                    break;
            }

            // The four style values are read before the list is rebuilt and written back
            // afterwards. Any change to them made while LayoutFiles is cleared and refilled is
            // therefore undone.
            string s1 = Config.Layout.Style0;
            string s2 = Config.Layout.Style1;
            string s3 = Config.Layout.Style2;
            string s4 = Config.Layout.Style3;
            Dispatcher.Invoke(GetLayoutFiles);
            Config.Layout.Style0 = s1;
            Config.Layout.Style1 = s2;
            Config.Layout.Style2 = s3;
            Config.Layout.Style3 = s4;
        }

        /// <summary>
        /// Applies a loaded LayoutConfig on the dispatcher; any other object is ignored. Window
        /// bounds and row heights are copied first, then placement and orientation, each rebuilding
        /// the grid when it changes. Next come the six sub-panel visibility flags, each rebuilding
        /// again on change. Last, each panel's type, persist flag, colours and sizes are copied for
        /// every index in ViewsList, so the layout must hold at least that many panels.
        /// </summary>
        private void ApplyNewLayout(object newLayout)
        {
            if (newLayout is not LayoutConfig nl)
                return;
            
            Dispatcher.Invoke(() =>
            {
                Config.Window.Top = nl.Window.Top;
                Config.Window.Left = nl.Window.Left;
                Config.Window.Width = nl.Window.Width;
                Config.Window.Height = nl.Window.Height;
                
                Config.RowBottomHeight = nl.RowBottomHeight;
                Config.RowTopHeight = nl.RowTopHeight;
                
                SubPanelPlacement = nl.Panels.SubPanelPlacement;
                SubPanelOrientation = nl.Panels.SubPanelOrientation;

                SubPanel_1_Enabled = nl.Panels.View[1].IsVisible;
                SubPanel_2_Enabled = nl.Panels.View[2].IsVisible;
                SubPanel_3_Enabled = nl.Panels.View[3].IsVisible;
                SubPanel_4_Enabled = nl.Panels.View[4].IsVisible;
                SubPanel_5_Enabled = nl.Panels.View[5].IsVisible;
                SubPanel_6_Enabled = nl.Panels.View[6].IsVisible;

                for (int i = 0; i < ViewsList.Count; i++)
                {
                    Config.Panels.View[i].ViewType = nl.Panels.View[i].ViewType;
                    Config.Panels.View[i].IsPersisted = nl.Panels.View[i].IsPersisted;
                    Config.Panels.View[i].Background = nl.Panels.View[i].Background;
                    Config.Panels.View[i].Foreground = nl.Panels.View[i].Foreground;
                    Config.Panels.View[i].ColumnWidth = nl.Panels.View[i].ColumnWidth;
                    Config.Panels.View[i].RowHeight = nl.Panels.View[i].RowHeight;
                }
            });
        }
    }
