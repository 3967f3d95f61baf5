namespace JTAlertV2.Manager.Windows.Models;

/// <summary>
/// Asks the Manager to act on a call: Value is the callsign, or the e-mail address for SendEmail.
/// </summary>
public class CallsignEvent
{
    public CallsignEvent(CallsignEventType type, string value)
    {
        Type = type;
        Value = value;
    }

    public CallsignEventType Type { get; }
    public string Value { get; }
}
