/*
 * Looks up callsigns in an XML callbook over HTTP GET and writes each answer to files that another
 * process reads. Command is the single entry point: an Init carrying Base64 JSON must succeed
 * first, and after that each Lookup runs in the background. Lookup reuses a session id kept in
 * memory and in a key file. It logs in again through NewSessionXml when there is no id or when the
 * server reports the session expired, then retries once. Every outcome goes to a result file and a
 * text copy in LogDir, and successful XML also goes to a record file and a per-callsign cache file
 * in XmlDir.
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

public class HamQth : IService, IDisposable
{
    /// <summary>
    /// Created in the constructor; LogDebug writes to it only while isDebugging is set.
    /// </summary>
    private Logger log;
    /// <summary>
    /// Created by Init with the configured timeout, and replaced by each later Init after the old
    /// client is disposed.
    /// </summary>
    private HttpClient httpClient;
    /// <summary>
    /// Last session id used; Lookup overwrites it from the key file whenever that file exists, so
    /// the file, not this field, decides which id is sent.
    /// </summary>
    private string? sessionKey;
    /// <summary>
    /// Null until an Init with valid Base64 succeeds; while it is null, Command refuses every
    /// command type except Init.
    /// </summary>
    private HamQthArgs? args;
    private bool isDebugging;

    /// <summary>Initializes a new instance of the <see cref="HamQth" /> class.</summary>
    /// <param name="logDir"></param>
    public HamQth(string logDir)
    {
        log = NLogManager.Init(typeof(HamQth).FullName!, logDir);
        // Sets the process-wide static protocol flags, so every constructed instance writes the
        // same value again.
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

        // The Init value is masked because its decoded JSON carries the login password.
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
                // Starts the lookup without waiting, so Command returns at once; overlapping
                // lookups share sessionKey and the key file.
                Task.Run(() => Lookup(value)).ConfigureAwait(false);
                break;
            default:
                // Any other command type throws back to the caller.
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
            // The key file name is fixed, so the session id survives restarts and is shared by all
            // lookups that use the same LogDir.
            var keyFile = new FileInfo(Path.Combine(args!.LogDir, "HamQth.key"));
            var resultsFile = new FileInfo(Path.Combine(args.LogDir, args.ResultFile));
            var resultsV2File = new FileInfo(Path.Combine(args.LogDir, args.ResultFile + ".text"));
            var recordFile = new FileInfo(Path.Combine(args.LogDir, args.RecordFile));
            // Slashes become underscores so the cache name stays a single file name, e.g. ABC/P
            // gives ABC_P_hamqth.xml.
            var cacheFile = new FileInfo(Path.Combine(args.XmlDir, $"{callsign.Replace("/", "_")}_hamqth.xml"));

            if (keyFile.Exists)
                sessionKey = File.ReadAllText(keyFile.FullName);

            if (string.IsNullOrWhiteSpace(sessionKey))
            {
                var newSessionInfo = await NewSessionXml();
                // A blank key or any error text counts as failure; the failure result is written
                // to both result files so the reader sees why, and the record file is left as it
                // was.
                if (string.IsNullOrWhiteSpace(newSessionInfo.Key) ||
                    !string.IsNullOrWhiteSpace(newSessionInfo.Error))
                {
                    newSessionInfo.WriteToFile(resultsFile);
                    newSessionInfo.WriteToTextFile(resultsV2File, Encoding.UTF8);
                    log.Error("Unable to establish session : {Error}", newSessionInfo.Error);
                    return;
                }

                // The key is persisted before use so later lookups and restarts skip the login.
                File.WriteAllText(keyFile.FullName, newSessionInfo.Key);
                sessionKey = newSessionInfo.Key;
            }

            var lookupInfo = await LookupCallsign(callsign, sessionKey);
            // Only this exact error text triggers a new login and one retry; any other error,
            // including an exception turned into Error by LookupCallsign, is written out as the
            // result.
            if (lookupInfo.Error == "Session does not exist or expired")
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

            // Deleting first means a failed lookup leaves no record file, so no record from an
            // earlier callsign remains behind.
            recordFile.Delete();

            if (string.IsNullOrWhiteSpace(lookupInfo.Error))
            {
                // Only error-free responses reach the record and cache files, both written as
                // UTF-8.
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
    /// Sends one GET with the session id, callsign and program name URL-encoded in the query
    /// string, and returns the raw XML with the session_id and error values that XmlLib.GetValue
    /// reads under session.
    /// </summary>
    private async Task<XmlResult> LookupCallsign(string callsign, string sessionKey)
    {
        try
        {
            var queryString =
                $"?id={WebUtility.UrlEncode(this.sessionKey)}" +
                $"&callsign={WebUtility.UrlEncode(callsign)}" +
                $"&prg={WebUtility.UrlEncode(args!.UserAgent)}";

            var sw = Stopwatch.StartNew();
            var xml = await HTTPLib.HttpGetAsync(httpClient, args!.Url,
                queryString, args!.UserAgent, log);
            var key = XmlLib.GetValue(xml, "session_id", "session");
            var error = XmlLib.GetValue(xml, "error", "session");

            // On an error response only Error is filled, so Xml and Key stay empty and the success
            // log line is skipped.
            if (!string.IsNullOrEmpty(error))
                return new XmlResult { Error = error };

            log.Info("Callsign lookup {Elapsed} ms, {Bytes} bytes : {Response}",
                sw.ElapsedMilliseconds, xml.Length, xml);
            return new XmlResult { Xml = xml, Key = key, Error = error };
        }
        catch (Exception e)
        {
            // Network and parse failures become an Error result instead of an exception, so Lookup
            // receives a value to write out.
            log.Error(e, "Performing Callsign lookup");
            return new XmlResult { Error = e.Message };
        }
    }

    /// <summary>
    /// Logs in with the configured name and password in the query string and returns the XML,
    /// session id and error without judging them; Lookup decides success from Key and Error.
    /// </summary>
    private async Task<XmlResult> NewSessionXml()
    {
        try
        {
            //?u=<callsign|name>&p=<secret>
            var queryString =
                $"?u={WebUtility.UrlEncode(args!.LoginName)}" +
                $"&p={WebUtility.UrlEncode(args!.LoginPassword)}";

            var sw = Stopwatch.StartNew();
            var xml = await HTTPLib.HttpGetAsync(httpClient, args!.Url,
                queryString, args!.UserAgent, log);
            var key = XmlLib.GetValue(xml, "session_id", "session");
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
    /// Decodes the Base64 JSON into args; input that is not Base64 is logged and ignored, which
    /// leaves any earlier args and HTTP client in place.
    /// </summary>
    private void Init(string data)
    {
        if (!StringLib.IsBase64(data))
        {
            log.Error("Init, Not Base64 {Data}", data);
            return;
        }

        var json = StringLib.Base64Decode(data);
        args = Json.JsonDeserialize<HamQthArgs>(json, StringEscapeHandling.EscapeHtml);
        // The Debug flag from the JSON takes effect at once, so the log lines below already honour
        // it.
        isDebugging = args.Debug;

        // Logged at Info level whatever the debug setting, with the password masked.
        log.Info("Init {json}", MaskPassword(json));
        LogDebug("Init {json}", MaskPassword(json));
        DumpArgs();

        // The old client is disposed before it is replaced; the timeout is in seconds, e.g. 10
        // gives a 10 s request limit.
        httpClient?.Dispose();
        httpClient = new HttpClient
        {
            Timeout = TimeSpan.FromSeconds(args.Timeout)
        };
    }

    /// <summary>
    /// Replaces the string value of every "LoginPassword" key with eight asterisks, allowing spaces
    /// around the colon and escaped quotes inside. For example, {"LoginPassword" : "a\"b"} becomes
    /// {"LoginPassword" : "********"}. The key must match exactly, including case.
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
    /// For example, with debugging on and a login name of X, the result is "Initialized * : YES
    /// (X)"; with no args and debugging off, it is "Initialized : NO".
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
    /// The explicit interface member forwards to the public Debugging, so both paths share one
    /// implementation.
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
        // Overrides the Debug value set by Init until the next Init.
        isDebugging = state;
        log.Info($"Debugging : {isDebugging}");
    }

    public void Dispose()
    {
        // Only releases the HTTP client; Close also flushes the logs.
        httpClient?.Dispose();
    }

    public void Start()
    {
        // The service acts only through Command, so Start and Stop throw.
        throw new NotSupportedException();
    }

    public void Stop()
    {
        throw new NotSupportedException();
    }
}
