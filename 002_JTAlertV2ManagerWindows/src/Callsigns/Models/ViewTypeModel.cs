using CommunityToolkit.Mvvm.ComponentModel;

namespace JTAlertV2.Manager.Windows.Callsigns.Models;

/// <summary>
/// The settings of one view type (persist, columns shown, auto clear in seconds, sort order), and
/// its names for the view type picker.
/// </summary>
public partial class ViewTypeModel : ObservableObject
{
    [ObservableProperty] private ViewType _value;
    [ObservableProperty] private string _name = string.Empty;
    [ObservableProperty] private string _header = string.Empty;
    [ObservableProperty] private bool _isAllowPersist;
    [ObservableProperty] private bool _isPersisted;
    [ObservableProperty] private bool _isShowInfo;
    [ObservableProperty] private bool _isShowLevel;
    [ObservableProperty] private bool _isShowCount;
    [ObservableProperty] private bool _isShowTime;
    [ObservableProperty] private int _autoClearPeriod;
    [ObservableProperty] private int _callSortIndex;

    public override string ToString() => Name;
}
