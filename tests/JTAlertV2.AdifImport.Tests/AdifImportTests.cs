/*
 * Exercises the ADIF import helpers on small files written into a per-test temporary folder.
 * AdifReader is checked for its record rules, its source detection from the header PROGRAMID, and
 * its line, record and QSL counters. A full import then runs AdifImporter records through
 * SqliteExporter into a file prepared by Helper, and the test reads the rows back. Helper's
 * progress step is checked against record counts.
 */
using System.Text;
using GALNONIX.Common.Data.SQLite;
using JTAlert.AdifImport.Helpers;
using JTAlert.AdifImport.Models;
using JTAlertV2.AdifImport;

/// <summary>
/// The import helpers of the WPF program, run without its window: AdifReader on small files,
/// and a whole import through AdifImporter and SqliteExporter into a file made by Helper.
/// </summary>
public class AdifImportTests : IDisposable
{
    /// <summary>
    /// A fresh folder for each test instance; Dispose deletes it with everything written there.
    /// </summary>
    private readonly string dir = Path.Combine(Path.GetTempPath(), "jtadif-" + Guid.NewGuid().ToString("N"));

    public AdifImportTests() => Directory.CreateDirectory(dir);

    public void Dispose()
    {
        // Pooled connections can keep SQLite files open, so the pools are cleared before the
        // folder is deleted.
        System.Data.SQLite.SQLiteConnection.ClearAllPools();
        Directory.Delete(dir, true);
    }

    private FileInfo Write(string adif)
    {
        var file = new FileInfo(Path.Combine(dir, Guid.NewGuid().ToString("N") + ".adi"));
        File.WriteAllText(file.FullName, adif);
        return file;
    }

    /// <summary>
    /// Joins the checked fields in a fixed order, so one string per record shows which fields were
    /// kept, changed or cleared.
    /// </summary>
    private static string Fields(AdifRecord r) =>
        string.Join("|", r.CALL, r.DXCC, r.CNTY, r.CONT, r.STATE, r.VE_PROV, r.IOTA, r.BAND, r.MODE, r.QSL_RCVD, r.LOTW_QSL_RCVD, r.NAME);

    [Fact]
    public void ReaderAppliesTheRecordRules()
    {
        // Four records over six lines: the second breaks its line before BAND, and the last is
        // entirely lower case.
        var reader = new AdifReader(Write(
            "plain export <EOH>\n" +
            "<CALL:9>VK0ABC/MM <DXCC:3>111 <CNTY:3>ABC <CONT:2>AN <STATE:2>XX <IOTA:6>AN-001 <FREQ:6>14.074 <MODE:4>MFSK <SUBMODE:3>FT4 <EOR>\n" +
            "<CALL:4>KL7A <DXCC:1>6 <STATE:2>WA\n<BAND:3>20M <MODE:3>FT8 <QSL_RCVD:1>Y <EOR>\n" +
            "<CALL:4>KH6A <DXCC:3>110 <PROP_MODE:3>SAT <EOR>\n" +
            "<call:4>ve3a <dxcc:1>1 <ve_prov:2>ON <name:10>John Smith <eqsl_qsl_rcvd:1>y <eor>\n"));

        var recs = reader.ReadFileEnumerable(Encoding.UTF8).Select(Fields).ToArray();

        // The maritime-mobile record loses DXCC, CNTY, CONT, STATE and IOTA, gets band 20m from
        // its frequency, and gets FT4 from SUBMODE. DXCC 6 yields STATE AK and DXCC 110 yields HI.
        // The lower-case call is upper-cased, VE_PROV is copied to STATE, and the eQSL flag is
        // counted but not stored.
        Assert.Equal(new[]
        {
            "VK0ABC/MM|0||||||20m|FT4|||",
            "KL7A|6|||AK|||20M|FT8|Y||",
            "KH6A|110|||HI|||||||",
            "VE3A|1|||ON|ON||||||John Smith"
        }, recs);
        // No PROGRAMID appears before <EOH>, so the source stays Unknown.
        Assert.Equal(AdifSourceType.Unknown, reader.SourceType);
        Assert.Equal((6L, 4L), (reader.LineCount, reader.RecordCount));
        // One eQSL record, one card record from QSL_RCVD Y, and one satellite record from
        // PROP_MODE SAT.
        Assert.Equal((0, 1, 1, 0, 1), (reader.LotwCnt, reader.EqslCnt, reader.CardCnt, reader.QrzCnt, reader.SatCnt));
    }

