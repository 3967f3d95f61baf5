/*
 * Wraps a single open SQLiteConnection, either to a private in-memory database or to a file, and
 * adds helpers on top of it. The helpers run statements, read scalars as typed values, inspect
 * tables, columns and attached databases, mark transactions and vacuum. Instances come from the
 * two Create factories. Each constructor opens the connection once and keeps it in Connection for
 * the object's lifetime. Each helper builds a fresh SQLiteCommand against that shared connection,
 * so calls on one instance see the same transaction state and attached databases. Dispose closes
 * and releases the connection once.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Threading.Tasks;

namespace GALNONIX.Common.Data.SQLite
{
    public sealed class SQLiteInstance : IDisposable
    {
        /// <summary>
        /// Set by Dispose(bool) so the connection is closed and disposed only on the first call.
        /// </summary>
        private bool disposed = false;


        /// <summary>
        /// In-memory constructor. File stays null and the data lives only while Connection stays
        /// open.
        /// </summary>
        private SQLiteInstance(int pageSize = 65536)
        {
            try
            {
                this.Connection = OpenMemoryDb(pageSize);
                this.ConnectionString = this.Connection.ConnectionString;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// File constructor. An existing file is opened as is. A missing file throws unless
        /// createFile is true, in which case an empty file is made first, because the connection
        /// string sets FailIfMissing.
        /// </summary>
        private SQLiteInstance(FileInfo sqliteFile, int pageSize = 65536, bool createFile = false)
        {
            if (sqliteFile == null)
            {
                // A null file is reported as FileNotFoundException rather than
                // ArgumentNullException.
                throw new FileNotFoundException($"Sqlite file not set: {sqliteFile}");
            }

            // Refresh drops cached attributes so Exists reflects the disk now, not when the
            // FileInfo was built.
            sqliteFile.Refresh();

            if (sqliteFile.Exists)
            {
                this.File = sqliteFile;
                this.Connection = OpenFileDb(pageSize);
                this.ConnectionString = this.Connection.ConnectionString;
                return;
            }
            if (!sqliteFile.Exists && !createFile)
            {
                throw new FileNotFoundException("SQLite file not found: " + sqliteFile.FullName);
            }
            if (!sqliteFile.Exists & createFile)
            {
                try
                {
                    sqliteFile.Delete();
                    // A zero-length file is accepted by SQLite as an empty database; its header is
                    // written on the first write.
                    SQLiteHelpers.CreateEmptyFile(sqliteFile);
                    sqliteFile.Refresh();
                }
                catch (Exception)
                {
                    throw;
                }
            }
            this.File = sqliteFile;
            this.Connection = OpenFileDb(pageSize);
            this.ConnectionString = this.Connection.ConnectionString;
        }

        private SQLiteConnection OpenFileDb(int pageSize = 65536)
        {
            // WAL journal with Normal sync for file databases. pageSize only shapes a database
            // that has no pages yet. FailIfMissing makes Open throw instead of silently creating
            // the file, which is why the constructor creates it first.
            var builder = new SQLiteConnectionStringBuilder
            {
                DataSource = File.FullName,
                DefaultTimeout = 5000,
                SyncMode = SynchronizationModes.Normal,
                JournalMode = SQLiteJournalModeEnum.Wal,
                PageSize = pageSize,
                CacheSize = 16777216,
                FailIfMissing = true,
                ReadOnly = false
            };

            try
            {
                var conn = new SQLiteConnection(builder.ToString());
                conn.Open();
                return conn;
            }
            catch (SQLiteException)
            {
                throw;
            }
        }

        /// <summary>
        /// Each call opens its own private in-memory database, so nothing is shared between
        /// instances.
        /// </summary>
        private static SQLiteConnection OpenMemoryDb(int pageSize = 65536)
        {
            var builder = new SQLiteConnectionStringBuilder
            {
                DataSource = ":memory:",
                DefaultTimeout = 5000,
                SyncMode = SynchronizationModes.Normal,
                JournalMode = SQLiteJournalModeEnum.Wal,
                PageSize = pageSize,
                CacheSize = 16777216,
                FailIfMissing = true

            };

            try
            {
                var conn = new SQLiteConnection(builder.ToString());
                conn.Open();
                return conn;
            }
            catch (SQLiteException)
            {
                throw;
            }
        }

        /// <summary>
        /// The constructors are private, so these factories are the only way to get an instance.
        /// </summary>
        public static SQLiteInstance Create(int pageSize = 65536)
        {
            return new SQLiteInstance(pageSize);
        }

        public static SQLiteInstance Create(FileInfo sqliteFile, int pageSize = 65536, bool createFile = false)
        {
            return new SQLiteInstance(sqliteFile, pageSize, createFile);
        }

        /// <summary>
        /// Null for in-memory instances; set only by the file constructor.
        /// </summary>
        public FileInfo File { get; }

        public string ConnectionString { get; }

        public SQLiteConnection Connection { get; }

        /// <summary>
        /// The file path is passed as a parameter, but the alias goes into the SQL text because
        /// ATTACH takes the schema name as an identifier. Afterwards, tables are addressed as
        /// alias.table on this connection.
        /// </summary>
        public void AttachDatabase(FileSystemInfo sqliteFile, string alias)
        {
            // Exists comes from the FileSystemInfo's cached state, so call Refresh first if the
            // file was created after the object.
            if (!sqliteFile.Exists)
            {
                throw new FileNotFoundException("SQLite file not found : " + sqliteFile.FullName);
            }

            try
            {
                using (var cmd = new SQLiteCommand(Connection))
                {
                    cmd.CommandText = "ATTACH @file AS " + alias;
                    cmd.Parameters.AddWithValue("@file", sqliteFile.FullName);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public async Task AttachDatabaseAsync(FileSystemInfo sqliteFile, string alias)
        {
            if (!sqliteFile.Exists)
            {
                throw new FileNotFoundException("SQLite file not found : " + sqliteFile.FullName);
            }

            try
            {
                var cmd = new SQLiteCommand(Connection);
                try
                {
                    cmd.CommandText = "ATTACH @file AS " + alias;
                    cmd.Parameters.AddWithValue("@file", sqliteFile.FullName);
                    await cmd.ExecuteNonQueryAsync();
                }
                finally
                {
                    cmd.Dispose();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Attached databases belong to this connection, so detaching affects every later call on
        /// this instance.
        /// </summary>
        public void DetachDatabase(string alias)
        {
            ExecuteNonQuery("DETACH " + alias + ";");
        }

        public async Task DetachDatabaseAsync(string alias)
        {
            await ExecuteNonQueryAsync("DETACH " + alias + ";");
        }

        /// <summary>
        /// BEGIN and COMMIT are sent as plain statements, so SQLite tracks the transaction on the
        /// shared connection rather than through a SQLiteTransaction object. Every command issued
        /// between the two calls belongs to it.
        /// </summary>
        public void BeginTransaction()
        {
            ExecuteNonQuery("BEGIN TRANSACTION;");
        }

        public async Task BeginTransactionAsync()
        {
            await ExecuteNonQueryAsync("BEGIN TRANSACTION;");
        }

        public void EndTransaction()
        {
            ExecuteNonQuery("COMMIT TRANSACTION;");
        }

        public async Task EndTransactionAsync()
        {
            await ExecuteNonQueryAsync("COMMIT TRANSACTION;");
        }

        /// <summary>
        /// Pairs with EndConcurrent, which ends it with a bare COMMIT rather than COMMIT
        /// TRANSACTION.
        /// </summary>
        public void BeginConcurrent()
        {
            ExecuteNonQuery("BEGIN CONCURRENT;");
        }

        public async Task BeginConcurrentAsync()
        {
            await ExecuteNonQueryAsync("BEGIN CONCURRENT;");
        }

        public void EndConcurrent()
        {
            ExecuteNonQuery("COMMIT;");
        }

        public async Task EndConcurrentAsync()
        {
            await ExecuteNonQueryAsync("COMMIT;");
        }

        /// <summary>
        /// For an in-memory instance, closing discards all of its data. For a file, the data stays
        /// on disk.
        /// </summary>
        public void Close()
        {
            Connection?.Close();
        }

        /// <summary>
        /// sql may hold several statements separated by semicolons, as Vacuum relies on. The
        /// command is disposed once it has run.
        /// </summary>
        public void ExecuteNonQuery(string sql)
        {
            using (var cmd = new SQLiteCommand(sql, Connection))
            {
                cmd.ExecuteNonQuery();
            }
        }

        public async Task ExecuteNonQueryAsync(string sql)
        {
            var cmd = new SQLiteCommand(sql, Connection);
            try
            {
                await cmd.ExecuteNonQueryAsync();
            }
            finally
            {
                cmd.Dispose();
            }
        }

        /// <summary>
        /// A SQL NULL comes back as DBNull, not null, and gives 0. A value outside the int range
        /// throws OverflowException.
        /// </summary>
        public int GetIntValue(string sql)
        {
            using (var cmd = new SQLiteCommand(sql, Connection))
            {
                var val = cmd.ExecuteScalar();
                return val == null || val == DBNull.Value ? 0 : Convert.ToInt32(val);
            }
        }

        /// <summary>
        /// Maps results as GetIntValue does: no row or SQL NULL gives 0.
        /// </summary>
        public async Task<int> GetIntValueAsync(string sql)
        {
            var cmd = new SQLiteCommand(sql, Connection);
            try
            {
                var val = cmd.ExecuteScalar();
                return val == null || val == DBNull.Value ? 0 : Convert.ToInt32(val);
            }
            finally
            {
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Same mapping as GetIntValue but widened to long. No row or NULL gives 0, and a text
        /// value must parse as a number or Convert throws.
        /// </summary>
        public long GetLongValue(string sql)
        {
            using (var cmd = new SQLiteCommand(sql, Connection))
            {
                var val = cmd.ExecuteScalar();
                return val == null || val == DBNull.Value ? 0 : Convert.ToInt64(val);
            }
        }

        public async Task<long> GetLongValueAsync(string sql)
        {
            var cmd = new SQLiteCommand(sql, Connection);
            try
            {
                var val = cmd.ExecuteScalar();
                return val == null || val == DBNull.Value ? 0 : Convert.ToInt64(val);
            }
            finally
            {
                cmd.Dispose();
            }
        }

        /// <summary>
        /// No row gives an empty string. A SQL NULL comes back as DBNull, whose ToString is also
        /// empty, so both cases read as "".
        /// </summary>
        public string GetStringValue(string sql)
        {
            using (var cmd = new SQLiteCommand(sql, Connection))
            {
                var val = cmd.ExecuteScalar();
                return val == null ? string.Empty : val.ToString();
            }
        }

        public async Task<string> GetStringValueAsync(string sql)
        {
            var cmd = new SQLiteCommand(sql, Connection);
            try
            {
                var val = cmd.ExecuteScalar();
                return val == null ? string.Empty : val.ToString();
            }
            finally
            {
                cmd.Dispose();
            }
        }

        /// <summary>
        /// No row gives DateTime.MinValue. Any other result that isn't a DateTime, DBNull included,
        /// makes the cast throw InvalidCastException.
        /// </summary>
        public DateTime GetDateTimeValue(string sql)
        {
            using (var cmd = new SQLiteCommand(sql, Connection))
            {
                var val = cmd.ExecuteScalar();
                return val == null ? DateTime.MinValue : (DateTime)val;
            }
        }

        public async Task<DateTime> GetDateTimeValueAsync(string sql)
        {
            var cmd = new SQLiteCommand(sql, Connection);
            try
            {
                var val = cmd.ExecuteScalar();
                return val == null ? DateTime.MinValue : (DateTime)val;
            }
            finally
            {
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Returns the first column of the first row unchanged: null when there is no row, and
        /// DBNull.Value for a SQL NULL.
        /// </summary>
        public object GetObject(string sql)
        {
            using (var cmd = new SQLiteCommand(sql, Connection))
            {
                return cmd.ExecuteScalar();
            }
        }

        public async Task<object> GetObjectAsync(string sql)
        {
            var cmd = new SQLiteCommand(sql, Connection);
            try
            {
                return await cmd.ExecuteScalarAsync();
            }
            finally
            {
                cmd.Dispose();
            }
        }

        public bool AttachedDatabaseExists(string database)
        {
            using (var cmd = new SQLiteCommand("SELECT * FROM pragma_database_list WHERE name=@database;", Connection))
            {
                cmd.Parameters.AddWithValue("@database", database);
                return cmd.ExecuteScalar() != null;
            }
        }

        public async Task<bool> AttachedDatabaseExistsAsync(string database)
        {
            var sql = "SELECT * FROM pragma_database_list WHERE name=@database;";
            var cmd = new SQLiteCommand(sql, Connection);
            try
            {
                cmd.Parameters.AddWithValue("@database", database);
                var result = await cmd.ExecuteScalarAsync();
                return result != null;
            }
            finally
            {
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Only rows of type 'table' match, so views and virtual tables with that name give false.
        /// The alias must match the schema name exactly as attached.
        /// </summary>
        public bool AttachedDatabaseTableExists(string alias, string table)
        {
            using (var cmd = new SQLiteCommand("SELECT * FROM pragma_table_list WHERE schema=@alias AND name=@table AND type='table';", Connection))
            {
                cmd.Parameters.AddWithValue("@alias", alias);
                cmd.Parameters.AddWithValue("@table", table);
                return cmd.ExecuteScalar() != null;
            }
        }

        public async Task<bool> AttachedDatabaseTableExistsAsync(string alias, string table)
        {
            var sql = "SELECT * FROM pragma_table_list WHERE schema=@alias AND name=@table AND type='table';";
            var cmd = new SQLiteCommand(sql, Connection);
            try
            {
                cmd.Parameters.AddWithValue("@alias", alias);
                cmd.Parameters.AddWithValue("@table", table);
                var result = await cmd.ExecuteScalarAsync();
                return result != null;
            }
            finally
            {
                cmd.Dispose();
            }
        }

        /// <summary>
        /// The list holds main and temp as well as the attached aliases, in the order SQLite
        /// reports them.
        /// </summary>
        public IList<string> AttachedDatabases()
        {
            var list = new List<string>();
            using (var cmd = new SQLiteCommand("SELECT [name] FROM pragma_database_list", Connection))
            {
                var reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    list.Add(reader.GetString(0));
                }
                return list;
            }
        }

        public async Task<IList<string>> AttachedDatabasesAsync()
        {
            var list = new List<string>();
            var cmd = new SQLiteCommand("SELECT [name] FROM pragma_database_list", Connection);
            try
            {
                var reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    list.Add(reader.GetString(0));
                }
                return list;
            }
            finally
            {
                cmd.Dispose();
            }
        }


        /// <summary>
        /// Looks only in the main database's sqlite_master, so tables in attached or temp databases
        /// are not found. The = comparison is case-sensitive, so "Users" does not match "users".
        /// </summary>
        public bool TableExists(string table)
        {
            using (var cmd = new SQLiteCommand("SELECT name FROM sqlite_master WHERE type='table' AND name=@table;", Connection))
            {
                cmd.Parameters.AddWithValue("@table", table);
                return cmd.ExecuteScalar() != null;
            }
        }

        public async Task<bool> TableExistsAsync(string table)
        {
            var sql = "SELECT name FROM sqlite_master WHERE type='table' AND name=@table;";
            var cmd = new SQLiteCommand(sql, Connection);
            try
            {
                cmd.Parameters.AddWithValue("@table", table);
                var result = await cmd.ExecuteScalarAsync();
                return result != null;
            }
            finally
            {
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Throws on an empty table. A missing table surfaces as the SQLiteException raised by
        /// RecordCount.
        /// </summary>
        public void ValidateHasRecords(string table)
        {
            if (RecordCount(table) == 0)
            {
                throw new InvalidOperationException("No records : " + table);
            }
        }

        public bool ColumnExists(string table, string column)
        {
            using (var cmd = new SQLiteCommand("PRAGMA table_info(" + table + ")", Connection))
            {
                var reader = cmd.ExecuteReader();
                var nameIndex = reader.GetOrdinal("Name");

                while (reader.Read())
                {
                    if (reader.GetString(nameIndex).Equals(column, StringComparison.OrdinalIgnoreCase))
                    {
                        reader.Close();
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Async form of ColumnExists; the reader is disposed when the using block ends, including
        /// on the early return.
        /// </summary>
        public async Task<bool> ColumnExistsAsync(string table, string column)
        {
            var sql = "PRAGMA table_info(" + table + ")";
            var cmd = new SQLiteCommand(sql, Connection);
            try
            {
                var reader = await cmd.ExecuteReaderAsync();
                
                using (reader)
                {
                    var nameIndex = reader.GetOrdinal("Name");
                    while (await reader.ReadAsync())
                    {
                        if (reader.GetString(nameIndex).Equals(column, StringComparison.OrdinalIgnoreCase))
                        {
                            reader.Close();
                            return true;
                        }
                    }
                    return false;
                }
            }
            finally
            {
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Names come back in the table's column order; an unknown table gives an empty list.
        /// </summary>
        public IList<string> Columns(string table)
        {
            var list = new List<string>();
            using (var cmd = new SQLiteCommand("PRAGMA table_info(" + table + ")", Connection))
            {
                var reader = cmd.ExecuteReader();
                var nameIndex = reader.GetOrdinal("Name");

                while (reader.Read())
                {
                    list.Add(reader.GetString(nameIndex));
                }

                return list;
            }
        }

        public async Task<IList<string>> ColumnsAsync(string table)
        {
            var list = new List<string>();
            var sql = "PRAGMA table_info(" + table + ")";
            var cmd = new SQLiteCommand(sql, Connection);
            try
            {
                var reader = await cmd.ExecuteReaderAsync();
                
                using (reader)
                {
                    var nameIndex = reader.GetOrdinal("Name");
                    while (await reader.ReadAsync())
                    {
                        list.Add(reader.GetString(nameIndex));
                    }
                    return list;
                }
            }
            finally
            {
                cmd.Dispose();
            }
        }

        public int ColumnCount(string table)
        {
            using (var cmd = new SQLiteCommand("SELECT COUNT(1) FROM pragma_table_info(@table)", Connection))
            {
                cmd.Parameters.AddWithValue("@table", table);
                var val = cmd.ExecuteScalar();
                return val == null ? 0 : Convert.ToInt32(val);
            }
        }

        public async Task<int> ColumnCountAsync(string table)
        {
            var sql = "SELECT COUNT(1) FROM pragma_table_info(@table)";
            var cmd = new SQLiteCommand(sql, Connection);
            try
            {
                cmd.Parameters.AddWithValue("@table", table);
                var val = await cmd.ExecuteScalarAsync();
                return val == null ? 0 : Convert.ToInt32(val);
            }
            finally
            {
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Counts tables of the main database only, including internal ones such as sqlite_sequence
        /// when present.
        /// </summary>
        public int TableCount()
        {
            using (var cmd = new SQLiteCommand("SELECT COUNT(1) FROM [sqlite_master] WHERE [type] = 'table'", Connection))
            {
                var val = cmd.ExecuteScalar();
                return val == null ? 0 : Convert.ToInt32(val);
            }
        }

        public async Task<int> TableCountAsync()
        {
            var cmd = new SQLiteCommand("SELECT COUNT(1) FROM [sqlite_master] WHERE [type] = 'table'", Connection);
            try
            {
                var val = await cmd.ExecuteScalarAsync();
                return val == null ? 0 : Convert.ToInt32(val);
            }
            finally
            {
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Same filter as TableCount, so names in the main database only, internal sqlite_ tables
        /// included.
        /// </summary>
        public IList<string> Tables()
        {
            var list = new List<string>();
            using (var cmd = new SQLiteCommand("SELECT [name] FROM [sqlite_master] WHERE [type] = 'table'", Connection))
            {
                var reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    list.Add(reader.GetString(0));
                }
                return list;
            }
        }

        public async Task<IList<string>> TablesAsync()
        {
            var list = new List<string>();
            var cmd = new SQLiteCommand("SELECT [name] FROM [sqlite_master] WHERE [type] = 'table'", Connection);
            try
            {
                var reader = await cmd.ExecuteReaderAsync();
                
                using (reader)
                {
                    while (await reader.ReadAsync())
                    {
                        list.Add(reader.GetString(0));
                    }
                    return list;
                }
            }
            finally
            {
                cmd.Dispose();
            }
        }

        /// <summary>
        /// table goes straight into the SQL, so a name that needs quoting must arrive already
        /// bracketed, for example [order items].
        /// </summary>
        public long RecordCount(string table)
        {
            using (var cmd = new SQLiteCommand("SELECT COUNT(1) FROM " + table, Connection))
            {
                var val = cmd.ExecuteScalar();
                return val == null ? 0 : Convert.ToInt64(val);
            }
        }

        public async Task<long> RecordCountAsync(string table)
        {
            var sql = "SELECT COUNT(1) FROM " + table;
            var cmd = new SQLiteCommand(sql, Connection);
            try
            {
                var val = await cmd.ExecuteScalarAsync();
                return val == null ? 0 : Convert.ToInt64(val);
            }
            finally
            {
                cmd.Dispose();
            }
        }

        /// <summary>
        /// The caller takes the returned reader and must dispose it.
        /// </summary>
        public DbDataReader GetRows(string sql)
        {
            using (var cmd = new SQLiteCommand(sql, Connection))
            {
                return cmd.ExecuteReader();
            }
        }

        public async Task<DbDataReader> GetRowsAsync(string sql)
        {
            var cmd = new SQLiteCommand(sql, Connection);
            try
            {
                return await cmd.ExecuteReaderAsync();
            }
            finally
            {
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Rebuilds every index in the main and attached databases.
        /// </summary>
        public void Reindex()
        {
            ExecuteNonQuery("REINDEX;");
        }

        public async Task ReindexAsync()
        {
            await ExecuteNonQueryAsync("REINDEX;");
        }

        /// <summary>
        /// Reads the current page size and sets it again before VACUUM, so the rebuilt file keeps
        /// that size. A result of 0 falls back to a bare VACUUM. VACUUM rebuilds the whole file to
        /// reclaim free pages and fails inside an open transaction.
        /// </summary>
        public void Vacuum()
        {
            var size = PageSize();
            ExecuteNonQuery(size > 0 ? $"PRAGMA page_size={size}; VACUUM;" : "VACUUM;");
        }

        public async Task VacuumAsync()
        {
            var size = await PageSizeAsync();
            await ExecuteNonQueryAsync(size > 0 ? $"PRAGMA page_size={size}; VACUUM;" : "VACUUM;");
        }

        public int PageSize()
        {
            using (var cmd = new SQLiteCommand("PRAGMA page_size", Connection))
            {
                var val = cmd.ExecuteScalar();
                return val == null ? 0 : Convert.ToInt32(val);
            }
        }

        public async Task<int> PageSizeAsync()
        {
            var cmd = new SQLiteCommand("PRAGMA page_size", Connection);
            try
            {
                var val = await cmd.ExecuteScalarAsync();
                return val == null ? 0 : Convert.ToInt32(val);
            }
            finally
            {
                cmd.Dispose();
            }
        }





        /// <summary>
        /// Repeated calls do nothing after the first because of the disposed flag.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Closing before disposing ends any open work on the connection first. The flag is set
        /// last, so a throw from Close lets a later Dispose call retry.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                Close();

                Connection?.Dispose();
            }

            // Note disposing has been done.
            disposed = true;
        }
    }
}
