/*
 * Collects spot records handed in through Command, reformats them and buffers them, then uploads
 * the buffer over TCP to a spotting server. Command rejects everything except Init until Init has
 * decoded its Base64 JSON settings into args. Store and Upload run on the thread pool and share
 * spotsDict, so storing and draining can interleave. UploadSpots empties the dictionary into one
 * numbered message and writes any blocked notice from the reply to a file.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using GALNONIX.Common.Serialization;
using GALNONIX.Common.Strings;
using GALNONIX.Core;
using Newtonsoft.Json;
using NLog;
using StringSplitOptions = System.StringSplitOptions;

namespace JTAlertV2.Manager.Service;

    internal class SpottingService : IService
    {
        #region Fields

        private static Logger log;
        /// <summary>
        /// Pending reformatted spots, keyed by the first two raw fields joined together, and
        /// emptied by UploadSpots.
        /// </summary>
        private readonly ConcurrentDictionary<string, string> spotsDict = new();

        private SpottingServiceArgs args;
        private bool isDebugging;

        #endregion

        #region Constructors

        public SpottingService(string logDir)
        {
            log = NLogManager.Init(typeof(SpottingService).FullName,logDir);
        }

        #endregion

        #region Public Methods

        public void Close()
        {
            LogDebug("Close");
            FlushLogs();
        }

        public void Command(CmdType type, string value)
        {
            // Init is the only command allowed while args is null, because every other path reads
            // settings from args.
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
                    // The task is started and not awaited, so Command returns before network I/O
                    // finishes and the caller never sees its outcome.
                    Task.Run(UploadSpots).ConfigureAwait(false);
                    break;
                case CmdType.Store:
                    Task.Run(() => { StoreSpot(value); }).ConfigureAwait(false);
                    break;
                case CmdType.Dump:
                    DumpArgs();
                    break;
                // Download is accepted but has no effect.
                case CmdType.Download:
                    break;
                default: throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        private void DumpArgs()
        {
            args?.DumpArgs(log);
        }

        private void Init(string data)
        {
            // Input that is not Base64 leaves args as it was, so a failed first Init keeps all
            // later commands rejected.
            if (!StringLib.IsBase64(data))
            {
                log.Error("Not Base64 {Data}", data);
                return;
            }

            var json = StringLib.Base64Decode(data);

            args = Json.JsonDeserialize<SpottingServiceArgs>(json, StringEscapeHandling.EscapeNonAscii);
            // The Debug setting replaces any state set earlier through Debugging.
            isDebugging = args.Debug;

            log.Info("Init {json}", json);
            LogDebug("Init {json}", json);
            DumpArgs();
        }

        private void StoreSpot(string spot)
        {
            var jtaSpot = FormatJTAlertV2Spot(spot, out var key);

            if (string.IsNullOrWhiteSpace(key) || string.IsNullOrWhiteSpace(jtaSpot))
            {
                log.Warn("Error storing spot : {Spot}", spot);
                return;
            }

            // TryAdd fails on an existing key, so a repeat of the same key is dropped until an
            // upload removes the stored entry.
            if (spotsDict.TryAdd(key, jtaSpot)) LogDebug("Store {Key} : {Spot}", key, spot);
        }

        private string FormatJTAlertV2Spot(string spot, out string key)
        {
            // The input must split into exactly ten '^'-separated fields once quotes are removed;
            // otherwise both outputs are empty and StoreSpot logs a warning.
            var fields = spot.Replace("\"", string.Empty).Split('^');
            if (fields.Count() != 10)
            {
                key = string.Empty;
                return string.Empty;
            }

            key = fields[0] + fields[1];

            // For example, fields[1] "7074", fields[2] "1500" and a fields[9] containing "CQ" give
            // "CQ 7074kHz, DF+1500"; otherwise this slot stays empty.
            var cq = fields[9].Contains("CQ") ? $"CQ {fields[1]}kHz, DF+{fields[2]}" : string.Empty;

            // The fields are reordered and the configured callsign and a run of empty fields are
            // placed between them, so the output keeps '^' as its separator.
            return $"{fields[7]}^{fields[0]}^{fields[8]}^{cq}^{args.Callsign}^^^^^^^^^^^{fields[3]}^{fields[5]}^{fields[6]}^{fields[4]}";
        }

        private void UploadSpots()
        {
            var sb = new StringBuilder();

            var spotsConverted = 0;

            // With nothing pending, no connection is opened.
            if (spotsDict.IsEmpty) return;

            // Each key is removed with TryRemove before it is appended. A spot stored during this
            // loop is therefore either sent in this batch or left for the next one.
            foreach (var key in spotsDict.Keys)
                if (spotsDict.TryRemove(key, out var spot))
                {
                    spotsConverted += 1;
                    // Numbering starts at 1, so two spots give /s1="..." /s2="..." with a trailing
                    // space.
                    sb.Append($"/s{spotsConverted}=\"{spot}\" ");
                }

            try
            {
                using (var tcp = new SimpleTcpClient {AutoTrimStrings = true})
                {
                    var sw = Stopwatch.StartNew();
                    tcp.Connect(args.HostIP, args.HostPort);

                    tcp.WriteLineAndGetReply(string.Empty, TimeSpan.FromSeconds(5));

                    var header =
                        $"/call=\"{args.Callsign}\" /src=\"{args.Source}\" /app=\"{args.Application}\" /ver=\"{args.Version}\"";
                    var message = $"[[DATA]] {header} {sb} [[END]]";

                    LogDebug("Upload {Spots}", message);

                    var response = tcp.WriteLineAndGetReply(message, TimeSpan.FromSeconds(5));

                    if (response != null)
                    {
                        // The reply is written to OutDir/FileName only when it contains
                        // "[BLOCKED]". The text is stripped of its markers and replaces the file's
                        // contents.
                        var resp = response.MessageString.Replace("[[CONNECT]]", string.Empty);

                        LogDebug("Upload {Elapsed} ms : {Size} bytes : Reply {Data}", sw.ElapsedMilliseconds, message.Length,
                            resp);
                        if (resp.Contains("[BLOCKED]"))
                        {
                            var blockedMessage = resp.Replace("[BLOCKED]", string.Empty).Replace("[[OK]]", string.Empty);

                            var filePath = Path.Combine(args.OutDir, args.FileName);
                            File.WriteAllText(filePath, blockedMessage);

                            log.Info("Blocked message : {BlockMsg}", blockedMessage);
                        }
                    }

                    sw.Stop();
                    // A short pause comes before the close line, which waits at most two seconds
                    // for its reply.
                    Thread.Sleep(500);
                    tcp.WriteLineAndGetReply("[[CLOSE]]", TimeSpan.FromSeconds(2));
                    tcp.Disconnect();
                }
            }
            catch (Exception ex)
            {
                // Connect, send and file-write failures all end here and are only logged, since no
                // caller waits on this task.
                log.Error(ex, "Upload error");
            }
        }

        #endregion

        public void FlushLogs()
        {
            log.Factory.Flush();
        }

        public string GetStatus()
        {
            // For example, debugging on with args set gives "Initialized * : YES".
            var debug = isDebugging ? "* " : string.Empty;
            var init = "Initialized " + debug + ": " + (args == null ? "NO" : "YES");
            LogDebug(init);
            return init;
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

        void IService.Debugging(in bool state)
        {
            // The interface member forwards to the public method, so both routes update
            // isDebugging and log the change.
            Debugging(in state);
        }
    }

#pragma warning disable CS8618
/// <summary>
/// Settings deserialized by Init. Properties without an initializer stay null when the JSON omits
/// them.
/// </summary>
public class SpottingServiceArgs
{
    public string Callsign { get; set; }

    public string Application { get; set; }

    public string Version { get; set; }

    // IP Address to send spots to
    public string HostIP { get; set; } = "203.0.113.10";

    // Port to send spots to
    public int HostPort { get; set; } = 59605;

    public string Source { get; set; } = string.Empty;

    public int Timeout { get; set; } = 5;

    public string LogDir { get; set; }

    public string OutDir { get; set; }

    public string FileName { get; set; }

    public bool Debug { get; set; }

    /// <summary>
    /// Logs at Debug level no matter what isDebugging says, so whether these lines show up depends
    /// only on the NLog configuration.
    /// </summary>
    public void DumpArgs(Logger log)
    {
        log.Debug("Callsign : {Callsign}", Callsign);
        log.Debug("App      : {Application}", Application);
        log.Debug("Version  : {Version}", Version);
        log.Debug("Source   : {Source}", Source);
        log.Debug("LogDir   : {LogDir}", LogDir);
        log.Debug("OutDir   : {OutDir}", OutDir);
        log.Debug("FileName : {FileName}", FileName);
        log.Debug("HostIP   : {HostIP}", HostIP);
        log.Debug("HostPort : {HostPort}", HostPort);
        log.Debug("Timeout  : {Timeout}", Timeout);
        log.Debug("Debug    : {Debug}", Debug);
    }
}
#pragma warning restore CS8618
