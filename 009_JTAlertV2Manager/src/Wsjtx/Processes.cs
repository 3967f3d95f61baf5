/*
 * Builds a snapshot of running processes named wsjtx and, unless disabled, jtdx. Each one becomes
 * a WsjtxProcess with its window, timing, memory and command-line details. When excludeBots is
 * set, a process whose window title holds either marker string is flagged Ignore but still kept,
 * so callers see it. The finished list is ordered by start time, oldest first.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace JTAlertV2.Manager.Wsjtx;

public class Processes
{
    public List<WsjtxProcess> List { get; set; } = new();

    /// <summary>
    /// Any failure outside the command-line step is written to the console and rethrown, so the
    /// constructor produces no partial object.
    /// </summary>
    public Processes(bool includeJtdx = true, bool excludeBots = false)
    {
        try
        {
            var procs = Process.GetProcessesByName("wsjtx").ToList();

            if (includeJtdx)
            {
                var jtdx = Process.GetProcessesByName("jtdx").ToList();
                procs.AddRange(jtdx);
            }

            foreach (var p in procs)
            {
                // Refresh discards cached process data, so the window title and handle read below
                // are current.
                p.Refresh();

                var w = new WsjtxProcess
                {
                    ProcessName = p.ProcessName,
                    MainWindowTitle = p.MainWindowTitle,
                    MainWindowHandle = p.MainWindowHandle,
                    StartTime = p.StartTime,
                    PID = p.Id,
                    MemoryBytes = p.WorkingSet64,
                    Ignore = false
                };

                if (excludeBots)
                {
                    if (p.MainWindowTitle.IndexOf("WSJT-Z", StringComparison.InvariantCultureIgnoreCase) >= 0 ||
                        p.MainWindowTitle.IndexOf("N0CALL", StringComparison.InvariantCultureIgnoreCase) >= 0)
                    {
                        w.Ignore = true;
                    }
                }

                // Only these two exception types with the matching HResult codes are swallowed.
                // The entry is then still added, with FileName, FileSize and Arguments left at
                // their defaults. Any other exception reaches the outer catch.
                try
                {
                    w.CommandLine = GALNONIX.Common.Mixed.PCEnvironment.Processes.CommandLine(p);
                    var (file, args) = GALNONIX.Common.Mixed.PCEnvironment.Processes.GetCommandLineParts(w.CommandLine);
                    if (!string.IsNullOrWhiteSpace(file))
                    {
                        w.FileName = file;
                        w.FileSize = new FileInfo(file).Length;
                        w.Arguments = args;
                    }
                }
                catch (Win32Exception e) when (e.HResult == -2147467259)
                {
                }
                catch (InvalidOperationException e) when (e.HResult == -2146233079)
                {
                }

                List.Add(w);

                p.Dispose();
            }
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
            throw;
        }

        // Ascending StartTime puts the longest-running instance at index 0.
        List.Sort((x, y) => x.StartTime.CompareTo(y.StartTime));
    }
}
