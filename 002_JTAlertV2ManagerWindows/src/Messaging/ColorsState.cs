using CommunityToolkit.Mvvm.ComponentModel;

namespace JTAlertV2.Manager.Windows.Messaging;

/// <summary>
/// Colours of sent and received message bubbles, starting from the light theme.
/// </summary>
public partial class ColorsState : ColorsStateBase
{
    [ObservableProperty] private string _sentMsgForeground = ColorDefaultsLight.SentMsgForeground;
    [ObservableProperty] private string _sentMsgBackground = ColorDefaultsLight.SentMsgBackground;
    [ObservableProperty] private string _sentMsgBorder = ColorDefaultsLight.SentMsgBorder;
    [ObservableProperty] private string _rcvdMsgForeground = ColorDefaultsLight.RcvdMsgForeground;
    [ObservableProperty] private string _rcvdMsgBackground = ColorDefaultsLight.RcvdMsgBackground;
    [ObservableProperty] private string _rcvdMsgBorder = ColorDefaultsLight.RcvdMsgBorder;
}
