using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;

namespace JTAlertV2.Manager.Windows.Callsigns.Models;

/// <summary>
/// One panel slot of the callsigns window: what it shows, how, its colours and its share of the
/// sub-panel grid.
/// </summary>
public partial class PanelView : ObservableObject
{
    [ObservableProperty] private bool _isVisible;
    [ObservableProperty] private ViewType _viewType;
    [ObservableProperty] private CallDisplayType _callDisplayType;
    [ObservableProperty] private bool _isPersisted;
    [ObservableProperty] private string _name = string.Empty;
    [ObservableProperty] private string _background;
    [ObservableProperty] private string _foreground;
    [ObservableProperty] private GridLength _columnWidth = new(100, GridUnitType.Star);
    [ObservableProperty] private GridLength _rowHeight = new(100, GridUnitType.Star);
}
