/*
 * Holds one decoded UDP packet: the trimmed bytes, three header numbers, the id string and the
 * payload.
 */
namespace JTAlertV2.Manager.Wsjtx;

public class WsjtxPacketValues
{
    public byte[] Bytes { get; set; } = null!;
    public uint MagicNo { get; set; }
    public uint Schema { get; set; }
    public uint MessageNo { get; set; }
    public string UdpID { get; set; } = null!;
    public byte[] Payload { get; set; } = null!;
}
