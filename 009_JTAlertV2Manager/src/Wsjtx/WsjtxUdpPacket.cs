/*
 * Splits a received UDP datagram into three parts. The first is a 16-byte header of four 4-byte
 * fields: three numbers and an id length. Next comes an id string of that length, and the payload
 * takes the rest.
 */
using GALNONIX.Common.Sys;
using System.Linq;

namespace JTAlertV2.Manager.Wsjtx;

public static class WsjtxUdpPacket
{
    public static WsjtxPacketValues New(byte[] data, int length)
    {
        var w = new WsjtxPacketValues();
        // Trimming to length first means every offset below is measured within the bytes actually
        // received.
        w.Bytes = ByteArray.Trim(data, length);
        w.MagicNo = MagicNo(w.Bytes);
        w.Schema = Schema(w.Bytes);
        w.MessageNo = MessageNo(w.Bytes);
        var idLen = UdpIdLen(w.Bytes);
        w.UdpID = UdpID(w.Bytes, idLen);
        var payloadLen = PayloadLen(w.Bytes, idLen);
        w.Payload = Payload(w.Bytes, idLen, payloadLen);

        return w;
    }

    private static int PayloadLen(IReadOnlyCollection<byte> data, int idLen)
    {
        const int magicSize = 4;
        const int schemaSize = 4;
        const int msgNoSize = 4;
        const int idLenSize = 4;

        return data.Count - magicSize - schemaSize - msgNoSize - idLenSize - idLen;
    }

    /// <summary>
    /// Example: a 40-byte packet leaves 24 bytes after the header. A declared id length of 6 is
    /// kept, while 30 exceeds 24 and becomes 0, making the whole remainder payload.
    /// </summary>
    private static int UdpIdLen(byte[] data)
    {
        var r = ByteArray.ToUInt32(data, 12, 4, true);
        var available = Math.Max(0, data.Length - (4 + 4 + 4 + 4));
        if (r > (uint)available)
        {
            return 0;
        }

        return (int)r;
    }

    /// <summary>
    /// With idLen 6 in a 40-byte packet, the id sits at offsets 16 to 21 and the payload is the 18
    /// bytes from offset 22.
    /// </summary>
    private static byte[] Payload(IEnumerable<byte> data, int idLen, int payloadLen)
    {
        const int magicSize = 4;
        const int schemaSize = 4;
        const int msgNoSize = 4;
        const int idLenSize = 4;

        return data.Skip(magicSize + schemaSize + msgNoSize + idLenSize + idLen).Take(payloadLen)
            .ToArray();
    }

    private static string UdpID(byte[] data, int idLen)
    {
        var r = ByteArray.ToAsciiString(data, 4 + 4 + 4 + 4, idLen);
        return r;
    }

    private static uint MessageNo(byte[] data)
    {
        var r = ByteArray.ToUInt32(data, 8, 4, true);
        return r;
    }

    private static uint Schema(byte[] data)
    {
        var r = ByteArray.ToUInt32(data, 4, 4, true);
        return r;
    }

    private static uint MagicNo(byte[] data)
    {
        var r = ByteArray.ToUInt32(data, 0, 4, true);
        return r;
    }
}
