using System.Collections.Generic;
using System.Linq;
using GALNONIX.Common.Sys;

namespace JTAlertV2.Services.Wsjtx;

/// <summary>
/// Functions for handling incoming UDP packets from WSJT-X and JTDX.
/// </summary>
public static class WsjtxUdpPacket
{
	/// <summary>
	/// Create new packet based on raw input (byte array).
	/// </summary>
	/// <param name="data">Raw packet</param>
	/// <param name="length"></param>
	/// <returns><see cref="WsjtxPacketValues"/></returns>
	public static WsjtxPacketValues New(byte[] data, int length)
	{
		// All WSJT-X network messages share a common header that allows for
		// easy identification requirements.  The header has the following
		// structure:
		var w = new WsjtxPacketValues { Bytes = ByteArray.Trim(data, length) };
		// Header layout: magic at bytes 0–3, schema at 4–7, message type at 8–11, id length at
		// 12–15, the id from byte 16, then the payload.
		w.MagicNo = MagicNo(w.Bytes);
		w.Schema = Schema(w.Bytes);
		w.MessageNo = MessageNo(w.Bytes);
		// The id length fixes both where the payload starts and how many id bytes are read.
		var idLen = UdpIdLen(w.Bytes);
		w.UdpId = UdpId(w.Bytes, idLen);
		var payloadLen = PayloadLen(w.Bytes, idLen);
		w.Payload = Payload(w.Bytes, idLen, payloadLen);
		return w;
	}

	/// <summary>
	/// Number of bytes in packet payload.
	/// </summary>
	/// <param name="data">Raw bytes from UDP packet.</param>
	/// <param name="idLen"><see cref="UdpIdLen"/></param>
	static int PayloadLen(IReadOnlyCollection<byte> data, int idLen)
	{
		// Payload starts at 16 + idLen, but Take stops at the end of the array. Example: a
		// 100-byte packet with idLen 6 gives payloadLen 82, yet only the 78 remaining bytes are
		// returned.
		return data.Count - 12 - idLen;
	}

	/// <summary>
	/// The number of bytes in the sender application ID field.
	/// </summary>
	/// <param name="data">Raw bytes from UDP packet.</param>
	static int UdpIdLen(byte[] data)
	{
		//A quint32 big or (littleendian depending on schema version) Sender id length in bytes may be zero for an empty Id
		return (int)ByteArray.ToUInt32(data, 12, 4, true);
	}

	/// <summary>
	/// The payload part of the packet.
	/// </summary>
	/// <param name="data">Raw bytes from UDP packet.</param>
	/// <param name="idLen"><see cref="UdpIdLen"/></param>
	/// <param name="payloadLen"><see cref="PayloadLen"/></param>
	static byte[] Payload(IEnumerable<byte> data, int idLen, int payloadLen)
	{
		// 16 bytes of fixed header are skipped before the id and then the payload.
		return data.Skip(16 + idLen).Take(payloadLen).ToArray();
	}

	/// <summary>
	/// Determine sender application ID.
	/// </summary>
	/// <param name="data"></param>
	/// <param name="idLen">The number of bytes in the <see cref="UdpIdLen"/> field.</param>
	static string UdpId(byte[] data, int idLen)
	{
		//A utf8 Unique key. maximum size - 512 characters
		return ByteArray.ToAsciiString(data, 16, idLen);
	}

	/// <summary>
	/// Determine the message number.  All other message fields types are derived from this number.
	/// </summary>
	/// <param name="data">Raw bytes from UDP packet.</param>
	static uint MessageNo(byte[] data)
	{
		//A quint32 big or (littleendian depending on schema version) Message type
		return ByteArray.ToUInt32(data, 8, 4, true);
	}

	/// <summary>
	/// Determine message schema.
	/// </summary>
	/// <param name="data">Raw bytes from UDP packet.</param>
	static uint Schema(byte[] data)
	{
		//A quint32 big or (littleendian depending on schema version) Schema number (schema version - reserved for future
		//usage, for now all messages have the Qt default schema, which schema is numbered
		//2. Note that messages with schema number 1 are not documented, because they are
		//only used internally, for the "IPC" connection between jt9 and the WSJT-X GUI
		//part.
		return ByteArray.ToUInt32(data, 4, 4, true);
	}

	/// <summary>
	/// Determine magic number from packet.
	/// </summary>
	/// <param name="data">Raw bytes from UDP packet.</param>
	static uint MagicNo(byte[] data)
	{
		//A quint32 big or (little endian depending on schema version) Unique number
		//(identical for IPC and network). Decimal value 2914831322 or hex

		return ByteArray.ToUInt32(data, 0, 4, true);
	}
}
