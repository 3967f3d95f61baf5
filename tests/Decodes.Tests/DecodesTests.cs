using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Decodes;
using GALNONIX.Common;
using GALNONIX.Common.DateTimes;

public partial class DecodesTests : IDisposable
{
    private readonly DirectoryInfo dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "decodes-" + Guid.NewGuid()));
    private FileInfo Data => new FileInfo(Path.Combine(dir.FullName, "Decodes.sqlite"));
    private FileInfo Lookup => new FileInfo(Path.Combine(dir.FullName, "DecodesLookup.sqlite"));

    public void Dispose()
    {
        System.Data.SQLite.SQLiteConnection.ClearAllPools();
        dir.Delete(true);
    }

    private static object Call(object target, string name, params object[] args) =>
        (target as Type ?? target.GetType()).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance, null, args.Select(a => a.GetType()).ToArray(), null)
            .Invoke(target is Type ? null : target, args);

    private static T Field<T>(object target, string name) =>
        (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);

    /// <summary>
    /// The history and lookup files made from the schema scripts, as FormMain makes them.
    /// </summary>
    private DecodesDB NewDb()
    {
        Call(typeof(FormMain), "CreateSqliteDecodesFile", Data);
        Call(typeof(FormMain), "CreateSqliteLookupFile", Lookup);
        return new DecodesDB(Data, Lookup);
    }

    private static DecodeRecord Rec(string call, int dxcc, int band, long tstamp, int state = 0, string cq = "") => new DecodeRecord
    {
        InstanceName = "IC-7300", Callsign = call, Dxcc_id = dxcc, Band_id = band, Mode_id = 1, TimeStamp = tstamp,
        State_id = state, CQVal = cq, Cont = dxcc == 230 ? "EU" : "NA", DB = -5, DT = 0.3, Grid = "FN42", CQZ = 5, Prefix = call.Substring(0, 2)
    };

    private static List<DecodeRecord> Query(DecodesDB db, DecodesHistoryFilter filter)
    {
        filter.Apply();
        return db.GetDecodes(filter.Query, filter.Rows);
    }

    [Fact]
    public void HistoryFileTakesRecordsAndTheGridQueryReadsThemBackWithLookupNames()
    {
        var now = UnixTimeLib.NowUtcUnixSeconds();
        using (var db = NewDb())
        {
            db.AddRecord(Rec("K1ABC", 291, 9, now, state: 20, cq: "CQ"), 2000);
            var broken = Rec("G4XYZ", 223, 7, now + 10);
            broken.Callsign = null;
            db.AddRecords(new List<DecodeRecord> { broken, Rec("DL1AAA", 230, 7, now + 15) }, 2000);

            var rows = Query(db, new DecodesHistoryFilter());

            // A record that cannot be stored does not keep the next one out.
            Assert.Equal(new[] { "DL1AAA", "K1ABC" }, rows.Select(r => r.Callsign));
            var k1 = rows[1];
            Assert.Equal("20m", k1.BandVal);
            Assert.Equal("FT8", k1.ModeVal);
            Assert.Equal("United States of America", k1.DxccName);
            Assert.Equal("MA", k1.StateCode);
            Assert.Equal("CQ", k1.CQVal);
            Assert.Equal("IC-7300", k1.InstanceName);
            Assert.Equal("-05", k1.DBVal);
            Assert.Equal(2, db.InstanceNameCount() + db.CQNameCount());
        }
    }

    [Fact]
    public void FiltersAndHideListsNarrowTheQuery()
    {
        var now = UnixTimeLib.NowUtcUnixSeconds();
        using (var db = NewDb())
        {
            db.AddRecord(Rec("K1ABC", 291, 9, now), 2000);
            db.AddRecord(Rec("DL1AAA", 230, 7, now + 1), 2000);
            db.AddRecord(Rec("W7AB", 291, 7, now + 2), 2000);

            var band = new DecodesHistoryFilter { Band = new DecodesDB.Band { Id = 7, Name = "40m" } };
            Assert.Equal(new[] { "W7AB", "DL1AAA" }, Query(db, band).Select(r => r.Callsign));

            var call = new DecodesHistoryFilter { Callsign = "K1ABC" };
            Assert.Equal(new[] { "K1ABC" }, Query(db, call).Select(r => r.Callsign));

            var hidden = new DecodesHistoryFilter();
            hidden.HiddenDxccs.Add(291);
            Assert.Equal(new[] { "DL1AAA" }, Query(db, hidden).Select(r => r.Callsign));
            Assert.Equal("Filtered : Hide (Dxcc)", hidden.StatusFull());
        }
    }

    [Fact]
    public void CountsSplitTodayYesterdayAndTotalAndReloadFromTheFile()
    {
        long today = UnixTimeLib.StartOfTodayUtcUnixSeconds(), yesterday = UnixTimeLib.StartOfPrevousDayUtcUnixSeconds();
        using (var db = NewDb())
        {
            db.AddRecord(Rec("K1ABC", 291, 9, today + 60, state: 20), 2000);
            db.AddRecord(Rec("VE3XYZ", 1, 9, today + 120, state: 60), 2000);
            db.AddRecord(Rec("DL1AAA", 230, 7, yesterday + 60), 2000);
            db.AddRecord(Rec("DL1AAA", 230, 7, yesterday - 86400), 2000);
        }

        // A new connection fills its value sets from the file, not from the inserts.
        using (var db = new DecodesDB(Data, Lookup))
        {
            Assert.Equal(4, db.RecordCount());
            Assert.Equal(2, db.RecordCount(today, UnixTimeLib.EndOfTodayUtcUnixSeconds()));
            Assert.Equal(1, db.RecordCount(yesterday, UnixTimeLib.EndOfPrevousDayUtcUnixSeconds()));
            Assert.Equal(2, db.CallCount(today, UnixTimeLib.EndOfTodayUtcUnixSeconds()));
            Assert.Equal(1, db.StateCount());
            Assert.Equal(1, db.ProvinceCount());
            Assert.Equal(3, db.DxccCount());
            Assert.Equal(2, db.BandCount());
            Assert.Equal(3, db.CallCount());
        }
    }

    /// <summary>
    /// One UI thread for every window test: under Mono the forms' synchronisation context stays
    /// with the first thread that made a control, so a second UI thread would never see its
    /// background work complete.
    /// </summary>
    private static readonly BlockingCollection<Action> UiWork = StartUiThread();

    private static BlockingCollection<Action> StartUiThread()
    {
        var work = new BlockingCollection<Action>();
        var thread = new Thread(() =>
        {
            foreach (var action in work.GetConsumingEnumerable())
            {
                action();
            }
        }) { IsBackground = true };
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        return work;
    }

    /// <summary>
    /// Shows the main window on the UI thread and pumps its messages until done says so.
    /// </summary>
    private void WithMainWindow(int remotePort, Action<FormMain> start, Func<FormMain, bool> done)
    {
        Exception failure = null;
        using (var finished = new ManualResetEventSlim())
        {
            UiWork.Add(() =>
            {
                try
                {
                    using (var form = new FormMain(new AppArguments { OutDir = dir.FullName, RemotePort = remotePort }))
                    {
                        form.Show();
                        start(form);
                        var until = DateTime.UtcNow.AddSeconds(20);
                        while (!done(form) && DateTime.UtcNow < until)
                        {
                            Application.DoEvents();
                            Thread.Sleep(20);
                        }
                        Assert.True(done(form));
                        form.Close();
                    }
                }
                catch (Exception ex)
                {
                    failure = ex;
                }
                finally
                {
                    finished.Set();
                }
            });
            finished.Wait();
        }

        if (failure != null)
        {
            throw failure;
        }
    }

    private static DataGridView Grid(FormMain form) => Field<DataGridView>(form, "Dgv");

    [Fact]
    public void DecodeSentAsXmlDatagramIsStoredAndShown()
    {
        WithMainWindow(0,
            form =>
            {
                var bytes = Encoding.ASCII.GetBytes(Rec("K1ABC", 291, 9, UnixTimeLib.NowUtcUnixSeconds()).Serialize());
                using (var sender = new UdpClient())
                {
                    sender.Send(bytes, bytes.Length, "127.0.0.1", Field<int>(form, "localUdpPort"));
                }
            },
            form => Grid(form).Rows.Count == 1 && (string)Grid(form).Rows[0].Cells["Callsign"].Value == "K1ABC");
    }

    [Fact]
    public void SendCallsignMenuSendsTheCellToTheRemotePort()
    {
        using (var db = NewDb())
        {
            db.AddRecord(Rec("K1ABC", 291, 9, UnixTimeLib.NowUtcUnixSeconds()), 2000);
        }

        using (var listener = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
        {
            var port = ((IPEndPoint)listener.Client.LocalEndPoint).Port;
            var sent = false;
            WithMainWindow(port, form => { }, form =>
            {
                if (!sent && Grid(form).Rows.Count == 1)
                {
                    // The menu opened on a Country cell does not offer it; on the Callsign cell it does.
                    var item = Field<ToolStripMenuItem>(form, "TsMnuFHTextMessage");
                    Call(form, "Dgv_CellContextMenuStripNeeded", Grid(form), new DataGridViewCellContextMenuStripNeededEventArgs(Grid(form).Columns["Country"].Index, 0));
                    Assert.False(item.Available);
                    Call(form, "Dgv_CellContextMenuStripNeeded", Grid(form), new DataGridViewCellContextMenuStripNeededEventArgs(Grid(form).Columns["Callsign"].Index, 0));
                    Assert.True(item.Available);
                    Call(form, "TsMnuFHTextMessage_Click", item, EventArgs.Empty);
                    sent = true;
                }
                return sent;
            });

            listener.Client.ReceiveTimeout = 5000;
            var from = new IPEndPoint(IPAddress.Any, 0);
            Assert.Equal("Call:K1ABC:10", Encoding.ASCII.GetString(listener.Receive(ref from)));
        }
    }
}
