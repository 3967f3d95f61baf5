/*
 * Polls a TCP host on a timer, fetching a status block and then one block per mode and continent
 * pair, writing each reply to a text file and raising NewData for each, then once more with the
 * combined heat data. Command with Init must come first: it stores the startup args and builds the
 * timer paused, starting it only when AutoStart is set. Each tick takes a static lock without
 * waiting, pauses the timer while it downloads, and rearms it a full interval later unless a stop
 * came meanwhile. The timerStopped flag is shared by the command methods and the tick.
 */
using GALNONIX.Common.Serialization;
using GALNONIX.Common.Strings;
using GALNONIX.Core;
using JTAlertV2.Core;
using JTAlertV2.Shared;
using Newtonsoft.Json;
using NLog;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace JTAlertV2.Services.Activity
{
    public class ActivityServiceEx : IService, IDisposable
    {
        /// <summary>
        /// Static, so it is shared by all instances; a tick that cannot take it is logged and
        /// skipped, and the timer keeps its period because it was not paused.
        /// </summary>
        private static readonly object LockObj = new object();
        /// <summary>
        /// Static and set by each constructor, so the newest instance's logger serves all
        /// instances.
        /// </summary>
        private static Logger log;
        private Timer timer;
        /// <summary>
        /// Starts true so a tick fired before TimerStart returns at once; it is read both at tick
        /// entry and after the download.
        /// </summary>
        private bool timerStopped = true;
        private ActivityServiceStartupArgs args;
        private bool isDebugging;

        public bool IsRunning { get; private set; }

        public ActivityServiceEx(string logDir)
        {
            log = NLogManager.Init(typeof(ActivityService).FullName, logDir);
        }

        public event EventHandler<ActivityServiceEventArgs> NewData;

        private void OnNewData(ActivityServiceEventArgs e)
        {
            NewData?.Invoke(this, e);
        }

        public void Close()
        {
            LogDebug("Close");
            TimerStop();
            timer?.Dispose();
            FlushLogs();
        }

        public void Start()
        {
            TimerStart();
            IsRunning = true;
        }

        public void Stop()
        {
            TimerStop();
            IsRunning = false;
        }

        public void Command(CmdType type, string value)
        {
            // Before Init has stored args, every other command is logged and dropped.
            if (args == null && type != CmdType.Init)
            {
                log.Error("Not Instantiated : Command {CmdType} {Value}", type, value);
                return;
            }

            LogDebug("Command {CmdType} {Value}", type, value);
            switch (type)
            {
                case CmdType.Init:
                    // The value is Base64 text holding JSON startup args.
                    Init(Json.JsonDeserialize<ActivityServiceStartupArgs>(StringLib.Base64Decode(value), StringEscapeHandling.EscapeNonAscii));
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
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        private void DumpArgs()
        {
        }

        /// <summary>
        /// Called from base.  The app's config is fully available
        /// The Appserver is also fully available
        /// JTAlert's Web server is NOT yet available
        /// The APP is NOT visible
        /// </summary>
        /// <param name="args"></param>
        public void Init(ActivityServiceStartupArgs args)
        {
            this.args = args;
            isDebugging = this.args.Debug;
            DumpArgs();
            // Disposing any previous timer keeps a repeated Init from leaving two timers firing.
            timer?.Dispose();
            // A due time of -1 creates the timer paused; Interval is in seconds, so the default 55
            // gives a 55000 ms period.
            timer = new Timer(TimerElapsed, null, -1, this.args.Interval * 1000);
            TimerStop();

            if (this.args.AutoStart)
                TimerStart();
        }

        private void LookupConts(string data)
        {
            if (!StringLib.IsBase64(data))
            {
                log.Error("Not Base64 {data}", data);
                return;
            }

            // "(Modes, Conts)"
            var tuple = Json.JsonDeserialize<(ActivityModesState, FilterContinent)>(StringLib.Base64Decode(data), StringEscapeHandling.EscapeNonAscii);
            LogDebug("Lookup : {modes} : {cont}", tuple.Item1.ToString(), tuple.Item2.ToString());

            // Stopping and restarting with no delay makes the next download run at once with the
            // new lists.
            TimerStop();

            // DownloadData splits these strings on commas, so each ToString result is read as a
            // comma-separated list.
            args.Modes = tuple.Item1.ToString();
            args.Conts = tuple.Item2.ToString();

            TimerStart();
        }

        public void TimerStart(int delayMs = 0)
        {
            timerStopped = false;
            LogDebug("Timer Start : {delay}", delayMs);
            IsRunning = true;
            // A delay of 0 fires a tick immediately, then every Interval seconds.
            timer?.Change(delayMs, args.Interval * 1000);
        }

        public void TimerStop()
        {
            timerStopped = true;
            LogDebug("Timer Stop");
            IsRunning = false;
            timer?.Change(-1, -1);
        }

        private void TimerElapsed(object state)
        {
            if (timerStopped)
                return;

            var lockTaken = false;
            try
            {
                Monitor.TryEnter(LockObj, ref lockTaken);
                if (!lockTaken)
                {
                    log.Error("Timer Tick unable to acquire lock");
                    return;
                }

                // Pausing here keeps a slow download from overlapping the next tick.
                timer?.Change(-1, -1);
                DownloadData();
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(LockObj);
                    // Restarts only when this tick held the lock and no stop came meanwhile,
                    // waiting a full interval before the next download.
                    if (!timerStopped)
                        TimerStart(args.Interval * 1000);
                }
            }
        }

        private void DownloadData()
        {
            try
            {
                using var client = new SimpleTcpClient();
                client.AutoTrimStrings = true;
                client.Connect(args.HostIp, args.HostPort);
                // An empty line is sent first and its reply discarded before any data request.
                client.WriteLineAndGetReply("", TimeSpan.FromSeconds(2));

                // With the defaults this is six modes times the single entry "ALL", so six
                // requests follow the status request.
                var modes = args.Modes.Split(',');
                var conts = args.Conts.Split(',');

                var sw = Stopwatch.StartNew();
                sw.Restart();

                // Status
                var fn = Path.Combine(args.OutDir, "BandData_status.txt");
                LogDebug("Download {file}", fn);
                var sendto = $"[[DATA]] /type=\"status\" /call=\"{args.Callsign}\" /ver=\"{args.Version}\" [[END]]";
                var res = client.WriteLineAndGetReply(sendto, TimeSpan.FromSeconds(2));
                // A null reply means no answer within two seconds; then no mode requests and no
                // heat event are made, but the connection is still closed.
                if (res != null)
                {
                    // The connection and OK markers are stripped so only the payload is stored and
                    // raised.
                    var data = res.MessageString.Replace("[[CONNECT]]", string.Empty).Replace("[[OK]]", string.Empty);
                    // The old file is deleted before the new reply is written in its place.
                    File.Delete(fn);
                    File.WriteAllText(fn, data);
                    OnNewData(new ActivityServiceEventArgs { StatusData = data, ModeData = null, HeatData = null });
                    LogDebug("Download status: {data}, {elapsed} ms, {bytes} bytes", data, sw.ElapsedMilliseconds, data.Length);

                    var heat = new ActivityBandHeat();
                    foreach (var mode in modes)
                    {
                        foreach (var cont in conts)
                        {
                            sw.Restart();

                            // For example mode FT8 and continent ALL give BandData_FT8_ALL.txt in
                            // OutDir.
                            fn = Path.Combine(args.OutDir, $"BandData_{mode}_{cont}.txt");
                            LogDebug("Download {file}", fn);
                            sendto = $"[[DATA]] /type=\"{mode}_{cont}\" /call=\"{args.Callsign}\" /ver=\"{args.Version}\" [[END]]";
                            res = client.WriteLineAndGetReply(sendto, TimeSpan.FromSeconds(2));
                            if (res != null)
                            {
                                var modeData = res.MessageString.Replace("[[CONNECT]]", string.Empty).Replace("[[OK]]", string.Empty);
                                // Only replies that arrived are added; a timed-out pair is skipped
                                // without stopping the loop.
                                heat.Add(modeData);

                                File.Delete(fn);
                                File.WriteAllText(fn, modeData);
                                OnNewData(new ActivityServiceEventArgs { ModeData = modeData, Mode = mode, Cont = cont, HeatData = null });
                                LogDebug("Download {mode} {cont}, {elapsed} ms, {bytes} bytes", mode, cont, sw.ElapsedMilliseconds, modeData.Length);
                                LogDebug("Download data : {data}", modeData);

                            }

                            Thread.Sleep(10);
                        }

                        Thread.Sleep(10);
                    }


                    // Raised after all pairs, even when some of them returned nothing.
                    OnNewData(new ActivityServiceEventArgs { HeatData = heat });
                }

                sw.Stop();

                Thread.Sleep(500);
                client.WriteLineAndGetReply("[[CLOSE]]", TimeSpan.FromSeconds(2));
                client.Disconnect();
            }
            catch (Exception ex)
            {
                log.Error(ex, "Download error");
            }
        }

        public void FlushLogs()
        {
            log.Factory.Flush();
        }


        public string GetStatus()
        {
            // Gives, for example, "Initialized * : YES (started : 55)" while debugging and
            // running, or "Initialized : NO" before Init.
            var isDebug = isDebugging ? "* " : string.Empty;
            var run = "stopped";
            if (!timerStopped)
            {
                run = $"started : {args.Interval}";
            }
            var res = "Initialized " + isDebug + ": " + (args == null ? "NO" : "YES (" + run + ")");
            LogDebug(res);
            return res;
        }

        private void LogDebug(string text, params object[] objects)
        {
            // Debug output is written only while debugging is on, set by Init or by Debugging.
            if (isDebugging)
                log.Debug(text, objects);
        }

        public void Debugging(in bool state)
        {
            isDebugging = state;
            log.Info($"Debugging : {isDebugging}"); ;
        }

        public void Dispose()
        {
            // Unlike Close, this only disposes the timer, without setting the stop flag or
            // flushing logs.
            timer?.Dispose();
        }
    }
}
