using System.Data.SQLite;
using System.Diagnostics;
using GALNONIX.Common.Data.SQLite;
using GALNONIX.Common.Files;
using GALNONIX.Common.Strings;

namespace JTAlert.AdifImport.Helpers;

internal static class Helper
{
    public static long GetElapsedMilliseconds(this Stopwatch sw)
    {
        // Stops the stopwatch before reading it, so the reading is final and later calls return
        // the same value.
        sw.Stop();
        return sw.ElapsedMilliseconds;
    }

    public static string Throughput(int records, long elapsedMilliseconds)
    {
        // Example: 5000 records over 2500 ms gives 5000 / 2.5 = 2,000 records/sec.
        return $"{records / (elapsedMilliseconds / 1000d):N0} records/sec";
    }
    
    public static int GetProgressStep(int len)
    {
        // The first matching arm wins: 123,456 items give a step of 10,000, and anything under
        // 10,000 gives 100.
        return len switch
        {
            >= 500000 => 50000,
            >= 400000 => 40000,
            >= 300000 => 30000,
            >= 200000 => 20000,
            >= 100000 => 10000,
            >= 90000 => 9000,
            >= 80000 => 8000,
            >= 70000 => 7000,
            >= 60000 => 6000,
            >= 50000 => 5000,
            >= 40000 => 4000,
            >= 30000 => 3000,
            >= 20000 => 2000,
            >= 10000 => 1000,
            _ => 100
        };
    }

    public static async Task Execute(Action action, int timeoutInMilliseconds)
    {
        await Task.Delay(timeoutInMilliseconds);
        action();
    }

    public static void CreateSqliteFile(FileInfo file)
    {
        try
        {
            // Any existing file is deleted, so its old contents are lost before the schema is
            // created.
            if (file.Exists)
                file.Delete();
            FileLib.CreateEmptyFile(file);

            using var db = SQLiteInstance.Create(file, 2 << 15, false);
            CreateSqliteTables(db);
        }
        catch (Exception)
        {
            throw;
        }
    }

    private static void CreateSqliteTables(SQLiteInstance db)
    {
        db.ExecuteNonQuery(CreateTablesQuery);
    }

    private static string CreateTablesQuery => Resource1.createtable + Resource1.pragma;
}
