/*
 * Starts a Windows Forms ADIF import tool: it routes unhandled exceptions from the UI thread and
 * from other threads to the log, a details dialog and exit code -1, then picks a mode. Positional
 * arguments run the headless import synchronously; otherwise Parse builds AppArguments from the
 * in, out, call and instance switches and opens FormMain. Parse rejects the command line unless
 * the input file and the output's folder both exist. With no arguments at all, Parse runs and
 * rejects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GALNONIX.Core;
using NLog;

namespace AdifImport
{
    [Obfuscation(Feature = "renaming", ApplyToMembers = false)]
    internal static partial class Program
    {
        #region Variables

        private static readonly Logger Nlog = MyNLogger.LogManager(typeof(Program).FullName);

        #endregion

        #region Methods

        #region Private

        [STAThread]
        private static void Main(string[] args)
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            // Set before any form exists, so exceptions on the UI thread reach
            // ApplicationThreadException instead of the default dialog.
            System.Windows.Forms.Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            System.Windows.Forms.Application.ThreadException += ApplicationThreadException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainOnUnhandledException;

            // Named switches (/in=...) start the window; bare positional paths start the headless
            // import of the other half (Program.cs).
            if (args.Length > 0 && !args.Any(a => System.Text.RegularExpressions.Regex.IsMatch(a, @"^(/|-{1,2})\w+[=:]")))
            {
                // Main is void, so the async import is blocked on here and the process ends when
                // it finishes.
                RunHeadlessAsync(args).GetAwaiter().GetResult();
                return;
            }

            AppArguments appArgs;

            // On a rejected command line Main returns without opening a window.
            if (Parse(args, out appArgs))
            {
                System.Windows.Forms.Application.Run(new FormMain(appArgs));
            }
        }

        private static bool Parse(IEnumerable<string> args, out AppArguments appArgs)
        {
            var cl = new CLParser(args);
            appArgs = new AppArguments();

            // A bare file name such as out=log.sqlite has an empty directory part, which
            // Directory.Exists rejects.
            if (!string.IsNullOrEmpty(cl["in"])
             && !string.IsNullOrEmpty(cl["out"])
             && File.Exists(cl["in"])
             && Directory.Exists(Path.GetDirectoryName(cl["out"])))
            {
                // For example, " dl1abc " becomes "DL1ABC".
                appArgs.Callsign = cl["call"].ToUpper().Trim();
                // An empty instance switch falls back to "1".
                appArgs.Instance = cl["instance"] == string.Empty
                    ? "1"
                    : cl["instance"];
                appArgs.AdifFile = new FileInfo(cl["in"]);
                appArgs.SqliteFile = new FileInfo(cl["out"]);
                return true;
            }
            else
            {
                Nlog.Error("Bad Command Line : {0}", Environment.CommandLine);
                GALNONIX.Core.Exceptions.ShowBadCommandline(Environment.CommandLine);
                return false;
            }
        }

        private static void CurrentDomainOnUnhandledException(object sender
          , UnhandledExceptionEventArgs e)
        {
            Nlog.Error(e.ExceptionObject);
            GALNONIX.Core.Exceptions.ShowDetails(e.ExceptionObject as Exception);
            // Exits once the dialog closes.
            Environment.Exit(-1);
        }

        private static void ApplicationThreadException(object sender, ThreadExceptionEventArgs e)
        {
            Nlog.Error(e.Exception);
            GALNONIX.Core.Exceptions.ShowDetails(e.Exception);
            Environment.Exit(-1);
        }

        #endregion

        #endregion
    }
}
