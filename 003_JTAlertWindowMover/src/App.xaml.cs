/*
 * Lets only one copy of the app run. The first instance holds a named mutex for its lifetime. A
 * later instance fails to take that mutex, finds a running process with the same name that has a
 * main window, restores that window and brings it to the front, then shuts itself down.
 */
using JTAlert.WindowMover.Helpers;
using System.Diagnostics;
using System.Threading;
using System.Windows;

namespace JTAlert.WindowMover;

/// <summary>
/// Interaction logic for App.xaml
/// </summary>
public partial class App : Application
{
    /// <summary>
    /// The constructor asks for initial ownership. If another instance already holds the mutex,
    /// this one is created without owning it, and the zero-timeout WaitOne in OnStartup returns
    /// false at once.
    /// </summary>
    private readonly Mutex _mutex = new(true, "{A35B8386-80C0-4225-A305-CCA4C8ADA2CE}");

    public App()
    {
    }

    protected override void OnStartup(StartupEventArgs e)
    {
        if (!_mutex.WaitOne(TimeSpan.Zero))
        {
            AppHelper.ShowExistingWindow();
            Current.Shutdown();
        }

        base.OnStartup(e);
    }

    public static class AppHelper
    {
        public static void ShowExistingWindow(Process process)
        {
            var processes = Process.GetProcessesByName(process.ProcessName);
            foreach (var proc in processes)
            {
                // Only a process that has a visible main window can be restored, and the loop
                // stops at the first one found. ShowWindow's 1 is the Win32 SW_SHOWNORMAL command.
                if (proc.MainWindowHandle != IntPtr.Zero)
                {
                    _ = NativeMethods.ShowWindow(proc.MainWindowHandle, 1);
                    _ = NativeMethods.SetForegroundWindow(proc.MainWindowHandle);
                    break;
                }
            }
        }

        public static void ShowExistingWindow()
            => ShowExistingWindow(Process.GetCurrentProcess());
    }
}
