using CommunityToolkit.Mvvm.ComponentModel;

namespace JTAlertV2.Manager.Windows.About;

/// <summary>
/// What one radio (decoder instance) last reported; counts are "x/y" strings shown as they come.
/// </summary>
public partial class ClientStatusItem : ObservableObject
{
    [ObservableProperty] private bool _active;
    [ObservableProperty] private string _decodeCount = "0/0";
    [ObservableProperty] private string _alertCount = "0/0";
    [ObservableProperty] private string _wantedDxccAlertCount = "0/0";
    [ObservableProperty] private string _wantedGridAlertCount = "0/0";
    [ObservableProperty] private string _wantedCallAlertCount = "0/0";
    [ObservableProperty] private string _dxcc = string.Empty;
    [ObservableProperty] private string _band = "-";
    [ObservableProperty] private string _mode = "-";
    [ObservableProperty] private string _dxcDecodeData = string.Empty;
}
