using System.Data.SQLite;
using System.Diagnostics;

namespace AdifImport.Tests
{
    /// <summary>
    /// Runs AdifImport.exe as the README starts it (under Xvfb here), each run with its own
    /// LocalApplicationData (XDG_DATA_HOME), where its settings and NLog's log file go.
    /// </summary>
    public class AdifImportTests : IDisposable
    {
        // A QRZ header; a LoTW-confirmed record; one without CALL; lower-case tags with VUCC grids.
        private const string Adif =
            "QRZ export <PROGRAMID:10>QRZLogbook <EOH>\n" +
            "<CALL:5>K1ABC <QSO_DATE:8:D>20240101 <FREQ:6>14.074 <MODE:3>FT8 <LOTW_QSL_RCVD:1>Y <APP_QRZLOG_QSLDATE:8>20240105 <EOR>\n" +
            "<QSO_DATE:8>20240102 <MODE:3>FT8 <EOR>\n" +
            "<call:5>w1xyz <band:2>6m <mode:4>MFSK <submode:3>FT4 <gridsquare:4>fn31 <vucc_grids:9>fn31,fn32 <eqsl_qsl_rcvd:1>y <eor>\n";

        /// <summary>
        /// Four rows come from three records that have a call. FREQ 14.074 gives K1ABC the band
        /// 20m. w1xyz is upper-cased and gives one row for its gridsquare plus one per VUCC grid,
        /// with FT4 as its mode. The record without CALL gives no row.
        /// </summary>
        private static readonly string[] Expected =
        {
            "K1ABC||20m|FT8|Y|Y|", "W1XYZ|FN31|6m|FT4|||Y", "W1XYZ|FN31|6m|FT4|||Y", "W1XYZ|FN32|6m|FT4|||Y"
        };

        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own directory, and
        /// Dispose deletes it.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "adifimport-" + Guid.NewGuid().ToString("N"));
        private readonly string adif;
        private readonly string sqlite;

        public AdifImportTests()
        {
            Directory.CreateDirectory(dir);
            adif = Path.Combine(dir, "log.adi");
            sqlite = Path.Combine(dir, "out.sqlite");
            File.WriteAllText(adif, Adif);
        }

        public void Dispose() => Directory.Delete(dir, true);

        [Fact]
        public void WindowImportsTheFileAndCloses()
        {
            // With the /in= form the log lies directly in the data directory. The positional form
            // in the headless test writes it under JTDX.
            Run(Start("/in=" + adif, "/out=" + sqlite, "/call=n0call", "/instance=2"));

            Assert.Equal(Expected, Rows());
            // The spacing must match the log text exactly.
            Assert.Contains("Qsl by QRZ :       1", Log("AdifImport.log"));
        }

        [Fact]
        public void HeadlessImportsAndEndsWhenNoWindowAnswers()
        {
            // A plain stand-in for the JTAlertV2 main program: a process of that name without a
            // window, started only once the import waits for it.
            var standIn = Path.Combine(dir, "JTAlertV2");
            // A copy of sleep named JTAlertV2, so a lookup by process name finds it. Its argument
            // is the number of seconds it lives.
            File.Copy("/bin/sleep", standIn);
            Process.Start("chmod", "+x " + standIn).WaitForExit();
            // The output file already exists with zero length, and the import still writes the
            // expected rows.
            File.WriteAllBytes(sqlite, new byte[0]);
            var import = Start(adif, sqlite, "N0CALL");
            var logFile = Path.Combine("JTDX", "AdifImport.log");
            var deadline = DateTime.Now.AddSeconds(60);
            // Polls every 200 ms for up to 60 s. The log file may not exist yet when polling
            // starts.
            while (!File.Exists(Path.Combine(dir, logFile)) || !Log(logFile).Contains("Waiting for JTAlertV2 to start..."))
            {
                Assert.True(DateTime.Now < deadline, "no wait logged");
                Thread.Sleep(200);
            }
            // Started only after the wait is logged, so the import first finds no such process and
            // then finds one with no window.
            using (var host = Process.Start(standIn, "60"))
            {
                try
                {
                    Run(import);
                }
                finally
                {
                    // Killed in finally so the sleep process ends even when Run fails.
                    host.Kill();
                }
            }

            Assert.Equal(Expected, Rows());
            var log = Log(logFile);
            Assert.Contains("Imported 4 rows.", log);
            Assert.Contains("Window JTAlertV2 not found!", log);
        }

        [Fact]
        public void BadCommandLineIsRefused()
        {
            // The input file does not exist, so the command line is refused.
            using (var p = Start("/in=" + Path.Combine(dir, "missing.adi"), "/out=" + sqlite, "/call=n0call"))
            {
                // The refusal shows a message box, which nobody closes here.
                var deadline = DateTime.Now.AddSeconds(60);
                while (!File.Exists(Path.Combine(dir, "AdifImport.log")) || !Log("AdifImport.log").Contains("Bad Command Line"))
                {
                    Assert.True(DateTime.Now < deadline, "no refusal logged");
                    Thread.Sleep(200);
                }
                // The message box keeps the process alive, so it must be killed.
                p.Kill();
            }

            // A refused run creates no output file.
            Assert.False(File.Exists(sqlite));
        }

        private Process Start(params string[] args)
        {
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AdifImport.exe");
            // Each argument is quoted so temporary paths containing spaces stay one argument.
            var quoted = string.Join(" ", args.Select(a => "\"" + a + "\""));
            var onMono = Type.GetType("Mono.Runtime") != null;
            // Under Mono the exe is passed to the mono runner rather than started directly.
            var info = new ProcessStartInfo(onMono ? "mono" : exe, onMono ? "\"" + exe + "\" " + quoted : quoted) { UseShellExecute = false };
            // EnvironmentVariables take effect only with UseShellExecute false.
            info.EnvironmentVariables["XDG_DATA_HOME"] = dir;
            return Process.Start(info);
        }

        private static void Run(Process p)
        {
            using (p)
            {
                // Gives each run up to 120 s, then kills it so the test fails instead of hanging.
                if (!p.WaitForExit(120000))
                {
                    p.Kill();
                    Assert.Fail("AdifImport did not end");
                }
            }
        }

        private string Log(string name)
        {
            // FileShare.ReadWrite lets the log be read while the running import still holds it
            // open for writing.
            using (var stream = new FileStream(Path.Combine(dir, name), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }

        private List<string> Rows()
        {
            var rows = new List<string>();
            using (var db = new SQLiteConnection("Data Source=" + sqlite))
            {
                db.Open();
                using (var cmd = new SQLiteCommand("SELECT call, grid, band, mode, qsl, lotw, eqsl FROM data ORDER BY rowid", db))
                using (var r = cmd.ExecuteReader())
                {
                    while (r.Read())
                    {
                        // A NULL column becomes an empty string here, which is why the empty
                        // fields appear in Expected.
                        rows.Add(string.Join("|", Enumerable.Range(0, 7).Select(i => r.GetValue(i).ToString())));
                    }
                }
            }
            return rows;
        }
    }
}
