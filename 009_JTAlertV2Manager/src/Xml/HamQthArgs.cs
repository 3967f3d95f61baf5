/*
 * Settings that Init deserializes from JSON for the HamQth lookup. ResultFile and RecordFile are
 * file names combined with LogDir, and the per-callsign cache goes into XmlDir. Timeout is in
 * seconds and defaults to 10 when the JSON omits it.
 */
using NLog;

namespace JTAlertV2.Manager.Xml;

public class HamQthArgs
{
    public string   LoginName     { get; set; }
    public string   LoginPassword { get; set; }
    public int      Timeout       { get; set; } = 10;
    public string   UserAgent     { get; set; }
    public string   ResultFile    { get; set; }
    public string   RecordFile    { get; set; }
    public string   LogDir        { get; set; }
    public string   XmlDir        { get; set; }
    public bool     Debug         { get; set; }

    public void DumpArgs(Logger log)
    {
        log.Debug("Login Name  : {LoginName}",    LoginName);
        // Logs asterisks when a password is set and an empty value when none is set, so the
        // password itself never reaches the log.
        log.Debug("Login Pass  : {LoginPassword}",string.IsNullOrEmpty(LoginPassword) ? string.Empty : "********");
        log.Debug("Timeout     : {Timeout}",      Timeout);
        log.Debug("Agent       : {UserAgent}",    UserAgent);
        log.Debug("Result File : {ResultFile}",   ResultFile);
        log.Debug("Record File : {RecordFile}",   RecordFile);
        log.Debug("Log Dir     : {LogDir}",       LogDir);
        log.Debug("Xml Dir     : {XmlDir}",       XmlDir);
        log.Debug("Debug       : {Debug}",        Debug);
    }
}
