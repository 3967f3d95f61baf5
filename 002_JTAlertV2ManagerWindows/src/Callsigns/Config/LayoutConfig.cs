/*
 * Holds layout settings: a version, a default flag, window and panel state, and four grid sizes,
 * which are the only members that raise change notifications.
 */
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using GALNONIX.Common.Mixed.Interfaces;

namespace JTAlertV2.Manager.Windows.Callsigns.Config;

public partial class LayoutConfig : ObservableObject, IConfig
{
    public static readonly double VERSION = 1.0;
    /// <summary>
    /// Starts at the static VERSION but is settable, so an assigned value can differ from it.
    /// </summary>
    public double Version { get; set; } = VERSION;

    public bool IsDefault { get; set; } = true;

    public IWindowConfig Window { get; set; } = new WindowConfig(100, 100, 650, 450, true);

    public PanelsState Panels { get; set; } = new();

    /// <summary>
    /// Star ratios of 1 and 3 give the top row a quarter of the height, e.g. 100 of 400 pixels.
    /// </summary>
    [ObservableProperty]
    private GridLength _rowTopHeight = new GridLength(1, GridUnitType.Star);

    [ObservableProperty]
    private GridLength _rowBottomHeight = new GridLength(3, GridUnitType.Star);

    [ObservableProperty]
    private GridLength _columnLeftWidth = new GridLength(1, GridUnitType.Star);

    [ObservableProperty]
    private GridLength _columnRightWidth = new GridLength(3, GridUnitType.Star);
}
