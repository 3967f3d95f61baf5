/*
 * Pairs a reply identifier with the UTC time its constructor ran. DateTime is get-only, and
 * ToString returns only the identifier.
 */
using System;

namespace JTAlertV2.Manager
{
    public struct UdpReplyMessage
    {
        public UdpReplyMessage(string replyId)
        {
            this.ReplyId = replyId;
            this.DateTime = DateTime.UtcNow;
        }

        public string ReplyId { get; set; }

        public DateTime DateTime { get; }

        public override string ToString()
        {
            return this.ReplyId;
        }
    }
}
