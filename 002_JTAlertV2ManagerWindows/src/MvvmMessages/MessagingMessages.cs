using CommunityToolkit.Mvvm.Messaging.Messages;

namespace JTAlertV2.Manager.Windows.MvvmMessages;

/// <summary>
/// Asks whether the callsign in Value is online; the answer comes back as MessagingCallsignStatus.
/// </summary>
public class MessagingCallsignCheck : ValueChangedMessage<string>
{
    public MessagingCallsignCheck(string callsign) : base(callsign)
    {
    }
}

/// <summary>
/// Status is true when the checked callsign is online, false when not, null when unknown.
/// </summary>
public class MessagingCallsignStatus
{
    public MessagingCallsignStatus(bool? status)
    {
        Status = status;
    }

    public bool? Status { get; }
}

/// <summary>
/// Value is the callsign to make the receiver of the next message.
/// </summary>
public class MessagingSetReceiverMessage : ValueChangedMessage<string>
{
    public MessagingSetReceiverMessage(string callsign) : base(callsign)
    {
    }
}

public class MessagingDeleteAllMessages : ValueChangedMessage<bool>
{
    public MessagingDeleteAllMessages(bool value) : base(value)
    {
    }
}

/// <summary>
/// Value is the text of the saved message to delete.
/// </summary>
public class MessagingDeleteReusableMessage : ValueChangedMessage<string>
{
    public MessagingDeleteReusableMessage(string text) : base(text)
    {
    }
}

/// <summary>
/// Value is the text to keep as a saved message.
/// </summary>
public class MessagingSaveReusableMessage : ValueChangedMessage<string>
{
    public MessagingSaveReusableMessage(string text) : base(text)
    {
    }
}
