using System;
using System.IO;
using GALNONIX.Common.DB;
using NLog;

namespace AdifImport
{
    /// <summary>
    /// The headless import (Program.cs): the window's own steps, FormMain.CreateSqliteFile and
    /// FormMain.ProcessFile, run on a FormMain that is never shown, so both imports write the
    /// same table by the same rules.
    /// </summary>
    internal class DataAdapter
    {
        private static readonly Logger logger = NLog.LogManager.GetCurrentClassLogger();

        private readonly string callsign;

        public DataAdapter(string callsign)
        {
            this.callsign = callsign;
        }

        /// <summary>
        /// Replaces the SQLite file with an empty database holding the table; false when that
        /// fails.
        /// </summary>
        public bool Open(string adif, string sqlite)
        {
            try
            {
                FormMain.CreateSqliteFile(new FileInfo(sqlite));
                return true;
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Open {0}", sqlite);
                return false;
            }
        }

        /// <summary>
        /// Imports the ADIF file into the SQLite file that Open prepared; gives the rows the table
        /// then holds.
        /// </summary>
        public int Process(string adif, string sqlite)
        {
            var appArgs = new AppArguments
            {
                Callsign   = this.callsign,
                AdifFile   = new FileInfo(adif),
                SqliteFile = new FileInfo(sqlite),
                Instance   = this.callsign
            };

            // The form installs its synchronization context on this thread, which Program then
            // blocks while it waits; the thread's own context comes back when the form is done.
            var context = System.Threading.SynchronizationContext.Current;
            using (var form = new FormMain(appArgs))
            {
                form.ProcessFile(appArgs.AdifFile);
            }
            System.Threading.SynchronizationContext.SetSynchronizationContext(context);

            using (var db = new SQLite(appArgs.SqliteFile))
            {
                return (int) db.RecordCount("data");
            }
        }
    }
}
