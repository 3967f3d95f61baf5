/*
 * Runs a background poller driven by string commands whose payloads are Base64-encoded JSON. Init
 * builds the startup arguments and a periodic timer that starts idle, then starts it if AutoStart
 * is set; every command except Init is refused until that has happened. On each tick, under a
 * shared lock, the timer is paused. A TCP session to the configured host then fetches a status
 * block and one block per mode and continent pair, and each reply is written to a file in OutDir
 * and raised through NewData. The timer is then re-armed for one full interval after the download
 * ends.
 */
using CommunityToolkit.Mvvm.Messaging;

using GALNONIX.Common.Serialization;
using GALNONIX.Common.Strings;
using GALNONIX.Core;

using JTAlertV2.Core;
using JTAlertV2.Shared;



namespace JTAlertV2.Services.Activity;

public class ActivityService : IService, IDisposable
{
    /// <summary>
    /// Static, so all instances share one logger, and each construction replaces it.
    /// </summary>
    private static NLog.Logger log;
    /// <summary>
    /// Static and shared by all instances; it is held for the whole of a download, so Close waits
    /// for a running tick to finish before disposing the timer.
    /// </summary>
    private static readonly object LockObj = new();

    private System.Threading.Timer timer;
    private ActivityServiceStartupArgs args;
    private bool isDebugging;
    /// <summary>
    /// Read by every tick both before and after taking the lock; it stays true until TimerStart
    /// runs.
    /// </summary>
    private bool timerStopped = true;

    public ActivityService(string logDir)
    {
        log = NLogManager.Init(typeof(ActivityService).FullName!, logDir);
    }

    public void Close()
    {
        LogDebug(nameof(Close));

        TimerStop();
        // Blocks until any TimerElapsed that holds the lock has finished its download.
        lock (LockObj)
        {
            timer?.Dispose();
        }

        FlushLogs();
    }

    public void Start()
    {
    }

    public void Stop()
    {
    }

    public void Command(CmdType type, string value)
    {
        // Before Init has stored args, every other command is logged and ignored, since the timer
        // and download paths read args.
        if (args is null && type != CmdType.Init)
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

            case CmdType.Stop:
                TimerStop();
                break;

            case CmdType.Start:
                TimerStart();
                break;

            case CmdType.Lookup:
                LookupConts(value);
                break;

            case CmdType.Dump:
                DumpArgs();
                break;

            default:
                // Unknown command types throw to the caller rather than being logged.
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
            log.Error("Not Base64 {data}", data);
            return;
        }
        var json = data.Base64Decode();
        args = json.JsonDeserialize<ActivityServiceStartupArgs>();

        isDebugging = args.Debug;

        log.Info("Init {json}", json);
        LogDebug("Init {json}", json);

        DumpArgs();

        // A due time of Timeout.Infinite creates the timer without firing it; the period is
        // Interval seconds in milliseconds, e.g. Interval 60 gives 60000 ms.
        timer = new System.Threading.Timer(TimerElapsed, null, Timeout.Infinite, args.Interval * 1000);

        // Marks the service stopped, so a later Start command is needed unless AutoStart applies.
        TimerStop();

