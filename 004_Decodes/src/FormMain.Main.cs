using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Serialization;
using Easy.MessageHub;
using GALNONIX.Common;
using GALNONIX.Common.Collections;
using GALNONIX.Common.DateTimes;
using GALNONIX.Common.Files;
using GALNONIX.Common.JTAlertOldV2Lib;
using GALNONIX.Common.MessageHub;
using GALNONIX.Common.Mixed.Network;
using GALNONIX.Core;
using NLog;
using static GALNONIX.Common.DecodesLib;

namespace Decodes
{
  /// <summary>
  /// The main window: the decode history grid over the data file in OutDir, the filter panel,
  /// hide lists, layouts and the status bar. New decodes arrive as datagrams on localUdpPort and
  /// are stored by the decode queue's consumer.
  /// </summary>
  public partial class FormMain
  {
    private static readonly Logger Nlog = MyNLogger.LogManager(typeof(FormMain).FullName);

    /// <summary>
    /// A received datagram holds one DecodeRecord in its XML form.
    /// </summary>
    private static readonly XmlSerializer DecodeSerializer = new XmlSerializer(typeof(DecodeRecord));

    /// <summary>
    /// The median DT is taken over the decodes received in this many seconds.
    /// </summary>
    private const int MedianWindowSecs = 60;

    private const string LastSessionFilterName = "~lastsession.filter";
    private const string LastSessionLayoutName = "~lastsession.layout";

    private readonly AppArguments appArgs;
    private readonly int remoteUdpPort;
    private int localUdpPort;
    private UdpServer udpServer;

    private readonly FileInfo dbDataFile;
    private readonly FileInfo dbLookupFile;
    private readonly FileInfo settingsFile;
    private readonly DirectoryInfo filterDir;
    private readonly DirectoryInfo layoutDir;
    private DecodesDB db;

    private readonly IMessageHub hub = new MessageHub();
    private readonly HubHelper hubHelper = new HubHelper();
    private Guid tokenSettingsChanged;
    private Guid tokenDbConnActionRequired;
    private Guid tokenRefreshMRU;
    private Guid tokenOpenFile;
    private Guid tokenSaveFile;

    private AppSettings settings;
    private DecodesHistoryFilter filter = new DecodesHistoryFilter();
    private MruList mruFilterList;
    private MruList mruLayoutList;
    private readonly BlockingCollectionQueue<DecodeRecord> decodeQueue;

    /// <summary>
    /// Set when the query changes while the worker still runs the previous one.
    /// </summary>
    private bool queryPending;

    private bool isHorizontalMenu = true;

    private double median;
    private int medianAge;
    private int medianSamples;
    private readonly List<KeyValuePair<DateTime, double>> dtSamples = new List<KeyValuePair<DateTime, double>>();

    private long lastUpdateYesterdayCounts;
    private DbStatsCounts dbstatsCountsTotal = new DbStatsCounts();

    private readonly Dictionary<ToolStripMenuItem, int> recordsMenu;

