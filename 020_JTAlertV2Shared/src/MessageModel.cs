/*
 * A message between two callsigns. DateTime defaults to the UTC time of creation, and
 * DateTimeLocal converts it to local time on each read.
 */
using System;

namespace JTAlertV2.Shared;

public class MessageModel
{
    public string Sender { get; set; }
    public string SenderName { get; set; }

    public string Receiver { get; set; }

    public DateTime DateTime { get; set; } = DateTime.UtcNow;

    public DateTime DateTimeLocal => DateTime.ToLocalTime();
    public string Text { get; set; }
    public bool IsSentByMe { get; set; }
    public Guid Id { get; set; }

    public override string ToString()
    {
        return $"{Sender} {SenderName} -> {Receiver}, {DateTime}";
    }
}
