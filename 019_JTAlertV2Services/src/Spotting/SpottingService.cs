/*
 * Collects spot lines from Store commands and reshapes each into a caret-delimited record. An
 * Upload command later sends the whole batch over TCP. Command accepts only Init until Base64 JSON
 * settings have been loaded. After that, Store and Upload run on the thread pool and meet at the
 * concurrent dictionary, which holds at most one record per key until an upload removes it. Upload
 * drains the dictionary and wraps the numbered records in a header with callsign, source,
 * application and version. It writes any blocked notice in the server reply to a file.
 */
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Text;
using GALNONIX.Common.Serialization;
using GALNONIX.Common.Strings;
using GALNONIX.Core;
using JTAlertV2.Core;
using Newtonsoft.Json;


namespace JTAlertV2.Services.Spotting;

public class SpottingService : IService
{
    private readonly ConcurrentDictionary<string, string> spotsDict = new();
    /// <summary>
    /// The logger is static, so each construction re-initialises the one logger shared by all
    /// instances.
    /// </summary>
    private static NLog.Logger log;
    private SpottingServiceStartupArgs args;
    private bool isDebugging;


    public SpottingService(string logDir)
    {
        log = NLogManager.Init(typeof(SpottingService).FullName, logDir);
    }


    public void Close()
    {
        LogDebug("Close");
        FlushLogs();
    }

    public void Command(CmdType type, string value)
    {
        if (args == null && type != CmdType.Init)
        {
            log.Error("Not Instantiated : Command {CmdType} {Value}", type, value);
            return;
        }


        LogDebug("Command {CmdType} {Value}", type, value);

        switch (type)
        {
            case CmdType.Init:
                Init(value);
                break;
            case CmdType.Upload:
                // A spot stored while an upload is draining either joins that batch or stays in
                // the dictionary for the next one.
                Task.Run(UploadSpots).ConfigureAwait(false);
                break;
            case CmdType.Store:
                Task.Run(() => StoreSpot(value)).ConfigureAwait(false);
                break;
            case CmdType.Dump:
                DumpArgs();
                break;
            case CmdType.Download:
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(type), type, null);
        }
    }

    private void DumpArgs()
    {
    }


    private void Init(string data)
    {
        if (!data.IsBase64())
        {
            log.Error("Not Base64 {Data}", data);
            return;
        }

        var json = data.Base64Decode();
        args = json.JsonDeserialize<SpottingServiceStartupArgs>(StringEscapeHandling.EscapeNonAscii);

        isDebugging = args.Debug;

        log.Info("Init {json}", json);
        LogDebug("Init {json}", json);

        DumpArgs();
    }


    private void StoreSpot(string spot)
    {
        var jtalertSpot = FormatJTAlertV2Spot(spot, out var key);

        if (string.IsNullOrWhiteSpace(key) || string.IsNullOrWhiteSpace(jtalertSpot))
        {
            log.Warn("Error storing spot : {Spot}", spot);
            return;
        }

        // dont add if already there
        if (spotsDict.TryAdd(key, jtalertSpot)) LogDebug("Store {Key} : {Spot}", key, spot);
    }

    private string FormatJTAlertV2Spot(string spot, out string key)
    {
        // Quotes are stripped before splitting on '^', and only lines with exactly ten fields are
        // used. Any other line yields empty strings, which StoreSpot rejects.
        var columns = spot.Replace("\"", string.Empty).Split('^');

        if (columns.Count() != 10)
        {
            key = string.Empty;
            return string.Empty;
        }


        // key
        key = columns[0] + columns[1];

        // When field 9 contains CQ, field 1 = 14074 and field 2 = 1500 give 'CQ 14074kHz,
        // DF+1500'; otherwise the slot stays empty.
        var cqstring = columns[9].Contains("CQ") ? "CQ " + columns[1] + "kHz, DF+" + columns[2] : string.Empty;

        // Output order is fixed by position: fields 7, 0 and 8, the CQ text, the configured
        // callsign, a run of empty slots, then fields 3, 5, 6 and 4.
        var s = $"{columns[7]}^{columns[0]}^{columns[8]}^{cqstring}^{args.Callsign}^^^^^^^^^^^{columns[3]}^{columns[5]}^{columns[6]}^{columns[4]}";

        return s;
    }


    private void UploadSpots()
    {
        var sb = new StringBuilder();
        var i = 0;

        // Nothing is sent when no spots are waiting, so an Upload on an empty store opens no
        // connection.
        if (spotsDict.IsEmpty) return;

        foreach (var key in spotsDict.Keys)
            if (spotsDict.TryRemove(key, out var spot))
            {
                i++;
                sb.Append($"/s{i}=\"{spot}\" ");
            }


        try
        {
            // The spots were already removed above, so if connecting or sending throws, they are
            // left out of later batches and the catch only logs it.
            using var client = new SimpleTcpClient { AutoTrimStrings = true };
            var sw = Stopwatch.StartNew();
            client.Connect(args.HostIp, args.HostPort);

            // An empty line goes first and its reply is ignored before the data message is sent.
            client.WriteLineAndGetReply(string.Empty, TimeSpan.FromSeconds(5));
            var header = $"/call=\"{args.Callsign}\" /src=\"{args.Source}\" /app=\"{args.Application}\" /ver=\"{args.Version}\"";
            var message = $"[[DATA]] {header} {sb} [[END]]";

            LogDebug("Upload {Spots}", message);
            var reply = client.WriteLineAndGetReply(message, TimeSpan.FromSeconds(5));
            if (reply != null)
            {
                // Any [[CONNECT]] marker is stripped from the reply. If [BLOCKED] appears, the
                // rest of the text without [[OK]] overwrites the configured file.
                var response = reply.MessageString.Replace("[[CONNECT]]", string.Empty);
                LogDebug("Upload {Elapsed} ms : {Size} bytes : Reply {Data}", sw.ElapsedMilliseconds, message.Length, response);
                if (response.Contains("[BLOCKED]"))
                {
                    var blockMsg = response.Replace("[BLOCKED]", string.Empty).Replace("[[OK]]", string.Empty);
                    File.WriteAllText(Path.Combine(args.OutDir, args.FileName), blockMsg);
                    log.Info("Blocked message : {BlockMsg}", blockMsg);
                }
            }

            sw.Stop();

            // tell server we are done
            Thread.Sleep(500);
            client.WriteLineAndGetReply("[[CLOSE]]", TimeSpan.FromSeconds(2));
            client.Disconnect();
        }
        catch (Exception ex)
        {
            log.Error(ex, "Upload error");
        }
    }


    public void FlushLogs()
    {
        log.Factory.Flush();
    }

    public string GetStatus()
    {
        var debuggingText = isDebugging ? "* " : string.Empty;
        var s = "Initialized " + debuggingText + ": " + (args == null ? "NO" : "YES");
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

    public void Start()
    {
    }

    public void Stop()
    {
    }

    void IService.Debugging(in bool state)
    {
        Debugging(in state);
    }
}
