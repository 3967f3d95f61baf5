// Stand-in for the Easy.MessageHub package, which is not served here: only IMessageHub and
// MessageHub with Publish, Subscribe and Unsubscribe, as Decodes (004) and its hub helper call them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Easy.MessageHub
{
    /// <summary>
    /// An in-process publish/subscribe hub keyed by message type.
    /// </summary>
    public interface IMessageHub : IDisposable
    {
        /// <summary>
        /// Calls, on the publishing thread, every action subscribed to T or to a type T derives from.
        /// </summary>
        void Publish<T>(T message);

        /// <summary>
        /// Returns the token that Unsubscribe takes.
        /// </summary>
        Guid Subscribe<T>(Action<T> action);

        void Unsubscribe(Guid token);
    }

    public sealed class MessageHub : IMessageHub
    {
        private readonly object sync = new object();
        private readonly List<Subscription> subscriptions = new List<Subscription>();

        public void Publish<T>(T message)
        {
            Subscription[] targets;
            lock (sync)
            {
                // A copy, so a handler may subscribe or unsubscribe while the message is delivered.
                targets = subscriptions.Where(s => s.Type.IsAssignableFrom(typeof(T))).ToArray();
            }

            foreach (var target in targets)
            {
                target.Handler(message);
            }
        }

        public Guid Subscribe<T>(Action<T> action)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            var subscription = new Subscription(typeof(T), Guid.NewGuid(), m => action((T)m));
            lock (sync)
            {
                subscriptions.Add(subscription);
            }

            return subscription.Token;
        }

        public void Unsubscribe(Guid token)
        {
            lock (sync)
            {
                subscriptions.RemoveAll(s => s.Token == token);
            }
        }

        public void Dispose()
        {
            lock (sync)
            {
                subscriptions.Clear();
            }
        }

        private sealed class Subscription
        {
            public Subscription(Type type, Guid token, Action<object> handler)
            {
                Type = type;
                Token = token;
                Handler = handler;
            }

            public Type Type { get; }
            public Guid Token { get; }
            public Action<object> Handler { get; }
        }
    }
}
