using System;
using Easy.MessageHub;

namespace GALNONIX.Common.MessageHub
{
    /// <summary>
    /// Keeps one hub subscription per token: callers store the token Subscribe returns and hand it
    /// back to Subscribe or Unsubscribe.
    /// </summary>
    public class HubHelper
    {
        /// <summary>
        /// A token still held is dropped first, so subscribing again never delivers a message twice.
        /// </summary>
        public Guid Subscribe<T>(IMessageHub hub, Guid token, Action<T> action)
        {
            Unsubscribe(hub, token);
            return hub.Subscribe(action);
        }

        /// <summary>
        /// Nothing happens without a hub or with an empty token.
        /// </summary>
        public void Unsubscribe(IMessageHub hub, Guid token)
        {
            if (hub != null && token != Guid.Empty)
            {
                hub.Unsubscribe(token);
            }
        }
    }
}
