namespace JTAlertV2.Services.Wsjtx;

/// <summary>
/// Defines a packet sent via UDP by WSJT-X and JTDX.
/// </summary>
public class WsjtxPacketValues
{
	/// <summary>
	/// Raw bytes of the packet.
	/// </summary>
	public byte[] Bytes { get; set; }

	/// <summary>
	/// Constant quint32 0xadbccbda.
	/// </summary>
	public uint MagicNo { get; set; }

	/// <summary>
	/// Schema number.
	/// </summary>
	public uint Schema { get; set; }

	/// <summary>
	/// Message Type; message type - see NetworkMessage.hpp for currently assigned types.
	/// </summary>
	public uint MessageNo { get; set; }

	/// <summary>
	/// A unique key representing the instance of WSJT-X, maximum 512 characters, can be empty.
	/// </summary>
	public string UdpId { get; set; } //[Id_length]

	/// <summary>
	/// The packet data (raw bytes).
	/// </summary>
	public byte[] Payload { get; set; }
}