    /// <summary>
    /// QRZ: a QSL date sets QSL_RCVD to Y over the N and counts one QRZ QSL. LoTW: QSL_RCVD Y moves
    /// to LOTW_QSL_RCVD. LOGic: the field "VE PROV", with a space, is read as VE_PROV and copied to
    /// STATE.
    /// </summary>
    [Theory]
    [InlineData("<PROGRAMID:10>QRZLogbook", "<CALL:5>K1ABC <QSL_RCVD:1>N <APP_QRZLOG_QSLDATE:8>20240105 <EOR>",
        AdifSourceType.Qrz, "K1ABC|||||||||Y||", 0, 0, 1)]
    [InlineData("<PROGRAMID:4>LoTW", "<CALL:5>K1ABC <QSL_RCVD:1>Y <EOR>",
        AdifSourceType.Lotw, "K1ABC||||||||||Y|", 1, 0, 0)]
    [InlineData("<PROGRAMID:5>LOGic", "<CALL:4>VE3A <DXCC:1>1 <VE PROV:2>ON <QSL_RCVD:1>Y <EOR>",
        AdifSourceType.LOGic, "VE3A|1|||ON|ON||||Y||", 0, 1, 0)]
    public void HeaderProgramSetsSourceAndItsQslRules(string programId, string record, AdifSourceType source, string fields, int lotw, int card, int qrz)
    {
        var reader = new AdifReader(Write("export " + programId + " <EOH>\n" + record + "\n"));

        var recs = reader.ReadFileEnumerable(Encoding.UTF8).Select(Fields).ToArray();

        Assert.Equal(new[] { fields }, recs);
        Assert.Equal(source, reader.SourceType);
        // ProgramId is the text after the field's ">".
        Assert.Equal(programId.Substring(programId.IndexOf('>') + 1), reader.ProgramId);
        Assert.Equal((lotw, card, qrz), (reader.LotwCnt, reader.CardCnt, reader.QrzCnt));
    }

    /// <summary>
    /// Stores each Report call directly in a list, so the test sees the exact sequence of progress
    /// and status values.
    /// </summary>
    private class Collect<T> : IProgress<T>
    {
        public readonly List<T> Items = new List<T>();
        public void Report(T value) => Items.Add(value);
    }

    [Fact]
    public async Task ExporterWritesTheImportedRecordsIntoANewSqliteFile()
    {
        // Five records: the first carries satellite, name and a QRZ QSL date, and the other four
        // carry only call and mode.
        var adif = Write("<PROGRAMID:10>QRZLogbook <EOH>\n" +
                         "<CALL:4>K1A1 <MODE:3>FT8 <PROP_MODE:3>SAT <SAT_NAME:4>AO-7 <NAME:4>John <APP_QRZLOG_QSLDATE:8>20240105 <EOR>\n" +
                         string.Concat(Enumerable.Range(2, 4).Select(i => $"<CALL:4>K1A{i} <MODE:3>FT8 <EOR>\n")));
        var sqlite = new FileInfo(Path.Combine(dir, "out.sqlite"));
        // The target first holds plain text, so CreateSqliteFile has to leave a usable database
        // where a non-database file already exists.
        File.WriteAllText(sqlite.FullName, "not a database");
        Helper.CreateSqliteFile(sqlite);

        var importer = new AdifImporter(adif);
        var recs = importer.Records();
        // With 2 as the last argument and five records, progress reports 2 and 4 and nothing for
        // the fifth.
        var exporter = new SqliteExporter(sqlite, recs, importer.SourceType, 2);
        var progress = new Collect<int>();
        var status = new Collect<StatusMessage>();
        await exporter.Run(progress, status);

        Assert.Equal(new[] { 2, 4 }, progress.Items);
        // Status reports the insert phase first, then the index phase.
        Assert.Equal(new[] { "SQLite Insert", "SQLite Index" }, status.Items.Select(s => s.Part1));
        Assert.Equal((5L, 1), (exporter.RecordCount, exporter.QrzCnt));
        Assert.False(string.IsNullOrEmpty(exporter.FileSize));
        var rows = new List<string>();
        using (var db = SQLiteInstance.Create(sqlite))
        using (var reader = db.GetRows("SELECT call, mode, propmode, satname, name, qsl FROM data ORDER BY rowid"))
            while (reader.Read())
                rows.Add(string.Join("|", Enumerable.Range(0, 6).Select(reader.GetString)));
        // The QRZ QSL date turns into qsl "Y", and unset fields come back as empty strings.
        Assert.Equal(new[] { "K1A1|FT8|SAT|AO-7|John|Y", "K1A2|FT8||||" }, rows.Take(2));
        Assert.Equal(5, rows.Count);
    }

    /// <summary>
    /// 9,999 gives 100, 10,000 gives 1,000, 250,000 gives 20,000, and 900,000 gives 50,000.
    /// </summary>
    [Theory]
    [InlineData(9_999, 100)]
    [InlineData(10_000, 1_000)]
    [InlineData(250_000, 20_000)]
    [InlineData(900_000, 50_000)]
    public void ProgressStepIsATenthFromTenThousand(int len, int step) => Assert.Equal(step, Helper.GetProgressStep(len));
}
