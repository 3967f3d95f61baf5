using GALNONIX.Logbooks;
using GALNONIX.Logbooks.Log4OM2.SQLite;

/// <summary>
/// Opens a Log4OM v2 SQLite log and prints its record count, its last QSO and whether a callsign
/// (by default the last QSO's) was worked before, on a band and mode when given:
/// Log4OMv2LogInfo.exe log.SQLite [callsign [band [mode]]]
/// </summary>
static class Program
{
    static int Main(string[] args)
    {
        if (args.Length < 1 || !File.Exists(args[0]))
        {
            Console.Error.WriteLine("usage: Log4OMv2LogInfo.exe log.SQLite [callsign [band [mode]]]");
            return 1;
        }

        using (var log = new Log(new FileInfo(args[0])))
        {
            ILogbook book = log;
            LogRecord last = book.LastQSO();
            string call = args.Length > 1 ? args[1] : last.CALL;
            string band = args.Length > 2 ? args[2] : string.Empty;
            string mode = args.Length > 3 ? args[3] : string.Empty;
            var (worked, count) = book.WorkedB4(call, band, mode, string.Empty, 0);

            Console.WriteLine($"Records   : {book.RecordCount()}");
            Console.WriteLine($"Last QSO  : {last}");
            Console.WriteLine($"Worked B4 : {call} {band} {mode} : " + (worked ? $"yes, {count} QSO(s)" : "no"));
        }
        return 0;
    }
}
