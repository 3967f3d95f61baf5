/*
 * Holds observable on/off flags for the status bar items and clock; every item starts visible and
 * the clock enabled, while milliseconds start off because that field keeps the bool default of
 * false.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JTAlertV2.Manager.Windows.Callsigns.Config;

public partial class StatusBarState : ObservableObject
{
    [ObservableProperty] private bool _isDXCallVisible = true;

    [ObservableProperty] private bool _isBandModeVisible = true;

    [ObservableProperty] private bool _isClockEnabled = true;

    [ObservableProperty] private bool _isShowMilliseconds;

    [ObservableProperty] private bool _isMedianDTVisible = true;

    [ObservableProperty] private bool _isLayoutNameVisible = true;

    [ObservableProperty] private bool _isViewStatusVisible = true;
}
