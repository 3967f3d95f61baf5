using NLog;

namespace JTAlertV2.Services.OnlineLogs;

public class QrzArgs
{
    /// <summary>
    /// Settings decoded from the Init JSON.
    /// </summary>
    public string ApiKey     { get; set; }
    /// <summary>
    /// Seconds; 5 when the JSON leaves it out.
    /// </summary>
    public int    Timeout    { get; set; } = 5;
    public string UserAgent  { get; set; }
    public string ResultsFile{ get; set; }
    public string LogDir     { get; set; }
    /// <summary>Address the requests go to (a test points it at 127.0.0.1).</summary>
    public string Url        { get; set; } = "https://logbook.qrz.com/api";
    public bool   Debug      { get; set; }

    public void DumpArgs(Logger log)
    {
        // Masked here; an empty key shows as empty.
        log.Debug("ApiKey  : {ApiKey}", string.IsNullOrEmpty(ApiKey) ? string.Empty : "********");
        log.Debug("Timeout : {Timeout}", Timeout);
        log.Debug("Agent   : {UserAgent}", UserAgent);
        log.Debug("File    : {ResultsFile}", ResultsFile);
        log.Debug("LogDir  : {LogDir}",LogDir);
        log.Debug("Debug   : {Debug}", Debug);
    }
}
