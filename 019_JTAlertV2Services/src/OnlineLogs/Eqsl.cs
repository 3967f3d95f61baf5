/*
 * Uploads logged contacts to the eQSL import endpoint in response to string commands. Init carries
 * Base64 JSON that becomes the settings, together with a new HttpClient that takes its timeout
 * from them. Upload carries a Base64 record, which is decoded and posted as form fields on a
 * thread-pool task. Each reply is logged and then written over the results file. Every later
 * command shares the settings and the client, so Init must come first, and a repeat Init replaces
 * both.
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
/// Posts one Base64-encoded logged contact record to eQSL. Commands other than Init are
/// rejected until Init has produced settings.
/// </summary>
public class Eqsl : IService, IDisposable
{
    #region Constructor

    private                       Logger      log;
    private                       HttpClient? httpClient;
    private                       EqslArgs?   args;
    private                       bool        isDebugging;

    public Eqsl(string logDir)
    {
        log = GALNONIX.Core.NLogManager.Init(typeof(Eqsl).FullName!, logDir);
        // SecurityProtocol is static, so this sets the allowed TLS versions for the whole process,
        // and each new instance sets them again.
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
        // return, so nothing below sees null args.
        if (args == null && type != CmdType.Init)
        {
            log.Error("Not Instantiated : Command {CmdType} {Value}", type, value);
            return;
        }

        // Init's value holds the encoded settings, including the password, so it is masked in the
        // log.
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
                // The task is not awaited, so Command returns before the post ends. The outcome
                // shows only in the log and the results file.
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
        // A record that is not Base64 is logged and dropped, and nothing is posted.
        if (!record.IsBase64())
        {
            log.Error("Upload, Not Base64 {Record}", record);
            return;
        }

        var s = record.Base64Decode();
        log.Info("Upload {Record}", s);
        UploadQsoRecord(s, args!.LoginCallsign, args.LoginPassword, args.QthNickname);
    }

    /// <summary>
    /// As an async void method, Upload cannot await it and returns at the first await. For that
    /// reason every exception is caught here rather than in a caller.
    /// </summary>
    private async void UploadQsoRecord(string record, string callsign, string password, string qthNickname)
    {
        try
        {
            var parameters = new Dictionary<string, string>
            {
                { "EQSL_USER", callsign },
                { "EQSL_PSWD", password },
                { "ADIFData", record }
            };
            // The nickname field is sent only when it has text; a null, empty or blank value
            // leaves it out.
            if (!string.IsNullOrWhiteSpace(qthNickname))
            {
                parameters.Add("APP_EQSL_QTH_NICKNAME", qthNickname);
            }

            var content = new FormUrlEncodedContent(parameters);

            var sw             = Stopwatch.StartNew();
            var sqlResponse = await httpClient!.HttpPostAsync(args!.Url,content, args!.UserAgent, log);
            log.Info("QSO Upload {Elapsed} ms, {Bytes} bytes : {Response}",sw.ElapsedMilliseconds,sqlResponse.Length,sqlResponse);
            // WriteAllText overwrites the file, so it holds only the latest reply, after one line
            // with the UTC time and " utc".
            File.WriteAllText(Path.Combine(args.LogDir,args.ResultsFile), $"{DateTimeLib.UtcNowDateTime("yyyy-MM-dd HH:mm:ss")} utc {Environment.NewLine}{sqlResponse}");
        }
        catch (Exception e)
        {
            // Failed requests, the HttpClient timeout and file write errors all end here.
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
        args = Json.JsonDeserialize<EqslArgs>(json, StringEscapeHandling.EscapeNonAscii);
        // The settings' Debug flag overrides any value set through Debugging. It is set before
        // LogDebug, so the next line follows it.
        isDebugging = args.Debug;
        log.Info("Init");
        LogDebug("Init");
        DumpArgs();
        // A new client is built because HttpClient.Timeout cannot be changed after a request has
        // been sent. A Timeout of 5 allows each post 5 seconds.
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
        // Before Init this returns "Initialized : NO". After Init, with debugging on and a
        // callsign set, it returns "Initialized * : YES (callsign)".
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
        // Debug entries are written only while the flag from Init or Debugging is on.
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
    /// Unlike Close, this disposes the client without logging or flushing.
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
