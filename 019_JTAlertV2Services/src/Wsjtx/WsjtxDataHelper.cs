/*
 * Works on a per-instance SQLite cache of packets stored as hex text together with their sender's
 * ip and port. Send looks a row up by decode id, rewrites the packet into a reply whose last byte
 * carries key flags, and sends it over UDP. ClearAll and ClearOld delete rows and vacuum the file.
 * Every method returns at once when the file does not exist.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Net.Sockets;
using GALNONIX.Common.DateTimes;
using GALNONIX.Common.DB;
using GALNONIX.Common.Mixed.DB;
using GALNONIX.Common.Sys;
using JTAlertV2.Core;

#pragma warning disable CA1416

namespace JTAlertV2.Services.Wsjtx;

public class WsjtxDataHelper
{
	/// <summary>
	/// Globals.Instance is part of the file name, so each instance keeps its own cache file.
	/// </summary>
	readonly FileInfo _file = new(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "VelsaVo", "cache", "calls", $"wsjtxdata_{Globals.Instance}.sqlite"));

	string _ip;
	byte[] _data;
	int _port;

	public void Send(Guid decodeId, bool isKeyCtrl, bool isKeyAlt)
	{
		if (!_file.Exists) { return; }

		var sql = "SELECT * FROM [data] WHERE [id] = @id;";
		using SQLite s = new(_file, readOnly: false, busyTimeout: 65536);
		using SQLiteCommand command = new(sql, s.Connection);
		// The id is matched as lowercase GUID text, so stored ids must be in that form.
		command.Parameters.AddWithValue("@id", decodeId.ToString().ToLower());
		using var reader = command.ExecuteReader();
		var iIp = reader.GetOrdinal("ip");
		var iPort = reader.GetOrdinal("port");
		var iData = reader.GetOrdinal("data");

		_data = null;
		// If several rows match, the last one wins. A row with a blank column, or a port that is
		// not numeric, ends Send without sending anything.
		while (reader.Read())
		{
			var ip = reader.GetStringSafe(iIp);
			var port = reader.GetStringSafe(iPort);
			var data = reader.GetStringSafe(iData);

			if (string.IsNullOrEmpty(ip) || string.IsNullOrEmpty(port) || string.IsNullOrEmpty(data))
			{
				return;
			}

			_data = PrepareUdpDataForReply(data, isKeyCtrl, isKeyAlt);
			_ip = ip;
			if (!int.TryParse(port, out var i)) { return; }
			_port = i;
		}
		if (_data == null) { return; }
		using UdpClient udpClient = new();
		try
		{
			udpClient.Connect(_ip, _port);
			// Socket errors are swallowed, so a failed send fails silently.
			udpClient.Send(_data, _data.Length);
		}
		catch (Exception) { }
	}

	public void ClearAll()
	{
		if (!_file.Exists) { return; }

		var sql = "DELETE FROM [data];";
		using var s = new SQLite(_file, readOnly: false, busyTimeout: 65536);
		using var command = new SQLiteCommand(sql, s.Connection);
		command.ExecuteNonQuery();
		s.Vacuum();
	}

	public void ClearOld(int minutes = 10)
	{
		if (!_file.Exists) { return; }

		// Example: with minutes 10 and now at 1,700,000,600, rows with tstamp below 1,700,000,000
		// are deleted.
		var tsOld = UnixTimeLib.NowUtcUnixSeconds() - (minutes * 60);

		var sql = "DELETE FROM [data] WHERE [tstamp] < @tsOld;";
		using var s = new SQLite(_file, readOnly: false, busyTimeout: 65536);
		using var command = new SQLiteCommand(sql, s.Connection);
		command.Parameters.AddWithValue("@tsOld", tsOld);
		command.ExecuteNonQuery();
		s.Vacuum();
	}

	static byte[] PrepareUdpDataForReply(string hexString, bool ctrlKey = false, bool altKey = false)
	{
		// Drops the first two hex characters (one byte). After that, the magic and schema take
		// chars 0–15, the message type takes 16–23 and the id length takes 24–31.
		hexString = hexString[^(hexString.Length - 2)..];

		var packet = ByteArray.FromHexString(hexString);

		var magicAndSchema = hexString[..16];
		var messageType = "00000004";
		var idLengthHex = hexString.Substring(24, 8);
		var idLength = Convert.ToInt32(idLengthHex, 16);
		var messageHex = magicAndSchema + messageType + idLengthHex + hexString.Substring(32, idLength * 2);
		// Skips one byte after the id. For example, an id length of 00000006 puts the id at chars
		// 32–43, so the kept data starts at char 46.
		var extraData = hexString[(32 + (idLength * 2) + 2)..];
		var data = messageHex + extraData;
		// Replaces the last byte: 04 for Ctrl, 08 for Alt, and 0C (both bits) for both keys. With
		// neither key held, the byte is left as it is.
		if (ctrlKey && altKey)
		{
			data = $"{data[..^2]}0C";
		}
		else if (ctrlKey)
		{
			data = $"{data[..^2]}04";
		}
		else if (altKey)
		{
			data = $"{data[..^2]}08";
		}

		return ByteArray.FromHexString(data);
	}
}
