/*
 * Carries one received UDP datagram with its sender endpoint and id.
 */
using System.Net;

namespace JTAlertV2.Manager.Wsjtx;

public class WsjtxUdpEventArgs
{
    public byte[] Data { get; set; } = null!;
    public string UdpId { get; set; } = null!;
    public EndPoint Endpoint { get; set; } = null!;
}
