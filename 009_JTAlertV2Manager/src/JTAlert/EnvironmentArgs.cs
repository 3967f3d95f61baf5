/*
 * Holds a Callsign, paths for an executable, a configuration directory and an output file, a Debug
 * flag, and Delay and Interval values defaulting to 120 and 3600. DumpArgs writes each at Debug
 * level, so they show only when that level is enabled for the logger.
 */
using NLog;

namespace JTAlertV2.Manager.JTAlert
{
    public class EnvironmentArgs
    {
        public string? Callsign { get; set; }
        public string? AppExe { get; set; }
        public string? ConfigDir { get; set; }
        public string? OutDir { get; set; }
        public string? FileName { get; set; }
        public bool Debug { get; set; }
        public int Delay { get; set; } = 120;
        public int Interval { get; set; } = 3600;

        public void DumpArgs(Logger log)
        {
            log.Debug("Callsign  : {Callsign}", Callsign);
            log.Debug("AppExe    : {AppExe}", AppExe);
            log.Debug("ConfigDir : {ConfigDir}", ConfigDir);
            log.Debug("Interval  : {Interval}", Interval);
            log.Debug("Delay     : {Delay}", Delay);
            log.Debug("OutDir    : {OutDir}", OutDir);
            log.Debug("FileName  : {FileName}", FileName);
            log.Debug("Debug     : {Debug}", Debug);
        }
    }
}
