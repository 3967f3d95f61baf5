/*
 * Reads ODBC data source settings from the Windows registry and opens Jet OLE DB connections to
 * Access database files. ODBC.DsnInfo looks up a named DSN under the current user's or the local
 * machine's ODBC.INI key and copies its values into a DsnInfo, and DsnType sorts a driver name
 * into a database family. OLEDB opens its connection in the constructor, and every query helper
 * runs on that one connection until Close or Dispose.
 */
using System;
using System.Data.Odbc;
using Microsoft.Win32;
using System.IO;
using System.Data.OleDb;
using GALNONIX.Core;

namespace GALNONIX.Common.DB
{
    public class DsnInfo
    {
        public string DBQ { get; set; }
        public string Driver { get; set; }
        public string Server { get; set; }
        public string Port { get; set; }
        public string Pwd { get; set; }
        public string Uid { get; set; }
        public string Trusted { get; set; }
        public string Description { get; set; }
    }

    public class ODBC
    {
        /// <summary>
        /// The checks run in order and the first match wins, so a driver string containing both
        /// "Microsoft Access" and "SQL Server" gives "MSAccess". Matching is case-sensitive, and an
        /// unknown driver gives an empty string.
        /// </summary>
        public static string DsnType(string driver)
        {
            if (driver.Contains("Microsoft Access")) return "MSAccess";
            if (driver.Contains("MySQL ODBC")) return "MySQL";
            if (driver.Contains("SQL Server")) return "MSSQL";
            return string.Empty;
        }


        /// <summary>
        /// The key is Software\ODBC\ODBC.INI\&lt;name&gt;, under HKEY_CURRENT_USER by default or
        /// HKEY_LOCAL_MACHINE when userDsn is false.
        /// </summary>
        public static DsnInfo DsnInfo(string name, bool userDsn = true)
        {
            var info = new DsnInfo();
            string regKey = @"Software\ODBC\ODBC.INI\" + name;
            using (var rk = userDsn ? Registry.CurrentUser.OpenSubKey(regKey) : Registry.LocalMachine.OpenSubKey(regKey))
            {
                // A missing DSN returns a DsnInfo whose properties are all still null, not empty
                // strings.
                if (rk == null) return info;
                // A value that exists in the key but is absent from it reads as an empty string,
                // so the properties set below are never null.
                info.DBQ = (rk.GetValue("DBQ", string.Empty)).ToString();
                info.Description = (rk.GetValue("Description", string.Empty)).ToString();
                info.Driver = (rk.GetValue("driver", string.Empty)).ToString();
                info.Port = (rk.GetValue("port", string.Empty)).ToString();
                info.Pwd = (rk.GetValue("pwd", string.Empty)).ToString();
                info.Server = (rk.GetValue("server", string.Empty)).ToString();
                info.Trusted = (rk.GetValue("trusted", string.Empty)).ToString();
                info.Uid = (rk.GetValue("uid", string.Empty)).ToString();
            }
            return info;
        }
    }

    /// <summary>
    /// Disposing releases the connection that the constructor opened.
    /// </summary>
    public sealed class OLEDB : IDisposable
    {
        private bool disposed;
        private static readonly NLog.Logger Nlog = GALNONIX.Core.MyNLogger.LogManager(typeof(OLEDB).FullName);

        public OLEDB(FileInfo mdbFile, bool createFile = false)
        {
            // Refresh makes the Exists check see the file as it is now, not as it was when the
            // FileInfo was created.
            mdbFile.Refresh();
            if (!mdbFile.Exists)
            {
                var ex = new FileNotFoundException($"OLEDB file not found: {mdbFile.FullName}");
                Nlog.Error(ex);
                throw ex;
            }

            File = mdbFile;
            // Open runs last because it reads File for the data source path.
            Connection = Open();

        }

        public FileInfo File { get; }
        public OleDbConnection Connection { get; }

        /// <summary>
        /// Whatever the starting state, the connection ends open; an already open connection is
        /// closed and then reopened.
        /// </summary>
        public static void CloseOpenConnection(OleDbConnection conn)
        {
            if (conn.State == System.Data.ConnectionState.Open) conn.Close();
            conn.Open();
        }

        public void Close()
        {
            Connection?.Close();
        }

        public int GetIntValue(string sql)
        {
            using (var cmd = new OleDbCommand(sql, Connection))
            {
                object obj = cmd.ExecuteScalar();
                // A query that returns no rows or a database NULL gives 0.
                return obj == null || obj == DBNull.Value ? 0 : Convert.ToInt32(obj);
            }
        }

        public long GetLongValue(string sql)
        {
            using (var cmd = new OleDbCommand(sql, Connection))
            {
                object obj = cmd.ExecuteScalar();
                // An OverflowException is raised here only for values outside the long range.
                return obj == null || obj == DBNull.Value ? 0 : Convert.ToInt64(obj);
            }
        }

        public string GetStringValue(string sql)
        {
            using (var cmd = new OleDbCommand(sql, Connection))
            {
                object obj = cmd.ExecuteScalar();
                // A database NULL also gives an empty string, because DBNull.ToString returns one.
                return obj == null ? string.Empty : obj.ToString();
            }
        }

        public DateTime GetDateTimeValue(string sql)
        {
            using (var cmd = new OleDbCommand(sql, Connection))
            {
                object obj = cmd.ExecuteScalar();
                // The cast succeeds only when the scalar is a boxed DateTime; a DBNull or any
                // other type throws InvalidCastException.
                return obj == null ? DateTime.MinValue : (DateTime)obj;
            }
        }

        public object GetObject(string sql)
        {
            using (var cmd = new OleDbCommand(sql, Connection))
            {
                return cmd.ExecuteScalar();
            }

        }

        public long RecordCount(string table)
        {
            using (var cmd = new OleDbCommand($"SELECT COUNT(1) FROM {table}", Connection))
            {
                object obj = cmd.ExecuteScalar();
                return obj == null ? 0 : Convert.ToInt64(obj);
            }

        }

        public OleDbDataReader GetRows(string sql)
        {
            using (var cmd = new OleDbCommand(sql, Connection))
            {
                return cmd.ExecuteReader();
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // The disposed flag makes repeated Dispose calls do nothing.
            if (this.disposed) return;
            if (disposing)
            {
                Connection?.Dispose();
            }
            disposed = true;
        }
        #endregion

        #region Private functions
        /// <summary>
        /// Open the database connection
        /// </summary>
        /// <returns>The open connection</returns>
        private OleDbConnection Open()
        {
            // The builder quotes the file path as needed, so paths with spaces or semicolons still
            // form a valid connection string.
            var csb = System.Data.OleDb.OleDbFactory.Instance.CreateConnectionStringBuilder();
            csb.Add("Provider", "Microsoft.Jet.Oledb.4.0");
            csb.Add("Data Source", File.FullName);
            try
            {
                var conn = new OleDbConnection(csb.ConnectionString);
                conn.Open();
                return conn;
            }
            catch (OleDbException ex)
            {
                // The error is logged and then rethrown unchanged, so callers still receive the
                // OleDbException.
                Nlog.Error(ex);
                throw;
            }
        }

        #endregion
    }
}
