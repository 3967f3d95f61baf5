using System;
using System.Data.SQLite;
using System.IO;
using GALNONIX.Common.Data.SQLite;

namespace GALNONIX.Common.DB
{
    /// <summary>
    /// One open SQLite file, on 008's SQLiteInstance (WAL journal). createNewFile writes an empty
    /// file when it is missing (else a missing file throws); busyTimeout is SQLite's busy wait in
    /// milliseconds; readOnly refuses every write (PRAGMA query_only).
    /// </summary>
    public sealed class SQLite : IDisposable
    {
        private readonly SQLiteInstance instance;

        public SQLite(FileInfo file, bool createNewFile = false, int busyTimeout = 5000, bool readOnly = false)
        {
            instance = SQLiteInstance.Create(file, createFile: createNewFile);
            instance.ExecuteNonQuery($"PRAGMA busy_timeout = {busyTimeout};");
            if (readOnly)
            {
                instance.ExecuteNonQuery("PRAGMA query_only = 1;");
            }
        }

        public SQLiteConnection Connection => instance.Connection;

        /// <summary>
        /// The number of rows changed.
        /// </summary>
        public int ExecuteNonQuery(string sql)
        {
            using (var cmd = new SQLiteCommand(sql, Connection))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        public void BeginTransaction() => instance.BeginTransaction();

        public void EndTransaction() => instance.EndTransaction();

        public long RecordCount(string table) => instance.RecordCount(table);

        /// <summary>
        /// The reader must be disposed by the caller while this connection is open.
        /// </summary>
        public SQLiteDataReader GetRows(string sql) => (SQLiteDataReader)instance.GetRows(sql);

        public int GetIntValue(string sql) => instance.GetIntValue(sql);

        public string GetStringValue(string sql) => instance.GetStringValue(sql);

        public object GetObject(string sql) => instance.GetObject(sql);

        public bool TableExists(string table) => instance.TableExists(table);

        public bool ColumnExists(string table, string column) => instance.ColumnExists(table, column);

        public void Vacuum() => instance.Vacuum();

        public void Close() => instance.Close();

        public void Dispose() => instance.Dispose();
    }
}
