/*
 * Uploads logged contacts to the HRDLog new-entry endpoint when a host sends commands. Init turns
 * Base64 JSON into the settings and builds an HttpClient with the configured timeout. Each later
 * command reuses them, and a repeat Init replaces both. Upload decodes a Base64 record and posts
 * it on a thread-pool task with the callsign, upload code and program name as form fields. The
 * reply is logged and written over the results file.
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
/// Posts one Base64-encoded logged contact record to HRDLog. Commands other than Init are
/// rejected until Init has produced settings.
/// </summary>
public class HrdLog : IService, IDisposable
{
    #region Constructor

    private                       Logger       log;
    private                       HttpClient?  httpClient;
    private                       HrdLogArgs?  args;
    private                       bool         isDebugging;

    public HrdLog(string logDir)
    {
        log = GALNONIX.Core.NLogManager.Init(typeof(HrdLog).FullName!, logDir);
        // This sets the allowed TLS versions for the whole process each time an instance is
        // created.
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
        // Before Init, only Init is accepted; others are logged and ignored.
        if (args == null && type != CmdType.Init)
        {
            log.Error("Not Instantiated : Command {CmdType} {Value}", type, value);
            return;
        }

        // Because Init's value contains the encoded upload code, it is logged as asterisks.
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
                // The post runs in the background, so the caller never sees its result or its
                // errors.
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
        // A record that is not Base64 never reaches the network; it is only logged.
        if (!record.IsBase64())
        {
            log.Error("Upload, Not Base64 {Record}", record);
            return;
        }

        var s = record.Base64Decode();
        log.Info("Upload {Record}", s);
        // The UploadCode setting is sent as the "Code" form field.
        UploadQsoRecord(s,args!.Callsign,args.UploadCode,args.UserAgent);
    }

    /// <summary>
    /// This async void method is fire-and-forget from Upload, so all failures must be caught here.
    /// </summary>
    private async void UploadQsoRecord(string record,string callsign, string code, string agent)
    {
        try
        {
            // FormUrlEncodedContent escapes the ADIF text, so characters such as & or = in the
            // record do not split fields.
            var content = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { "Code", code },
                { "Callsign", callsign },
                { "App", agent },
                { "ADIFData", record }
            });
            var sw             = Stopwatch.StartNew();
            var s = await httpClient!.HttpPostAsync(args!.Url, content, args!.UserAgent, log);
            log.Info("QSO Upload {Elapsed} ms, {Bytes} bytes : {Response}",sw.ElapsedMilliseconds,s.Length,s);
            // Only the newest reply is kept, because the file is overwritten after a UTC timestamp
            // line.
            File.WriteAllText(Path.Combine(args.LogDir,args.ResultsFile), $"{DateTimeLib.UtcNowDateTime("yyyy-MM-dd HH:mm:ss")} utc {Environment.NewLine}{s}");
        }
        catch (Exception e)
        {
            // Network errors, timeouts and write errors are logged and go no further.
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
        args = Json.JsonDeserialize<HrdLogArgs>(json, StringEscapeHandling.EscapeNonAscii);
        // The Debug value from the settings replaces any earlier Debugging call.
        isDebugging = args.Debug;
        log.Info("Init");
        LogDebug("Init");
        DumpArgs();
        // A fresh client lets a new Timeout take effect, since a client that has already been used
        // keeps its original timeout.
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
        // Once Init has run with a callsign and debugging is off, the status is "Initialized : YES
        // (callsign)".
        var state = isDebugging ? "* " : string.Empty;
        var call  = string.Empty;
        if (args != null && !string.IsNullOrEmpty(args.Callsign))
        {
            call = $"({args.Callsign})";
        }
        var response = $"Initialized {state}: {(args == null ? "NO" : $"YES {call}")}";
        LogDebug(response);
        return response;
    }

    private void LogDebug(string text, params object[] objects)
    {
        // Debug output depends on the flag set by Init or Debugging.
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
    /// Only the client is disposed here.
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
