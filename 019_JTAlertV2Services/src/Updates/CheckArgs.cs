using NLog;

namespace JTAlertV2.Services.Updates;

/// <summary>
/// Init builds this from JSON; any key the JSON leaves out keeps the default set here.
/// </summary>
public class CheckArgs
{
    /// <summary>
    /// Sent in the encrypted query as Info.Call.
    /// </summary>
    public string Callsign { get; set; }

    /// <summary>Version of this program (must be x.x.x.x).</summary>
    public string Version { get; set; }

    /// <summary>Local directory that Logs are written to.</summary>
    public string LogDir { get; set; }

    /// <summary>Directory where Downloads are written.</summary>
    public string OutDir { get; set; }

    /// <summary>Name of the old downloaded file.</summary>
    public string FileNameOld { get; set; } = "versions.ini";

    /// <summary>Name of the new downloaded file.</summary>
    public string FileNameNew { get; set; } = "AppVersions.ini";

    /// <summary>Holds the name of the Logger.</summary>
    public string Logger { get; set; }

    /// <summary>Holds the name of the Application.</summary>
    public string Application { get; set; }

    /// <summary>User Agent header value.</summary>
    public string UserAgent { get; set; }

    /// <summary>Address the update check goes to (a test points it at 127.0.0.1).</summary>
    public string Url { get; set; } = "https://updates.example/php/getUpdatesV7.php";

    /// <summary>Interval period in seconds.</summary>
    public int Interval { get; set; } = 3600;

    /// <summary>The timeout in seconds.</summary>
    public int Timeout { get; set; } = 5;

    /// <summary>True to start timer now, otherwise False.</summary>
    public bool AutoStart { get; set; }

    /// <summary>True to show debug messages, otherwise False.</summary>
    public bool Debug { get; set; }

    /// <summary>
    /// This writes through log.Debug directly, so whether it appears depends on the NLog level, not
    /// on Check's debugging flag.
    /// </summary>
    public void DumpArgs(Logger log)
    {
        log.Debug("Callsign    : {Callsign}", Callsign);
        log.Debug("Version     : {Version}", Version);
        log.Debug("Application : {Application}", Application);
        log.Debug("Logger      : {Logger}", Logger);
        log.Debug("LogDir      : {LogDir}", LogDir);
        log.Debug("OutDir      : {OutDir}", OutDir);
        log.Debug("FileNameOld : {FileName}", FileNameOld);
        log.Debug("FileNameNew : {FileName}", FileNameNew);
        log.Debug("Interval    : {Interval}", Interval);
        log.Debug("Timeout     : {Timeout}", Timeout);
        log.Debug("Agent       : {Timeout}", UserAgent);
        log.Debug("AutoStart   : {AutoStart}", AutoStart);
        log.Debug("Debug       : {Debug}", Debug);
    }
}
