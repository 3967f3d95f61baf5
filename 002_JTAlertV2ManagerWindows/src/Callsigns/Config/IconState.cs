/*
 * Holds icon choices as generated observable properties: a main icon type defaulting to Lotw, plus
 * flags that all start true except _isAltSet.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using JTAlertV2.Manager.Windows.Callsigns.Models;

namespace JTAlertV2.Manager.Windows.Callsigns.Config;

public partial class IconState : ObservableObject
{
    [ObservableProperty]
    private IconType _mainIcon = IconType.Lotw;

    [ObservableProperty]
    private bool _isStatusB4 = true;

    [ObservableProperty]
    private bool _isStatusLotw = true;

    [ObservableProperty]
    private bool _isStatusEqsl = true;

    [ObservableProperty]
    private bool _isStatusOqrs = true;

    [ObservableProperty]
    private bool _isStatusOnline = true;

    [ObservableProperty]
    private bool _isCalledCount = true;

    [ObservableProperty]
    private bool _isDecodeCount = true;

    /// <summary>
    /// Has no initializer, so unlike the flags above it starts false.
    /// </summary>
    [ObservableProperty]
    private bool _isAltSet;
}
