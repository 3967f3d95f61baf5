/*
 * A chat message with its sender, receiver, text and timestamp, and whether the local user sent
 * it.
 */
using GALNONIX.Common;
using System;
using System.Windows;

namespace JTAlertV2.Manager.Windows.Messaging
{
    public class MessageModel
    {
        public string Sender { get; set; }
        public string Receiver { get; set; }
        /// <summary>
        /// Set in UTC when the object is created. ToString prints this UTC value, not the local
        /// one.
        /// </summary>
        public DateTime DateTime { get; set; } = DateTime.UtcNow;
        /// <summary>
        /// Converted on each read, using the machine's current time zone.
        /// </summary>
        public DateTime DateTimeLocal => DateTime.ToLocalTime();
        public string? Text { get; set; }
        public bool IsSentByMe { get; set; } = false;

        public Guid Id { get; set; }

        public override string ToString()
        {
            return $"{Sender} -> {Receiver}, {DateTime}";
        }
    }

}
