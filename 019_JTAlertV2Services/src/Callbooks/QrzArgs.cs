/*
 * Carries the settings for the form-posting callbook client, filled by Init from JSON keys with
 * these exact names. DumpArgs writes them to the log at Debug level with the password replaced.
 */
using System.Diagnostics.CodeAnalysis;
using NLog;

namespace JTAlertV2.Services.Callbooks;

[ExcludeFromCodeCoverage]
public class QrzArgs
{
    public string LoginName { get; set; } = null!;
    /// <summary>
    /// The name must stay as it is, because the client's MaskPassword regex looks for the literal
    /// LoginPassword key.
    /// </summary>
    public string LoginPassword { get; set; } = null!;
    /// <summary>
    /// Timeout in seconds for the HTTP client; the default is 10.
    /// </summary>
    public int Timeout { get; set; } = 10;
    public string UserAgent { get; set; } = null!;
    public string ResultFile { get; set; } = null!;
    public string RecordFile { get; set; } = null!;
    /// <summary>
    /// Directory for the key, result and record files; XmlDir receives the cache files.
    /// </summary>
    public string LogDir { get; set; } = null!;
    public string XmlDir { get; set; } = null!;
    /// <summary>Address the requests go to (a test points it at 127.0.0.1).</summary>
    public string Url { get; set; } = "https://xmldata.qrz.com/xml/current/";
    public bool Debug { get; set; }

    /// <summary>Dumps the args to NLog</summary>
    /// <param name="log"></param>
    public void DumpArgs(ILogger log)
    {
        log.Debug("Login Name  : {LoginName}", LoginName);
        log.Debug("Login Pass  : {LoginPassword}", string.IsNullOrEmpty(LoginPassword) ? string.Empty : "********");
        log.Debug("Timeout     : {Timeout}", Timeout);
        log.Debug("Agent       : {UserAgent}", UserAgent);
        log.Debug("Result File : {ResultFile}", ResultFile);
        log.Debug("Record File : {RecordFile}", RecordFile);
        log.Debug("Log Dir     : {LogDir}", LogDir);
        log.Debug("Xml Dir     : {XmlDir}", XmlDir);
        log.Debug("Debug       : {Debug}", Debug);
    }
}
