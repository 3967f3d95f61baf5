/*
 * Holds callsign display options as observable properties on an ObservableObject. The toolkit
 * generator turns each underscored field into a public property with change notification, for
 * example _isDualAlerting becomes IsDualAlerting. Initializers set the starting values, and fields
 * without one start at their type's default.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using JTAlertV2.Manager.Windows.Callsigns.Models;

namespace JTAlertV2.Manager.Windows.Callsigns.Config;


public partial class DisplayState : ObservableObject
    {
        [ObservableProperty] private string _contentWidth = "Auto";
        [ObservableProperty] private bool _isDualAlerting = true;
        [ObservableProperty] private bool _isAllowBlinking;
        [ObservableProperty] private bool _isMonochromeStyle;
        
        [ObservableProperty] private bool _isB4InsteadOfSnr = true;
        
        [ObservableProperty] private bool _isAgeInsteadOfGrid = true;
        [ObservableProperty] private bool _isDistanceInsteadOfGrid = true;
        [ObservableProperty] private bool _isB4DateInsteadOfGrid = true;
        [ObservableProperty] private bool _isB4DateInsteadOfCountry;

        [ObservableProperty] private bool _isBearingInsteadOfGrid;
        [ObservableProperty] private bool _isDistanceMiles;
        /// <summary>
        /// With no initializer, this enum starts at its zero-valued member.
        /// </summary>
        [ObservableProperty] private BandRangeType _bearingBandRangeType;
        
        [ObservableProperty] private SizeType _contentSizeType;
        /// <summary>
        /// Starts at 0, as ContentGap does, until it is set.
        /// </summary>
        [ObservableProperty] private int _contentSize;
        [ObservableProperty]
        private int _contentGap;
        }
