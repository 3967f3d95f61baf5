/*
 * Plays sound requests and keeps an audio device list up to date, both driven by string commands
 * with Base64-encoded JSON payloads. Init stores PlayArgs, recreates the blocking wave player,
 * lists devices at once, and arms a timer that repeats the listing every Interval seconds. Each
 * listing is written to a file and sent over UDP to a local port. Play and Store decode one sound
 * or a list and hand them to a queue whose consumer plays each through WavePlay, skipping a file
 * heard within PlayLimit seconds unless the sound is marked PlayAlways. Commands other than Init
 * are refused until Init succeeds.
 */
using System.Text;

using CommunityToolkit.Mvvm.Messaging;

using GALNONIX.Common.Collections;
using GALNONIX.Common.Serialization;
using GALNONIX.Common.Strings;
using GALNONIX.Core;

using JTAlertV2.Core;
// ReSharper disable ParameterHidesMember

using JTAlertV2.Shared;

namespace JTAlertV2.Services.Audio;

public class Play
{
    private readonly object LockObj = new();
    private WavOutEventBlocking wavOut = new();
    /// <summary>
    /// The time of the last accepted play for each exact file path; entries are only added or
    /// updated, never removed.
    /// </summary>
    private readonly Dictionary<string, DateTime> lastPlayed = new();

    /// <summary>
    /// Its consumer callback is PlaySoundConsumer, set in the constructor.
    /// </summary>
    private readonly BlockingCollectionQueue<SoundToPlay> soundQueue;
    private readonly int remoteUdpPort;
    private NLog.Logger log;
    private string devicesList = string.Empty;
    private Devices devices;
    private System.Threading.Timer timer;
    private bool timerStopped;
    private PlayArgs args;
    private int lastUsedDeviceNo = -1;
    private bool isDebugging;
    private readonly IMessenger? messenger;

    public Play(string logDir, int remoteUdpPort, IMessenger? messenger)
    {
        log = NLogManager.Init(typeof(Play).FullName!, logDir);
        this.remoteUdpPort = remoteUdpPort;
        this.messenger = messenger;
        soundQueue = new BlockingCollectionQueue<SoundToPlay>(PlaySoundConsumer);
    }

    public void Close()
    {
        LogDebug(nameof(Close));

        wavOut?.Dispose();
        TimerStop();
        timer?.Dispose();
        soundQueue?.Dispose();

        FlushLogs();
    }

