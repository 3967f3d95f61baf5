using System;
using System.IO;
using GALNONIX.Common;
using GALNONIX.Common.Strings;

namespace GALNONIX.Logbooks
{
    /// <summary>
    /// Where Log4OM v1 keeps its settings: %APPDATA%\Log4OM\config.xml holds the log file
    /// (&lt;logfile&gt;) and the UDP inbound address (&lt;udpinboundip&gt;, &lt;udpinboundport&gt;);
    /// status.xml beside it holds &lt;dbstatus&gt;. Names of folder, files and elements are guesses:
    /// nothing in the code gives them. Like ACLogLib, a missing file or value gives null, 0 or "".
    /// </summary>
    public static class Log4OMv1Lib
    {
        public static DirectoryInfo ConfigDir()
        {
            try
            {
                string fPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Log4OM");
                if (Directory.Exists(fPath))
                    return new DirectoryInfo(fPath);
            }
            catch (Exception)
            {
            }
            return null;
        }

        public static FileInfo ConfigFile() => FileIn(ConfigDir(), "config.xml");

        public static FileInfo StatusFile() => FileIn(ConfigDir(), "status.xml");

        public static FileInfo SQLiteLogFile()
        {
            string fPath = Value(ConfigFile(), "logfile");
            return File.Exists(fPath) ? new FileInfo(fPath) : null;
        }

        public static string DBStatus() => Value(StatusFile(), "dbstatus");

        /// <summary>
        /// Log4OM runs beside this program, so an unset address means the local machine.
        /// </summary>
        public static string InboundUdpIP()
        {
            string ip = Value(ConfigFile(), "udpinboundip");
            return string.IsNullOrWhiteSpace(ip) ? "127.0.0.1" : ip;
        }

        /// <summary>
        /// 0 when unset, so a send fails rather than going to a guessed port.
        /// </summary>
        public static int InboundUdpPort() => NumberLib.ParseIntSafe(Value(ConfigFile(), "udpinboundport"), 0);

        static FileInfo FileIn(DirectoryInfo dir, string name)
        {
            return dir != null && File.Exists(Path.Combine(dir.FullName, name)) ? new FileInfo(Path.Combine(dir.FullName, name)) : null;
        }

        static string Value(FileInfo file, string key)
        {
            try
            {
                return file == null ? string.Empty : XmlLib.GetValue(File.ReadAllText(file.FullName), key) ?? string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
