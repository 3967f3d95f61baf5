/*
 * Runs a timer-driven download of text data over TCP, controlled by string commands. Command with
 * Init must come first: it decodes Base64 JSON into the settings and creates a timer that stays
 * idle until started, starting it after one second when AutoStart is set. Each tick stops the
 * timer, connects to the configured host, requests one reply per comma-separated item and writes
 * each reply to a file in OutDir. It then re-arms itself for one interval later unless a Stop came
 * in between. Start, Stop, Lookup and SetTimerInterval all stop and restart the same timer, and
 * the timerStopped flag tells ticks whether to run.
 */
namespace JTAlertV2.Manager.Service
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Net.Http;
    using System.Threading;

    using GALNONIX.Common.Strings;
    using GALNONIX.Core;
    using Newtonsoft.Json;
    using NLog;

    internal class BandData
    {
        /// <summary>
        /// Static, so every BandData shares one logger, and each new instance's constructor
        /// replaces it.
        /// </summary>
        private static Logger log;
        private Timer timer;
        private BandDataArgs args;
        /// <summary>
        /// Gates LogDebug. It is set from the Debug setting on Init and by Debugging.
        /// </summary>
        private bool isDebugging;
        /// <summary>
        /// Starts true, so a tick that arrives before any Start does nothing. TimerStart clears it
        /// and TimerStop sets it, and TimerElapsed checks it both before downloading and before
        /// re-arming.
        /// </summary>
        private bool timerStopped = true;
        /// <summary>
        /// Static, so ticks from all BandData instances take turns on it. A tick that finds it
        /// taken logs an error and skips its download.
        /// </summary>
        private static readonly object lockObj = new object();

        public BandData(string logDir)
            => log = NLogManager.Init(typeof(BandData).FullName, logDir);

        public void Close()
        {
            this.TimerStop();

            this.timer?.Dispose();

            LogDebug("Close");

            log.Factory.Flush();
        }

        /// <summary>
        /// Until Init has stored settings, every other type is refused and logged as an error.
        /// Types not listed in the switch are ignored.
        /// </summary>
        public void Command(CmdType type, string value)
        {
            if (this.args == null && type != CmdType.Init)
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
                case CmdType.Debug:
                    this.args?.DumpArgs(log);
                    break;
                case CmdType.InfoMsg:
                    LogDebug("Message : {Message}", value);
                    break;
                case CmdType.SetTimerInterval:
                    SetTimerInterval(value);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// A value that is not Base64 is logged and leaves any earlier settings as they were. The
        /// Interval setting is in seconds, so Interval 60 gives a period of 60000 ms.
        /// </summary>
        private void Init(string data)
        {
            if (!data.IsBase64())
            {
                log.Error("Not Base64 {Data}", data);
                return;
            }

            string argsText = data.Base64Decode();

            this.args = JsonConvert.DeserializeObject<BandDataArgs>(argsText);
            this.isDebugging = this.args.Debug;

            log.Info("Init {Json}", argsText);
            LogDebug("Init {Json}", argsText);

            this.args.DumpArgs(log);

            // Due time Infinite keeps the timer from firing until TimerStart changes it. TimerStop
            // then sets timerStopped so that stray ticks are ignored.
            this.timer = new Timer(this.TimerElapsed, state: null, dueTime: Timeout.Infinite, period: (args.Interval * 1000));
            this.TimerStop();

            if (this.args.AutoStart)
            {
                // The first tick comes one second after Init rather than at once.
                this.TimerStart(dueTime: 1000);
            }
        }

        /// <summary>
        /// Replaces the comma-separated item list and restarts with due time 0, so the new list is
        /// downloaded at once instead of after a full interval.
        /// </summary>
        private void LookupConts(string conts)
        {
            LogDebug("Lookup {Conts}", conts);

            TimerStop();

            args.Conts = conts;

            TimerStart();
        }

        /// <summary>
        /// Takes seconds as text, so "30" gives a period of 30000 ms from the restart. Text that is
        /// not a number makes Convert.ToInt32 throw out of Command.
        /// </summary>
        private void SetTimerInterval(string value)
        {
            int interval = Convert.ToInt32(value);

            LogDebug("Timer Adjust : {Interval}", interval);

            TimerStop();

            args.Interval = interval;
            TimerStart();
        }

        /// <summary>
        /// Due time is in milliseconds, and the period is Interval seconds times 1000. Before Init
        /// the timer is null, so only the flag is cleared.
        /// </summary>
        private void TimerStart(int dueTime = 0)
        {
            this.timerStopped = false;

            LogDebug($"Timer Start : {dueTime}");

            _ = this.timer?.Change(dueTime, (this.args.Interval * 1000));
        }

        private void TimerStop()
        {
            this.timerStopped = true;

            LogDebug("Timer Stop");

            _ = this.timer?.Change(Timeout.Infinite, Timeout.Infinite);
        }

        /// <summary>
        /// One connection serves all items. An empty line is sent first and its reply is ignored;
        /// then each item in Conts gets its own request line and a two-second wait for the reply.
        /// Any exception, including a failed connect or a null Conts, is caught and logged, so the
        /// tick still reaches its re-arm step.
        /// </summary>
        private void DownloadData()
        {
            try
            {
                using (SimpleTcpClient client = new SimpleTcpClient
                {
                    AutoTrimStrings = true
                })
                {
                    client.Connect(args.HostIP, args.HostPort);
                    client.WriteLineAndGetReply(string.Empty, TimeSpan.FromSeconds(2));

                    // Items are used exactly as split, with no trimming: "A,B" writes
                    // BandData_A.txt and BandData_B.txt in OutDir.
                    string[] contsArray = args.Conts.Split(',');
                    Stopwatch sw = Stopwatch.StartNew();

                    foreach (var item in contsArray)
                    {
                        sw.Restart();

                        string fileName = Path.Combine(args.OutDir, "BandData_" + item + ".txt");
                        LogDebug("Download {File}", fileName);

                        string outLine = "[[DATA]] /type=\"" + item + "\" /call=\"" + args.Callsign + "\" /ver=\"" + args.Version + "\" [[END]]";

                        TcpMessage inLine = client.WriteLineAndGetReply(outLine, TimeSpan.FromSeconds(2));

                        // When no reply arrives, that item's existing file is left as it was.
                        if (inLine != null)
                        {
                            // The [[CONNECT]] and [[OK]] markers are removed, and the rest of the
                            // reply replaces the whole file.
                            string inData = inLine.MessageString.Replace("[[CONNECT]]", string.Empty).Replace("[[OK]]", string.Empty);

                            File.WriteAllText(fileName, inData);

                            LogDebug("Download {Cont}, {Elapsed} ms, {Bytes} bytes", item, sw.ElapsedMilliseconds, inData.Length);
                            LogDebug("Download data : {DownloadData}", inData);
                        }

                        Thread.Sleep(100);
                    }

                    sw.Stop();
                    Thread.Sleep(500);

                    client.WriteLineAndGetReply("[[CLOSE]]", TimeSpan.FromSeconds(2));

                    client.Disconnect();
                }
            }
            catch (Exception e)
            {
                log.Error(e, "Download error");
            }
        }

        /// <summary>
        /// Ticks run on thread-pool threads and may overlap. The timer is stopped for the length of
        /// the download so ticks do not pile up. The re-arm uses Interval as the due time, so with
        /// Interval 60 and a 5 s download the next tick comes about 65 s after this one began.
        /// </summary>
        private void TimerElapsed(object state)
        {
            if (this.timerStopped)
            {
                return;
            }

            bool lockHeld = false;

            try
            {
                Monitor.TryEnter(lockObj, ref lockHeld);

                if (!lockHeld)
                {
                    // Below only useful when debugging and real-time log viewing
                    log.Error("Timer Tick unable to acquire lock");
                    return;
                }

                // Stops periodic firing while the download runs; the finally block restarts it.
                _ = this.timer?.Change(Timeout.Infinite, Timeout.Infinite);

                this.DownloadData();
            }
            finally
            {
                if (lockHeld)
                {
                    Monitor.Exit(lockObj);

                    // Rearms only when this tick held the lock and no Stop or Close came during the
                    // download. A tick that bailed out leaves the timer as it was.
                    if (!this.timerStopped)
                    {
                        this.TimerStart(dueTime: this.args.Interval * 1000);
                    }
                }
            }
        }


        public void FlushLogs()
        {
            LogDebug("Flush Logs");
            log.Factory.Flush();
        }

        /// <summary>
        /// Gives "Initialized * : YES (started : 60)" when debugging with AutoStart on and Interval
        /// 60, and "Initialized : NO" before Init. The started part follows the AutoStart setting,
        /// not whether the timer is running now.
        /// </summary>
        public string GetStatus()
        {
            string debug = this.isDebugging ? "* " : string.Empty;
            string started = string.Empty;

            if (args != null)
            {
                started = this.args.AutoStart ? $"(started : {this.args.Interval})" : string.Empty;
            }

            string txt = "Initialized " + debug + ": " + (this.args == null ? "NO" : "YES " + started);
            log.Debug(txt);

            return txt;
        }

        private void LogDebug(string text, params object[] objects)
        {
            if (this.isDebugging)
            {
                log.Debug(text, objects);
            }
        }

        /// <summary>
        /// Turns LogDebug output on or off at run time. It overrides the Debug value taken from
        /// Init until the next Init.
        /// </summary>
        public void Debugging(in bool state)
        {
            this.isDebugging = state;
            log.Info($"Debugging : {this.isDebugging}");
        }
    }
}
