using System.Runtime.CompilerServices;
using System.Text.Json;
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
/// Request returns the current WsjtxStatus instance; changes are announced separately through
/// WsjtxStatusChangedMessage.
/// </summary>
public class WsjtxStatusRequestMessage : RequestMessage<WsjtxStatus> { }
public class WsjtxStatusChangedMessage : ValueChangedMessage<WsjtxStatus>
{
    public WsjtxStatusChangedMessage (WsjtxStatus status) : base (status) { }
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
