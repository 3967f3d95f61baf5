/*
 * Defines message and payload types: small records that carry a call, band, mode or decode count
 * tagged with a radio number, and message classes that each wrap values. Most classes derive from
 * the MVVM Toolkit's ValueChangedMessage, so receivers read the payload from its Value property.
 * The activity-filter and contact-deletion messages instead hold two read-only values that their
 * constructors set once.
 */
using System.Collections.Generic;
using CommunityToolkit.Mvvm.Messaging.Messages;
using JTAlertV2.Manager.Windows.Callsigns.Models;
using JTAlertV2.Shared;

namespace JTAlertV2.Manager.Windows.MvvmMessages;
/// <summary>
/// RadioID defaults to 1 when omitted, so new DXCallRecord(call) targets radio 1.
/// </summary>
public record DXCallRecord(string Call, int RadioID = 1);
public record BandRecord(string Band, int RadioID = 1);
public record ModeRecord(string Mode, int RadioID = 1);
public record DecodeCountRecord(long Count, int RadioID = 1);

public class CallDisplayTypeChangedMessage : ValueChangedMessage<CallDisplayType>
{
    public CallDisplayTypeChangedMessage(CallDisplayType value) : base(value)
    {
    }
}
public class RefreshViewsMessage : ValueChangedMessage<bool> 
{
    /// <summary>
    /// The wrapped bool is the isPersisted flag, which receivers read as Value.
    /// </summary>
    public RefreshViewsMessage(bool isPersisted) : base(isPersisted)
    {
    }
}
public class PlaySoundMessage : ValueChangedMessage<SoundToPlay>
{
    public PlaySoundMessage(SoundToPlay soundToPlay) : base(soundToPlay)
    {
    }
}
public class PlaySoundsMessage : ValueChangedMessage<List<SoundToPlay>>
{
    public PlaySoundsMessage(List<SoundToPlay> soundsToPlay) : base(soundsToPlay)
    {
    }
}

public class ActivityFilterMessage
{
    public ActivityFilterMessage(ActivityModesState activityModesState, FilterContinent filterContinent)
    {
        ActivityModesState = activityModesState;
        FilterContinent = filterContinent;
    }
    
    public ActivityModesState ActivityModesState { get; }
    public FilterContinent FilterContinent { get; }
}

public class MessagingDeleteContactMessages
{
    public MessagingDeleteContactMessages(string callsign, bool isMyCallsign)
    {
        Callsign = callsign;
        IsMyCallsign = isMyCallsign;
    }
    
    public string Callsign { get; }
    public bool IsMyCallsign { get; }
}

public class MessagingMessageToSend : ValueChangedMessage<MessageModel>
{
    public MessagingMessageToSend(MessageModel messageModel) : base(messageModel)
    {
    }
}
public class MessagingDeleteMessage : ValueChangedMessage<MessageModel>
{
    public MessagingDeleteMessage(MessageModel messageModel) : base(messageModel)
    {
    }
}
