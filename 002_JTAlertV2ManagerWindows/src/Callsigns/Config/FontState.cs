/*
 * Holds three font weights, each starting at Medium, as generated observable properties whose
 * setters notify bindings when a weight changes.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.Windows;

namespace JTAlertV2.Manager.Windows.Callsigns.Config;

public partial class FontState : ObservableObject
{
    [ObservableProperty]
    private FontWeight _callsignWeight = FontWeights.Medium;

    [ObservableProperty]
    private FontWeight _countryWeight = FontWeights.Medium;

    [ObservableProperty]
    private FontWeight _statusWeight = FontWeights.Medium;
}
