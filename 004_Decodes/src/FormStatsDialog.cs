/*
 * Shows four statistics views (total, today, yesterday, filtered) and, when a row in one is
 * double-clicked, lists the matching decode records in the grid. Load reads a FormStatsArgs from
 * Args, subscribes to three hub events, restores the saved expansion and row-visibility settings,
 * and opens the database if the data file exists. A double-click runs ShowStatsSummaryData, which
 * builds a StatsQuery and passes it to BwQueryDb. QueryData then fills dt on the worker thread,
 * and RunWorkerCompleted binds dt to Dgv on the UI thread. The db field is shared by the hub open
 * and close events, the worker and FormClosing.
 */
namespace Decodes;

using System;
using System.Collections.Generic;
using GALNONIX.Common;
using GALNONIX.Common.DateTimes;
using GALNONIX.Common.MessageHub;
using static GALNONIX.Common.MiscLibrary;
using static GALNONIX.Common.DecodesLib;
using GALNONIX.CommonControls.DHStatisticsView;
using NLog;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Easy.MessageHub;
using GALNONIX.Core;

public partial class FormStatsDialog : Form, IChildForm,
	ISubscriber<EventStatsSettingsChanged>,
	ISubscriber<EventDBStatsUpdated>,
	ISubscriber<EventDbConnActionRequired>
{
	private static readonly Logger Nlog = MyNLogger.LogManager("DecodesHistoryDemo.FormStatsDialog");

	/// <summary>
	/// Stays null until DbConnectionOpen runs. While it is null, QueryData returns early and dt
	/// keeps its previous table. DbConnectionClose closes and disposes the object but does not
	/// clear this field.
	/// </summary>
	private DecodesDB? db;
	private readonly HubHelper hubHelper = new();
	/// <summary>
	/// Both files are set in Load from FormStatsArgs, and DbConnectionOpen uses them with
	/// null-forgiving operators, so Load must run before any Open event.
	/// </summary>
	private FileInfo? dbDataFile;
	private FileInfo? dbLookupFile;
	/// <summary>
	/// Written by QueryData on the worker thread and read by UpdateDataDispay on the UI thread only
	/// after the worker completes. It is null until the first successful query.
	/// </summary>
	private DataTable? dt;
	private List<DecodeRecord> data = [];
	private IMessageHub? hub;
	private AppSettings? settings;
	/// <summary>
	/// Each token is returned by hubHelper.Subscribe in Load and handed back to Unsubscribe in
	/// FormClosing.
	/// </summary>
	private Guid tokenDBStatsUpdated;
	private Guid tokenEventResetDbConnRequired;
	private Guid tokenSettingsChanged;

	public FormStatsDialog()
	{
		InitializeComponent();
	}

	/// <summary>
	/// Load expects a FormStatsArgs here; any other value, or null, closes the form before anything
	/// is initialised.
	/// </summary>
	public object Args { get; set; } = null!;

	#region Events

	/// <summary>
	/// Hub events can arrive off the UI thread, so the work is marshalled through DHStatsTotal. The
	/// cast assumes every FLPanel child is a DHStatisticsView, and Suspend/ResumeLayout batches the
	/// eleven visibility changes into one relayout.
	/// </summary>
	public void OnEvent(EventStatsSettingsChanged e)
	{
		SynchronizeInvoke.Invoke(DHStatsTotal, () =>
		{
			foreach (var control in FLPanel.Controls)
			{
				var c = (DHStatisticsView)control;

				c.SuspendLayout();

				c.ShowCallsignsRow = e.VisibleCallsignsRow;
				c.ShowContinentsRow = e.VisibleContinentsRow;
				c.ShowCntysRow = e.VisibleCntysRow;
				c.ShowCountriesRow = e.VisibleCountriesRow;
				c.ShowCQZonesRow = e.VisibleCQZonesRow;
				c.ShowITUZonesRow = e.VisibleITUZonesRow;
				c.ShowGridsquaresRow = e.VisibleGridsquaresRow;
				c.ShowPeriodRow = e.VisiblePeriodRow;
				c.ShowPrefixesRow = e.VisiblePrefixesRow;
				c.ShowStatesRow = e.VisibleStatesRow;
				c.ShowProvincesRow = e.VisibleProvincesRow;

				c.ResumeLayout();
			}
		});
	}

	/// <summary>
	/// A null member keeps the view's current data. For example, an event that carries only Today
	/// refreshes DHStatsToday and leaves the other three views unchanged.
	/// </summary>
	public void OnEvent(EventDBStatsUpdated e)
	{
		SynchronizeInvoke.Invoke(DHStatsTotal, () =>
		{
			DHStatsTotal.Data = e.Total ?? DHStatsTotal.Data;
			DHStatsToday.Data = e.Today ?? DHStatsToday.Data;
			DHStatsYesterday.Data = e.Yesterday ?? DHStatsYesterday.Data;
			DHStatsFiltered.Data = e.Filter ?? DHStatsFiltered.Data;
		});
	}

	/// <summary>
	/// Only Open and Close are handled; any other action type throws ArgumentOutOfRangeException.
	/// </summary>
	public void OnEvent(EventDbConnActionRequired e)
	{
		Nlog.Trace($"{e} : {e.Source} : {e.DbConnActionType} : {e.RefreshStats}");

		switch (e.DbConnActionType)
		{
			case DbConnActionType.Open:
				DbConnectionOpen(e.RefreshStats);
				break;

			case DbConnActionType.Close:
				DbConnectionClose();
				break;

			default:
				throw new ArgumentOutOfRangeException();
		}
	}

	/// <summary>
	/// Runs on the worker thread. Exceptions are logged and swallowed, so RunWorkerCompleted still
	/// fires and redisplays whatever dt already held.
	/// </summary>
	private void BwQueryDb_DoWork(object? sender, System.ComponentModel.DoWorkEventArgs e)
	{
		try
		{
			var statsQuery = (StatsQuery)e.Argument!;

			QueryData(statsQuery);
		}
		catch (Exception ex)
		{
			Nlog.Error(ex);
		}
	}

	private void BwQueryDb_RunWorkerCompleted(object? sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
	{
		UpdateDataDispay();
	}

	#endregion Events

	#region  Private Methods

	private void DbConnectionClose([System.Runtime.CompilerServices.CallerMemberName] string name = "")
	{
		Nlog.Trace($"{MethodName.Show()} : {name}");

		(db ?? null)?.Close();
		(db ?? null)?.Dispose();
	}

	private void DbConnectionOpen(bool refreshStats, [System.Runtime.CompilerServices.CallerMemberName] string name = "")
	{
		Nlog.Trace($"{MethodName.Show()} : {name}");

		db = new DecodesDB(dbDataFile! , dbLookupFile!);
	}

	/// <summary>
	/// Clearing the selection on every change means no grid row ever stays highlighted.
	/// </summary>
	private void Dgv_SelectionChanged(object sender, EventArgs e)
	{
		Dgv.ClearSelection();
	}

	private void DHStatsFiltered_CellDoubleClick(object sender, CellLocation e)
	{
		ShowStatsSummaryData(StatsView.Filtered, e.RowIndex);
	}

	private void DHStatsFiltered_ExpandedChanged(object sender, bool e)
	{
		settings!.Stats.FilteredExpanded = e;
	}

	private void DHStatsToday_CellDoubleClick(object sender, CellLocation e)
	{
		ShowStatsSummaryData(StatsView.Today, e.RowIndex);
	}

	private void DHStatsToday_ExpandedChanged(object sender, bool e)
	{
		settings!.Stats.TodayExpanded = e;
	}

	private void DHStatsTotal_CellDoubleClick(object sender, CellLocation e)
	{
		ShowStatsSummaryData(StatsView.Total, e.RowIndex);
	}

	private void DHStatsTotal_ExpandedChanged(object sender, bool e)
	{
		settings!.Stats.TotalExpanded = e;
	}

	private void DHStatsYesterday_CellDoubleClick(object sender, CellLocation e)
	{
		ShowStatsSummaryData(StatsView.Yesterday, e.RowIndex);
	}

	private void DHStatsYesterday_ExpandedChanged(object sender, bool e)
	{
		settings!.Stats.YesterdayExpanded = e;
	}

	private void FLPanel_Layout(object sender, LayoutEventArgs e)
	{
		FLPanel.SuspendLayout();

		foreach (Control control in FLPanel.Controls)
		{
			// Each statistics view is stretched to the panel's width inside its margins and the
			// vertical scroll bar (which Mono counts in the client width), giving one view per line.
			control.Width = FLPanel.Width - control.Margin.Horizontal - (FLPanel.VerticalScroll.Visible ? SystemInformation.VerticalScrollBarWidth : 0);
		}

		FLPanel.ResumeLayout();
	}

	/// <summary>
	/// The subscriptions are removed first so no further Open or Close event can reach this form,
	/// and then the connection is closed.
	/// </summary>
	private void FormStatsDialog_FormClosing(object sender, FormClosingEventArgs e)
	{
		hubHelper.Unsubscribe(hub, tokenDBStatsUpdated);
		hubHelper.Unsubscribe(hub, tokenSettingsChanged);
		hubHelper.Unsubscribe(hub, tokenEventResetDbConnRequired);

		DbConnectionClose();
	}

	private void FormStatsDialog_Load(object sender, EventArgs e)
	{
		// A missing or wrong argument type ends here, leaving hub, settings and db unset.
		if (Args is not FormStatsArgs formArgs)
		{
			Close();
			return;
		}

		this.Text = formArgs.FormTitle;
		hub = formArgs.Hub;
		settings = formArgs.Settings;
		dbDataFile = formArgs.DBDataFile;
		dbLookupFile = formArgs.DBLookupFile;

		// Each subscription handler is the matching OnEvent overload above.
		tokenDBStatsUpdated = hubHelper.Subscribe<EventDBStatsUpdated>(hub, tokenDBStatsUpdated, OnEvent);
		tokenSettingsChanged = hubHelper.Subscribe<EventStatsSettingsChanged>(hub, tokenSettingsChanged, OnEvent);
		tokenEventResetDbConnRequired = hubHelper.Subscribe<EventDbConnActionRequired>(hub, tokenEventResetDbConnRequired, OnEvent);

		ControlExtensions.DoubleBuffered(Dgv, true);

		DHStatsTotal.Expanded = settings.Stats.TotalExpanded;
		DHStatsFiltered.Expanded = settings.Stats.FilteredExpanded;
		DHStatsToday.Expanded = settings.Stats.TodayExpanded;
		DHStatsYesterday.Expanded = settings.Stats.YesterdayExpanded;

		// The views take the form's font so their rows scale with it.
		FLPanel.Font = Font;

		foreach (var control in FLPanel.Controls)
		{
			var c = (DHStatisticsView)control;

			c.ShowCallsignsRow = settings.Stats.Visible.Callsign;
			c.ShowContinentsRow = settings.Stats.Visible.Continent;
			c.ShowCntysRow = settings.Stats.Visible.Cnty;
			c.ShowCountriesRow = settings.Stats.Visible.Dxcc;
			c.ShowCQZonesRow = settings.Stats.Visible.CQZone;
			c.ShowITUZonesRow = settings.Stats.Visible.ITUZone;
			c.ShowGridsquaresRow = settings.Stats.Visible.Gridsquare;
			c.ShowPeriodRow = settings.Stats.Visible.Period;
			c.ShowPrefixesRow = settings.Stats.Visible.Prefix;
			c.ShowStatesRow = settings.Stats.Visible.State;
			c.ShowProvincesRow = settings.Stats.Visible.Province;
			c.Font = Font;
		}

		try
		{
			// A null or missing data file only logs an error and leaves db null, so later
			// double-clicks produce no grid data.
			if (dbDataFile is {Exists: true})
			{
				DbConnectionOpen(false);
			}
			else
			{
				Nlog.Error("File does not exist : {0}", dbDataFile);
			}
		}
		catch (Exception thrownException)
		{
			// Any failure while opening shows the exception details and then ends the whole
			// process with exit code -1.
			Nlog.Error(thrownException);
			Exceptions.ShowDetails(thrownException);
			Environment.Exit(-1);
		}
	}

	private void FormStatsDialog_Shown(object sender, EventArgs e)
	{
	}

	/// <summary>
	/// Converts the raw query result into display rows. Source column 0 is skipped, and columns 1
	/// to 3 are copied as text. Column 4 becomes a signed two-digit dB value, so 5 gives "+05", -12
	/// gives "-12" and 0 gives "00". Column 5, in Unix seconds, is split into an ADIF-formatted
	/// date and time. Row numbers start at 1.
	/// </summary>
	private void QueryData(StatsQuery statsQuery)
	{
		if (db is null)
		{
			return;
		}

		var decodesDataTable = db.DecodesDataTable(statsQuery.Sql, statsQuery.Parameters);
		var query = new DataTable();

		query.Columns.Add("Row", typeof(int));
		query.Columns.Add("Callsign", typeof(string));
		query.Columns.Add("Band", typeof(string));
		query.Columns.Add("Mode", typeof(string));
		query.Columns.Add("dB", typeof(string));
		query.Columns.Add("Date", typeof(string));
		query.Columns.Add("Time", typeof(string));

		var i = 1;
		foreach (DataRow rows in decodesDataTable.Rows)
		{
			query.Rows.Add(
				i,
				rows[1].ToString(),
				rows[2].ToString(),
				rows[3].ToString(),
				Convert.ToInt32(rows[4]).ToString("+0#;-0#;00"),
				DateTimeLib.FormatAdifDate(DateTimeLib.AdifDate(UnixTimeLib.UnixDateTime(Convert.ToInt64(rows[5])), "")),
				DateTimeLib.FormatAdifTime(DateTimeLib.AdifTime(UnixTimeLib.UnixDateTime(Convert.ToInt64(rows[5])), "")));
			i++;
		}

		dt = query;
	}

	private void QueryDbAndUpdateList(StatsQuery statsQuery)
	{
		// A double-click made while a query is still running is dropped with a warning, not
		// queued.
		if (!BwQueryDb.IsBusy)
		{
			BwQueryDb.RunWorkerAsync(statsQuery);
		}
		else
		{
			Nlog.Warn("BwQueryDb : IsBusy");
		}
	}

	/// <summary>
	/// Maps the clicked view to a label and a time range, then maps the clicked row to a
	/// StatsQueryType. Total passes 0 for both bounds instead of a day range, and Filtered or any
	/// unknown view returns without querying.
	/// </summary>
	private void ShowStatsSummaryData(StatsView view, int eRowIndex)
	{
		long start;
		long end;
		var period = string.Empty;

		switch (view)
		{
			default:
				return;

			case StatsView.Total:
				period = "Database File";
				start = 0;
				end = 0;
				break;

			case StatsView.Today:
				period = "Today";
				start = UnixTimeLib.StartOfTodayUtcUnixSeconds();
				end = UnixTimeLib.EndOfTodayUtcUnixSeconds();
				break;

			case StatsView.Yesterday:
				period = "Yesterday";
				start = UnixTimeLib.StartOfPrevousDayUtcUnixSeconds();
				end = UnixTimeLib.EndOfPrevousDayUtcUnixSeconds();
				break;

			case StatsView.Filtered:
				return;
		}

		StatsQuery sqlStatement;
		var type = string.Empty;

		// The row index is cast straight to StatsViewRow, so the row order in DHStatisticsView
		// must match the enum order. Period, Records, Province and unknown rows run no query.
		switch ((StatsViewRow)eRowIndex)
		{
			default:
				return;

			case StatsViewRow.Period:
				return;

			case StatsViewRow.Records:
				return;

			case StatsViewRow.Countries:
				type = "Countries";
				sqlStatement = new StatsQuery(StatsQueryType.Dxcc, start, end);
				break;

			case StatsViewRow.States:
				type = "States";
				sqlStatement = new StatsQuery(StatsQueryType.State, start, end);
				break;

			case StatsViewRow.Continents:
				type = "Continents";
				sqlStatement = new StatsQuery(StatsQueryType.Continent, start, end);
				break;

			case StatsViewRow.Cqzones:
				type = "CQ Zones";
				sqlStatement = new StatsQuery(StatsQueryType.Cqzone, start, end);
				break;

			case StatsViewRow.Ituzones:
				type = "ITU Zones";
				sqlStatement = new StatsQuery(StatsQueryType.Ituzone, start, end);
				break;

			case StatsViewRow.Cntys:
				type = "Counties";
				sqlStatement = new StatsQuery(StatsQueryType.Cnty, start, end);
				break;

			case StatsViewRow.Gridsquares:
				type = "Gridsquares";
				sqlStatement = new StatsQuery(StatsQueryType.Gridsquare, start, end);
				break;

			case StatsViewRow.Prefixes:
				type = "Prefixes";
				sqlStatement = new StatsQuery(StatsQueryType.Prefix, start, end);
				break;

			case StatsViewRow.Callsigns:
				type = "Callsigns";
				sqlStatement = new StatsQuery(StatsQueryType.Callsign, start, end);
				break;

			case StatsViewRow.Province:
				return;
		}

		// The title shows the period, the statistic type and the StatsQuery's string form, before
		// the query has finished.
		LblTitle.Text = $"{period} : {type} : {sqlStatement}";

		QueryDbAndUpdateList(sqlStatement);
	}

	private void UpdateDataDispay()
	{
		// Runs on the UI thread after the worker has finished, so dt already holds the result of
		// the latest query.
		Dgv.DataSource = dt;
		Dgv.Refresh();
	}
	#endregion
}
