/*
 * Looks up callsigns in an XML callbook by posting form data over HTTP, and writes each answer to
 * files that another process reads. Command accepts Init first, whose Base64 JSON fills args and
 * builds the HTTP client, and then runs each Lookup in the background. Lookup takes the session
 * key from memory or from a key file in LogDir, and logs in through NewSessionXml when there is
 * none. Whenever a lookup response carries no key, it logs in again and retries once. The outcome
 * is written to a result file and its text copy, and successful XML also goes to a record file and
 * a per-callsign cache file in XmlDir.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using GALNONIX.Common.Mixed.Net;
using GALNONIX.Common.Mixed.Serialization;
using GALNONIX.Common.Serialization;
using GALNONIX.Common.Strings;
using GALNONIX.Core;
using JTAlertV2.Core;
using Newtonsoft.Json;
using NLog;

namespace JTAlertV2.Services.Callbooks;

public class Qrz : IService, IDisposable
{
    private Logger log;
    /// <summary>
    /// Built by Init with the configured timeout; each later Init disposes it and replaces it.
    /// </summary>
    private HttpClient httpClient;
    /// <summary>
    /// Overwritten from the key file on every lookup where that file exists.
    /// </summary>
    private string? sessionKey;
    /// <summary>
    /// Null until a Base64 Init succeeds, and Command rejects every other command type until then.
    /// </summary>
    private QrzArgs? args;
    private bool isDebugging;

    /// <summary>Initializes a new instance of the <see cref="Qrz" /> class.</summary>
    /// <param name="logDir"></param>
    public Qrz(string logDir)
    {
        log = NLogManager.Init(typeof(Qrz).FullName!, logDir);
        // Writes the process-wide static protocol flags again for each new instance.
        ServicePointManager.SecurityProtocol =
            SecurityProtocolType.Tls |
            SecurityProtocolType.Tls11 |
            SecurityProtocolType.Tls12 |
            SecurityProtocolType.Tls13;
    }

    public void Close()
    {
        LogDebug("Close");
        httpClient?.Dispose();
        FlushLogs();
    }

    public void Command(CmdType type, string value)
    {
        if (args is null && type != CmdType.Init)
        {
            log.Error("Not Instantiated : Command {CmdType} {Value}", type, value);
            return;
        }

        // The Init payload is hidden in the log because it decodes to JSON containing the
        // password.
        LogDebug("Command {CmdType} {Value}", type, type == CmdType.Init ? "********" : value);
        switch (type)
        {
            case CmdType.Init:
                Init(value);
                break;
            case CmdType.Dump:
                DumpArgs();
                break;
            case CmdType.Lookup:
                // The lookup is started without being awaited, so Command returns at once;
                // concurrent lookups share sessionKey and the key file.
                Task.Run(() => Lookup(value)).ConfigureAwait(false);
                break;
            default:
                // Unhandled command types throw out of Command.
                throw new ArgumentOutOfRangeException(nameof(type), type, null);
        }
    }

    private void DumpArgs()
    {
        args?.DumpArgs(log);
    }

    private async void Lookup(string callsign)
    {
        log.Info("Lookup {Callsign}", callsign);

        try
        {
            // Fixed name in LogDir, so the key outlives the process and is shared by every lookup
            // using that directory.
            var keyFile = new FileInfo(Path.Combine(args!.LogDir, "Qrz.key"));
            var resultsFile = new FileInfo(Path.Combine(args.LogDir, args.ResultFile));
            var resultsV2File = new FileInfo(Path.Combine(args.LogDir, args.ResultFile + ".text"));
            var recordFile = new FileInfo(Path.Combine(args.LogDir, args.RecordFile));
            // For example, callsign ABC/P maps to ABC_P_qrz.xml, because a slash cannot appear in
            // a file name.
            var cacheFile = new FileInfo(Path.Combine(args.XmlDir, $"{callsign.Replace("/", "_")}_qrz.xml"));

            if (keyFile.Exists)
                sessionKey = File.ReadAllText(keyFile.FullName);

            if (string.IsNullOrWhiteSpace(sessionKey))
            {
                var newSessionInfo = await NewSessionXml();

                // Login fails when the key is blank or any error is present; the failure is
                // written to both result files and the record file is not touched.
                if (string.IsNullOrWhiteSpace(newSessionInfo.Key) ||
                    !string.IsNullOrWhiteSpace(newSessionInfo.Error))
                {
                    newSessionInfo.WriteToFile(resultsFile);
                    newSessionInfo.WriteToTextFile(resultsV2File, Encoding.UTF8);
                    log.Error("Unable to establish session : {Error}", newSessionInfo.Error);
                    return;
                }

                // Saving the key lets later lookups and restarts skip the login.
                File.WriteAllText(keyFile.FullName, newSessionInfo.Key);
                sessionKey = newSessionInfo.Key;
            }

            var lookupInfo = await LookupCallsign(callsign, sessionKey);

            // A response with no key, including one turned into an Error by an exception in
            // LookupCallsign, is treated as a lost session, so the code logs in again and retries
            // once. An error that arrives together with a key is written out without a retry.
            if (string.IsNullOrWhiteSpace(lookupInfo.Key))
            {
                var newSessionInfo = await NewSessionXml();
                if (string.IsNullOrWhiteSpace(newSessionInfo.Key) ||
                    !string.IsNullOrWhiteSpace(newSessionInfo.Error))
                {
                    newSessionInfo.WriteToFile(resultsFile);
                    newSessionInfo.WriteToTextFile(resultsV2File, Encoding.UTF8);
                    log.Error("Unable to establish session : {Error}", newSessionInfo.Error);
                    return;
                }

                File.WriteAllText(keyFile.FullName, newSessionInfo.Key);
                sessionKey = newSessionInfo.Key;

                // repeat original request
                lookupInfo = await LookupCallsign(callsign, sessionKey);
            }

            lookupInfo.WriteToFile(resultsFile);
            lookupInfo.WriteToTextFile(resultsV2File, Encoding.UTF8);

            // Removed before writing, so a failed lookup leaves no record file from an earlier
            // callsign.
            recordFile.Delete();

            // Only an error-free result is copied to the record file and the per-callsign cache,
            // both as UTF-8.
            if (string.IsNullOrWhiteSpace(lookupInfo.Error))
            {
                File.WriteAllText(recordFile.FullName, lookupInfo.Xml, Encoding.UTF8);
                File.WriteAllText(cacheFile.FullName, lookupInfo.Xml, Encoding.UTF8);
            }
        }
        catch (Exception error)
        {
            log.Error(error, "Performing Callsign Lookup");
        }
    }

    /// <summary>
    /// Posts the session key and callsign as form fields, and returns the XML along with the key
    /// and error values read under session.
    /// </summary>
    private async Task<XmlResult> LookupCallsign(string callsign, string sessionKey)
    {
        try
        {
            // "http://xmldata.qrz.com/xml/134/config.html"
            var data = new Dictionary<string, string>
            {
                { "s", sessionKey }, { "callsign", callsign }
            };
            // FormUrlEncodedContent URL-encodes each name and value, so no manual escaping is
            // needed.
            var content = new FormUrlEncodedContent(data);

            var sw = Stopwatch.StartNew();
            var xml = await HTTPLib.HttpPostAsync(httpClient, args!.Url,
                content, args!.UserAgent, log);
            var key = XmlLib.GetValue(xml, "key", "session");
            var error = XmlLib.GetValue(xml, "error", "session");

            // A response without a key returns an empty result with no Xml, Key or Error, and
            // Lookup reads that as an expired session.
            if (string.IsNullOrEmpty(key))
                return new XmlResult();

            log.Info("Callsign lookup {Elapsed} ms, {Bytes} bytes : {Response}",
                sw.ElapsedMilliseconds, xml.Length, xml);
            return new XmlResult { Xml = xml, Key = key, Error = error };
        }
        catch (Exception e)
        {
            log.Error(e, "Performing Callsign lookup");
            // Exceptions become an Error with an empty Key, which also sends Lookup into a new
            // login and retry.
            return new XmlResult { Error = e.Message };
        }
    }

    /// <summary>
    /// Posts the login name, password and user agent as form fields; Lookup judges success from the
    /// returned Key and Error.
    /// </summary>
    private async Task<XmlResult> NewSessionXml()
    {
        try
        {
            // "http://xmldata.qrz.com/xml/134/config.html"
            var data = new Dictionary<string, string>
            {
                { "username", args!.LoginName },
                { "password", args!.LoginPassword },
                { "agent", args!.UserAgent }
            };
            var content = new FormUrlEncodedContent(data);

            var sw = Stopwatch.StartNew();
            var xml = await HTTPLib.HttpPostAsync(httpClient, args!.Url,
                content, args!.UserAgent, log);
            var key = XmlLib.GetValue(xml, "key", "session");
            var error = XmlLib.GetValue(xml, "error", "session");

            log.Info("Establish session {Elapsed} ms, {Bytes} bytes : {Response}",
                sw.ElapsedMilliseconds, xml.Length, xml);
            return new XmlResult { Xml = xml, Key = key, Error = error };
        }
        catch (Exception e)
        {
            log.Error(e, "Establishing new session");
            return new XmlResult { Error = e.Message };
        }
    }

    /// <summary>
    /// Non-Base64 data is logged and ignored, keeping any earlier args and client.
    /// </summary>
    private void Init(string data)
    {
        if (!StringLib.IsBase64(data))
        {
            log.Error("Init, Not Base64 {Data}", data);
            return;
        }

        var json = StringLib.Base64Decode(data);
        args = Json.JsonDeserialize<QrzArgs>(json, StringEscapeHandling.EscapeHtml);
        // Debug logging follows the JSON flag before the lines below run.
        isDebugging = args.Debug;

        // Info logging always happens, but the password value is masked first.
        log.Info("Init {json}", MaskPassword(json));
        LogDebug("Init {json}", MaskPassword(json));
        DumpArgs();

        // The previous client is disposed first; the timeout is in seconds, so the default 10
        // allows 10 s per request.
        httpClient?.Dispose();
        httpClient = new HttpClient
        {
            Timeout = TimeSpan.FromSeconds(args.Timeout)
        };
    }

    /// <summary>
    /// Every "LoginPassword" string value, including escaped quotes, becomes eight asterisks, e.g.
    /// {"LoginPassword":"p\"w"} turns into {"LoginPassword":"********"}. The key match is
    /// case-sensitive.
    /// </summary>
    private static string MaskPassword(string json)
    {
        return Regex.Replace(json, "(\"LoginPassword\"\\s*:\\s*\")(?:[^\"\\\\]|\\\\.)*\"", "$1********\"");
    }

    public void FlushLogs()
    {
        log.Factory.Flush();
    }

    /// <summary>
    /// The result reads "Initialized : NO" before Init; with debugging on and login name X, it
    /// reads "Initialized * : YES (X)".
    /// </summary>
    public string GetStatus()
    {
        var debugging = isDebugging ? "* " : string.Empty;
        var details = string.Empty;
        if (args is not null && !string.IsNullOrEmpty(args.LoginName))
            details = $"({args.LoginName})";

        var message = $"Initialized {debugging}: " + (args == null ? "NO" : $"YES {details}");

        LogDebug(message);
        return message;
    }

    /// <summary>Log messages that depend on whether debugging is enabled</summary>
    /// <param name="text"></param>
    /// <param name="objects"></param>
    private void LogDebug(string text, params object[] objects)
    {
        //Using extra if only to clean up the code
        if (isDebugging) log.Debug(text, objects);
    }

    /// <summary>
    /// Forwards to the public method so both callers behave the same.
    /// </summary>
    void IService.Debugging(in bool state)
    {
        Debugging(state);
    }

    /// <summary>Enable disable debugging</summary>
    /// <param name="state">Boolean true or false</param>
    [ExcludeFromCodeCoverage]
    public void Debugging(in bool state)
    {
        // Stays in effect until a later Init resets it from the JSON.
        isDebugging = state;
        log.Info($"Debugging : {isDebugging}");
    }

    public void Dispose()
    {
        // Releases only the HTTP client, without the log flush that Close does.
        httpClient?.Dispose();
    }

    public void Start()
    {
        // All work goes through Command, so this throws.
        throw new NotSupportedException();
    }

    public void Stop()
    {
        throw new NotSupportedException();
    }
}
