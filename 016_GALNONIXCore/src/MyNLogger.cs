using NLog;

namespace GALNONIX.Core {
    /// <summary>
    /// Named loggers from NLog's shared configuration (the program's NLog.config).
    /// </summary>
    public static class MyNLogger {
        public static Logger LogManager(string name) {
            return NLog.LogManager.GetLogger(name);
        }
    }
}
