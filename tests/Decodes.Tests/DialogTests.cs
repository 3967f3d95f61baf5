/*
 * Exercises the main window's export and trim, backup, manage-files, columns, UDP client,
 * hidden-list and callsign dialogs, mostly by invoking their private handlers by name through Call
 * and reaching their controls through Field. History tests first write decodes through NewDb and
 * dispose it so the files are released, then run the dialog step against the Data and Lookup files
 * and reopen them to count records. Window tests hand WithMainWindow an action and a predicate,
 * and the dialogs opened inside the action are found with Dialog.
 */
using System.Windows.Forms;
using Decodes;
using GALNONIX.Common;
using GALNONIX.Common.DateTimes;

/// <summary>
/// The dialogs the main window's menus open: export and trim, backup, saved filter and layout
/// files, columns, callsign data, the UDP client, and the statistics drill-down query.
/// </summary>
public partial class DecodesTests
{
    /// <summary>
    /// Built anew on each use under the test folder; the export step writes both the ADIF file and
    /// any archived database here, so the export and trim tests both look in this one folder.
    /// </summary>
    private DirectoryInfo ExportDir => new DirectoryInfo(Path.Combine(dir.FullName, "export"));

    /// <summary>
    /// Two decodes, the newer one on 20m with its frequency; then the export of the history with
    /// the given trim choice.
    /// </summary>
    private void ExportHistory(AppSettings.DbTrimType trim)
    {
        // The using block closes the database before ExportAndTrim opens the same files.
        using (var db = NewDb())
        {
            db.AddRecord(Rec("DL1AAA", 230, 7, 1764999000), 2000);
            // This record's time is 1000 s after the first one's, so an oldest-first export puts
            // it second: TIME_ON 053000 becomes 054640.
            var k1 = Rec("K1ABC", 291, 9, 1765000000, state: 20, cq: "CQ");
            // With QRG 14.074 MHz and DF 1200 Hz the exported FREQ is 14.074 + 0.0012 = 14.075200.
            k1.QRG = 14.074;
            k1.DF = 1200;
            db.AddRecord(k1, 2000);
        }

        var settings = new AppSettings();
        settings.Exporting.Dir = ExportDir.FullName;
        settings.Exporting.Footer = true;
        settings.Misc.DbTrimType = trim;
        // Footer set to true is what makes the trailing record-count line appear.
        Call(typeof(FormMaintenanceDialog), "ExportAndTrim", new FormMaintenanceArgs { Settings = settings, DBDataFile = Data, DBLookupFile = Lookup });
    }

    /// <summary>
    /// Opens any file with the shared lookup file, so it counts archived copies as well as the live
    /// history.
    /// </summary>
    private long HistoryCount(FileInfo file)
    {
        using (var db = new DecodesDB(file, Lookup))
        {
            return db.RecordCount();
        }
    }

    [Fact]
    public void ExportWritesTheHistoryOldestFirstAsAdifWithHeaderAndFooter()
    {
        ExportHistory(AppSettings.DbTrimType.None);

        // Single also asserts that exactly one export file was written.
        var lines = File.ReadAllLines(ExportDir.GetFiles("Decodes_*.adi").Single().FullName);
        Assert.Equal("Decodes history export", lines[0]);
        Assert.StartsWith("<ADIF_VER:5>3.1.4 <CREATED_TIMESTAMP:15>", lines[1]);
        Assert.EndsWith("<PROGRAMID:7>Decodes <EOH>", lines[1]);
        Assert.StartsWith("<CALL:6>DL1AAA <QSO_DATE:8>20251206 <TIME_ON:6>053000 <BAND:3>40m ", lines[2]);
        Assert.Equal("<CALL:5>K1ABC <QSO_DATE:8>20251206 <TIME_ON:6>054640 <BAND:3>20m <MODE:3>FT8 <FREQ:9>14.075200 "
            + "<RST_RCVD:3>-05 <GRIDSQUARE:4>FN42 <DXCC:3>291 <COUNTRY:24>United States of America <CONT:2>NA <STATE:2>MA "
            + "<CQZ:1>5 <PFX:2>K1 <EOR>", lines[3]);
        Assert.Equal("2 records", lines[4]);
        // Trim type None must leave both records in place after the export.
        Assert.Equal(2, HistoryCount(Data));
    }

