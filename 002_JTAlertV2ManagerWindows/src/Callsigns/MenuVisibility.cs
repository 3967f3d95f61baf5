/*
 * Observable holder for one menu Visibility; the generated WsjtxReply starts Visible.
 */
using CommunityToolkit.Mvvm.ComponentModel;

using System.Windows;

namespace JTAlertV2.Manager.Windows.Callsigns;
public partial class MenuVisibility : ObservableObject
{
    [ObservableProperty] private Visibility _wsjtxReply;
}
