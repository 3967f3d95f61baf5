/*
 * Builds WSJT-X style UDP datagrams by hand, stores one as a hex string in the SQLite table the
 * helper reads, and checks that Send turns it into a reply datagram carrying the modifier keys,
 * and that ClearOld and ClearAll delete rows by age. Every test in the class shares one data
 * folder and one store file, which Store deletes and recreates.
 */
using System.Data.SQLite;
using System.Net;
using System.Net.Sockets;
using System.Text;
using JTAlertV2.Core;
using JTAlertV2.Services.Wsjtx;

namespace JTAlertV2.Services.Tests;

public class WsjtxDataHelperTests
{
    /// <summary>
    /// Created once per test class run, so every test in the class shares this folder.
    /// </summary>
    private static readonly string DataHome = Local.TempDir();

    static WsjtxDataHelperTests()
    {
        // The helper's store lives under LocalApplicationData, which Mono takes from XDG_DATA_HOME.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataHome);
        // The store file name below ends in 3, the same number set here.
        Globals.Instance = 3;
    }

    /// <summary>
    /// Big-endian four bytes of the low 32 bits; for example, 1200 gives 00 00 04 B0.
    /// </summary>
    private static byte[] Int(long value) => new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
    /// <summary>
    /// The length prefix is the character count, which equals the byte count only for ASCII text
    /// like that used here.
    /// </summary>
    private static byte[] Utf8(string text) => Int(text.Length).Concat(Encoding.UTF8.GetBytes(text)).ToArray();

    // A Decode (type 2) from "WSJT-X": after the id come New, time, snr, dt, df, mode, message, low confidence, off air.
    private static readonly byte[] Header = Int(0xADBCCBDA).Concat(Int(2)).ToArray();
    /// <summary>
    /// The double is reversed from BitConverter's order to big-endian on a little-endian machine.
    /// </summary>
    private static readonly byte[] Fields = Int(43_200_000).Concat(Int(-12)).Concat(Enumerable.Reverse(BitConverter.GetBytes(0.2)))
        .Concat(Int(1200)).Concat(Utf8("~")).Concat(Utf8("CQ W1AW FN31")).Concat(new byte[] { 0 }).ToArray();
    /// <summary>
    /// The 2 after the header is the decode type; the 1 before the fields and the 0 after them are
    /// the New and off-air flags.
    /// </summary>
    private static readonly byte[] Decode = Header.Concat(Int(2)).Concat(Utf8("WSJT-X")).Concat(new byte[] { 1 }).Concat(Fields).Concat(new byte[] { 0 }).ToArray();

    /// <summary>Creates the store with one stored decode per (id, port, age in minutes).</summary>
    private static void Store(params (Guid Id, int Port, int AgeMinutes)[] rows)
    {
        var file = Path.Combine(DataHome, "VelsaVo", "cache", "calls", "wsjtxdata_3.sqlite");
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        // Deleting first gives each test an empty store even though tests share the file.
        File.Delete(file);
        using var connection = new SQLiteConnection($"Data Source={file}");
        connection.Open();
        new SQLiteCommand("CREATE TABLE [data] ([id] TEXT, [ip] TEXT, [port] TEXT, [data] TEXT, [tstamp] INTEGER);", connection).ExecuteNonQuery();
        foreach (var row in rows)
        {
            var insert = new SQLiteCommand("INSERT INTO [data] VALUES (@id, '127.0.0.1', @port, @data, @tstamp);", connection);
            insert.Parameters.AddWithValue("@id", row.Id.ToString());
            insert.Parameters.AddWithValue("@port", row.Port.ToString());
            // The datagram is stored as "0x" followed by uppercase hex with no separators.
            insert.Parameters.AddWithValue("@data", "0x" + BitConverter.ToString(Decode).Replace("-", ""));
            // The timestamp is Unix seconds, the current time minus the given age.
            insert.Parameters.AddWithValue("@tstamp", DateTimeOffset.UtcNow.AddMinutes(-row.AgeMinutes).ToUnixTimeSeconds());
            insert.ExecuteNonQuery();
        }
    }

    private static long Count()
    {
        using var connection = new SQLiteConnection($"Data Source={Path.Combine(DataHome, "VelsaVo", "cache", "calls", "wsjtxdata_3.sqlite")}");
        connection.Open();
        return (long)new SQLiteCommand("SELECT COUNT(*) FROM [data];", connection).ExecuteScalar();
    }

    [Theory]
    [InlineData(false, false, 0x00)]
    [InlineData(true, false, 0x04)]
    [InlineData(false, true, 0x08)]
    [InlineData(true, true, 0x0C)]
    public void SendTurnsTheStoredDecodeIntoAReplyWithTheModifierKeys(bool ctrl, bool alt, byte modifiers)
    {
        // Port 0 lets the OS choose a free port, which becomes the stored row's port so the helper
        // sends here.
        using var listener = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        // Receive throws after five seconds rather than hanging if no datagram arrives.
        listener.Client.ReceiveTimeout = 5000;
        var id = Guid.NewGuid();
        Store((id, ((IPEndPoint)listener.Client.LocalEndPoint).Port, 0));

        new WsjtxDataHelper().Send(id, ctrl, alt);

        var from = new IPEndPoint(IPAddress.Any, 0);
        // The reply keeps the header, the "WSJT-X" id and the fields, uses type 4 in place of 2,
        // drops the New and off-air flags, and ends with one byte where Ctrl gives 0x04, Alt 0x08
        // and both 0x0C.
        var reply = Header.Concat(Int(4)).Concat(Utf8("WSJT-X")).Concat(Fields).Concat(new[] { modifiers }).ToArray();
        Assert.Equal(reply, listener.Receive(ref from));
    }

    [Fact]
    public void ClearOldDropsOnlyTheOldDecodesAndClearAllDropsTheRest()
    {
        // Ages of 30, 5 and 0 minutes; with 10 passed below, only the 30-minute row is dropped,
        // leaving 2.
        Store((Guid.NewGuid(), 1, 30), (Guid.NewGuid(), 1, 5), (Guid.NewGuid(), 1, 0));
        var helper = new WsjtxDataHelper();

        helper.ClearOld(10);
        Assert.Equal(2, Count());
        helper.ClearAll();
        Assert.Equal(0, Count());
    }
}
