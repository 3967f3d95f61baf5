/*
 * Plain property bag with no logic, holding a byte array, text, an EndPoint and a hash string.
 */
using System.Net;

namespace GALNONIX.Common.Mixed.Network;

public class UdpEventArgs
{
    public byte[] Data { get; set; }
    public string Text { get; set; }
    public EndPoint EndPoint { get; set; }
    public string HashCode { get; set; }
}
