/*
 * Wraps a callsign string as a CommunityToolkit value-changed message, read back through Value.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace JTAlertV2.Manager.Windows.MvvmMessages
{
    public class DXCallChangedMessage : ValueChangedMessage<string>
    {
        public DXCallChangedMessage(string callsign) : base(callsign) { }
    }
}