    public FormMain(AppArguments appArgs)
    {
      InitializeComponent();

      // The table panels' row and column styles: FormMain.resx has none, because Mono cannot set
      // a TableLayoutPanel's LayoutSettings from resources.
      tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
      tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
      tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize));
      tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize));
      for (var i = 0; i < 2; i++)
      {
        tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
        tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
      }
      for (var i = 0; i < 3; i++)
      {
        tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F / 3));
        tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 100F / 3));
      }

      if (Type.GetType("Mono.Runtime") != null)
      {
        Dgv.CellMouseClick += DgvMonoContextMenu;
        Dgv.ColumnHeaderMouseClick += DgvMonoContextMenu;
      }

      this.appArgs = appArgs;
      remoteUdpPort = appArgs.RemotePort;

      var outDir = new DirectoryInfo(appArgs.OutDir);
      filterDir = outDir.CreateSubdirectory("Filters");
      layoutDir = outDir.CreateSubdirectory("Layouts");
      dbDataFile = new FileInfo(Path.Combine(outDir.FullName, "Decodes.sqlite"));
      dbLookupFile = new FileInfo(Path.Combine(outDir.FullName, "DecodesLookup.sqlite"));
      settingsFile = new FileInfo(Path.Combine(outDir.FullName, "Decodes.settings"));

      // A missing file is made from its schema script; an existing one is used as it is.
      if (!dbDataFile.Exists)
      {
        CreateSqliteDecodesFile(dbDataFile);
      }

      if (!dbLookupFile.Exists)
      {
        CreateSqliteLookupFile(dbLookupFile);
      }

      db = new DecodesDB(dbDataFile, dbLookupFile);

      settings = LoadSettings(settingsFile);

      tokenSettingsChanged = hubHelper.Subscribe<EventSettingsChanged>(hub, tokenSettingsChanged, OnEvent);
      tokenDbConnActionRequired = hubHelper.Subscribe<EventDbConnActionRequired>(hub, tokenDbConnActionRequired, OnEvent);
      tokenRefreshMRU = hubHelper.Subscribe<EventRefreshMRU>(hub, tokenRefreshMRU, OnEvent);
      tokenOpenFile = hubHelper.Subscribe<EventOpenFile>(hub, tokenOpenFile, OnEvent);
      tokenSaveFile = hubHelper.Subscribe<EventSaveFile>(hub, tokenSaveFile, OnEvent);

      mruFilterList = new MruList(TsMnuFilter, 5, filterDir, "~mru.filters", true);
      mruFilterList.FileSelected += file => FilterLoad(file);
      mruLayoutList = new MruList(TsMnuLayout, 5, layoutDir, "~mru.layouts", true);
      mruLayoutList.FileSelected += file => LayoutLoad(file);

      recordsMenu = new Dictionary<ToolStripMenuItem, int>
      {
        { TsMnuViewRecords100, 100 },
        { TsMnuViewRecords200, 200 },
        { TsMnuViewRecords500, 500 },
        { TsMnuViewRecords1000, 1000 },
        { TsMnuViewRecords2000, 2000 }
      };

      filter.QueryChanged += OnQueryChanged;
      decodeQueue = new BlockingCollectionQueue<DecodeRecord>(DecodesConsumer);
    }

    #region Form events

    private void FormMain_Load(object sender, EventArgs e)
    {
      Text = string.IsNullOrEmpty(appArgs.Callsign)
        ? FormLib.BuildFormTitle()
        : FormLib.BuildFormTitle() + " : " + appArgs.Callsign;
      StatusBar.ClockEnabled = true;
      ControlExtensions.DoubleBuffered(Dgv, true);
      CreateDgvColumns();

      var lastLayout = new FileInfo(Path.Combine(layoutDir.FullName, LastSessionLayoutName));
      if (lastLayout.Exists)
      {
        LayoutLoad(lastLayout, false, false);
      }
      else
      {
        LayoutDefaultAll();
        ShowFilterPanel(settings.Layout.PanelFilterVisible);
      }

      // A missing last-session file gives a new filter, which runs the first query.
      FilterLoad(new FileInfo(Path.Combine(filterDir.FullName, LastSessionFilterName)), false, false);
      SetRecordsMenu();
      StartUdpServer();
    }

    private void FormMain_Shown(object sender, EventArgs e)
    {
      // Child windows open once the owner is on screen.
      if (settings.Layout.StatisticsVisible)
      {
        ShowStatisticsForm(true);
      }

      DrawMenu();
    }

    private void FormMain_Resize(object sender, EventArgs e)
    {
      if (WindowState != FormWindowState.Minimized)
      {
        DrawMenu();
      }
    }

    private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
    {
      udpServer?.Dispose();
      udpServer = null;

      // Stores what is still queued before the file is closed.
      decodeQueue.Dispose();
      CommitTransaction();

      filter.QueryChanged -= OnQueryChanged;
      FilterSave(new FileInfo(Path.Combine(filterDir.FullName, LastSessionFilterName)), filter.Status(), false);

      settings.Layout.WindowLayout = FormLib.WindowLayoutSafe(this);
      settings.Layout.DataGridColStates = SaveDgvCols(Dgv);
      LayoutSave(new FileInfo(Path.Combine(layoutDir.FullName, LastSessionLayoutName)), settings.Layout.Description, false);
      SaveSettings();

      hubHelper.Unsubscribe(hub, tokenSettingsChanged);
      hubHelper.Unsubscribe(hub, tokenDbConnActionRequired);
      hubHelper.Unsubscribe(hub, tokenRefreshMRU);
      hubHelper.Unsubscribe(hub, tokenOpenFile);
      hubHelper.Unsubscribe(hub, tokenSaveFile);
    }

    private void FormMain_FormClosed(object sender, FormClosedEventArgs e)
    {
      db?.Close();
      db?.Dispose();
      db = null;
      hub.Dispose();
    }

    #endregion

    #region Hub events

    public void OnEvent(EventSettingsChanged e)
    {
      SynchronizeInvoke.Invoke(this, () =>
      {
        if (e.Refilter)
        {
          SetFilterMenus();
          FilterApply();
        }
      });
    }

    /// <summary>
    /// Close lets a dialog copy or trim the files; Open reconnects and runs the query again.
    /// </summary>
    public void OnEvent(EventDbConnActionRequired e)
    {
      SynchronizeInvoke.Invoke(this, () =>
      {
        Nlog.Trace($"{MethodName.Show()} : {e.Source} : {e.DbConnActionType} : {e.RefreshStats}");

        switch (e.DbConnActionType)
        {
          case DbConnActionType.Close:
            CommitTransaction();
            db?.Close();
            db?.Dispose();
            db = null;
            break;

          case DbConnActionType.Open:
            db ??= new DecodesDB(dbDataFile, dbLookupFile);
            FilterApply();
            if (e.RefreshStats)
            {
              UpdateStatisticsAsync();
            }
            break;
        }
      });
    }

    public void OnEvent(EventRefreshMRU e)
    {
      SynchronizeInvoke.Invoke(this, () =>
      {
        mruFilterList.Reload();
        mruLayoutList.Reload();
      });
    }

    public void OnEvent(EventOpenFile e)
    {
      SynchronizeInvoke.Invoke(this, () =>
      {
        if (e.FileType == FileType.Filter)
        {
          FilterLoad(e.File);
        }
        else
        {
          LayoutLoad(e.File);
        }
      });
    }

    public void OnEvent(EventSaveFile e)
    {
      SynchronizeInvoke.Invoke(this, () =>
      {
        if (e.FileType == FileType.Filter)
        {
          FilterSave(e.File, e.Description, true);
        }
        else
        {
          LayoutSave(e.File, e.Description, true);
        }
      });
    }

    #endregion

    #region Query

    /// <summary>
    /// Raised by the filter after every rebuild, on whatever thread applied it.
    /// </summary>
    private void OnQueryChanged(object sender, EventArgs e)
    {
      SynchronizeInvoke.Invoke(this, RunQuery);
    }

    private void RunQuery()
    {
      if (DbIsNull(db, nameof(RunQuery)) || IsDisposed)
      {
        return;
      }

      if (BwQueryDb.IsBusy)
      {
        queryPending = true;
        return;
      }

      BwQueryDb.RunWorkerAsync(filter.Query);
    }

    private void BwQueryDb_DoWork(object sender, DoWorkEventArgs e)
    {
      var sw = Stopwatch.StartNew();
      e.Result = db.GetDecodes((string)e.Argument, filter.Rows);
      TraceElapsed(sw.Elapsed, nameof(BwQueryDb_DoWork));
    }

    private void BwQueryDb_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      if (e.Error != null)
      {
        Nlog.Error(e.Error);
      }
      else if (!IsDisposed)
      {
        Dgv.DataSource = (List<DecodeRecord>)e.Result;
        PopulateCombos();
        ShowFilterStatus();
        UpdateStatusBarNew();
        hub.Publish(new EventDHFilterApplied { DecodesHistoryFilter = filter });

        if (settings.Layout.StatisticsVisible)
        {
          UpdateStatisticsAsync();
        }
      }

      if (queryPending)
      {
        queryPending = false;
        RunQuery();
      }
    }

    /// <summary>
    /// Fills each filter combo from the database's distinct values; a combo whose count has not
    /// changed is left alone.
    /// </summary>
    private void PopulateCombos()
    {
      try
      {
        PopulateDbListCombo(CboFilterCQ, db.CQNameCount(), filter.CQ.Name, () => db.CQSortedSet.ToList());
        PopulateDbListCombo(CboFilterSource, db.InstanceNameCount(), filter.Source.Name, () => db.SourceSortedSet.ToList());
        PopulateDbListCombo(CboFilterBand, db.BandCount(), filter.Band.Name, () => db.BandSortedSet.ToList());
        PopulateDbListCombo(CboFilterMode, db.ModeCount(), filter.Mode.Name, () => db.ModeSortedSet.ToList());
        PopulateDbListCombo(CboFilterCallsign, db.CallCount(), filter.Callsign, () => db.CallSortedSet.ToList());
        PopulateDbListCombo(CboFilterDxccName, db.DxccCount(), filter.Dxcc.Name, () => db.DxccSortedSet.ToList());
        PopulateDbListCombo(CboFilterCqZone, db.CqZoneCount(), filter.CqZone.ToString(), () => db.CqZoneSortedSet.ToList());
        PopulateDbListCombo(CboFilterStateCode, db.StateSortedSet.Count, filter.State.ToString(), () => db.StateSortedSet.ToList());
        PopulateDbListCombo(CboFilterCont, db.ContCount(), filter.Continent, () => db.ContSortedSet.ToList());
        PopulateDbListCombo(CboFilterPrefix, db.PrefixCount(), filter.Prefix, () => db.PrefixSortedSet.ToList());
        PopulateDbListCombo(CboFilterGrid, db.GridCount(), filter.Grid, () => db.GridSortedSet.ToList());
        PopulateDbListCombo(CboFilterItuZone, db.ItuZoneCount(), filter.ItuZone.ToString(), () => db.ItuZoneSortedSet.ToList());
      }
      catch (InvalidOperationException ex)
      {
        // A set changed while it was copied (the consumer adds to it); the next query refills.
        Nlog.Debug(ex);
      }
    }

    #endregion

    #region Statistics

    private void ShowStatisticsForm(bool show)
    {
      settings.Layout.StatisticsVisible = show;
      TsMnuViewStatistics.Checked = show;

      if (!show)
      {
        CloseChildForm<FormStatsDialog>("StatsDialog");
        return;
      }

      OpenStatisticsDataForm();
      // The form starts empty, so every view is counted again.
      lastUpdateYesterdayCounts = 0;
      UpdateStatisticsFilteredView(Dgv.DataSource as List<DecodeRecord> ?? new List<DecodeRecord>());
      UpdateStatisticsAsync();
    }

    /// <summary>
    /// The database counts (total, today, yesterday) off the UI thread.
    /// </summary>
    private void UpdateStatisticsAsync()
    {
      Task.Run(() =>
      {
        try
        {
          UpdateStatisticsTotalView();
          UpdateStatisticsTodayView();
          UpdateStatisticsYesterdayView();
        }
        catch (Exception ex)
        {
          Nlog.Error(ex);
        }
      });
    }

    #endregion

    #region Decodes in

    /// <summary>
    /// Listens on a loopback port the system picks; FormUdpClient and any other sender on this
    /// machine send decodes there. The port is shown in status panel 3.
    /// </summary>
    private void StartUdpServer()
    {
      try
      {
        udpServer = new UdpServer(0, true, 64 * 1024);
        localUdpPort = udpServer.ListenPort;
        udpServer.NewData += (s, e) =>
        {
          var endPoint = (IPEndPoint)e.EndPoint;
          DecodeReceived(new DataEventArgs { Data = e.Data, Text = e.Text, Port = endPoint.Port }, endPoint.Address.ToString());
        };
        StatusBar.Status3 = $"UDP {localUdpPort}";
        StatusBar.StatusToolTipText3 = $"Decodes are received on UDP port {localUdpPort} (127.0.0.1)";
        Nlog.Info("Receiving decodes on UDP port {Port}", localUdpPort);
      }
      catch (Exception ex)
      {
        Nlog.Error(ex);
      }
    }

    /// <summary>
    /// A datagram that is not one DecodeRecord in XML is logged and dropped. The record keeps the
    /// datagram and its sender, then goes to the queue, whose consumer stores it.
    /// </summary>
    private void DecodeReceived(DataEventArgs e, string ip)
    {
      DecodeRecord rec;

      try
      {
        rec = ReadDecode(e.Text);
      }
      catch (InvalidOperationException ex)
      {
        Nlog.Warn(ex, "Not a decode : {Text}", e.Text);
        return;
      }

      rec.UdpData = e.Text;
      rec.UdpIp = ip;
      rec.UdpPort = e.Port;
      AddMedianSample(rec.DT);
      decodeQueue.Produce(rec);
    }

    /// <summary>
    /// One DecodeRecord from its XML form; InvalidOperationException for any other text.
    /// FormUdpClient reads its record box with it too.
    /// </summary>
    internal static DecodeRecord ReadDecode(string text)
    {
      using (var reader = new StringReader(text))
      {
        return (DecodeRecord)DecodeSerializer.Deserialize(reader);
      }
    }

    /// <summary>
    /// The median of the DT values received in the last MedianWindowSecs seconds; medianAge is
    /// the age in seconds of the oldest of them.
    /// </summary>
    private void AddMedianSample(double dt)
    {
      var now = DateTime.UtcNow;

      lock (dtSamples)
      {
        dtSamples.Add(new KeyValuePair<DateTime, double>(now, dt));
        dtSamples.RemoveAll(s => (now - s.Key).TotalSeconds > MedianWindowSecs);

        var sorted = dtSamples.Select(s => s.Value).OrderBy(v => v).ToList();
        int mid = sorted.Count / 2;
        median = sorted.Count % 2 == 1 ? sorted[mid] : (sorted[mid - 1] + sorted[mid]) / 2;
        medianSamples = sorted.Count;
        medianAge = (int)(now - dtSamples[0].Key).TotalSeconds;
      }
    }

    #endregion

    #region Helpers

    private static bool DbIsNull(DecodesDB decodesDb, string name)
    {
      if (decodesDb != null)
      {
        return false;
      }

      Nlog.Warn("{Name} : no database open", name);
      return true;
    }

    private static void TraceElapsed(TimeSpan elapsed, string name)
    {
      Nlog.Trace("{Name} : {Elapsed} ms", name, elapsed.TotalMilliseconds);
    }

    /// <summary>
    /// Status panel 4 shows the filter in short; clicking it opens the full status.
    /// </summary>
    private void ShowFilterStatus()
    {
      var status = filter.StatusFull();
      StatusBar.Status4 = string.IsNullOrEmpty(status) ? "Not filtered" : status;
    }

    private void ShowFilterPanel(bool visible)
    {
      pnlFilters.Visible = visible;
      TsMnuViewFilters.Checked = visible;
      settings.Layout.PanelFilterVisible = visible;
    }

    private void ShowHelpFile()
    {
      Help.ShowHelp(this, Path.Combine(Application.StartupPath, Properties.HelpResources.HelpFile));
    }

    /// <summary>
    /// Settings from a file of another layout version, or none, give the defaults. The alerts of
    /// instance "Default" always exist, because filter loading copies them.
    /// </summary>
    private static AppSettings LoadSettings(FileInfo file)
    {
      var loaded = GALNONIX.Core.Serialization.Binary.ReadFromFile<AppSettings>(file, true);
      var result = loaded != null && loaded.VersionValue == AppSettings.Version ? loaded : new AppSettings();

      if (!result.AlertsEnabledNew.ContainsKey("Default"))
      {
        result.AlertsEnabledNew["Default"] = new AlertsEnabled();
      }

      return result;
    }

    private void SaveSettings()
    {
      try
      {
        settings.IsDefault = false;
        GALNONIX.Core.Serialization.Binary.WriteToFile(settingsFile, settings, true);
      }
      catch (Exception ex)
      {
        Nlog.Error(ex);
      }
    }

    #endregion
  }
}
