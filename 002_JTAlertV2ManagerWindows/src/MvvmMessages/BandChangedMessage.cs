/*
 * Wraps a band string as a CommunityToolkit value-changed message payload.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace JTAlertV2.Manager.Windows.MvvmMessages
{
    public class BandChangedMessage : ValueChangedMessage<string>
    {
        public BandChangedMessage(string band) : base(band) { }
    }
}
