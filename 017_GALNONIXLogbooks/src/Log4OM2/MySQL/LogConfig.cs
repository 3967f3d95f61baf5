/*
 * Groups the connection details for a logbook database: credentials, database name, port, address
 * and a LogType from ILogbook.
 */
using static GALNONIX.Logbooks.ILogbook;

namespace GALNONIX.Logbooks.Log4OM2.MySQL
{
    public class LogConfig
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public string DbName { get; set; }
        public int Port { get; set; }
        public string IP { get; set; }
        public LogType LogType { get; set; }
    }
}
