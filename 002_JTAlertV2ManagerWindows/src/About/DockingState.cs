using System.Runtime.CompilerServices;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Messaging.Messages;
using GALNONIX.Common.Mixed.Attribute;
using NLog;
using NLog.LayoutRenderers.Wrappers;

namespace JTAlertV2.Manager.Windows.About;

/// <summary>
/// Request replies with a decode count as a long.
/// </summary>
public class DecodeCountRequestMessage : RequestMessage<long> { }

/// <summary>
/// Request returns the current WsjtxStatus instance.
/// </summary>
public class WsjtxStatusRequestMessage : RequestMessage<WsjtxStatus> { }
/// <summary>
/// Announces one radio's state: Item1 active, Item2 its DXCC, Item3 the radio (1 to 4).
/// </summary>
public class WsjtxStatusChangedMessage : ValueChangedMessage<(bool, string, int)>
{
    public WsjtxStatusChangedMessage ((bool, string, int) status) : base (status) { }
}

public partial class WsjtxStatus : ObservableObject
{
    /// <summary>
    /// Generated properties raise change notifications; string fields start empty so bindings never
    /// see null.
    /// </summary>
    [ObservableProperty] private long   decodeCount;

    [ObservableProperty] private string band = string.Empty;

    [ObservableProperty] private string mode = string.Empty;
    [ObservableProperty] private string dXCall = string.Empty;
}
