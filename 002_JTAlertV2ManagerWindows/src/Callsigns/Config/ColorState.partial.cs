/*
 * Holds the foreground and background colour of each badge kind as strings, one pair per badge.
 * Each [ObservableProperty] field makes the MVVM Toolkit source generator emit a public property,
 * such as BadgeCQForeground, that raises change notification when set, so the class must be
 * partial. The field initializers copy values from ColorBadgesDefaults, so every new instance
 * starts with the default colours.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JTAlertV2.Manager.Windows.Callsigns.Config;

public partial class ColorState : ColorsStateBase
{
    //BADGES
    [ObservableProperty] private string _badgeCQForeground = ColorBadgesDefaults.BadgeCQForeground;
    [ObservableProperty] private string _badgeCQBackground = ColorBadgesDefaults.BadgeCQBackground;

    [ObservableProperty] private string _badgeDX1Foreground = ColorBadgesDefaults.BadgeDX1Foreground;
    [ObservableProperty] private string _badgeDX1Background = ColorBadgesDefaults.BadgeDX1Background;

    [ObservableProperty] private string _badgeDX2Foreground = ColorBadgesDefaults.BadgeDX2Foreground;
    [ObservableProperty] private string _badgeDX2Background = ColorBadgesDefaults.BadgeDX2Background;

    [ObservableProperty] private string _badge73Foreground = ColorBadgesDefaults.Badge73Foreground;
    [ObservableProperty] private string _badge73Background = ColorBadgesDefaults.Badge73Background;

    [ObservableProperty] private string _badgePOTAForeground = ColorBadgesDefaults.BadgePOTAForeground;
    [ObservableProperty] private string _badgePOTABackground = ColorBadgesDefaults.BadgePOTABackground;

    [ObservableProperty] private string _badgeSOTAForeground = ColorBadgesDefaults.BadgeSOTAForeground;
    [ObservableProperty] private string _badgeSOTABackground = ColorBadgesDefaults.BadgeSOTABackground;
}