    [Theory]
    [InlineData(AppSettings.DbTrimType.Clear, 0)]
    [InlineData(AppSettings.DbTrimType.Delete, 0)]
    [InlineData(AppSettings.DbTrimType.Archive, 1)]
    public void EachTrimChoiceLeavesAnEmptyHistoryThatTakesNewDecodesAndArchiveKeepsTheOldFile(AppSettings.DbTrimType trim, int archives)
    {
        ExportHistory(trim);

        // Every trim choice leaves the live history empty.
        Assert.Equal(0, HistoryCount(Data));
        // The next decode is stored as the window stores it, with its datagram.
        using (var db = new DecodesDB(Data, Lookup))
        {
            var rec = Rec("W1AW", 291, 9, UnixTimeLib.NowUtcUnixSeconds());
            rec.UdpData = rec.Serialize();
            db.AddRecord(rec, 2000);
            Assert.Equal(1, db.RecordCount());
            // The stored datagram reads back byte for byte as row 1, so the emptied file still
            // accepts new decodes with their UDP data.
            Assert.Equal(rec.UdpData, db.UdpData(1).Data);
        }
        var archived = ExportDir.GetFiles("Decodes_*.sqlite");
        Assert.Equal(archives, archived.Length);
        // Assert.All passes on an empty array, so for Clear and Delete only the zero archive count
        // is checked; Archive's copy must still hold both records.
        Assert.All(archived, file => Assert.Equal(2, HistoryCount(file)));
    }

    [Fact]
    public void BackupCopiesBothFilesIntoANewFolder()
    {
        using (var db = NewDb())
        {
            db.AddRecord(Rec("K1ABC", 291, 9, UnixTimeLib.NowUtcUnixSeconds()), 2000);
        }

        // Backup returns the new folder it created under dir/Backup.
        var copy = (DirectoryInfo)Call(typeof(FormBackupDialog), "Backup", Data, Lookup, Path.Combine(dir.FullName, "Backup"));

        // The lookup file must be an exact byte copy, while the data copy is checked by reopening
        // it and counting its one record.
        Assert.Equal(File.ReadAllBytes(Lookup.FullName), File.ReadAllBytes(Path.Combine(copy.FullName, Lookup.Name)));
        using (var db = new DecodesDB(new FileInfo(Path.Combine(copy.FullName, Data.Name)), Lookup))
        {
            Assert.Equal(1, db.RecordCount());
        }
    }

    [Fact]
    public void CallsignDataAndStatsQueryReadTheHistory()
    {
        long today = UnixTimeLib.StartOfTodayUtcUnixSeconds();
        using (var db = NewDb())
        {
            // This decode lies two days before today, so it counts toward the callsign total but
            // falls outside today's bounds.
            db.AddRecord(Rec("K1ABC", 291, 9, today - 86400 * 2), 2000);
            db.AddRecord(Rec("K1ABC", 291, 7, today + 60), 2000);
            db.AddRecord(Rec("DL1AAA", 230, 7, today + 120), 2000);

            var stats = (CallsignStats)Call(typeof(FormCallsignData), "Lookup", db, "K1ABC");
            Assert.Equal(2, stats.DecodesCount);
            Assert.Equal("United States of America", stats.Country);
            Assert.Equal("North America", stats.Continent);
            // LastDecodes lists newest first: the today+60 record on band 7 (40m) comes before the
            // older one on band 9 (20m).
            Assert.Equal(new[] { "40m", "20m" }, stats.LastDecodes.Select(d => d.Band));

            var todays = new StatsQuery(StatsQueryType.Callsign, today, UnixTimeLib.EndOfTodayUtcUnixSeconds());
            var all = new StatsQuery(StatsQueryType.Dxcc, 0, 0);
            // Today's bounds leave out the record from two days ago, so only the two decodes made
            // today remain.
            Assert.Equal(2, db.DecodesDataTable(todays.Sql, todays.Parameters).Rows.Count);
            // Zero bounds take in the whole history, and its three records, which carry two
            // distinct DXCC numbers, yield two rows.
            Assert.Equal(2, db.DecodesDataTable(all.Sql, all.Parameters).Rows.Count);
        }
    }

