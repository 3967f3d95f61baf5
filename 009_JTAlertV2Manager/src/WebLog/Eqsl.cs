/*
 * Sends logged contacts to the eQSL ADIF import service, driven by commands passed in as strings.
 * Command is the single entry point. An Init command carries a Base64 JSON settings block that
 * fills args, sets the debug flag and builds the HttpClient, and every other command is refused
 * until then. An Upload command decodes a Base64 ADIF record and posts it on a thread-pool task,
 * together with the login and an optional QTH nickname. The service reply is then written to the
 * results file. GetStatus, Debugging, FlushLogs and Close read or change the same args, flag and
 * client.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using GALNONIX.Common;
using GALNONIX.Common.DateTimes;
using GALNONIX.Common.Mixed.Net;
using GALNONIX.Common.Serialization;
using GALNONIX.Common.Strings;
using GALNONIX.Core;
using Newtonsoft.Json;
using NLog;

#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member

namespace JTAlertV2.Manager.WebLog;

internal class Eqsl
{
    /// <summary>
    /// Static, so every instance shares one logger and each constructor reassigns it.
    /// </summary>
    private static Logger                log;
    private        HttpClient?           httpClient;
    private        EqslArgs              args;
    private        bool                  isDebugging = false;

    public Eqsl (string logDir)
    {
        log = NLogManager.Init (typeof (Eqsl).FullName, logDir);
        // This is a process-wide setting, so it affects more than this class's own requests.
        System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls
                                                        | System.Net.SecurityProtocolType.Tls11
                                                        | System.Net.SecurityProtocolType.Tls12
                                                        | System.Net.SecurityProtocolType.Tls13;
    }

    public void Close ()
    {
        LogDebug ("Close");
        httpClient?.Dispose ();
        FlushLogs ();
    }

    public void Command (CmdType type, string value)
    {
        // Init is the only command accepted before args exists. Because Init sets args and then
        // creates the client, Upload always finds a client here.
        if (args == null && type != CmdType.Init)
        {
            log.Error ("Not Instantiated : Command {CmdType} {Value}", type, value);
            return;
        }

        // The Init payload contains the password, so it is masked even in debug output.
        LogDebug ("Command {CmdType} {Value}", type, type == CmdType.Init ? "********" : value);

        switch (type)
        {
            case CmdType.Init:
                Init (value);
                break;
            case CmdType.Dump:
                DumpArgs ();
                break;
            case CmdType.Upload:
                // The task is not awaited, so Command returns before the post finishes. Results
                // are visible only in the log and the results file.
                Task.Run (() =>
                          {
                              Upload (value);
                          }).ConfigureAwait (false);
                break;
            default:
                throw new ArgumentOutOfRangeException (nameof (type), type, null);
        }
    }

    private void DumpArgs ()
    {
        args?.DumpArgs (log);
    }

    private void Upload (string record)
    {
        if (!StringLib.IsBase64 (record))
        {
            log.Error ("Upload, Not Base64 {Record}", record);
            return;
        }

        string decodedRecord = StringLib.Base64Decode (record);
        log.Info ("Upload {Record}", decodedRecord);
        // The nickname comes from the settings, not from the record, so every upload uses the same
        // one.
        UploadQsoRecord (decodedRecord, args.LoginCallsign, args.LoginPassword, args.QTHNickname);
    }

    /// <summary>
    /// This is async void, so no caller can await it or see its exceptions. That is why every
    /// failure is caught and logged inside.
    /// </summary>
    private async void UploadQsoRecord (string record, string callsign, string password, string qthNickname)
    {
        try
        {
            Dictionary <string, string> values;

            // The nickname field is sent only when it has visible text. A null, empty or blank
            // nickname leaves it out of the form entirely.
            if (string.IsNullOrWhiteSpace (qthNickname))
            {
                values = new Dictionary <string, string>
                         { {"EQSL_USER", callsign}, {"EQSL_PSWD", password}, {"ADIFData", record} };
            }
            else
            {
                values = new Dictionary <string, string>
                         { {"EQSL_USER", callsign}, { "EQSL_PSWD", password }, { "ADIFData", record }, { "APP_EQSL_QTH_NICKNAME", qthNickname } };
            }

            FormUrlEncodedContent content = new (values);

            Stopwatch sw       = Stopwatch.StartNew ();
            string    response = await HTTPLib.HttpPostAsync (httpClient!, "https://www.eqsl.cc/qslcard/importADIF.cfm", content, args.UserAgent, log);
            log.Info ("QSO Upload {Elapsed} ms, {Bytes} bytes : {Response}", sw.ElapsedMilliseconds, response.Length, response);

            // The file is overwritten on each upload, so it keeps only the latest reply, under a
            // yyyy-MM-dd HH:mm:ss utc line.
            string resFile = Path.Combine (args.LogDir, args.ResultsFile);
            File.WriteAllText (resFile, DateTimeLib.UtcNowDateTime ("yyyy-MM-dd HH:mm:ss") + " utc " + Environment.NewLine + response);
        }
        catch (Exception ex)
        {
            log.Error (ex, "QSO Upload Error");
        }
    }

    private void Init (string data)
    {
        if (!StringLib.IsBase64 (data))
        {
            log.Error ("Init, Not Base64 {Data}", data);
            return;
        }

        string decodedData = StringLib.Base64Decode (data);
        // If the Base64 check above fails, args keeps its previous value, or stays null on the
        // first Init.
        args = Json.JsonDeserialize <EqslArgs> (decodedData, StringEscapeHandling.EscapeNonAscii);
        isDebugging = args.Debug;

        log.Info ("Init");
        LogDebug ("Init");
        DumpArgs ();
        httpClient?.Dispose ();
        // A repeated Init replaces the old client so that a new Timeout applies. Timeout is in
        // seconds, and is 5 when the JSON omits it.
        httpClient = new () { Timeout = TimeSpan.FromSeconds (args.Timeout) };
    }

    public void FlushLogs ()
    {
        log.Factory.Flush ();
    }

    public string GetStatus ()
    {
        string states    = isDebugging ? "* " : string.Empty;
        string loginCall = string.Empty;

        if (args is not null && !string.IsNullOrEmpty (args.LoginCallsign))
        {
            loginCall = "(" + args.LoginCallsign + ")";
        }

        // Example: with debugging on and callsign CALL this gives "Initialized * : YES (CALL)".
        // Before any Init, with debugging off, it gives "Initialized : NO".
        var returnValue = "Initialized " + states + ": " + (args == null ? "NO" : $"YES {loginCall}");

        LogDebug (returnValue);
        return returnValue;
    }

    private void LogDebug (string text, params object[] objects)
    {
        if (isDebugging)
        {
            log.Debug (text, objects);
        }
    }

    /// <summary>
    /// This overrides the flag taken from args until the next Init resets it from args.Debug.
    /// </summary>
    public void Debugging (in bool state)
    {
        isDebugging = state;
        log.Info ($"Debugging : {isDebugging}");
    }
}
