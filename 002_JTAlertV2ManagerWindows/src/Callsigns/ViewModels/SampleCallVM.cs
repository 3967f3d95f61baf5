/*
 * Mirrors the shape of CallVM for a sample entry, but derives from ObservableObject. The toolkit's
 * ObservableProperty attribute generates a public property from each underscored field that raises
 * change notifications. Only those generated properties notify a bound view: blink, width,
 * callsign prefix, country text, icon, badge type and visibility, font weights, font sizes and
 * icon sizes. Its default font and icon sizes are larger than CallVM's.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using JTAlertV2.Manager.Windows.Callsigns.Models;
using System.Windows;

namespace JTAlertV2.Manager.Windows.Callsigns.ViewModels;

public partial class SampleCallVM : ObservableObject, ISizeable
{
    [ObservableProperty]
    private bool _isBlink;

    [ObservableProperty]
    private string _contentWidth;

    [ObservableProperty]
    private string _callsignPrefix;

    [ObservableProperty]
    private string _countryText;

    [ObservableProperty]
    private IconType _iconType;

    [ObservableProperty]
    private BadgeType _badgeType;

    /// <summary>
    /// These plain auto-properties raise no change notification, so a bound view will not see later
    /// assignments to them.
    /// </summary>
    public string CallsignText { get; set; }
    public string CallsignSuffix { get; set; }
    public string CountryPrefix { get; set; }
    public string CountrySuffix { get; set; }
    public string BadgeText { get; set; } = string.Empty;

    [ObservableProperty]
    private Visibility _badgeVisibility = Visibility.Collapsed;

    public DecodeData Decode { get; set; } = new();
    public AlertState AlertState { get; set; } = new();
    /// <summary>
    /// Uses SampleCallsignStatus and SampleColorStatus in place of CallVM's CallsignStatus and
    /// ColorStatus.
    /// </summary>
    public SampleCallsignStatus Status { get; set; } = new();
    public SampleColorStatus Color { get; set; } = new();

    public ViewType ViewType;

    // Font-related properties
    [ObservableProperty]
    private System.Windows.FontWeight _callsignFontWeight = System.Windows.FontWeights.Bold;
    [ObservableProperty]
    private System.Windows.FontWeight _countryFontWeight = System.Windows.FontWeights.Medium;
    [ObservableProperty]
    private System.Windows.FontWeight _statusFontWeight = System.Windows.FontWeights.Medium;

    /// <summary>
    /// Default is 16, against 12 in CallVM.
    /// </summary>
    [ObservableProperty]
    private double _callsignFontSize = 16;
    [ObservableProperty]
    private double _subCallsignFontSize = 14;
    [ObservableProperty]
    private double _badgeFontSize = 10;
    [ObservableProperty]
    private double _countryFontSize = 12;
    [ObservableProperty]
    private double _statusFontSize = 11;

    /// <summary>
    /// Default is 12, against 7 in CallVM.
    /// </summary>
    [ObservableProperty]
    private int _iconSize = 12;
    [ObservableProperty]
    private int _statusIconSize = 8;
}
