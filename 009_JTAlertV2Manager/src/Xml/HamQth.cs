/*
 * Looks up callsigns against the HamQth XML service, driven by commands. Init must come first: it
 * decodes base64 JSON settings into args and creates the HTTP client. Until then every other
 * command is refused. A Lookup runs on a background task. It takes a session key from a key file
 * or by logging in, queries the callsign, and retries once with a fresh session when the service
 * reports an expired one. The outcome is written as BSON and text result files, and on success the
 * raw XML also goes to a record file and a per-callsign cache file. sessionKey, args and
 * httpClient are shared by all lookups.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using GALNONIX.Common.Mixed.Net;
using GALNONIX.Common.Mixed.Serialization;
using GALNONIX.Common.Serialization;
using GALNONIX.Common.Strings;
using GALNONIX.Core;
using Newtonsoft.Json;
using NLog;

namespace JTAlertV2.Manager.Xml;

internal class HamQth
{
    /// <summary>
    /// Static, so each new instance replaces the logger for all instances.
    /// </summary>
    private static Logger log;

    private          HttpClient  httpClient;
    private          string      sessionKey;
    private          HamQthArgs  args;
    private          bool        isDebugging;

    public HamQth(string logDir)
    {
        log = NLogManager.Init(typeof(HamQth).FullName, logDir);
        // Sets a process-wide setting, so it affects every connection in the process, not only
        // this class.
        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls
                                               | SecurityProtocolType.Tls11
                                               | SecurityProtocolType.Tls12
                                               | SecurityProtocolType.Tls13;
    }

    public void Close()
    {
        LogDebug("Close", Array.Empty<object>());
        // Does not clear args, so later commands are still accepted after Close.
        httpClient?.Dispose();
        FlushLogs();
    }

    public void Command(CmdType type, string value)
    {
        if (args == null && type != CmdType.Init)
        {
            log.Error("Not Instantiated : Command {CmdType} {Value}", type, value);
            return;
        }
        // The Init payload holds the login credentials, so it is masked in the log.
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
                // Fire-and-forget: Command returns at once and does not wait for the result.
                // Several lookups can run at the same time and share sessionKey and the same
                // output files.
                Task.Run(() => { Lookup(value); }).ConfigureAwait(false);
                break;
            default:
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
            FileInfo keyFile         = new FileInfo(Path.Combine(args.LogDir, "HamQth.key"));
            FileInfo resultsFile     = new FileInfo(Path.Combine(args.LogDir, args.ResultFile));
            FileInfo resultsV2File   = new FileInfo(Path.Combine(args.LogDir, args.ResultFile + ".text"));
            FileInfo recordFile      = new FileInfo(Path.Combine(args.LogDir, args.RecordFile));
            // Slashes in the callsign are replaced so they are not read as folders, e.g.
            // "EA8/K1ABC" becomes "EA8_K1ABC_hamqth.xml".
            FileInfo cacheFile       = new FileInfo(Path.Combine(args.XmlDir, callsign.Replace("/", "_") + "_hamqth.xml"));

            if (keyFile.Exists)
            {
                // A stored key overrides the one in memory, so a key written by an earlier run or
                // lookup is reused.
                sessionKey = File.ReadAllText(keyFile.FullName);
            }

            if (string.IsNullOrWhiteSpace(sessionKey))
            {
                var xml = await NewSessionXml();
                // Fails when no key came back or an error was reported. The failure is still
                // written to the result files so their reader sees it.
                if (string.IsNullOrWhiteSpace(xml.Key) || !string.IsNullOrWhiteSpace(xml.Error))
                {
                    xml.WriteToFile(resultsFile);
                    xml.WriteToTextFile(resultsV2File, Encoding.UTF8);
                    log.Error("Unable to establish session : {Error}", xml.Error);
                    return;
                }
                // The new key is saved so later lookups and runs can skip the login.
                File.WriteAllText(keyFile.FullName, xml.Key);
                sessionKey = xml.Key;
            }


            var lookupXml = await LookupCallsign(callsign, sessionKey);

            // if we failed with invalid session, perform new session and retry
            if (lookupXml.Error == "Session does not exist or expired")
            {
                var xml = await NewSessionXml();
                if (xml.Error == "Session does not exist or expired")
                {
                    xml.WriteToFile(resultsFile);
                    xml.WriteToTextFile(resultsV2File, Encoding.UTF8);
                    log.Error("Unable to establish session : {Error}", xml.Error);
                    return;
                }
                File.WriteAllText(keyFile.FullName, xml.Key);
                sessionKey = xml.Key;

                var lookupXml2 = await LookupCallsign(callsign, sessionKey);
                lookupXml = lookupXml2;
            }

            lookupXml.WriteToFile(resultsFile);
            lookupXml.WriteToTextFile(resultsV2File, Encoding.UTF8);
            // The old record is removed first, so a failed lookup leaves no record from an earlier
            // callsign.
            recordFile.Delete();

            if (string.IsNullOrWhiteSpace(lookupXml.Error))
            {
                File.WriteAllText(recordFile.FullName, lookupXml.Xml, Encoding.UTF8);
                File.WriteAllText(cacheFile.FullName, lookupXml.Xml, Encoding.UTF8);
            }
        }
        catch (Exception e)
        {
            log.Error(e, "Performing Callsign Lookup");
        }
    }

    private async Task<XmlResult> LookupCallsign(string callsign, string sessionKey)
    {
        try
        {
            // The key is URL-encoded together with the callsign and the program name taken from
            // UserAgent.
            string reqStr = "?id="       + WebUtility.UrlEncode(this.sessionKey) +
                            "&callsign=" + WebUtility.UrlEncode(callsign)+ 
                            "&prg="      + WebUtility.UrlEncode(args.UserAgent);

            const string url = Common.HamQthXmlUrl;
            var sw           = System.Diagnostics.Stopwatch.StartNew();
            var xmlStr       = await HTTPLib.HttpGetAsync(httpClient, url, reqStr, args.UserAgent, log);
            // Both values are read from the "session" element of the response.
            var resultKey    = XmlLib.GetValue(xmlStr, "session_id", "session");
            var resultError  = XmlLib.GetValue(xmlStr, "error", "session");
            if (!string.IsNullOrEmpty(resultError))
            {
                // On a service error only Error is set, with Xml and Key left empty. Lookup relies
                // on this, because it saves XML only when Error is blank.
                return new XmlResult { Error = resultError };
            }
            log.Info("Callsign lookup {Elapsed} ms, {Bytes} bytes : {Response}", sw.ElapsedMilliseconds, xmlStr.Length, xmlStr);
            return new XmlResult { Xml = xmlStr, Key = resultKey, Error = resultError };
        }
        catch (Exception e)
        {
            log.Error(e, "Performing Callsign lookup");

            // Exceptions become an Error result, so this method never throws to Lookup.
            return new XmlResult { Error = e.Message };
        }
    }

    private async Task<XmlResult> NewSessionXml()
    {
        try
        {
            // The credentials travel as URL-encoded query parameters u and p.
            string reqStr = "?u=" + WebUtility.UrlEncode(args.LoginName) +
                            "&p=" + WebUtility.UrlEncode(args.LoginPassword);

            var url       = Common.HamQthXmlUrl;
            var sw        = System.Diagnostics.Stopwatch.StartNew();
            var xmlStr    = await HTTPLib.HttpGetAsync(httpClient, url, reqStr, args.UserAgent, log);
            var resultKey = XmlLib.GetValue(xmlStr, "session_id", "session");
            var resultErr = XmlLib.GetValue(xmlStr, "error", "session");
            
            log.Info("Establish session {Elapsed} ms, {Bytes} bytes : {Error}", sw.ElapsedMilliseconds, xmlStr.Length, resultErr);
            // The key and error are returned exactly as found; Lookup decides which combination
            // counts as a failure.
            return new XmlResult { Xml = xmlStr, Key = resultKey, Error = resultErr };
        }
        catch (Exception e)
        {
            log.Error(e, "Establishing new session");
            return new XmlResult { Error = e.Message };
        }
    }

    private void Init(string data)
    {
        // A payload that is not base64 is logged and ignored, leaving any earlier args and client
        // in place.
        if (!StringLib.IsBase64(data))
        {
            log.Error("Init, Not Base64 {Data}", data);
            return;
        }

        string json          = StringLib.Base64Decode(data);
        args = Json.JsonDeserialize<HamQthArgs>(json, StringEscapeHandling.EscapeNonAscii);

        isDebugging = args.Debug;

        log.Info("Init");
        LogDebug("Init");
        DumpArgs();
        
        // The old client is disposed before it is replaced, so a repeated Init does not leave it
        // open. The new timeout is args.Timeout seconds.
        httpClient?.Dispose();
        httpClient                  = new HttpClient();
        httpClient.Timeout          = TimeSpan.FromSeconds(args.Timeout);

    }

    public void FlushLogs()
    {
        log.Factory.Flush();
    }

    /// <summary>
    /// E.g. with debugging on and login "K1ABC" this gives "Initialized * : YES (K1ABC)"; before
    /// Init it gives "Initialized : NO".
    /// </summary>
    public string GetStatus()
    {
        string debStr  = isDebugging ? "* " : string.Empty;
        string loginStr= string.Empty;
        if (args != null && !string.IsNullOrEmpty(args.LoginName))
        {
            loginStr = $"({args.LoginName})";
        }
        string result = $"Initialized {debStr}: " + (args == null ? "NO" : $"YES {loginStr}");
        LogDebug(result);
        return result;
    }
    
    private void LogDebug(string text, params object[] objects)
    {
        if (isDebugging)
            log.Debug(text, objects);
    }

    /// <summary>
    /// Changes only the runtime flag; args.Debug keeps its value until the next Init.
    /// </summary>
    public void Debugging(in bool state)
    {
        isDebugging = state;
        log.Info($"Debugging : {isDebugging}");
    }
}