        if (args.AutoStart)
        {
            TimerStart();
        }
    }

    private void LookupConts(string data)
    {
        if (!data.IsBase64())
        {
            log.Error("Not Base64 {data}", data);
            return;
        }

        // The payload is a JSON pair of modes and continents; their ToString values become the
        // strings that DownloadData splits on commas.
        var (modes, conts) = data.Base64Decode().JsonDeserialize<(ActivityModesState modes, FilterContinent conts)>();
        LogDebug("Lookup : {modes} : {cont}", modes.ToString(), conts.ToString());
        // Stopping first and restarting with no delay makes the next download use the new lists at
        // once rather than after a full interval.
        TimerStop();
        args.Modes = modes.ToString();
        args.Conts = conts.ToString();
        TimerStart();
    }

    private void TimerStart(int delayMs = 0)
    {
        timerStopped = false;
        LogDebug("Timer Start : {delay}", delayMs);
        // Fires after delayMs, then repeats every Interval seconds; the default delay of 0 fires
        // at once.
        timer?.Change(delayMs, args.Interval * 1000);
    }

    private void TimerStop()
    {
        timerStopped = true;
        LogDebug("Timer Stop");
        timer?.Change(Timeout.Infinite, Timeout.Infinite);
    }

    private void TimerElapsed(object? state)
    {
        // An early exit that avoids contending for the lock after a stop.
        if (timerStopped)
        {
            return;
        }

        var lockWasTaken = false;
        try
        {
            // TryEnter with no timeout, so a tick that overlaps a running download returns at once
            // instead of queuing behind it.
            Monitor.TryEnter(LockObj, ref lockWasTaken);
            if (!lockWasTaken)
            {
                log.Error("Timer Tick unable to acquire lock");
                return;
            }

            // Checked again because a stop may have arrived while the lock was being taken.
            if (timerStopped)
            {
                return;
            }

            // Paused during the download so no further ticks fire, however long it takes.
            timer?.Change(Timeout.Infinite, Timeout.Infinite);
            DownloadData();
        }
        finally
        {
            if (lockWasTaken)
            {
                // Re-armed with a full interval delay, so ticks are spaced from the end of one
                // download; e.g. a 5 s download with Interval 60 gives about 65 s between starts.
                if (!timerStopped)
                {
                    TimerStart(args.Interval * 1000);
                }
                Monitor.Exit(LockObj);
            }
        }

    }

    private void DownloadData()
    {
        try
        {
            using var tcpClient = new SimpleTcpClient
            {
                AutoTrimStrings = true
            };

            tcpClient.Connect(args.HostIp, args.HostPort);
            // An empty line is sent first and its reply discarded before any data request.
            _ = tcpClient.WriteLineAndGetReply(string.Empty, TimeSpan.FromSeconds(2));

            // Both lists come from args, so a Lookup command changes what the next session
            // requests; e.g. Modes "a,b" and Conts "x,y" give four requests and the files
            // BandData_a_x.txt through BandData_b_y.txt.
            var modes = args.Modes.Split(',');
            var conts = args.Conts.Split(',');
            // This local Stopwatch hides the timer field and only times each request for the debug
            // log.
            var timer = System.Diagnostics.Stopwatch.StartNew();

            timer.Restart();
            var file = Path.Combine(args.OutDir, "BandData_status.txt");
            LogDebug("Download {file}", file);
            var arg = $"[[DATA]] /type=\"status\" /call=\"{args.Callsign}\" /ver=\"{args.Version}\" [[END]]";
            var result = tcpClient.WriteLineAndGetReply(arg, TimeSpan.FromSeconds(2));
            // A null status reply skips every mode request and the heat event, but the close
            // message is still sent.
            if (result != null)
            {
                // The reply text, with the [[CONNECT]] and [[OK]] markers removed, is what gets
                // saved and raised.
                var temp = result.MessageString
                    .Replace("[[CONNECT]]", string.Empty)
                    .Replace("[[OK]]", string.Empty);
                // Deleting before writing replaces any previous file; File.Delete does not fail
                // when the file is absent.
                File.Delete(file);
                File.WriteAllText(file, temp);
                OnNewData(new ActivityServiceEventArgs { StatusData = temp });
                LogDebug("Download status: {data}, {elapsed} ms, {bytes} bytes", temp, timer.ElapsedMilliseconds, temp.Length);

                var heatData = new ActivityBandHeat();
                foreach (var mode in modes)
                {
                    foreach (var cont in conts)
                    {
                        timer.Restart();
                        file = Path.Combine(args.OutDir, $"BandData_{mode}_{cont}.txt");
                        LogDebug("Download {file}", file);
                        arg = $"[[DATA]] /type=\"{mode}_{cont}\" /call=\"{args.Callsign}\" /ver=\"{args.Version}\" [[END]]";
                        result = tcpClient.WriteLineAndGetReply(arg, TimeSpan.FromSeconds(2));

                        if (result != null)
                        {
                            temp = result.MessageString
                                .Replace("[[CONNECT]]", string.Empty)
                                .Replace("[[OK]]", string.Empty);
                            // Each mode and continent reply is accumulated so that one combined
                            // heat event follows the loop.
                            heatData.Add(temp);
                            File.Delete(file);
                            File.WriteAllText(file, temp);
                            OnNewData(new ActivityServiceEventArgs { ModeData = temp, Mode = mode, Cont = cont });
                            LogDebug("Download {mode} {cont}, {elapsed} ms, {bytes} bytes", mode, cont, timer.ElapsedMilliseconds, temp.Length);
                            LogDebug("Download data : {data}", temp);
                        }
                        // Short pauses between requests on the same connection.
                        Thread.Sleep(10);
                    }
                    Thread.Sleep(10);
                }

                // create heat map per mode
                OnNewData(new ActivityServiceEventArgs { HeatData = heatData });
            }

            timer.Stop();
            // A pause before the [[CLOSE]] message ends the session.
            Thread.Sleep(500);
            tcpClient.WriteLineAndGetReply("[[CLOSE]]", TimeSpan.FromSeconds(2));
            tcpClient.Disconnect();
        }
        catch (Exception e)
        {
            // Any failure, including a refused connection, is only logged, so the timer keeps
            // running and the next tick tries again.
            log.Error(e, "Download error");
        }
    }

    public void FlushLogs()
    {
        log.Factory.Flush();
    }

    public string GetStatus()
    {
        var debug = isDebugging ? "* " : string.Empty;
        var timeStatus = "stopped";
        if (!timerStopped)
        {
            timeStatus = $"started : {args.Interval}";
        }

        // E.g. with debugging on and a 60 s interval running, this gives "Initialized * : YES
        // (started : 60)".
        var status = "Initialized " + debug + ": " + (args is null ? "NO" : $"YES ({timeStatus})");
        LogDebug(status);
        return status;
    }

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
        log.Info($"{nameof(Debugging)} : {isDebugging}");
    }

    public void Dispose()
    {
        timer?.Dispose();
    }

    /// <summary>
    /// Raised from the timer callback: once for the status block, once per mode and continent
    /// reply, and once with the heat data.
    /// </summary>
    public event EventHandler<ActivityServiceEventArgs> NewData;

    void IService.Debugging(in bool state)
    {
        Debugging(in state);
    }

    private void OnNewData(ActivityServiceEventArgs e)
    {
        NewData?.Invoke(this, e);
    }
}

/// <summary>
/// Each NewData event fills only one group: StatusData, or ModeData with Mode and Cont, or
/// HeatData.
/// </summary>
public class ActivityServiceEventArgs
{
    public string Cont { get; set; }
    public string Mode { get; set; }
    public string ModeData { get; set; }
    public string StatusData { get; set; }
    public object HeatData { get; set; }
}
