/*
 * Settings decoded from Play's Init payload. PlayLimit is the minimum number of seconds between
 * plays of the same file, 60 by default. Interval is the number of seconds between device list
 * refreshes, 145 by default. OutDir combined with DevicesFileName gives the path of the device
 * list file.
 */
using NLog;

namespace JTAlertV2.Manager.Audio
{
    public class PlayArgs
    {
        public string? LogDir { get; set; }
        public string? OutDir { get; set; }
        public string? FileName { get; set; }
        public string? DevicesFileName { get; set; }
        public int PlayLimit { get; set; } = 60;
        public bool Debug { get; set; }
        public int Interval { get; set; } = 145;

        public void DumpArgs(Logger log)
        {
            log.Debug("Play Limit  : {PlayLimit}", PlayLimit);
            log.Debug("Log Dir     : {LogDir}", LogDir);
            log.Debug("Out Dir     : {OutDir}", OutDir);
            log.Debug("FileName    : {FileName}", FileName);
            log.Debug("Dev File    : {DevicesFileName}", DevicesFileName);
            log.Debug("Interval    : {Interval}", Interval);
            log.Debug("Debug       : {Debug}", Debug);
        }
    }
}
