/*
 * Sends logged contacts to an online log as HTTP form posts, driven by text commands through
 * Command. An Init command carries Base64-encoded JSON that becomes the shared args. It also
 * replaces the HttpClient with one whose timeout comes from those args. Until Init has succeeded,
 * every other command is logged and dropped. Upload takes a Base64 ADIF record, decodes it and
 * posts it in the background with the login fields from args, then writes the server reply to a
 * results file. isDebugging gates the extra debug lines and is reset from args on each Init.
 */
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using GALNONIX.Common.DateTimes;
using GALNONIX.Common.Mixed.Net;
using GALNONIX.Common.Serialization;
using GALNONIX.Common.Strings;
using GALNONIX.Core;
using JTAlertV2.Core;
using Newtonsoft.Json;
using JsonConvert = Newtonsoft.Json.JsonConvert;

namespace JTAlertV2.Services.OnlineLogs;

public class ClubLog : IService, IDisposable
{
    private NLog.Logger log;
    private HttpClient httpClient;

    private ClubLogArgs args;
    private bool isDebugging;

    public ClubLog(string logDir)
    {
        // set security protocols
        log = NLogManager.Init(typeof(ClubLog).FullName, logDir);
        // ServicePointManager is process-wide, so this protocol list applies to every connection
        // made through it in the process, not only to this class.
        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;
    }

    public void Close()
    {
        LogDebug("Close");
        httpClient?.Dispose();
        FlushLogs();
    }

    public void Command(CmdType type, string value)
    {
        // Init is the only command accepted before args exist, because the other commands read
        // args fields.
        if (args == null && type != CmdType.Init)
        {
            log.Error("Not Instantiated : Command {CmdType} {Value}", type, value);
            return;
        }

        // The Init payload carries the login password, so it is masked in this line; other command
        // values are logged as given.
        LogDebug("Command {CmdType} {Value}", type, type == CmdType.Init ? "********" : value);

        switch (type)
        {
            case CmdType.Init:
                Init(value);
                break;
            case CmdType.Dump:
                DumpArgs();
                break;
            case CmdType.Upload:
                // Runs off the caller's thread, so Command returns before the post finishes;
                // errors reach the log, not the caller.
                Task.Run(() => Upload(value)).ConfigureAwait(false);
                break;

            default:
                throw new ArgumentOutOfRangeException(nameof(type), type, null);
        }
    }

    private void DumpArgs()
    {
        args?.DumpArgs(log);
    }

    private void Upload(string record)
    {
        // Input that is not Base64 is rejected before decoding, so only decoded ADIF text ever
        // reaches the form body.
        if (!record.IsBase64())
        {
            log.Error("Upload, Not Base64 {Record}", record);
            return;
        }

        var adif = record.Base64Decode();
        log.Info("Upload {Record}", adif);

        UploadQsoRecord(adif, args.LoginCallsign, args.LoginPassword, args.LoginEmail);
    }

    //https://clublog.freshdesk.com/support/solutions/articles/54665-realtime-api

    /// <summary>
    ///     Uploads a qso to ClubLog as in
    ///     https://clublog.freshdesk.com/support/solutions/articles/54665-realtime-api
    /// </summary>
    /// <param name="record"></param>
    /// <param name="callsign"></param>
    /// <param name="password"></param>
    /// <param name="email"></param>
    private async void UploadQsoRecord(string record, string callsign, string password, string email)
    {
        try
        {
            var content = new FormUrlEncodedContent(new Dictionary<string, string>
                                                    {
                                                        { "api", "YOUR_CLUBLOG_API_KEY" },
                                                        { "email", email },
                                                        { "password", password },
                                                        { "callsign", callsign },
                                                        { "adif", record }
                                                    }
                                                   );

            var sw = Stopwatch.StartNew();

            // The string this extension returns is used as the reply text for both the log line
            // and the results file.
            var responseMessage = await httpClient.HttpPostAsync(args.Url, content, args.UserAgent, log);

            log.Info("QSO Upload {Elapsed} ms, {Bytes} bytes : {Response}", sw.ElapsedMilliseconds, responseMessage.Length, responseMessage);
            // The file is overwritten on each upload, so it holds only the latest reply, after a
            // first line in 'yyyy-MM-dd HH:mm:ss utc' form.
            File.WriteAllText(Path.Combine(args.LogDir, args.ResultsFile), DateTimeLib.UtcNowDateTime("yyyy-MM-dd HH:mm:ss") + " utc " + Environment.NewLine + responseMessage);
        }
        catch (Exception e)
        {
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
        // The whole args object is replaced, so a second Init discards every value from the first.
        args = json.JsonDeserialize<ClubLogArgs>(StringEscapeHandling.EscapeNonAscii);

        isDebugging = args.Debug;

        log.Info("Init");
        LogDebug("Init");

        DumpArgs();

        // dispose old httpclient first
        httpClient?.Dispose();
        // Timeout is in seconds, so the default of 5 gives a 5-second client timeout. The old
        // client is disposed just above, so repeated Init calls don't leave clients open.
        httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(args.Timeout) };
    }

    public void FlushLogs()
    {
        log.Factory.Flush();
    }

    public string GetStatus()
    {
        var debuggingText = isDebugging ? "* " : string.Empty;
        var login = string.Empty;
        // Example: with LoginCallsign CALL and debugging on, the status reads 'Initialized * : YES
        // (CALL)'. Before Init it reads 'Initialized : NO'.
        if (args != null && !string.IsNullOrEmpty(args.LoginCallsign)) login = "(" + args.LoginCallsign + ")";
        var s = "Initialized " + debuggingText + ": " + (args == null ? "NO" : "YES " + login);
        LogDebug(s);
        return s;
    }

    private void LogDebug(string text, params object[] objects)
    {
        if (isDebugging) log.Debug(text, objects);
    }

    public void Debugging(in bool state)
    {
        isDebugging = state;
        log.Info($"Debugging : {isDebugging}");
    }

    public void Dispose()
    {
        httpClient?.Dispose();
    }

    public void Start()
    {
    }

    public void Stop()
    {
    }

    /// <summary>
    /// The explicit interface member forwards to the public method, so both paths set the same flag
    /// and log the change.
    /// </summary>
    void IService.Debugging(in bool state)
    {
        Debugging(in state);
    }
}