    /// <summary>
    /// Last picks the most recently opened form of the type, which is the dialog the preceding call
    /// just opened.
    /// </summary>
    private static T Dialog<T>() where T : Form => Application.OpenForms.OfType<T>().Last();

    /// <summary>
    /// Fills in and presses the action button of the manage-files dialog the main window opened.
    /// </summary>
    private static void ManageFiles(string name, string description)
    {
        var dialog = Dialog<FormManageFiles>();
        // A null name means a load: the single listed file is checked by its description and
        // selected; otherwise the name and description are typed in for a save.
        if (name == null)
        {
            var list = Field<ListView>(dialog, "LvFiles");
            Assert.Equal(description, list.Items.Cast<ListViewItem>().Single().SubItems[1].Text);
            list.Items[0].Selected = true;
        }
        else
        {
            Field<TextBox>(dialog, "TxtName").Text = name;
            Field<TextBox>(dialog, "TxtDescription").Text = description;
        }

        // Calling the click handler directly stands in for pressing the button.
        Call(dialog, "BtnAction_Click", dialog, EventArgs.Empty);
    }

    [Fact]
    public void FilterAndLayoutAreSavedAndLoadedBackThroughTheManageFilesDialog()
    {
        // The predicate here is always true, so the test relies only on the assertions inside the
        // action.
        WithMainWindow(0, form =>
        {
            Field<DecodesHistoryFilter>(form, "filter").Callsign = "K1ABC";
            Call(form, "FilterSave", true);
            ManageFiles("mine", "K1ABC only");
            // Changing the callsign before loading proves that the later assertion sees the
            // restored value rather than one left over.
            Field<DecodesHistoryFilter>(form, "filter").Callsign = "W7AB";
            Call(form, "FilterLoad", true);
            ManageFiles(null, "K1ABC only");
            Assert.Equal("K1ABC", Field<DecodesHistoryFilter>(form, "filter").Callsign);

            // Layouts follow the same save, change, load pattern, with a hidden column as the
            // marker.
            Grid(form).Columns["Grid"].Visible = false;
            Call(form, "LayoutSave");
            ManageFiles("narrow", "No grid");
            Grid(form).Columns["Grid"].Visible = true;
            Call(form, "LayoutLoad");
            ManageFiles(null, "No grid");
            Assert.False(Grid(form).Columns["Grid"].Visible);
        }, form => true);

        // Saved files land in the Filters and Layouts folders, named from the text typed into the
        // dialog plus the kind's extension.
        Assert.True(File.Exists(Path.Combine(dir.FullName, "Filters", "mine.filter")));
        Assert.True(File.Exists(Path.Combine(dir.FullName, "Layouts", "narrow.layout")));
    }

    [Fact]
    public void ColumnsDialogHidesTheUncheckedColumnAndUdpClientSendsItsPackets()
    {
        WithMainWindow(0, form =>
        {
            Call(form, "TsMnuSelectColumns_Click", form, EventArgs.Empty);
            var columns = Field<CheckedListBox>(Dialog<FormColumnsDialog>(), "ClbColumns");
            // The checklist's item index is taken from the grid column's index, and unchecking
            // hides the column at once, with no OK press.
            columns.SetItemChecked(Grid(form).Columns["Callsign"].Index, false);
            Assert.False(Grid(form).Columns["Callsign"].Visible);

            // The predicate waits until the grid holds three rows and the first row's instance is
            // Instance1.
            Call(form, "ShowUdpClientForm", true, 1, 3);
        }, form => Grid(form).Rows.Count == 3 && (string)Grid(form).Rows[0].Cells["InstanceName"].Value == "Instance1");
    }

    [Fact]
    public void EachHiddenListOpensOneWindowWhicheverWasOpenedSince()
    {
        WithMainWindow(0, form =>
        {
            Call(form, "TsMnuFilterManageHiddenCalls_Click", form, EventArgs.Empty);
            Call(form, "TsMnuFilterManageHiddenDXCCs_Click", form, EventArgs.Empty);
            // The calls list is opened twice with the DXCC list opened in between, yet the
            // predicate expects only two windows, so the second call reuses the first window.
            Call(form, "TsMnuFilterManageHiddenCalls_Click", form, EventArgs.Empty);
        }, form => Application.OpenForms.OfType<FormHiddenDialog>().Count() == 2);
    }
}
