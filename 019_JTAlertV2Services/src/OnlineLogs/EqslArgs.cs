using NLog;

namespace JTAlertV2.Services.OnlineLogs;

public class EqslArgs
{
    /// <summary>
    /// Settings decoded from the JSON sent with Init; names must match its keys.
    /// </summary>
    public string LoginCallsign { get; set; }
    public string LoginPassword { get; set; }
    public string QthNickname   { get; set; }
    /// <summary>
    /// Used when the JSON leaves it out; whole seconds.
    /// </summary>
    public int    Timeout       { get; set; } = 5;
    public string UserAgent     { get; set; }
    public string ResultsFile   { get; set; }
    public string LogDir        { get; set; }
    /// <summary>Address the requests go to (a test points it at 127.0.0.1).</summary>
    public string Url           { get; set; } = "https://www.eqsl.cc/qslcard/importADIF.cfm";
    public bool   Debug         { get; set; }

    public void DumpArgs(Logger log)
    {
        log.Debug("Login Call : {LoginCallsign}", LoginCallsign);
        // The password is masked; an empty one shows as empty, so its absence is still visible.
        log.Debug("Login Pass : {LoginPassword}", string.IsNullOrEmpty(LoginPassword) ? string.Empty : "********");
        log.Debug("QTH Nick   : {QthNickname}", QthNickname);
        log.Debug("Timeout    : {Timeout}", Timeout);
        log.Debug("Agent      : {UserAgent}", UserAgent);
        log.Debug("File       : {ResultsFile}", ResultsFile);
        log.Debug("LogDir     : {LogDir}", LogDir);
        log.Debug("Debug      : {Debug}", Debug);
    }
}
