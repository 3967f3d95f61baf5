/*
 * Performs callsign lookups against a remote XML service, driven by text commands. Init supplies
 * Base64-encoded JSON settings, Dump logs them and Lookup fetches one callsign on a background
 * task. A session key is kept in a key file in the log directory and reused across lookups; when a
 * lookup returns no key, a new session is requested once and the lookup repeated. Each outcome is
 * written to a result file and a .text companion, and a successful reply is also saved as a record
 * file and a per-callsign cache file. Commands other than Init are refused until Init has set the
 * arguments.
 */
using Newtonsoft.Json;
using NLog;

namespace JTAlertV2.Manager.Xml;

using System.Diagnostics;
using System.Text;
using GALNONIX.Common.Mixed.Net;
using GALNONIX.Common.Mixed.Serialization;
using GALNONIX.Common.Serialization;
using GALNONIX.Common.Strings;
using GALNONIX.Core;

internal class Qrz
{
    /// <summary>
    /// Static, so all instances share the logger created by the most recently constructed one.
    /// </summary>
    private static Logger log = null!;

    private HttpClient? httpClient;
    private string? sessionKey;
    private QrzArgs? args;
    private bool isDebugging;

    public Qrz(string logDir)
    {
        log = NLogManager.Init(typeof(Qrz).FullName!, logDir);

        // This sets the allowed TLS versions for the whole process, not just this instance.
        System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls
                                                          | System.Net.SecurityProtocolType.Tls11
                                                          | System.Net.SecurityProtocolType.Tls12
                                                          | System.Net.SecurityProtocolType.Tls13;
    }

    public void Close()
    {
        LogDebug("Close");
        httpClient?.Dispose();
        FlushLogs();
    }

    public void Command(CmdType type, string value)
    {
        // Until Init has set args, only Init is accepted; anything else is logged and ignored.
        if (args == null && type != CmdType.Init)
        {
            log.Error("Not Instantiated : Command {CmdType} {Value}", type, value);
            return;
        }

        // The Init value carries the encoded password, so it is masked in the debug log.
        LogDebug("Command {CmdType} {Value}", type, type == CmdType.Init ? "********" : value);

        switch (type)
        {
            case CmdType.Init:
                Init(value);
                return;

            case CmdType.Dump:
                DumpArgs();
                return;

            case CmdType.Lookup:
                // The lookup runs on the thread pool and is not awaited, so Command returns at
                // once. Lookup catches and logs its own failures.
                _ = Task.Run(() => Lookup(value)).ConfigureAwait(false);
                return;

            default:
                throw new ArgumentOutOfRangeException(nameof(type), type, null);
        }
    }

    private void DumpArgs()
    {
        args?.DumpArgs(log);
    }

    /// <summary>
    /// The key file is read on every call, so a key written by another instance or an earlier run
    /// is picked up.
    /// </summary>
    private async void Lookup(string callsign)
    {
        log.Info("Lookup {Callsign}", callsign);

        try
        {
            var keyFile = new FileInfo(Path.Combine(args!.LogDir, "Qrz.key"));
            var resultsFile = new FileInfo(Path.Combine(args.LogDir, args.ResultFile));
            var resultsV2File = new FileInfo(Path.Combine(args.LogDir, args.ResultFile + ".text"));
            var recordFile = new FileInfo(Path.Combine(args.LogDir, args.RecordFile));
            // Slashes become underscores, so AB1/CD2 is cached as AB1_CD2_qrz.xml in the XML
            // directory.
            var cacheFile = new FileInfo(Path.Combine(args.XmlDir, callsign.Replace("/", "_") + "_qrz.xml"));

            if (keyFile.Exists)
            {
                sessionKey = File.ReadAllText(keyFile.FullName);
            }

            // On a login failure both result files are overwritten with the login response and its
            // error before returning.
            if (string.IsNullOrWhiteSpace(sessionKey))
            {
                var r = await NewSessionXml();
                if (string.IsNullOrWhiteSpace(r.Key) || !string.IsNullOrWhiteSpace(r.Error))
                {
                    r.WriteToFile(resultsFile);
                    r.WriteToTextFile(resultsV2File, Encoding.UTF8);
                    log.Error("Unable to establish session : {Error}", r.Error);
                    return;
                }
                File.WriteAllText(keyFile.FullName, r.Key);
                sessionKey = r.Key;
            }

            var x = await LookupCallsign(callsign, sessionKey);
            // A reply with no key covers both an expired session and a failed request:
            // LookupCallsign then returns either an unfilled result or one with only Error set.
            // Either way, one fresh login and one retry follow, with no further retries.
            if (string.IsNullOrWhiteSpace(x.Key))
            {
                var r = await NewSessionXml();
                if (string.IsNullOrWhiteSpace(r.Key) || !string.IsNullOrWhiteSpace(r.Error))
                {
                    r.WriteToFile(resultsFile);
                    r.WriteToTextFile(resultsV2File, Encoding.UTF8);
                    log.Error("Unable to establish session : {Error}", r.Error);
                    return;
                }

                File.WriteAllText(keyFile.FullName, r.Key);
                sessionKey = r.Key;
                x = await LookupCallsign(callsign, sessionKey);
            }

            x.WriteToFile(resultsFile);
            x.WriteToTextFile(resultsV2File, Encoding.UTF8);
            // The record file is removed before the outcome is checked, so afterwards it exists
            // only when this lookup succeeded without an error.
            recordFile.Delete();

            if (string.IsNullOrWhiteSpace(x.Error))
            {
                File.WriteAllText(recordFile.FullName, x.Xml, Encoding.UTF8);
                File.WriteAllText(cacheFile.FullName, x.Xml, Encoding.UTF8);
            }
        }
        catch (Exception e)
        {
            log.Error(e, "Performing Callsign Lookup");
        }
    }

