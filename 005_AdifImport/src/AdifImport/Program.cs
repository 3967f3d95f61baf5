/*
 * Imports an ADIF file into a SQLite file without showing a form, then prompts a running JTAlertV2
 * window to refresh. RunHeadlessAsync resolves the data folder, stores it as the NLog variable
 * userFolder and reads the paths and callsign through ParseCommandLineArgs. It opens a DataAdapter
 * and calls Process only after Open succeeds. Import failures are logged and not rethrown, so the
 * notification phase still runs. That phase polls for the JTAlertV2 process, restores and focuses
 * its window, then sends the registration, hello, refresh and palette messages, each only if the
 * step before it succeeded.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GALNONIX.Common;
using GALNONIX.CommonControls;
using NLog;
using System.Data.SQLite;
using System.Threading.Tasks;

namespace AdifImport
{
    /// <summary>
    /// Carries the parsed command-line values; ParseCommandLineArgs fills in defaults for any
    /// argument that is not given.
    /// </summary>
    public class AppArguments
    {
        public string Callsign { get; set; }
        public FileInfo AdifFile { get; set; }
        public FileInfo SqliteFile { get; set; }
        public string Instance { get; set; }
    }


    internal partial class Program
    {
        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        /// <summary>
        /// Win32 ShowWindow command that restores a minimized or maximized window to its normal
        /// size.
        /// </summary>
        const int SW_RESTORE = 9;

        private static readonly Logger logger = NLog.LogManager.GetCurrentClassLogger();

        static async Task RunHeadlessAsync(string[] args)
        {
            // Get application data path
            string appDataPath;
            try
            {
                appDataPath = Util.GetJTDXDataPath();
                System.Diagnostics.Debug.WriteLine($"appDataPath: '{appDataPath}' (Type: {appDataPath.GetType()})");
            }
            catch (Exception ex)
            {
                logger.Error(ex, "CreateDatabase");
                // When the data path cannot be resolved, an error dialog is shown and the method
                // returns before the import and the notification.
                MessageBox.Show($@"{ex.Message}", "JTAlertV2", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //NLog configure log file
            logger.Info("Log to {0}", NLog.LogManager.Configuration.Variables["logfile"]);
            // Publishes the resolved data path to the NLog configuration as the variable
            // userFolder.
            NLog.LogManager.Configuration.Variables["userFolder"] = appDataPath;

            // Parse command-line arguments
            var cmdArgs = ParseCommandLineArgs(args);

            logger.Debug("ADIF Import started with callsign: " + cmdArgs.Callsign);

            // The import runs only when both files exist; otherwise each missing file is logged on
            // its own, and control still goes on to the notification below.
            if (cmdArgs.AdifFile.Exists && cmdArgs.SqliteFile.Exists)
            {
                try
                {
                    // Process ADIF data into SQLite
                    DataAdapter adapter = new DataAdapter(cmdArgs.Callsign);
                    // Open must succeed before Process is called; a false result is only logged.
                    if (!adapter.Open(cmdArgs.AdifFile.FullName, cmdArgs.SqliteFile.FullName))
                    {
                        logger.Info("Open sqlite3 {0} failed", cmdArgs.SqliteFile.FullName);
                    }
                    else 
                    {
                        logger.Info("Importing ADIF data. file: {0} {1} Bytes.", cmdArgs.AdifFile.FullName, cmdArgs.AdifFile.Length);
                        // Process returns the number of imported rows, which is logged.
                        int cnt = adapter.Process(cmdArgs.AdifFile.FullName, cmdArgs.SqliteFile.FullName);
                        logger.Info("Imported {0} rows.", cnt);
                    }
                }
                catch(Exception ex)
                {
                    // Adapter exceptions are logged and swallowed so that JTAlertV2 is still
                    // notified.
                    logger.Error(ex);
                }
                
            }
            else
            {
                if(!cmdArgs.SqliteFile.Exists)
                {
                    logger.Error("Sqlite3 file {0} not found", cmdArgs.SqliteFile.FullName);
                }
                if (!cmdArgs.AdifFile.Exists)
                {
                    logger.Error("Adif file {0} not found", cmdArgs.AdifFile.FullName);
                }
            }

            // Wait until JTAlertV2 is running, then notify JTAlertV2
            // to refresh the map
            var timeout = 120;
            // With timeout at 120 and a 5 second delay, the loop waits at most 120 times, about 10
            // minutes; the post-decrement stops it once the check reaches 0. The loop exits as
            // soon as the process appears.
            while (Process.GetProcessesByName("JTAlertV2").Length == 0 && timeout-- > 0)
            {
                logger.Info("Waiting for JTAlertV2 to start...");
                await Task.Delay(5000);
            }

            // Send refresh token to JTAlertV2 process instance
            var jtalert = Process.GetProcessesByName("JTAlertV2").FirstOrDefault();
            // When several JTAlertV2 processes exist, only the first one returned is used.
            if (jtalert != null)
            {
                var window = GALNONIX.Core.Interop.Util.FindWindow(jtalert.ProcessName, setting.Language.Language.DESCRIPTION_TEXT);
                if (window == null)
                {
                    logger.Info($"Window {setting.Language.Language.DESCRIPTION_TEXT} not found!");
                }
                else
                {
                    var handle = window.Handle;
                    logger.Debug($"Handle {handle.ToInt32():X8}");

                    // The window is restored and brought to the foreground before it is
                    // registered.
                    ShowWindow(window.Handle, SW_RESTORE);
                    SetForegroundWindow(window.Handle);

                    // Messages are sent only after registration succeeds, then in order hello,
                    // refresh request and palette request, with each gated on the one before it.
                    if (GALNONIX.Core.Interop.Util.RegisterWindow(handle))
                    {
                        // Send refresh token to JTAlertV2
                        var messageID = GALNONIX.Core.Interop.Util.RegisterWindowMessage("WM_JTALERT2_API");
                        var ret = GALNONIX.Core.Interop.Util.SendJTAlertHello(window.Handle);
                        logger.Info("SendJTAlertHello {0}", ret);
                        if (ret)
                        {
                            logger.Info($"SendAPIMessageRefreshRequest");
                            var result = GALNONIX.Core.Interop.Util.SendAPIMessageRefreshRequest(null);
                            if (result.Result)
                            {
                                logger.Info("SendAPIMessagePaletteRequest");
                                GALNONIX.Core.Interop.Util.SendAPIMessagePaletteRequest();
                            }
                        }
                    }
                    else 
                    {
                        // Logs the last Win32 error code as eight hex digits.
                        logger.Info($"Register window failed {((uint)Marshal.GetLastWin32Error()):X8}");
                    }
                }
            }
            else
            {
                logger.Info("Not found JTAlertV2 process instance");
            }
        }

        /// <summary>
        /// Reads positional arguments: args[0] is the ADIF path, args[1] the SQLite path and
        /// args[2] the callsign; any missing one keeps its default.
        /// </summary>
        static AppArguments ParseCommandLineArgs(string[] args)
        {
            var logger = NLog.LogManager.GetCurrentClassLogger();

            for (int i = 0; i < args.Length; i++)
            {
                logger.Debug("Args {0}: {1}", i, args[i]);
            }

            // The default paths join the executable's own file path with "..", which resolves to
            // its folder; for example C:\app\AdifImport.exe with ..\Sample.adi becomes
            // C:\app\Sample.adi.
            AppArguments result = new AppArguments()
            {
                Callsign = "TEST0",
                AdifFile = new FileInfo(Path.Combine(Assembly.GetExecutingAssembly().Location, "..\\Sample.adi")),
                SqliteFile = new FileInfo(Path.Combine(Assembly.GetExecutingAssembly().Location, "..\\TEST0.sqlite")),
                Instance = Assembly.GetExecutingAssembly().GetName().Name
            };

            if (args.Length > 2)
            {
                result.Callsign = args[2];
            }
            if (args.Length > 1)
            {
                // Trim removes surrounding whitespace from the path before it is wrapped in a
                // FileInfo.
                result.SqliteFile = new FileInfo(args[1].Trim());
            }
            if (args.Length > 0)
            {
                result.AdifFile = new FileInfo(args[0].Trim());
            }

            // Instance is rebuilt from the final callsign, giving qsodata.exe_TEST0 when no
            // callsign is passed.
            result.Instance = $"qsodata.exe_{result.Callsign}";
            

            return result;
        }
    }
}
