/*
 * Settings object with defaults for the host, port, timeout and Source, plus a method that writes
 * every property to a logger at Debug level.
 */
namespace JTAlertV2.Manager.Service
{
    public class HamSpotsArgs
    {
        public string Callsign { get; set; }
        public string Application { get; set; }
        public string Version { get; set; }
        /// <summary>
        /// Defaults to empty rather than null, so DumpArgs and callers see an empty string when it
        /// is not set.
        /// </summary>
        public string Source { get; set; } = string.Empty;
        public string LogDir { get; set; }
        public string OutDir { get; set; }
        public string FileName { get; set; }
        /// <summary>
        /// The host address, port and Timeout keep these values when a deserializer or caller does
        /// not set them.
        /// </summary>
        public string HostIP { get; set; } = "203.0.113.10";
        public int HostPort { get; set; } = 59605;
        public int Timeout { get; set; } = 5;
        public bool Debug { get; set; }

        public void DumpArgs(NLog.Logger log)
        {
            log.Debug("Callsign : {Callsign}", Callsign);
            log.Debug("App      : {Application}", Application);
            log.Debug("Version  : {Version}", Version);
            log.Debug("Source   : {Source}", Source);
            log.Debug("LogDir   : {LogDir}", LogDir);
            log.Debug("OutDir   : {OutDir}", OutDir);
            log.Debug("FileName : {FileName}", FileName);
            log.Debug("HostIP   : {HostIP}", HostIP);
            log.Debug("HostPort : {HostPort}", HostPort);
            log.Debug("Timeout  : {Timeout}", Timeout);
            log.Debug("Debug    : {Debug}", Debug);
        }
    }
}
