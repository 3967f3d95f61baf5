/*
 * Holds one logbook connection's settings: a file path, a TCP port, an IP address and a log type,
 * each a read-write property over its own private field.
 */
namespace GALNONIX.Logbooks.DXKeeper
{
    public class LogConfig
    {
        public LogConfig()
        {

        }

        private string file;
        private int port;
        private string ip;
        private LogType logType;

        public string File { get => file; set => file = value; }
        public int Port { get => port; set => port = value; }
        public string IP { get => ip; set => ip = value; }
        public LogType LogType { get => logType; set => logType = value; }
    }
}
