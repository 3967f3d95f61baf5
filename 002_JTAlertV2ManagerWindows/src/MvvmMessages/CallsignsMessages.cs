using System;
using CommunityToolkit.Mvvm.Messaging.Messages;
using JTAlertV2.Manager.Windows.Callsigns.Models;
using JTAlertV2.Manager.Windows.Callsigns.ViewModels;

namespace JTAlertV2.Manager.Windows.MvvmMessages;

/// <summary>
/// A click on a call: the Manager replies to its decode in WSJT-X, with the modifier keys held.
/// </summary>
public class CallsignWsjtxReplyMessage
{
    public CallsignWsjtxReplyMessage(CallVM callVM, bool isCtrlKey, bool isAltKey)
    {
        CallVM = callVM;
        IsCtrlKey = isCtrlKey;
        IsAltKey = isAltKey;
    }

    public CallVM CallVM { get; }
    public bool IsCtrlKey { get; }
    public bool IsAltKey { get; }
}

public class CallsignsClearAllCallsignsMessage : ValueChangedMessage<ClearType>
{
    public CallsignsClearAllCallsignsMessage(ClearType clearType) : base(clearType)
    {
    }
}

public class CallsignsClearNonPersistedCallsignsMessage : ValueChangedMessage<ClearType>
{
    public CallsignsClearNonPersistedCallsignsMessage(ClearType clearType) : base(clearType)
    {
    }
}

/// <summary>
/// Value is the index of the panel whose calls are cleared.
/// </summary>
public class CallsignsClearCallsignsViewMessage : ValueChangedMessage<int>
{
    public CallsignsClearCallsignsViewMessage(int viewIndex) : base(viewIndex)
    {
    }
}

/// <summary>
/// Value is the Id of the call to remove from every panel.
/// </summary>
public class CallsignsRemoveCallsignMessage : ValueChangedMessage<Guid>
{
    public CallsignsRemoveCallsignMessage(Guid id) : base(id)
    {
    }
}
