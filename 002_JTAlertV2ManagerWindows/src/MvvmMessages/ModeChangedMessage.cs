/*
 * Wraps a mode string as a CommunityToolkit value-changed message payload.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace JTAlertV2.Manager.Windows.MvvmMessages
{
    public class ModeChangedMessage : ValueChangedMessage<string>
    {
        public ModeChangedMessage(string mode) : base(mode) { }
    }
}
