using System.Diagnostics;

namespace JTAlert.WindowMover.Helpers;

internal static class ProcessHelper
{
    /// <summary>
    /// Removes as many pages as possible from this process's working set.
    /// </summary>
    public static void EmptyWorkingSet()
    {
        using Process process = Process.GetCurrentProcess();
        NativeMethods.EmptyWorkingSet(process.Handle);
    }
}
