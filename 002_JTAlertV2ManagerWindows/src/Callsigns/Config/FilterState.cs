/*
 * Holds filter settings as observable fields; the toolkit's source generator turns each into a
 * public property that raises PropertyChanged when its value changes, so bindings update.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using GALNONIX.Common.Ham;

namespace JTAlertV2.Manager.Windows.Callsigns.Config;

public partial class FilterState : ObservableObject
{
    [ObservableProperty]
    private bool _showOnlyCQ;

    [ObservableProperty]
    bool _showOnlyAlerts;

    [ObservableProperty]
    bool _hideB4;

    [ObservableProperty]
    bool _hideIgnored;

    [ObservableProperty]
    bool _hideOnDistance;

    /// <summary>
    /// With no initializer the threshold starts at 0, and nothing here sets a unit or range.
    /// </summary>
    [ObservableProperty]
    int _distanceThreshold;

    [ObservableProperty]
    QslType _qslType;

    [ObservableProperty]
    LocationType _locationType;

    [ObservableProperty]
    DxccCountry _country;

    [ObservableProperty]
    Continent _continent;
}
