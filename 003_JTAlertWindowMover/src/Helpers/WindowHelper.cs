using System.Text;

namespace JTAlert.WindowMover.Helpers;

internal static class WindowHelper
{
    /// <summary>
    /// The visible top-level windows owned by the process, hidden helper windows left out.
    /// </summary>
    public static List<nint> GetProcessWindows(int processId)
    {
        List<nint> handles = [];
        NativeMethods.EnumWindowsProc proc = (hWnd, lParam) =>
        {
            NativeMethods.GetWindowThreadProcessId(hWnd, out int pid);
            if (pid == processId && NativeMethods.IsWindowVisible(hWnd)) handles.Add(hWnd);
            return true;
        };
        NativeMethods.EnumWindows(proc, 0);
        GC.KeepAlive(proc);
        return handles;
    }

    public static string GetWindowTitle(nint hWnd)
    {
        var title = new StringBuilder(NativeMethods.GetWindowTextLength(hWnd) + 1);
        NativeMethods.GetWindowText(hWnd, title, title.Capacity);
        return title.ToString();
    }
}
