using System;
using MySql.Data.MySqlClient;

namespace GALNONIX.Common.DB
{
    /// <summary>
    /// One open MySQL/MariaDB connection over MySql.Data.
    /// </summary>
    public sealed class MySQL : IDisposable
    {
        private readonly MySqlConnection connection;

        public MySQL(string connectionString)
        {
            connection = new MySqlConnection(connectionString);
            connection.Open();
        }

        public long RecordCount(string table)
        {
            using (var cmd = new MySqlCommand("SELECT COUNT(1) FROM " + table, connection))
            {
                return Convert.ToInt64(cmd.ExecuteScalar());
            }
        }

        /// <summary>
        /// The reader must be disposed by the caller before the next query on this connection.
        /// </summary>
        public MySqlDataReader GetRows(string sql)
        {
            using (var cmd = new MySqlCommand(sql, connection))
            {
                return cmd.ExecuteReader();
            }
        }

        public object GetObject(string sql)
        {
            using (var cmd = new MySqlCommand(sql, connection))
            {
                return cmd.ExecuteScalar();
            }
        }

        public void Close() => connection.Close();

        public void Dispose() => connection.Dispose();
    }
}
