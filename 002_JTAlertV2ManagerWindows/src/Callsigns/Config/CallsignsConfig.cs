/*
 * Holds the saved settings for the Callsigns window: a version number, a default flag, the window
 * geometry, a set of nested state objects and a group of sort, layout, filter and nickname values.
 * Fields marked ObservableProperty are turned by the CommunityToolkit source generator into public
 * properties (for example _callersSortIndex becomes CallersSortIndex) that raise change
 * notifications through ObservableObject. Version, IsDefault, Window and the nested state objects
 * are plain auto-properties, so assigning them raises no notification. All defaults come from
 * field and property initializers.
 */
using CommunityToolkit.Mvvm.ComponentModel;

using GALNONIX.Common.Mixed.Interfaces;

using System;
using System.Windows;

namespace JTAlertV2.Manager.Windows.Callsigns.Config
{
    public partial class CallsignsConfig : ObservableObject, IConfig
    {
        /// <summary>
        /// A fresh instance copies this value into Version, so the two differ only if something
        /// assigns Version after construction.
        /// </summary>
        public static readonly double VERSION = 3.1;
        public double Version { get; set; } = VERSION;

        public bool IsDefault { get; set; } = true;

        /// <summary>
        /// Starts from a WindowConfig built with the arguments 100, 100, 650, 450 and true; the
        /// interface type lets another IWindowConfig implementation be assigned.
        /// </summary>
        public IWindowConfig Window { get; set; } = new WindowConfig(100, 100, 650, 450, true);

        /// <summary>
        /// Each state object is created with new(), so none of these properties is null on a
        /// freshly constructed config.
        /// </summary>
        public FilterState Filter { get; set; } = new();
        public FontState Font { get; set; } = new();
        public IconState Icon { get; set; } = new();
        public BadgeState Badge { get; set; } = new();
        public BorderState Border { get; set; } = new();
        public ColorState Color { get; set; } = new();
        public LayoutState Layout { get; set; } = new();
        public AutomationState Automation { get; set; } = new();
        public MenusState Menu { get; set; } = new();
        public TooltipState Tooltip { get; set; } = new();
        public PanelsState Panels { get; set; } = new();
        public ViewTypesState ViewTypes { get; set; } = new();
        public DisplayState Display { get; set; } = new();
        public StatusBarState StatusBar { get; set; } = new();



        /// <summary>
        /// Sort indexes left without an initializer start at 0, while _b4DateSortIndex and
        /// _wsjtxReplyIndex start at 2.
        /// </summary>
        [ObservableProperty] private int _callersSortIndex;
        [ObservableProperty] private int _alphaSortIndex;
        [ObservableProperty] private int _b4DateSortIndex = 2;
        [ObservableProperty] private int _snrSortIndex;
        [ObservableProperty] private int _distanceSortIndex;
        [ObservableProperty] private int _wsjtxReplyIndex = 2;

        /// <summary>
        /// Star sizing splits the height in a 1:3 ratio, so with 400 pixels available the top row
        /// gets 100 and the bottom row 300.
        /// </summary>
        [ObservableProperty] private GridLength _rowTopHeight = new(1, GridUnitType.Star);
        [ObservableProperty] private GridLength _rowBottomHeight = new(3, GridUnitType.Star);

        /// <summary>
        /// Same 1:3 star split as the rows, applied to the left and right column widths.
        /// </summary>
        [ObservableProperty] private GridLength _columnLeftWidth = new(1, GridUnitType.Star);
        [ObservableProperty] private GridLength _columnRightWidth = new(3, GridUnitType.Star);

        [ObservableProperty] private int _signalSNRThreshold = 0;      // Callers SNR filter threshold
        [ObservableProperty] private int _distanceThreshold = 1000;    // Callers Distance filter threshold

        [ObservableProperty] private bool _isCqViewIncludeDirected = true;    // recognize CQ DX & CQ POTA by Callers window but not directed to you
        [ObservableProperty] private bool _isCqViewIncludeRR73 = false;       // include RR73 exchanges in callers window

        /// <summary>
        /// Initialized to String.Empty so the nicknames start as empty strings rather than null.
        /// </summary>
        [ObservableProperty] private string _wantedCallNickname_1 = String.Empty;
        [ObservableProperty] private string _wantedCallNickname_2 = String.Empty;
        [ObservableProperty] private string _wantedCallNickname_3 = String.Empty;



        /// <summary>
        /// The body is empty because field initializers run before it and already set every
        /// default.
        /// </summary>
        public CallsignsConfig()
        {

        }
    }
}
