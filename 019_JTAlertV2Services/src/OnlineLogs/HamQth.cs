/*
 * Uploads logged contacts to the HamQTH real-time endpoint, driven by Init, Dump and Upload
 * commands. Init decodes Base64 JSON into the settings and creates the HttpClient with the
 * configured timeout; both are kept for every later command. Upload decodes a Base64 record and
 * posts it on a thread-pool task, along with the callsign, username, password and program name.
 * The reply goes to the log and replaces the contents of the results file. Commands other than
 * Init are refused until the settings exist.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using GALNONIX.Common.DateTimes;
using GALNONIX.Common.Mixed.Net;
using GALNONIX.Common.Serialization;
using GALNONIX.Common.Strings;
using JTAlertV2.Core;
using Newtonsoft.Json;
using NLog;

#pragma warning disable 1591
namespace JTAlertV2.Services.OnlineLogs;

/// <summary>
/// Posts one Base64-encoded logged contact record to HamQTH. Commands other than Init are
/// rejected until Init has produced settings.
/// </summary>
public class HamQth : IService, IDisposable
{
    #region Constructor

    private                       Logger       log;
    private                       HttpClient?  httpClient;
    private                       HamQthArgs?  args;
    private                       bool         isDebugging;

    public HamQth(string logDir)
    {
        log = GALNONIX.Core.NLogManager.Init(typeof(HamQth).FullName!, logDir);
        // This assignment is process-wide, and constructing this class sets it again.
        System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12 |
                                                          System.Net.SecurityProtocolType.Tls11 |
                                                          System.Net.SecurityProtocolType.Tls13 |
                                                          System.Net.SecurityProtocolType.Tls;
    }

    #endregion

    #region Public

    public void Close()
    {
        LogDebug(nameof(Close));
        httpClient?.Dispose();
        FlushLogs();
    }

    public void Command(CmdType type, string value)
    {
        // Only Init gets through before settings exist; other commands log an error and
        // return.
        if (args == null && type != CmdType.Init)
        {
            log.Error("Not Instantiated : Command {CmdType} {Value}", type, value);
            return;
        }
        // The Init payload carries the password, so its value is replaced with asterisks.
        LogDebug("Command {CmdType} {Value}", type, type == CmdType.Init ? "********" : value);
        switch (type)
        {
            case CmdType.Init :
                Init(value);
                break;
            case CmdType.Dump :
                DumpArgs();
                break;
            case CmdType.Upload :
                // Command does not wait for the upload, and any result appears only in the log and
                // the results file.
                Task.Run(() => Upload(value)).ConfigureAwait(false);
                break;
            default :
                throw new ArgumentOutOfRangeException(nameof(type), type, null);
        }
    }

    #endregion

    #region Private

    private void DumpArgs()
    {
        args?.DumpArgs(log);
    }

    private void Upload(string record)
    {
        // Input that is not Base64 is logged and discarded before any request is made.
        if (!record.IsBase64())
        {
            log.Error("Upload, Not Base64 {Record}", record);
            return;
        }
        var s = record.Base64Decode();
        log.Info("Upload {Record}", s);
        // UserAgent is passed as the "prg" field here and is also given to HttpPostAsync with the
        // request.
        UploadQsoRecord(s, args!.LoginCallsign, args.LoginUsername,args.LoginPassword,args.UserAgent);
    }

    /// <summary>
    /// Upload cannot await this async void method. Any exception it throws is therefore caught
    /// inside it.
    /// </summary>
    private async void UploadQsoRecord(string record, string callsign, string username, string password, string agent)
    {
        try
        {
            // The "cmd" field is fixed to "insert", and the decoded record goes in "adif"
            // unchanged.
            var content = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { "c", callsign },
                { "u", username },
                { "p", password },
                { "adif", record },
                { "prg", agent },
                { "cmd", "insert" }
            });
            var sw = Stopwatch.StartNew();
            var s = await httpClient!.HttpPostAsync(args!.Url, content, args!.UserAgent, log);
            log.Info("QSO Upload {Elapsed} ms, {Bytes} bytes : {Response}",sw.ElapsedMilliseconds,s.Length,s);
            // Each reply overwrites the file, under a first line with the UTC time.
            File.WriteAllText(Path.Combine(args.LogDir,args.ResultsFile), $"{DateTimeLib.UtcNowDateTime("yyyy-MM-dd HH:mm:ss")} utc {Environment.NewLine}{s}");
        }
        catch (Exception e)
        {
            // This catches timeouts from the client set up in Init as well as failed file writes.
            log.Error(e, "QSO Upload Error");
        }
    }

    private void Init(string data)
    {
        if (!data.IsBase64())
        {
            log.Error("Init, Not Base64 {Data}", data);
            return;
        }
        var json = data.Base64Decode();
        args = Json.JsonDeserialize<HamQthArgs>(json, StringEscapeHandling.EscapeNonAscii);
        // The flag is taken from the settings before the first LogDebug, so the Init debug lines
        // follow it.
        isDebugging = args.Debug;
        log.Info("Init");
        LogDebug("Init");
        DumpArgs();
        // The old client is disposed and a new one is built, because the timeout of a client that
        // has already sent a request cannot be changed.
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

    public string GetStatus()
    {
        // While debugging is on, the status gets "* ". Before Init it reads "Initialized * : NO".
        var state = isDebugging ? "* " : string.Empty;
        var call  = string.Empty;

        if (args != null && !string.IsNullOrEmpty(args.LoginCallsign))
        {
            call = $"({args.LoginCallsign})";
        }
        var response = $"Initialized {state}: {(args == null ? "NO" : $"YES {call}")}";
        LogDebug(response);
        return response;
    }

    private void LogDebug(string text, params object[] objects)
    {
        // Debug entries are skipped unless the flag is on.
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

    #endregion

    #region IDisposable Support

    /// <summary>
    /// This releases only the HTTP client; it does not flush the log.
    /// </summary>
    public void Dispose()
    {
        httpClient?.Dispose();
    }

    #endregion

    #region Unused Service Bits

    public void Start()
    {
        throw new NotImplementedException();
    }

    public void Stop()
    {
        throw new NotImplementedException();
    }

    void IService.Debugging(in bool state)
    {
        Debugging(in state);
    }

    #endregion
}
