/*
 * Runs file housekeeping on a timer set up by a Base64-encoded JSON Init command. Init stores the
 * settings and schedules the first pass after Delay seconds. Each pass walks the FilesToDelete
 * rules, trimming files when a rule sets MaxLines above zero and otherwise deleting files older
 * than its Age. The next pass is then scheduled one Interval after the current one ends. A static
 * lock stops passes from overlapping, and timerStopped makes a tick after Stop or Close do
 * nothing.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using GALNONIX.Common.Mixed;
using GALNONIX.Common.Mixed.Extensions;
using GALNONIX.Common.Serialization;
using GALNONIX.Common.Strings;
using GALNONIX.Core;
using NLog;

namespace JTAlertV2.Manager.JTAlert
{
    internal class Maintenance
    {
        private static Logger log = null!;
        private static readonly object LockObj = new();
        private Timer? timer;
        private MaintenanceArgs? args;
        private bool isDebugging;
        /// <summary>
        /// Starts true, so ticks do nothing until Init calls TimerStart.
        /// </summary>
        private bool timerStopped = true;

        public Maintenance(string logDir)
        {
            log = NLogManager.Init(typeof(Maintenance).FullName, logDir);
        }

        public void Close()
        {
            LogDebug("Close");
            TimerStop();
            timer?.Dispose();
            FlushLogs();
        }

        public void Command(CmdType type, string value)
        {
            // Until Init stores args, other commands are logged and ignored. After Init, any type
            // other than Init or Dump throws ArgumentOutOfRangeException.
            if (args == null && type != CmdType.Init)
            {
                log.Error("Not Instantiated : Command {CmdType} {Value}", type, value);
                return;
            }
            LogDebug("Command {CmdType} {Value}", type, value);

            switch (type)
            {
                case CmdType.Init: Init(value); break;
                case CmdType.Dump: DumpArgs(); break;
                default: throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        private void DumpArgs()
        {
            args?.DumpArgs(log);
        }

        private void TimerElapsed(object? state)
        {
            if (timerStopped) return;
            // Settings with no rules make every tick return here.
            if (args!.FilesToDelete == null) return;

            var lockTaken = false;
            try
            {
                Monitor.TryEnter(LockObj, ref lockTaken);
                if (!lockTaken)
                {
                    log.Warn("Timer Tick unable to acquire lock");
                    return;
                }

                // Halts the timer for the length of the pass, so periodic ticks cannot start
                // during a long pass.
                timer?.Change(Timeout.Infinite, Timeout.Infinite);
                foreach (var fd in args.FilesToDelete)
                {
                    // MaxLines above zero means trim; the default of -1, or 0, means delete by
                    // age.
                    if (fd.MaxLines > 0) TrimFiles(fd);
                    else DeleteFiles(fd);
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(LockObj);
                    // Restarts only when this tick held the lock and no Stop or Close came
                    // meanwhile; the next run comes a full Interval after this pass ends.
                    if (!timerStopped) TimerStart(args!.Interval * 1000);
                }
            }
        }

        private void TrimFiles(FilesToDelete fd)
        {
            LogDebug("Files to trim : {FilesToDelete}", fd);
            if (!Directory.Exists(fd.Directory))
            {
                log.Error("Directory does not exist : {Dir}", fd.Directory);
                return;
            }

            try
            {
                if (!fd.IncludeSubDirs)
                {
                    TrimFiles(fd.Directory, fd.Mask, fd.ExcludeMask, fd.MaxLines);
                }
                else
                {
                    TrimFiles(fd.Directory, fd.Mask, fd.ExcludeMask, fd.MaxLines); // Do directory

                    // Only the immediate subdirectories are visited, since EnumerateDirectories
                    // without a search option does not recurse.
                    var dirs = Directory.EnumerateDirectories(fd.Directory);
                    foreach (var dir in dirs)
                        TrimFiles(dir, fd.Mask, fd.ExcludeMask, fd.MaxLines); // Do Sub dirs
                }
            }
            catch (Exception ex)
            {
                log.Error(ex, "Trimming files");
            }
        }

        private void TrimFiles(string dir, string? mask, string? excludeMask, int maxLines)
        {
            // The placeholder is a literal name with no wildcards, so the exclusion list is
            // normally empty and Except keeps every Mask match.
            if (string.IsNullOrEmpty(excludeMask)) excludeMask = "~~~.~~~";
            var files = Directory.GetFiles(dir!, mask!).Except(Directory.GetFiles(dir, excludeMask)).ToList();

            foreach (var file in files)
            {
                // The count is taken outside the per-file try, so a file that cannot be read
                // throws to the caller's catch and ends that rule's remaining files.
                var linesCount = File.ReadLines(file).Count();
                // With maxLines 1000, a file of 1500 lines is trimmed, while one of exactly 1000
                // lines is left alone.
                if (linesCount > maxLines)
                {
                    try
                    {
                        var fileMove = file + ".~tmp~";
                        // A leftover temporary copy from an earlier failed trim is removed first,
                        // because File.Move throws when the target already exists.
                        File.Delete(fileMove); File.Move(file, fileMove);
                        // The original name is rewritten from the lines that Tail(maxLines) yields
                        // from the moved copy, and the copy is then deleted.
                        var newLog = File.ReadLines(fileMove).Tail(maxLines);
                        File.WriteAllLines(file, newLog);
                        File.Delete(fileMove);
                        LogDebug("  Trim : {File} : {MaxLines}", file, maxLines);
                    }
                    catch (Exception ex)
                    {
                        log.Error(ex, "Trimming file : {File}", file);
                    }
                }
            }
        }

        private void DeleteFiles(FilesToDelete fd)
        {
            LogDebug("Files to delete : {FilesToDelete}", fd);
            if (!Directory.Exists(fd.Directory))
            {
                log.Error("Directory does not exist : {Dir}", fd.Directory);
                return;
            }

            // Files last written before this limit are deleted. With an Age of seven days, a file
            // last written eight days ago goes and one written six days ago stays. The default Age
            // of zero puts the limit at now.
            var limit = DateTime.Now - fd.Age;
            try
            {
                if (!fd.IncludeSubDirs) DeleteFiles(fd.Directory, fd.Mask, fd.ExcludeMask, limit);
                else
                {
                    DeleteFiles(fd.Directory!, fd.Mask!, fd.ExcludeMask, limit); // Do directory
                    var dirs = Directory.EnumerateDirectories(fd.Directory!);
                    foreach (var dir in dirs)
                        DeleteFiles(dir, fd.Mask!, fd.ExcludeMask, limit); // Do Sub dirs
                }
            }
            catch (Exception ex)
            {
                log.Error(ex, "Deleting files");
            }
        }

        private void DeleteFiles(string dir, string? mask, string? excludeMask, DateTime limit)
        {
            if (string.IsNullOrEmpty(excludeMask)) excludeMask = "~~~.~~~";
            var files = Directory.GetFiles(dir!, mask!).Except(Directory.GetFiles(dir, excludeMask)).ToList();

            foreach (var file in files)
            {
                var lwt = File.GetLastWriteTime(file);
                // GetLastWriteTime gives local time, matching the limit built from DateTime.Now.
                if (lwt >= limit) continue;

                try
                {
                    File.Delete(file);
                    LogDebug("  Delete : {File} : {LastWriteTime}", file, lwt);
                }
                catch (Exception ex)
                {
                    log.Error(ex, "Deleting file : {File}", file);
                }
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
            args = Json.JsonDeserialize<MaintenanceArgs>(json);
            isDebugging = args.Debug;
            log.Info("Init {Json}", json);
            LogDebug("Init {Json}", json);
            DumpArgs();

            // Created idle; TimerStart then sets the first pass Delay seconds away (Delay 120
            // gives 120000 ms), with Interval as the period.
            timer = new Timer(TimerElapsed, null, Timeout.Infinite, args.Interval * 1000);
            TimerStart(args.Delay * 1000);
        }

        private void TimerStart(int delayMs = 0)
        {
            timerStopped = false;
            LogDebug("Timer Start {Delay}", delayMs);
            // Clearing timerStopped first lets ticks from the re-armed timer run.
            timer?.Change(delayMs, args!.Interval * 1000);
        }

        private void TimerStop()
        {
            timerStopped = true;
            LogDebug("Timer Stop");
            timer?.Change(Timeout.Infinite, Timeout.Infinite);
        }

        public void FlushLogs()
        {
            log.Factory.Flush();
        }

        public string GetStatus()
        {
            var s1h = isDebugging ? "* " : string.Empty;
            // With debugging on this gives, for example, "Initialized * : YES (started : 3600)",
            // where the number is Interval.
            var s2 = "Initialized " + s1h + ": " + (args == null ? "NO" : $"YES (started : {args.Interval})");
            LogDebug(s2);
            return s2;
        }

        private void LogDebug(string text, params object[] objects)
        {
            if (isDebugging) log.Debug(text, objects);
        }

        public void Debugging(in bool state)
        {
            // Lasts only until the next Init, which resets it from the Debug setting.
            isDebugging = state;
            log.Info($"Debugging : {isDebugging}");
        }
    }
}
