using System.Diagnostics;
using System.Management;

namespace GALNONIX.Common.Mixed.PCEnvironment;

public static class Processes
{
    /// <summary>
    /// The full command line another process was started with, read through WMI; empty when
    /// WMI gives none.
    /// </summary>
    public static string CommandLine(Process process)
    {
        using (var searcher = new ManagementObjectSearcher($"SELECT CommandLine FROM Win32_Process WHERE ProcessId = {process.Id}"))
        using (var results = searcher.Get())
        {
            foreach (ManagementBaseObject o in results)
            {
                using (o)
                {
                    return o["CommandLine"]?.ToString() ?? string.Empty;
                }
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Splits a command line into the program file and the rest. A quoted program runs to its
    /// closing quote; an unquoted one to the end of ".exe" (paths may hold spaces), else to the
    /// first space.
    /// </summary>
    public static (string file, string args) GetCommandLineParts(string commandLine)
    {
        string s = (commandLine ?? string.Empty).Trim();
        int end;
        if (s.StartsWith("\""))
        {
            end = s.IndexOf('"', 1);
            if (end < 0)
            {
                return (s.Substring(1), string.Empty);
            }

            return (s.Substring(1, end - 1), s.Substring(end + 1).Trim());
        }

        end = s.IndexOf(".exe", StringComparison.OrdinalIgnoreCase);
        end = end >= 0 ? end + 4 : s.IndexOf(' ');
        if (end < 0 || end >= s.Length)
        {
            return (s, string.Empty);
        }

        return (s.Substring(0, end), s.Substring(end).Trim());
    }
}
