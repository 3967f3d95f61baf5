/*
 * Holds one on/off flag per band, twenty-three in all, each exposed through a generated property
 * that raises change notifications so bound views stay in sync.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JTAlertV2.Manager.Windows.Callsigns.Config;

public partial class CallsBandsState : ObservableObject
{

    #region Bands

    /// <summary>
    /// The toolkit generates a public property from each field by dropping the underscore, such as
    /// Band2200m; set that property, not the field, or no notification fires. All flags start
    /// false.
    /// </summary>
    [ObservableProperty] private bool _Band2200m;

    [ObservableProperty] private bool _Band630m;

    [ObservableProperty] private bool _Band560m;

    [ObservableProperty] private bool _Band160m;

    [ObservableProperty] private bool _Band80m;

    [ObservableProperty] private bool _Band60m;

    [ObservableProperty] private bool _Band40m;

    [ObservableProperty] private bool _Band30m;

    [ObservableProperty] private bool _Band20m;

    [ObservableProperty] private bool _Band17m;

    [ObservableProperty] private bool _Band15m;

    [ObservableProperty] private bool _Band12m;

    [ObservableProperty] private bool _Band10m;

    [ObservableProperty] private bool _Band8m;

    [ObservableProperty] private bool _Band6m;

    [ObservableProperty] private bool _Band5m;

    [ObservableProperty] private bool _Band4m;

    [ObservableProperty] private bool _Band2m;

    [ObservableProperty] private bool _Band1250cm;

    [ObservableProperty] private bool _Band70cm;

    [ObservableProperty] private bool _Band33cm;

    [ObservableProperty] private bool _Band23cm;

    /// <summary>
    /// The class must stay partial so the generator can add the properties; a new band needs only
    /// another annotated field.
    /// </summary>
    [ObservableProperty] private bool _Band13cm;

    #endregion

}
