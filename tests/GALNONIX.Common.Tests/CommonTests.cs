/*
 * Covers the GALNONIX.Common helpers: strings, JSON and BSON files, UTC day bounds in Unix
 * seconds, big-endian byte reading, the blocking queue, the SQLite wrapper and a recent-files menu
 * list kept on disk. Every test that touches disk uses a GUID-named temp file or folder and
 * deletes it in finally, and the SQLite test also clears the connection pools before deleting.
 */
using System.Windows.Forms;
using GALNONIX.Common.Collections;
using GALNONIX.Common.DateTimes;
using GALNONIX.Common.DB;
using GALNONIX.Common.Files;
using GALNONIX.Common.Serialization;
using GALNONIX.Common.Strings;
using GALNONIX.Common.Sys;

public class CommonTests
{
    /// <summary>
    /// The TEST0 default lets the read-failure checks tell a freshly built object from one read
    /// back from a file.
    /// </summary>
    public class Cfg
    {
        public string Call { get; set; } = "TEST0";
        public List<int> Ports { get; set; } = new List<int>();
    }

    private static FileInfo TempFile(string ext) => new FileInfo(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ext));

    [Fact]
    public void StringLibBase64Md5AndSubstrings()
    {
        Assert.True("eyJhIjoxfQ==".IsBase64());
        Assert.Equal("{\"a\":1}", "eyJhIjoxfQ==".Base64Decode());
        Assert.False("not base64!".IsBase64());
        // Three characters cannot form whole base64 groups of four, and the empty string is also
        // rejected.
        Assert.False("abc".IsBase64());
        Assert.False(string.Empty.IsBase64());

        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", StringLib.MD5("abc"));

        // As ACLog turns an ADIF date and a county into its own forms.
        Assert.Equal("2021", StringLib.Left("20210503", 4));
        // Mid's start is zero-based: index 4 of 20210503 begins 05.
        Assert.Equal("05", StringLib.Mid("20210503", 4, 2));
        Assert.Equal("03", StringLib.Right("20210503", 2));
        Assert.Equal("FN", "FN".Left(4));
        Assert.Equal("FN", "FN".Right(4));
        // A length running past the end is clipped, and a start past the end gives an empty
        // string.
        Assert.Equal("3", StringLib.Mid("123", 2, 9));
        Assert.Equal(string.Empty, StringLib.Mid("123", 5, 2));
        // Only the trailing separator is removed; the inner one stays.
        Assert.Equal("a, b", "a, b, ".TrimEndString(", "));
    }

    [Fact]
    public void JsonAndBsonRoundTripThroughFiles()
    {
        var json = TempFile(".json");
        var bson = TempFile(".cfg");
        try
        {
            var cfg = new Cfg { Call = "K1ABC", Ports = { 2237, 2238 } };
            Json.WriteToFile(json, cfg, true);
            Bson.WriteToFile(bson, cfg, true);
            Assert.Equal(2238, Json.ReadFromFile<Cfg>(json, true).Ports[1]);
            Assert.Equal("K1ABC", Bson.ReadFromFile<Cfg>(bson, true, false).Call);
            Assert.Equal("K1ABC", cfg.JsonSerialize().JsonDeserialize<Cfg>().Call);

            // A missing file gives a new object; a damaged one throws only when asked to.
            bson.Delete();
            // A missing file yields a new object with its defaults rather than an error.
            Assert.Equal("TEST0", Bson.ReadFromFile<Cfg>(bson, false, false).Call);
            File.WriteAllText(json.FullName, "{ broken");
            Assert.Equal("TEST0", Json.ReadFromFile<Cfg>(json, false).Call);
            Assert.ThrowsAny<Exception>(() => Json.ReadFromFile<Cfg>(json, true));
        }
        finally
        {
            json.Delete();
            bson.Delete();
        }
    }

    [Fact]
    public void UnixTimeDayBoundsAreWholeUtcDays()
    {
        long start = UnixTimeLib.StartOfTodayUtcUnixSeconds();
        // The start of today maps back to midnight UTC of the current date.
        Assert.Equal(DateTime.UtcNow.Date, UnixTimeLib.UnixDateTime(start));
        // A day spans 86400 seconds, so its last second is start + 86399, and the previous day
        // runs from start - 86400 to start - 1.
        Assert.Equal(start + 86399, UnixTimeLib.EndOfTodayUtcUnixSeconds());
        Assert.Equal(start - 86400, UnixTimeLib.StartOfPrevousDayUtcUnixSeconds());
        Assert.Equal(start - 1, UnixTimeLib.EndOfPrevousDayUtcUnixSeconds());
        // The expected value holds in any time zone only if UnixSeconds converts a local time back
        // to UTC.
        Assert.Equal(1620000000, new DateTime(2021, 5, 3, 0, 0, 0, DateTimeKind.Utc).ToLocalTime().UnixSeconds());
        Assert.Equal("20210503", DateTimeLib.AdifDate(UnixTimeLib.UnixDateTime(1620000000)));
    }

    [Fact]
    public void ByteArrayReadsBigEndianHeaderFields()
    {
        // WSJT-X header: magic, schema 2, message type 1, id length 6, id "WSJT-X".
        var packet = ByteArray.FromHexString("ADBCCBDA00000002000000010000000657534A542D58FFFF");
        // The 48 hex digits give 24 bytes, and trimming to 22 drops the last two.
        var data = ByteArray.Trim(packet, 22);
        Assert.Equal(22, data.Length);
        // With the big-endian flag the first four bytes read in order, while the same bytes at
        // offset 4 read little-endian give 0x02000000.
        Assert.Equal(0xADBCCBDAu, ByteArray.ToUInt32(data, 0, 4, true));
        Assert.Equal(2u, ByteArray.ToUInt32(data, 4, 4, true));
        Assert.Equal(0x02000000u, ByteArray.ToUInt32(data, 4, 4, false));
        // The length read big-endian at offset 12 is 6, so the text runs from 16 to 22, the end of
        // the trimmed array.
        Assert.Equal("WSJT-X", ByteArray.ToAsciiString(data, 16, (int)ByteArray.ToUInt32(data, 12, 4, true)));
    }

    [Fact]
    public void BlockingCollectionQueueConsumesInOrderThenStopsWithNull()
    {
        var seen = new List<string>();
        // The 5 ms sleep lets items pile up, so the test shows Dispose still drains them in order
        // before returning.
        var queue = new BlockingCollectionQueue<string>(s => { Thread.Sleep(5); seen.Add(s); });
        foreach (var s in new[] { "a", "b", "c" })
            queue.Produce(s);
        queue.Dispose();
        // Dispose hands the consumer a trailing null as its stop signal.
        Assert.Equal(new[] { "a", "b", "c", null }, seen);
    }

    [Fact]
    public void SQLiteOnTempFile()
    {
        var file = TempFile(".sqlite");
        try
        {
            using (var db = new SQLite(file, true, 65536))
            {
                db.ExecuteNonQuery("CREATE TABLE messages (id INTEGER PRIMARY KEY, text TEXT)");
                db.BeginTransaction();
                // ExecuteNonQuery returns the number of rows the insert affected.
                Assert.Equal(2, db.ExecuteNonQuery("INSERT INTO messages (text) VALUES ('CQ'), ('73')"));
                db.EndTransaction();
                Assert.Equal("73", db.GetStringValue("SELECT text FROM messages WHERE id = 2"));
                using (var r = db.GetRows("SELECT text FROM messages ORDER BY id"))
                {
                    Assert.True(r.Read());
                    Assert.Equal("CQ", r.GetString(0));
                }
            }
            using (var db = new SQLite(file, readOnly: true))
            {
                Assert.Equal(2, db.GetIntValue("SELECT COUNT(*) FROM messages"));
                // Reopened read-only, the file can still be queried, but any write throws.
                Assert.ThrowsAny<Exception>(() => db.ExecuteNonQuery("DELETE FROM messages"));
            }
        }
        finally
        {
            System.Data.SQLite.SQLiteConnection.ClearAllPools();
            file.Delete();
        }
    }

    [Fact]
    public void MruListKeepsFilesAcrossInstances()
    {
        var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
        try
        {
            var filter = new FileInfo(Path.Combine(dir.FullName, "dx.filter"));
            File.WriteAllText(filter.FullName, "x");
            // The first list writes mru.bin into the folder, and the second, built on a new menu,
            // reads it back.
            new MruList(new ToolStripMenuItem(), 5, dir, "mru.bin").AddFile(filter, "Q1");

            var menu = new ToolStripMenuItem();
            new MruList(menu, 5, dir, "mru.bin", hideFileExtension: true);
            var first = menu.DropDownItems[1];
            // Entries are numbered with an & access key, the extension is hidden on request, and
            // the description follows in brackets.
            Assert.Equal("&1. dx : [Q1]", first.Text);
            Assert.Equal(filter.FullName, ((FileInfo)first.Tag).FullName);

            // A list that holds fewer files than were saved shows the newest it has room for.
            var newer = new FileInfo(Path.Combine(dir.FullName, "eu.filter"));
            File.WriteAllText(newer.FullName, "x");
            new MruList(new ToolStripMenuItem(), 5, dir, "mru.bin").AddFile(newer, "");
            var small = new ToolStripMenuItem();
            new MruList(small, 1, dir, "mru.bin");
            // With room for one file only the newest, eu.filter, is shown; its extension stays
            // because hiding was not asked for, and the empty description adds no brackets.
            Assert.Equal("&1. eu.filter", small.DropDownItems[1].Text);
        }
        finally
        {
            dir.Delete(true);
        }
    }
}
