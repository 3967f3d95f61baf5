/*
 * Holds the settings that Play deserializes from the Init payload. PlayLimit and Interval are in
 * seconds, with Interval multiplied by 1000 for the timer, and DumpArgs writes each setting to the
 * log at debug level.
 */
namespace JTAlertV2.Services.Audio;

public class PlayArgs
{
    public string LogDir { get; set; }
    public string OutDir { get; set; }
    public string FileName { get; set; }
    public string DevicesFileName { get; set; }

    public int PlayLimit { get; set; } = 60;
    public int Interval { get; set; } = 145;
    public bool Debug { get; set; }

    public void DumpArgs(NLog.Logger log)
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