    public void Command(CmdType type, string value)
    {
        // Every command other than Init is logged and ignored until Init has stored args.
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

            case CmdType.TimerStop:
                TimerStop();
                break;

            case CmdType.Dump:
                DumpArgs();
                break;

            case CmdType.Play:
                PlayOne(value);
                break;

            case CmdType.Store:
                Store(value);
                break;

            default:
                throw new ArgumentOutOfRangeException(nameof(type), type, null);
        }
    }

    private void PlaySoundConsumer(SoundToPlay? sp)
    {
        if (sp is null || string.IsNullOrWhiteSpace(sp.File))
        {
            log.Error("sp.File IsNullOrWhiteSpace");
            return;
        }

        if (!File.Exists(sp.File))
        {
            log.Error("File not found : {File}", sp.File);
            return;
        }

        // Rate limit per file. E.g. with PlayLimit 60, a first play at t=0 is recorded, a request
        // at t=30 is skipped without updating the time, and one at t=61 plays and resets it.
        // PlayAlways sounds neither check nor update the record.
        if (!sp.PlayAlways)
        {
            if (!lastPlayed.ContainsKey(sp.File))
            {
                lastPlayed.Add(sp.File, DateTime.UtcNow);
                if (isDebugging)
                {
                    log.Trace($"Last Played : Add : {sp.File} : {lastPlayed[sp.File]}");
                }
            }
            else
            {
                var diff = DateTime.UtcNow - lastPlayed[sp.File];
                // Strictly greater than, so a request exactly PlayLimit seconds later is still
                // skipped.
                if (diff.TotalSeconds > args.PlayLimit)
                {
                    if (isDebugging)
                    {
                        log.Trace($"Last Played : Play : {sp.File} : {diff.TotalSeconds} : {lastPlayed[sp.File]}");
                    }
                    lastPlayed[sp.File] = DateTime.UtcNow;
                }
                else
                {
                    if (isDebugging)
                    {
                        log.Trace($"Last Played : Skip : {sp.File} : {diff.TotalSeconds} : {lastPlayed[sp.File]}");
                    }
                    return;
                }
            }
        }

        if (isDebugging)
        {
            log.Trace($"{MethodName.Show(nameof(PlaySoundConsumer))} : {sp.PlayAlways} : {sp} : {soundQueue.Count}");
        }

        WavePlay(sp);
    }

    private void PlayOne(string data)
    {
        if (!data.IsBase64())
        {
            log.Error("Not Base64 {Data}", data);
            return;
        }

        // Decodes a single sound and only queues it; playback happens in the consumer.
        var sp = data.Base64Decode().JsonDeserialize<SoundToPlay>();
        LogDebug($"{sp.PlayAlways} {sp}");
        log.Warn($"{sp.PlayAlways} {sp}");
        soundQueue.Produce(sp);
    }

    private void DumpArgs()
    {
        args?.DumpArgs(log);
    }

    private void Store(string data)
    {
        if (!data.IsBase64())
        {
            log.Error("Not Base64 {Data}", data);
            return;
        }

        // A JSON array of sounds, each queued in list order.
        var sps = data.Base64Decode().JsonDeserialize<List<SoundToPlay>>();
        foreach (var sp in sps)
        {
            LogDebug($"{sp.PlayAlways} {sp}");
            soundQueue.Produce(sp);
        }
    }

    private void Init(string data)
    {
        if (!data.IsBase64())
        {
            log.Error("Not Base64 {Data}", data);
            return;
        }
        var json = data.Base64Decode();
        args = json.JsonDeserialize<PlayArgs>();

        isDebugging = args.Debug;

        log.Info("Init {Json}", json);
        LogDebug("Init {Json}", json);

        DumpArgs();

        // A new player and timer replace any left from a previous Init.
        wavOut?.Dispose();
        wavOut = new WavOutEventBlocking();
        TimerStop();
        timer?.Dispose();
        timer = new System.Threading.Timer(TimerElapsed, null, Timeout.Infinite, args.Interval * 1000);
        // The first timed refresh comes after one full interval, e.g. 145000 ms with the default
        // Interval; the GetDevices call below covers the start.
        TimerStart(args.Interval * 1000);
        GetDevices();
    }

    private void GetDevices()
    {
        // Reads args, so this only runs after Init.
        var file = Path.Combine(args.OutDir, args.DevicesFileName);

        try
        {
            devices = new Devices();
            devicesList = devices.ToString();
            // The same list is written as UTF-8 to the file and sent below.
            File.WriteAllText(file, devices.ToString(), Encoding.UTF8);

            using var udpClient = new System.Net.Sockets.UdpClient();
            udpClient.Connect("127.0.0.1", remoteUdpPort);

            // An inner try, so a UDP send failure is logged on its own after the file has been
            // written.
            try
            {
                var output = $"SoundDevices:{devicesList}";
                // ASCII encoding turns any non-ASCII character in a device name into '?'.
                Byte[] senddata = Encoding.ASCII.GetBytes(output);
                LogDebug("Sending to JTAlert on port {Port} : {Data}", remoteUdpPort, output);
                udpClient.Send(senddata, senddata.Length);
            }
            catch (Exception e)
            {
                log.Error(e, "Error sending to JTAlert on port {Port}", remoteUdpPort);
            }
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
            log.Error(e, "Writing file {File}", file);
        }
    }

    private void WavePlay(SoundToPlay sp)
    {
        // Volume is a percentage turned into a gain factor, e.g. 25 gives 0.25. The file plays
        // Repeat times in a row, and a Repeat of 0 or less plays nothing.
        var volume = sp.Volume / 100f;
        for (var i = 1; i <= sp.Repeat; i++)
        {
            LogDebug("Play start : {Sound} : {Volume}", sp, volume);
            PlayFileWavNew(sp.File, volume, sp.DeviceNo);
            lastUsedDeviceNo = sp.DeviceNo;
            LogDebug("Play finished : {Sound}", sp);
        }
    }

    private void PlayFileWavNew(string file, float volume, int deviceId = -1)
    {
        try
        {
            // Blocks until the sound ends, so each repeat starts only after the previous one
            // finishes.
            wavOut.Play(deviceId, volume, file);
        }
        catch (Exception e)
        {
            log.Error(e, "Play Wav file : {File}", file);
        }
    }

    private void TimerStart(int delayMs = 0)
    {
        timerStopped = false;
        LogDebug($"Timer Start : {delayMs}");
        // Fires after delayMs, then repeats with a period of Interval seconds.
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
        if (timerStopped)
        {
            return;
        }

        var lockWasTaken = false;
        try
        {
            // TryEnter without a timeout, so an overlapping tick logs a warning and returns.
            Monitor.TryEnter(LockObj, ref lockWasTaken);
            if (!lockWasTaken)
            {
                log.Warn("Timer Tick unable to acquire lock");
                return;
            }

            // Paused while devices are listed; it is re-armed for a full interval after the lock
            // is released.
            timer?.Change(Timeout.Infinite, Timeout.Infinite);
            GetDevices();
        }
        finally
        {
            if (lockWasTaken)
            {
                Monitor.Exit(LockObj);
                if (!timerStopped)
                {
                    TimerStart(args.Interval * 1000);
                }
            }
        }
    }

    public void FlushLogs()
    {
        log.Factory.Flush();
    }

    public string GetStatus()
    {
        var debug = isDebugging ? "* " : string.Empty;

        // Reads devices, which GetDevices sets during Init; e.g. "Initialized : YES (3 output
        // devices)".
        var status = "Initialized " + debug + ": " + (args is null ? "NO" : $"YES ({devices.WaveDevices.Count} output devices)");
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
}
