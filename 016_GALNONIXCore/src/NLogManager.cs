using System.Collections.Generic;
using System.IO;
using NLog;
using NLog.Config;
using NLog.Targets;

namespace GALNONIX.Core {
    /// <summary>
    /// Loggers that write to their own files under a log folder: one file per logger name
    /// (logDir\name.log), every level from Trace up; callers decide what they log.
    /// </summary>
    public static class NLogManager {
        private static readonly Dictionary<string, LogFactory> Factories = new Dictionary<string, LogFactory>();

        public static Logger Init(string name, string logDir) {
            string dir = Path.GetFullPath(logDir);
            lock (Factories) {
                if (!Factories.TryGetValue(dir, out LogFactory factory)) {
                    Directory.CreateDirectory(dir);
                    var config = new LoggingConfiguration();
                    var file = new FileTarget("file") {
                        FileName = Path.Combine(dir, "${logger}.log"),
                        Layout = "${longdate} ${level:uppercase=true} [${threadid}] ${message}${onexception:${newline}${exception:format=tostring}}"
                    };
                    config.AddRule(LogLevel.Trace, LogLevel.Fatal, file);
                    factory = new LogFactory { Configuration = config };
                    Factories[dir] = factory;
                }
                return factory.GetLogger(name);
            }
        }
    }
}
