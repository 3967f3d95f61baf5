/*
 * Observable counterpart of ColorStatus: the toolkit's source generator turns each annotated field
 * into a public property raising PropertyChanged, so bound previews update as colours change.
 * Defaults match ColorStatus, but there is no low-confidence pair.
 */
using CommunityToolkit.Mvvm.ComponentModel;

using System.Windows.Media;

namespace JTAlertV2.Manager.Windows.Callsigns;
public partial class SampleColorStatus : ObservableObject
{
    /// <summary>
    /// Generated names drop the underscore and capitalise, e.g. _border becomes Border.
    /// </summary>
    [ObservableProperty]
    private string _border = Colors.Silver.ToString();
    [ObservableProperty]
    private string _alert1Foreground = Colors.Black.ToString();
    [ObservableProperty]
    private string _alert1Background = Colors.White.ToString();
    [ObservableProperty]
    private string _alert2Foreground = Colors.Black.ToString();
    [ObservableProperty]
    private string _alert2Background = Colors.White.ToString();
    [ObservableProperty]
    private string _alert3Foreground = Colors.Black.ToString();
    [ObservableProperty]
    private string _alert3Background = Colors.White.ToString();
    [ObservableProperty]
    private string _badgeForeground = Colors.Transparent.ToString();
    [ObservableProperty]
    private string _badgeBackground = Colors.Transparent.ToString();
}