    /// <summary>
    /// Posts the session key and callsign. A reply with no session key yields a new XmlResult with
    /// no values assigned, which Lookup treats as a reason to log in again.
    /// </summary>
    private async Task<XmlResult> LookupCallsign(string callsign, string sessionKey)
    {
        try
        {
            var formContent = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { "s", sessionKey },
                { "callsign", callsign }
            });

            var sw = Stopwatch.StartNew();

            var response = await HTTPLib.HttpPostAsync(httpClient!, "https://xmldata.qrz.com/xml/current/",
                formContent, args!.UserAgent, log);

            var xml = response;

            var key = XmlLib.GetValue(xml, "key", "session");
            var error = XmlLib.GetValue(xml, "error", "session");

            if (string.IsNullOrEmpty(key))
            {
                return new XmlResult();
            }

            log.Info("Callsign lookup {Elapsed} ms, {Bytes} bytes : {Response}", sw.ElapsedMilliseconds, xml.Length, xml);

            var r = new XmlResult
            {
                Xml = xml,
                Key = key,
                Error = error
            };

            return r;
        }
        catch (Exception e)
        {
            log.Error(e, "Performing Callsign lookup");
            return new XmlResult { Error = e.Message };
        }
    }

    /// <summary>
    /// Logs in with the stored name, password and agent. The key and any error are read from the
    /// session element of the reply.
    /// </summary>
    private async Task<XmlResult> NewSessionXml()
    {
        try
        {
            var formContent = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { "username", args!.LoginName },
                { "password", args.LoginPassword },
                { "agent", args.UserAgent }
            });

            var sw = Stopwatch.StartNew();

            var response = await HTTPLib.HttpPostAsync(httpClient!, "https://xmldata.qrz.com/xml/current/",
                formContent, args.UserAgent, log);

            var xml = response;

            var key = XmlLib.GetValue(xml, "key", "session");
            var error = XmlLib.GetValue(xml, "error", "session");

            log.Info("Establish session {Elapsed} ms, {Bytes} bytes : {Response}", sw.ElapsedMilliseconds, xml.Length, xml);

            var r = new XmlResult
            {
                Xml = xml,
                Key = key,
                Error = error
            };

            return r;
        }
        catch (Exception e)
        {
            log.Error(e, "Establishing new session");
            return new XmlResult { Error = e.Message };
        }
    }

    /// <summary>
    /// Expects Base64 text wrapping JSON for QrzArgs. Non-Base64 input is logged and leaves any
    /// earlier settings and client in place.
    /// </summary>
    private void Init(string data)
    {
        if (!StringLib.IsBase64(data))
        {
            log.Error("Init, Not Base64 {Data}", data);
            return;
        }

        var j = StringLib.Base64Decode(data);

        args = Json.JsonDeserialize<QrzArgs>(j, StringEscapeHandling.EscapeNonAscii);
        isDebugging = args.Debug;
        log.Info("Init");
        LogDebug("Init");
        DumpArgs();

        // Replacing the client applies the new Timeout in seconds; QrzArgs starts it at 10, which
        // stays when the JSON omits it.
        httpClient?.Dispose();
        httpClient = new HttpClient
        {
            Timeout = TimeSpan.FromSeconds(args.Timeout)
        };
    }

    public void FlushLogs()
    {
        log.Factory.Flush();
    }

    /// <summary>
    /// Example: after Init with login name abc and debugging on, this returns "Initialized * : YES
    /// (abc)". Before Init it returns "Initialized : NO".
    /// </summary>
    public string GetStatus()
    {
        var dbg = isDebugging ? "* " : string.Empty;
        var name = string.Empty;
        if (args != null && !string.IsNullOrEmpty(args.LoginName))
        {
            name = "(" + args.LoginName + ")";
        }

        var status = $"Initialized " + dbg + ": " + (args == null ? "NO" : "YES " + name);
        LogDebug(status);

        return status;
    }

    /// <summary>
    /// Output depends on isDebugging, which Init sets from args.Debug and Debugging can change
    /// later.
    /// </summary>
    private void LogDebug(string text, params object[] objects)
    {
        if (isDebugging)
        {
            log.Debug(text, objects);
        }
    }

    public void Debugging(in bool state)
    {
        isDebugging = state;
        log.Info($"Debugging : {isDebugging}");
    }
}

public class QrzArgs
{
    public string LoginName { get; set; } = null!;
    public string LoginPassword { get; set; } = null!;
    public int Timeout { get; set; } = 10;
    public string UserAgent { get; set; } = null!;
    public string ResultFile { get; set; } = null!;
    public string RecordFile { get; set; } = null!;
    public string LogDir { get; set; } = null!;
    public string XmlDir { get; set; } = null!;
    public bool Debug { get; set; }

    /// <summary>
    /// The password itself is not written; only whether one is set shows, as asterisks or an empty
    /// value.
    /// </summary>
    public void DumpArgs(Logger log)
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
