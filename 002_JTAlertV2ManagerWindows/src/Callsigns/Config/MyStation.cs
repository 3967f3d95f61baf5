/*
 * Holds the station's DXCC number, continent and grid as observable properties with change
 * notifications.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JTAlertV2.Manager.Windows.Callsigns.Config;

public partial class MyStation : ObservableObject
{
    [ObservableProperty]
    private int _dxcc;
    [ObservableProperty]
    private string? _continent;
    [ObservableProperty]
    private string? _grid;
}
