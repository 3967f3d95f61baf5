/*
 * Takes commands whose payloads are Base64-encoded JSON. Init becomes settings, a player and a
 * device refresh timer, while Play or Store become sound requests on a queue whose consumer plays
 * them. Each request passes a per-file repeat limit unless it is marked to play always. The device
 * list is rebuilt on Init and on each timer tick, written to a file and sent by UDP to a port on
 * the local machine.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using CommunityToolkit.Mvvm.Messaging;
using GALNONIX.Common.Collections;
using GALNONIX.Common.Serialization;
using GALNONIX.Common.Strings;
using GALNONIX.Core;
using JTAlert.Manager.Interop;
using JTAlertV2.Manager.Windows.Models;
using NLog;

namespace JTAlertV2.Manager.Audio
{
    internal class Play
    {
        /// <summary>
        /// Static, so all Play instances share one logger, and each new instance re-points it at
        /// its own log directory.
        /// </summary>
        private static Logger log = null!;
        /// <summary>
        /// Also static, so it keeps device refreshes from overlapping across all instances, not
        /// just within one.
        /// </summary>
        private static readonly object LockObj = new();
        private readonly BlockingCollectionQueue<SoundToPlay> soundQueue;
        private WavOutEventBlocking wavOut = new();
        private readonly Dictionary<string, DateTime> lastPlayed = new();
        private readonly int remoteUdpPort;
        private Devices? devices;
        private Timer? timer;
        private bool timerStopped;
        private PlayArgs? args;
        private string devicesList = string.Empty;
        private int lastUsedDeviceNo = -1;
        private bool isDebugging;
        private IMessenger? messenger;

        public Play(string logDir, int remoteUdpPort, IMessenger messenger)
        {
            log = NLogManager.Init(typeof(Play).FullName!, logDir);
            this.remoteUdpPort = remoteUdpPort;
            this.messenger = messenger;
            // The queue is built with PlaySoundConsumer as its consumer, so requests produced by
            // PlayOne and Store reach playback through it.
            soundQueue = new BlockingCollectionQueue<SoundToPlay>(PlaySoundConsumer);
        }

        /// <summary>
        /// Releases the player, the refresh timer and the queue, then flushes pending log entries.
        /// A later Init recreates the player and timer but not the queue.
        /// </summary>
        public void Close()
        {
            LogDebug("Close");
            wavOut?.Dispose();
            TimerStop();
            timer?.Dispose();
            soundQueue?.Dispose();
            FlushLogs();
        }

        public void Command(CmdType type, string value)
        {
            // Until Init stores args, any other command is logged and dropped rather than thrown.
            // After Init, an unknown type throws ArgumentOutOfRangeException.
            if (args == null && type != CmdType.Init)
            {
                log.Error("Not Instantiated : Command {CmdType} {Value}", type, value);
                return;
            }

            LogDebug("Command {CmdType} {Value}", type, value);

            switch (type)
            {
                case CmdType.Init: Init(value); break;
                case CmdType.TimerStop: TimerStop(); break;
                case CmdType.Dump: DumpArgs(); break;
                case CmdType.Play: PlayOne(value); break;
                case CmdType.Store: Store(value); break;
                default: throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        private void PlaySoundConsumer(SoundToPlay? sp)
        {
            if (sp == null || string.IsNullOrWhiteSpace(sp.File))
            {
                log.Error("sp.File IsNullOrWhiteSpace");
                return;
            }

            if (!File.Exists(sp.File))
            {
                log.Error("File not found : {File}", sp.File);
                return;
            }

            // Repeat limit with PlayLimit 60: the first request for a file records the time and
            // plays. One 30 seconds later is skipped without changing the stored time. One 75
            // seconds after the first plays and resets the time. PlayAlways requests bypass this
            // and leave the table untouched.
            if (!sp.PlayAlways)
            {
                if (!lastPlayed.ContainsKey(sp.File))
                {
                    lastPlayed.Add(sp.File, DateTime.UtcNow);
                    if (isDebugging) log.Trace($"Last Played : Add : {sp.File} : {lastPlayed[sp.File]}");
                }
                else
                {
                    var ts = DateTime.UtcNow - lastPlayed[sp.File];
                    // Strictly greater, so a request exactly PlayLimit seconds after the last play
                    // is still skipped.
                    if (ts.TotalSeconds > args!.PlayLimit)
                    {
                        if (isDebugging) log.Trace($"Last Played : Play : {sp.File} : {ts.TotalSeconds} : {lastPlayed[sp.File]}");
                        lastPlayed[sp.File] = DateTime.UtcNow;
                    }
                    else
                    {
                        if (isDebugging) log.Trace($"Last Played : Skip : {sp.File} : {ts.TotalSeconds} : {lastPlayed[sp.File]}");
                        return;
                    }
                }
            }

            if (isDebugging) log.Trace($"{MethodName.Show()} : {sp.PlayAlways} : {sp} : {soundQueue.Count}");
            WavePlay(sp);
        }

        private void PlayOne(string data)
        {
            if (!StringLib.IsBase64(data))
            {
                log.Error("Not Base64 {Data}", data);
                return;
            }

            var json = StringLib.Base64Decode(data);
            var sp = Json.JsonDeserialize<SoundToPlay>(json);
            LogDebug($"{sp.PlayAlways} {sp.ToString()}");
            soundQueue.Produce(sp);
        }

        private void DumpArgs()
        {
            args?.DumpArgs(log);
        }

        private void Store(string data)
        {
            if (!StringLib.IsBase64(data))
            {
                log.Error("Not Base64 {Data}", data);
                return;
            }

            var json = StringLib.Base64Decode(data);
            // Store expects a JSON array, and each element is queued separately under the same
            // repeat limit.
            var sp = Json.JsonDeserialize<List<SoundToPlay>>(json);
            foreach (var soundToPlay in sp)
            {
                LogDebug($"{soundToPlay.PlayAlways} {soundToPlay.ToString()}");
                soundQueue.Produce(soundToPlay);
            }
        }

        private void Init(string data)
        {
            if (!StringLib.IsBase64(data))
            {
                log.Error("Not Base64 {Data}", data);
                return;
            }

            var json = StringLib.Base64Decode(data);
            args = Json.JsonDeserialize<PlayArgs>(json);
            isDebugging = args.Debug;
            log.Info("Init {Json}", json);
            LogDebug("Init {Json}", json);
            DumpArgs();

            // Re-running Init replaces the player and the timer, so new settings take effect
            // without a new Play instance.
            wavOut?.Dispose();
            wavOut = new WavOutEventBlocking();
            TimerStop();
            timer?.Dispose();
            // Created idle, then armed by TimerStart so the first tick comes one full Interval
            // later (145000 ms with the default). GetDevices below refreshes straight away.
            timer = new Timer(TimerElapsed, null, Timeout.Infinite, args.Interval * 1000);
            TimerStart(args.Interval * 1000);

            GetDevices();
        }

        private void GetDevices()
        {
            var file = Path.Combine(args!.OutDir!, args.DevicesFileName);
            try
            {
                devices = new Devices();
                devicesList = devices.ToString();
                // The file is written before anything is sent, so a failure here skips the UDP
                // message. The inner try keeps send failures out of the outer catch, which reports
                // file errors.
                File.WriteAllText(file, devices.ToString(), Encoding.UTF8);
                using var udpClient = new UdpClient(); // Don't care about port
                udpClient.Connect("127.0.0.1", remoteUdpPort);

                try
                {
                    var dataText = "SoundDevices:" + devicesList;
                    // Encoding.ASCII turns any non-ASCII character in a device name into a
                    // question mark.
                    var data = Encoding.ASCII.GetBytes(dataText); // JTAlert uses ASCII
                    LogDebug("Sending to JTAlert on port {Port} : {Data}", remoteUdpPort, dataText);
                    udpClient.Send(data, data.Length);
                }
                catch (Exception ex)
                {
                    log.Error(ex, "Error sending to JTAlert on port {Port}", remoteUdpPort);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                log.Error(ex, "Writing file {File}", file);
            }
        }

        private void WavePlay(SoundToPlay sp)
        {
            // Volume is a percentage, so 25 becomes 0.25f for the sample provider.
            var vPc = sp.Volume / 100f;

            // Each pass blocks until the sound ends, so repeats play back to back. A Repeat of
            // zero or less plays nothing.
            for (var i = 1; i <= sp.Repeat; i++)
            {
                LogDebug("Play start : {Sound} : {Volume}", sp, vPc);
                PlayFileWavNew(sp.File, vPc, sp.DeviceNo);
                lastUsedDeviceNo = sp.DeviceNo;
                LogDebug("Play finished : {Sound}", sp);
            }
        }

        private void PlayFileWavNew(string file, float volume, int deviceId = -1)
        {
            try
            {
                wavOut.Play(deviceId, volume, file);
            }
            catch (Exception ex)
            {
                log.Error(ex, "Play Wav file : {File}", file);
            }
        }

        private void TimerStart(int delayMs = 0)
        {
            timerStopped = false;
            LogDebug($"Timer Start : {delayMs}");
            // The period is set too, but TimerElapsed halts the timer on entry and re-arms it at
            // the end. Each tick is therefore scheduled from the end of the previous refresh.
            timer?.Change(delayMs, args!.Interval * 1000);
        }

        private void TimerStop()
        {
            timerStopped = true;
            LogDebug("Timer Stop");
            timer?.Change(Timeout.Infinite, Timeout.Infinite);
        }

        private void TimerElapsed(object? state)
        {
            if (timerStopped) return;

            var lockTaken = false;
            try
            {
                // TryEnter does not wait: if another refresh holds the lock, this tick is dropped
                // with a warning.
                Monitor.TryEnter(LockObj, ref lockTaken);
                if (!lockTaken)
                {
                    log.Warn("Timer Tick unable to acquire lock");
                    return;
                }

                timer?.Change(Timeout.Infinite, Timeout.Infinite);

                GetDevices();
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(LockObj);
                    // The next refresh is a full Interval after this one finishes, unless a Stop
                    // or Close came meanwhile.
                    if (!timerStopped) TimerStart(args!.Interval * 1000);
                }
            }
        }

        public void FlushLogs()
        {
            log.Factory.Flush();
        }

        public string GetStatus()
        {
            // The asterisk marks debug logging, e.g. "Initialized * : YES (3 output devices)".
            var s1h = isDebugging ? "* " : string.Empty;
            var s2 = "Initialized " + s1h + ": " + (args == null 
                ? "NO" 
                : $"YES ({devices!.WaveDevices.Count} output devices)");
            LogDebug(s2);
            return s2;
        }

        private void LogDebug(string text, params object[] objects)
        {
            if (isDebugging) log.Debug(text, objects);
        }

        public void Debugging(in bool state)
        {
            // Lasts only until the next Init, which resets it from args.Debug.
            isDebugging = state;
            log.Info($"Debugging : {isDebugging}");
        }
    }
}
