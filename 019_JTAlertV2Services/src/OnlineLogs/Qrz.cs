/*
 * Uploads logged contacts to the QRZ logbook API through Init, Dump and Upload commands. Init
 * decodes Base64 JSON into the settings and creates an HttpClient with the configured timeout,
 * which all later commands reuse. Upload decodes a Base64 record and posts it with the API key and
 * an insert action on a thread-pool task. The reply is logged, and it is logged as an error when
 * it lacks "RESULT=OK". In either case it then overwrites the results file.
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
/// Posts one Base64-encoded logged contact record to the QRZ logbook API. Commands other than
/// Init are rejected until Init has produced settings.
/// </summary>
public class Qrz : IService, IDisposable
{
    #region Constructor

    private                       Logger       log;
    private                       HttpClient?  httpClient;
    private                       QrzArgs?     args;
    private                       bool         isDebugging;

    public Qrz(string logDir)
    {
        log = GALNONIX.Core.NLogManager.Init(typeof(Qrz).FullName!, logDir);
        // Setting this static property changes the allowed TLS versions for every connection in
        // the process.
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
        // The Init value contains the API key, so it is masked.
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
                // The upload is started without being awaited, so Command returns at once.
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
        // If the input is not Base64, it is logged and the upload stops there.
        if (!record.IsBase64())
        {
            log.Error("Upload, Not Base64 {Record}", record);
            return;
        }
        var s = record.Base64Decode();
        log.Info("Upload {Record}", s);
        // The API key is the only credential sent; the user agent is read from the settings inside
        // UploadQsoRecord.
        UploadQsoRecord(s,args!.ApiKey);
    }

    /// <summary>
    /// Because this is async void, nothing awaits it, and its try block is the only place its
    /// exceptions are handled.
    /// </summary>
    private async void UploadQsoRecord(string record, string apikey)
    {
        try
        {
            // The action is always "insert", and the decoded ADIF record is sent unchanged in
            // "adif".
            var content = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { "key", apikey },
                { "action", "insert" },
                { "adif", record }
            });
            var sw = Stopwatch.StartNew();
            var s = await httpClient!.HttpPostAsync(args!.Url, content, args!.UserAgent, log);
            log.Info("QSO Upload {Elapsed} ms, {Bytes} bytes : {Response}",sw.ElapsedMilliseconds,s.Length,s);
            // This is a plain substring test, so a reply containing "RESULT=OK" anywhere counts as
            // a success. Any other reply is logged again at error level.
            if (!s.Contains("RESULT=OK"))
            {
                log.Error(s);
            }
            // The reply is written whether or not it passed the check, replacing what the file
            // held before.
            File.WriteAllText(Path.Combine(args.LogDir,args.ResultsFile), $"{DateTimeLib.UtcNowDateTime("yyyy-MM-dd HH:mm:ss")} utc {Environment.NewLine}{s}");
        }
        catch (Exception e)
        {
            // Timeouts from the client's Timeout and failed writes are logged here too.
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
        args = Json.JsonDeserialize<QrzArgs>(json, StringEscapeHandling.EscapeNonAscii);
        // The Debug flag from the settings takes effect before the LogDebug calls below it.
        isDebugging = args.Debug;
        log.Info("Init");
        LogDebug("Init");
        DumpArgs();
        // The client is replaced so that the new Timeout applies, because a client that has
        // already sent a request cannot change its timeout.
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
        // Before Init the status is "Initialized : NO", or "Initialized * : NO" while debugging.
        var state = isDebugging ? "* " : string.Empty;
        var call  = string.Empty;
        if (args != null && !string.IsNullOrEmpty(args.ApiKey))
        {
            call = $"({args.ApiKey})";
        }
        var response = $"Initialized {state}: {(args == null ? "NO" : $"YES {call}")}";
        LogDebug(response);
        return response;
    }

    private void LogDebug(string text, params object[] objects)
    {
        // Debug entries are written only while the flag is on.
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
