/*
 * Checks SQLiteInstance against a GUID-named temp file: when created with createFile its own
 * helper queries see the table, column and rows it wrote, and without that flag a missing file is
 * refused with FileNotFoundException and no file is made.
 */
using GALNONIX.Common.Data.SQLite;

public class SQLiteInstanceTests
{
    [Fact]
    public void CreatesFileAndReadsBackThroughItsOwnQueries()
    {
        var file = new FileInfo(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sqlite"));
        try
        {
            using (var db = SQLiteInstance.Create(file, createFile: true))
            {
                db.ExecuteNonQuery("CREATE TABLE qso (id INTEGER PRIMARY KEY, callsign TEXT)");
                // A single multi-row insert adds two rows, which RecordCount and the ordered read
                // below must both see.
                db.ExecuteNonQuery("INSERT INTO qso (callsign) VALUES ('K1ABC'), ('VK2XYZ')");

                Assert.True(db.TableExists("qso"));
                Assert.False(db.TableExists("nothere"));
                Assert.True(db.ColumnExists("qso", "callsign"));
                Assert.False(db.ColumnExists("qso", "grid"));
                Assert.Equal(2, db.RecordCount("qso"));
                using (var reader = db.GetRows("SELECT callsign FROM qso ORDER BY id"))
                {
                    var calls = new List<string>();
                    while (reader.Read())
                        calls.Add(reader.GetString(0));
                    Assert.Equal(new[] { "K1ABC", "VK2XYZ" }, calls);
                }
            }
            Assert.True(File.Exists(file.FullName));
        }
        finally
        {
            // Clearing the connection pools releases handles that would otherwise keep the file
            // open and make Delete fail.
            System.Data.SQLite.SQLiteConnection.ClearAllPools();
            file.Delete();
        }
    }

    [Fact]
    public void MissingFileIsRefusedUnlessCreateIsAsked()
    {
        var file = new FileInfo(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sqlite"));
        // Left at its default, createFile does not create the file, so the call throws and the
        // disk stays untouched.
        Assert.Throws<FileNotFoundException>(() => SQLiteInstance.Create(file));
        Assert.False(File.Exists(file.FullName));
    }
}
