/*
 * Builds a new SQLite database file from a caller's SQL script and stamps it with a schema label
 * and a version time, plus a quote-doubling helper. CreateDbFile removes any old file.
 * CreateSqliteFile then creates an empty file, opens it through SQLiteInstance, runs the script,
 * checks the version table and inserts two rows.
 */
using System;
using System.Data.SQLite;
using System.IO;

namespace GALNONIX.Common.Data.SQLite
{
    public static class SQLiteHelpers
    {
        public static string Escape(string data)
        {
            if (data == null)
            {
                return string.Empty;
            }
            // Doubles each single quote and backslash, so O'Brien becomes O''Brien; null gives an
            // empty string.
            return data.Replace("'", "''").Replace("\\", "\\\\");
        }


        public static void CreateDbFile(string file, string sql, string schema, string versionTable, DateTime version = default(DateTime))
        {
            CreateDbFile(new FileInfo(file), sql, schema, versionTable, version);
        }

        public static void CreateDbFile(FileInfo file, string sql, string schema, string versionTable, DateTime version = default(DateTime))
        {
            // The default DateTime means no version was given, so the current UTC time is used.
            if (version == default(DateTime))
            {
                version = System.DateTime.UtcNow;
            }
            // Delete does nothing when the file is absent, so a first build works too.
            file.Delete();
            CreateSqliteFile(file, sql, schema, versionTable, version);
            file.Refresh();
        }


        public static void CreateSqliteFile(FileInfo file, string sql, string schema, string versionTable, DateTime version)
        {
            CreateEmptyFile(file);

            using (var db = SQLiteInstance.Create(file))
            {
                db.ExecuteNonQuery(sql);
                // The script must create this table with name and value columns. Otherwise the
                // half-built file stays on disk.
                if (!db.TableExists(versionTable))
                {
                    throw new InvalidOperationException("Table " + versionTable + " does not exist");
                }

                // The version is taken as UTC whatever its Kind, so one day past the Unix epoch is
                // stored as 86400.
                var versionDigest = new DateTimeOffset(DateTime.SpecifyKind(version, DateTimeKind.Utc));
                using (var cmd = new SQLiteCommand($"INSERT INTO [{versionTable}] ([name],[value]) VALUES ('schema', @schema);", db.Connection))
                {
                    cmd.Parameters.AddWithValue("@schema", schema ?? string.Empty);
                    cmd.ExecuteNonQuery();
                }
                db.ExecuteNonQuery($"INSERT INTO [{versionTable}] ([name],[value]) VALUES ('version', '{versionDigest.ToUnixTimeSeconds()}');");

                db.Vacuum();

                db.Close();
            }

            file.Refresh();
        }

        internal static void CreateEmptyFile(FileInfo file)
        {
            file.Create().Dispose();
        }
    }
}
