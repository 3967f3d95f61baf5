using NLog;

namespace JTAlertV2.Services.OnlineLogs;

public class HamQthArgs
{
    /// <summary>
    /// Settings decoded from the Init JSON; names must match its keys.
    /// </summary>
    public string LoginCallsign { get; set; }
    public string LoginPassword { get; set; }
    public string LoginUsername { get; set; }
    /// <summary>
    /// Seconds; 5 when the JSON leaves it out.
    /// </summary>
    public int    Timeout       { get; set; } = 5;
    public string UserAgent     { get; set; }
    public string ResultsFile   { get; set; }
    public string LogDir        { get; set; }
    /// <summary>Address the requests go to (a test points it at 127.0.0.1).</summary>
    public string Url           { get; set; } = "https://www.hamqth.com/qso_realtime.php";
    public bool   Debug         { get; set; }

    public void DumpArgs(Logger log)
    {
        log.Debug("Login Call : {LoginCallsign}", LoginCallsign);
        // The password is masked, and empty stays empty.
        log.Debug("Login Pass : {LoginPassword}", string.IsNullOrEmpty(LoginPassword) ? string.Empty : "********");
        log.Debug("Login User : {LoginUsername}", LoginUsername);
        log.Debug("Timeout    : {Timeout}", Timeout);
        log.Debug("Agent      : {UserAgent}", UserAgent);
        log.Debug("File       : {ResultsFile}", ResultsFile);
        log.Debug("LogDir     : {LogDir}", LogDir);
        log.Debug("Debug      : {Debug}", Debug);
    }
}
