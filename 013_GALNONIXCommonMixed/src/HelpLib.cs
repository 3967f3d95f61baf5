using System.ComponentModel;
using System.Diagnostics;

namespace GALNONIX.Common.Mixed;

public static class HelpLib
{
    private static readonly NLog.Logger Log = GALNONIX.Core.MyNLogger.LogManager(typeof(HelpLib).FullName);

    /// <summary>
    /// Opens a topic of a compiled help file in the HTML Help viewer (hh.exe). A relative
    /// helpFile is taken from the program's folder. Returns false when the file is missing or
    /// the viewer cannot start.
    /// </summary>
    public static bool ShowHelpTopic(string helpFile, string topic)
    {
        string file = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, helpFile));
        if (!File.Exists(file))
        {
            Log.Warn("Help file not found : {File}", file);
            return false;
        }

        try
        {
            using (Process.Start("hh.exe", $"\"{file}::/{topic}\""))
            {
                return true;
            }
        }
        catch (Win32Exception e)
        {
            Log.Error(e, "Show help {File} {Topic}", file, topic);
            return false;
        }
    }
}
