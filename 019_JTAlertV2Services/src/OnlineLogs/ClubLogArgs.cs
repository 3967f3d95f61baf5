/*
 * Holds the settings an Init command delivers as JSON: login fields, user agent, where the reply
 * file goes, the endpoint URL, the request timeout in seconds and the debug flag. It can also
 * write all of them to a logger at debug level.
 */
using NLog;

namespace JTAlertV2.Services.OnlineLogs;

public class ClubLogArgs
{
    public string LoginCallsign { get; set; }
    public string LoginPassword { get; set; }
    public string LoginEmail { get; set; }
    public string UserAgent { get; set; }
    public string ResultsFile { get; set; }
    public string LogDir { get; set; }
    /// <summary>Address the requests go to (a test points it at 127.0.0.1).</summary>
    public string Url { get; set; } = "https://clublog.org/realtime.php";
    public int Timeout { get; set; } = 5;
    public bool Debug { get; set; }

    public void DumpArgs(Logger log)
    {
        log.Debug("Login Call  : {LoginCallsign}", LoginCallsign);
        // The password itself is never written: a set value shows as asterisks, and an empty or
        // null one shows blank.
        log.Debug("Login Pass  : {LoginPassword}", string.IsNullOrEmpty(LoginPassword) ? string.Empty : "********");
        log.Debug("Login Email : {LoginEmail}", LoginEmail);
        log.Debug("Timeout     : {Timeout}", Timeout);
        log.Debug("Agent       : {UserAgent}", UserAgent);
        log.Debug("File        : {ResultsFile}", ResultsFile);
        log.Debug("LogDir      : {LogDir}", LogDir);
        log.Debug("Debug       : {Debug}", Debug);
    }
}
