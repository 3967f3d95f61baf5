/*
 * Writes AdifRecord rows into a SQLite file through one prepared insert command inside a single
 * transaction. Callers must call Begin first, then WriteAdifAsync once per record, then End, and
 * finally Dispose. Begin creates the command and the stopwatch, and the other methods reach them
 * through null-forgiving access. End stops the insert timing, counts the rows in the data table,
 * builds the indexes, commits and records the file size. The insert time covers everything from
 * Begin to End, including the caller's own work between writes.
 */
using System.Data.SQLite;
using System.Diagnostics;
using GALNONIX.Common.Data.SQLite;
using GALNONIX.Common.Strings;
using JTAlert.AdifImport.Models;

namespace JTAlert.AdifImport.Helpers;

internal class SqliteWriter : IDisposable
{
    private readonly FileInfo _file;
    private readonly SQLiteInstance _db;
    private SQLiteCommand? _cmd;
    private Stopwatch? _sw;

    public SqliteWriter(FileInfo file)
    {
        _file = file;

        // Opens the database at construction with 4096 (2 << 11) as the second argument, and the
        // connection stays open until Dispose.
        _db = SQLiteInstance.Create(_file, 2 << 11, false);
    }

    public string? FileSize { get; private set; }
    public long RecordCount { get; private set; }

    /// <summary>
    /// Both are set by End: the time in milliseconds from Begin to End, and the time spent running
    /// the index script.
    /// </summary>
    public long ElapsedInsertDb { get; set; } = 0;
    public long ElapsedIndexDb { get; set; } = 0;

    public async Task Begin()
    {
        _sw = Stopwatch.StartNew();
        await _db.BeginTransactionAsync();
        _cmd = new SQLiteCommand
        {
            Connection = _db.Connection,
            CommandText = Resource1.insert
        };
        // Parameters are added and the command is prepared once, so each write only swaps in new
        // values.
        CmdPrepare(_cmd);
    }

    public async Task End()
    {
        _sw!.Stop();
        ElapsedInsertDb = _sw.ElapsedMilliseconds;
        _cmd!.Dispose();

        // Counted before indexing and before the commit, inside the transaction that is still
        // open.
        RecordCount = _db.RecordCount("data");

        var sw = Stopwatch.StartNew();
        // Indexes are built after all inserts, within the same transaction.
        await _db.ExecuteNonQueryAsync(Resource1.index);
        ElapsedIndexDb = sw.GetElapsedMilliseconds();
        await _db.EndTransactionAsync();

        // The size is measured after the commit.
        FileSize = _file.GetBytesReadable(true);
    }

    public async Task WriteAdifAsync(AdifRecord record)
    {
        // Reuses the shared command and overwrites its values in place, so calls must not overlap.
        CmdSetValues(_cmd!, record);
        await _cmd!.ExecuteNonQueryAsync();
    }

    public void Dispose()
    {
        // Closes and disposes the connection. The command is disposed by End, not here.
        _db.Close();
        _db.Dispose();
    }

    private static void CmdPrepare(SQLiteCommand cmd)
    {
        // These names must match the placeholders in the insert text. Their order here does not
        // matter, because values are set by name.
        cmd.Parameters.Add(new SQLiteParameter("@call"));
        cmd.Parameters.Add(new SQLiteParameter("@dxcc"));
        cmd.Parameters.Add(new SQLiteParameter("@cont"));
        cmd.Parameters.Add(new SQLiteParameter("@iota"));
        cmd.Parameters.Add(new SQLiteParameter("@state"));
        cmd.Parameters.Add(new SQLiteParameter("@cnty"));
        cmd.Parameters.Add(new SQLiteParameter("@cqz"));
        cmd.Parameters.Add(new SQLiteParameter("@ituz"));
        cmd.Parameters.Add(new SQLiteParameter("@pfx"));
        cmd.Parameters.Add(new SQLiteParameter("@grid"));
        cmd.Parameters.Add(new SQLiteParameter("@band"));
        cmd.Parameters.Add(new SQLiteParameter("@freq"));
        cmd.Parameters.Add(new SQLiteParameter("@mode"));
        cmd.Parameters.Add(new SQLiteParameter("@submode"));
        cmd.Parameters.Add(new SQLiteParameter("@propmode"));
        cmd.Parameters.Add(new SQLiteParameter("@satname"));
        cmd.Parameters.Add(new SQLiteParameter("@date"));
        cmd.Parameters.Add(new SQLiteParameter("@time"));
        cmd.Parameters.Add(new SQLiteParameter("@lotw"));
        cmd.Parameters.Add(new SQLiteParameter("@eqsl"));
        cmd.Parameters.Add(new SQLiteParameter("@qsl"));
        cmd.Parameters.Add(new SQLiteParameter("@name"));
        cmd.Parameters.Add(new SQLiteParameter("@qth"));
        cmd.Parameters.Add(new SQLiteParameter("@address"));
        cmd.Parameters.Add(new SQLiteParameter("@station"));
        cmd.Prepare();
    }

    private static void CmdSetValues(SQLiteCommand cmd, AdifRecord data)
    {
        cmd.Parameters["@call"].Value = data.CALL;
        cmd.Parameters["@dxcc"].Value = data.DXCC;
        cmd.Parameters["@cnty"].Value = data.CNTY;
        cmd.Parameters["@cont"].Value = data.CONT;
        cmd.Parameters["@iota"].Value = data.IOTA;
        cmd.Parameters["@state"].Value = data.STATE;
        cmd.Parameters["@cqz"].Value = data.CQZ;
        cmd.Parameters["@ituz"].Value = data.ITUZ;
        cmd.Parameters["@pfx"].Value = data.PFX;
        cmd.Parameters["@grid"].Value = data.GRIDSQUARE;
        cmd.Parameters["@band"].Value = data.BAND;
        cmd.Parameters["@freq"].Value = data.FREQ;
        cmd.Parameters["@mode"].Value = data.MODE;
        cmd.Parameters["@submode"].Value = data.SUBMODE;
        cmd.Parameters["@propmode"].Value = data.PROP_MODE;
        cmd.Parameters["@satname"].Value = data.SAT_NAME;
        cmd.Parameters["@date"].Value = data.QSO_DATE;
        cmd.Parameters["@time"].Value = data.TIME_ON;
        cmd.Parameters["@lotw"].Value = data.LOTW_QSL_RCVD;
        cmd.Parameters["@eqsl"].Value = data.EQSL_QSL_RCVD;
        cmd.Parameters["@qsl"].Value = data.QSL_RCVD;
        cmd.Parameters["@name"].Value = data.NAME;
        cmd.Parameters["@qth"].Value = data.QTH;
        cmd.Parameters["@address"].Value = data.ADDRESS;
        cmd.Parameters["@station"].Value = data.STATION_CALLSIGN;
    }
}
