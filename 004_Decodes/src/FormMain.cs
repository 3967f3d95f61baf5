/*
 * Keeps the main form's decode statistics, status bar and cell context menu up to date. Statistics
 * for the filtered records, today, yesterday and all time are built into DbStatsCounts objects and
 * published on the message hub as EventDBStatsUpdated, each method filling only its own property.
 * The status bar shows the database record count and file size, plus a colour-coded median DT when
 * median data exists. DecodesConsumer writes each queued decode to the database and, once the
 * queue drains, re-applies the filter and commits on the thread pool. The context-menu handlers
 * act on the text of the right-clicked grid cell.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Easy.MessageHub;
using GALNONIX.Common;
using GALNONIX.Common.Collections;
using GALNONIX.Common.DateTimes;
using GALNONIX.Common.Ham;
using static GALNONIX.Common.DecodesLib;
using GALNONIX.Common.MessageHub;
using static GALNONIX.Common.MiscLibrary;
using GALNONIX.Common.Strings;
using GALNONIX.CommonControls.DemoStatusBar;
using GALNONIX.Core;
using NLog;

namespace Decodes
{
	public partial class FormMain : Form,
		ISubscriber<EventSettingsChanged>,
		ISubscriber<EventDbConnActionRequired>,
		ISubscriber<EventRefreshMRU>,
		ISubscriber<EventOpenFile>,
		ISubscriber<EventSaveFile>
	{
		/// <summary>
		/// Counts are derived in memory from the records already supplied rather than by querying
		/// the database. For an empty collection every count keeps its DbStatsCounts default, and
		/// the event is still published.
		/// </summary>
		private void UpdateStatisticsFilteredView(IReadOnlyCollection<DecodeRecord> decodeRecords)
		{
			var sw = Stopwatch.StartNew();
			DbStatsCounts filter = new DbStatsCounts();

			if (decodeRecords.Any())
			{
				filter.Records = decodeRecords.Count();

				// The span is the first record's time minus the last's, so it is positive only
				// when the collection is ordered newest first; first 1000 and last 400 give 600
				// seconds.
				filter.Period = DateTimeLib.ToReadableString(
					UnixTimeLib.UnixDateTime(decodeRecords.First().TimeStamp) -
					UnixTimeLib.UnixDateTime(decodeRecords.Last().TimeStamp), true);

				filter.Callsigns = decodeRecords.Select(i => i.Callsign).Distinct().Count();
				// Ids of zero or below are left out, so records with no entity are not counted as
				// a distinct country.
				filter.Countries = decodeRecords.Where(i => i.Dxcc_id > 0).Select(i => i.Dxcc_id).Distinct().Count();
				filter.Gridsquares = decodeRecords.Where(i => i.Grid != string.Empty).Select(i => i.Grid).Distinct()
					.Count();
				// Records with Dxcc_id 1 count toward Provinces below, and every other record with
				// a state code counts here, so no code is counted in both.
				filter.States = decodeRecords.Where(i => i.StateCode != string.Empty && i.Dxcc_id != 1)
					.Select(i => i.StateCode).Distinct().Count();
				filter.Provinces = decodeRecords.Where(i => i.StateCode != string.Empty && i.Dxcc_id == 1)
					.Select(i => i.StateCode).Distinct().Count();
				filter.Continents = decodeRecords.Where(i => i.Cont != string.Empty).Select(i => i.Cont).Distinct()
					.Count();
				filter.Cqzones = decodeRecords.Where(i => i.CQZ > 0).Select(i => i.CQZ).Distinct().Count();
				filter.Ituzones = decodeRecords.Where(i => i.ITUZ > 0).Select(i => i.ITUZ).Distinct().Count();
				filter.Prefixes = decodeRecords.Where(i => i.Prefix != string.Empty).Select(i => i.Prefix).Distinct()
					.Count();
				filter.Cntys = decodeRecords.Where(i => i.Cnty_id > 0).Select(i => i.Cnty_id).Distinct().Count();
			}

			// Calculate statistics for logged decode records
			var evtUpdated = new EventDBStatsUpdated() {Filter = filter};
			// Only Filter is set; the other views are published by their own methods.
			hub.Publish(evtUpdated);

			TraceElapsed(sw.Elapsed, "UpdateStatisticsFilteredView");
		}

		/// <summary>
		/// Same counts as the filtered view, but queried from the database between the UTC start
		/// and end of the current day. Nothing is published when db is null.
		/// </summary>
		private void UpdateStatisticsTodayView()
		{
			if (DbIsNull(db, nameof(UpdateStatisticsTodayView)))
			{
				return;
			}

			var sw = Stopwatch.StartNew();
			long fromUtcTimestamp = UnixTimeLib.StartOfTodayUtcUnixSeconds();
			long toUtcTimestamp = UnixTimeLib.EndOfTodayUtcUnixSeconds();
			DbStatsCounts today = new DbStatsCounts();

			today.Records = db.RecordCount(fromUtcTimestamp, toUtcTimestamp);
			today.Period = DateTimeLib.ToReadableString(db.TimeSpan(fromUtcTimestamp, toUtcTimestamp), true);
			today.Callsigns = db.CallCount(fromUtcTimestamp, toUtcTimestamp);
			today.Countries = db.DxccCount(fromUtcTimestamp, toUtcTimestamp);
			today.Gridsquares = db.GridCount(fromUtcTimestamp, toUtcTimestamp);
			today.States = db.StateCount(fromUtcTimestamp, toUtcTimestamp);
			today.Provinces = db.ProvinceCount(fromUtcTimestamp, toUtcTimestamp);
			today.Continents = db.ContCount(fromUtcTimestamp, toUtcTimestamp);
			today.Cqzones = db.CqZoneCount(fromUtcTimestamp, toUtcTimestamp);
			today.Ituzones = db.ItuZoneCount(fromUtcTimestamp, toUtcTimestamp);
			today.Prefixes = db.PrefixCount(fromUtcTimestamp, toUtcTimestamp);

			// Calculate statistics for logged decode records
			var evtUpdated = new EventDBStatsUpdated() {Today = today};
			hub.Publish(evtUpdated);
			TraceElapsed(sw.Elapsed, "UpdateStatisticsTodayView");
		}

		private void UpdateStatisticsTotalView()
		{
			if (DbIsNull(db, nameof(UpdateStatisticsTotalView)))
			{
				return;
			}

			var sw = Stopwatch.StartNew();

			// Unlike the daily views, the total is kept in a field and also counts bands, modes,
			// source names and CQ names.
			dbstatsCountsTotal = new DbStatsCounts
			{
				Records = db.RecordCount(),
				Period = DateTimeLib.ToReadableString(db.TimeSpan(), true),
				Callsigns = db.CallCount(),
				Gridsquares = db.GridCount(),
				Countries = db.DxccCount(),
				States = db.StateCount(),
				Provinces = db.ProvinceCount(),
				Continents = db.ContCount(),
				Cqzones = db.CqZoneCount(),
				Ituzones = db.ItuZoneCount(),
				Prefixes = db.PrefixCount(),
				Bands = db.BandCount(),
				Modes = db.ModeCount(),
				SourceNames = db.InstanceNameCount(),
				CQNames = db.CQNameCount()
			};
			// Calculate statistics for logged decode records
			var evtUpdated = new EventDBStatsUpdated() {Total = dbstatsCountsTotal};
			hub.Publish(evtUpdated);
			TraceElapsed(sw.Elapsed, "UpdateStatisticsTotalView");
		}

		private void UpdateStatisticsYesterdayView()
		{
			if (DbIsNull(db, nameof(UpdateStatisticsYesterdayView)))
			{
				return;
			}

			var sw = Stopwatch.StartNew();
			DbStatsCounts yesterday = null;
			long fromUtcTimestamp = UnixTimeLib.StartOfPrevousDayUtcUnixSeconds();
			long toUtcTimestamp = UnixTimeLib.EndOfPrevousDayUtcUnixSeconds();

			// Check that previous days statistics haven't already been calculated
			if (lastUpdateYesterdayCounts < toUtcTimestamp)
			{
				lastUpdateYesterdayCounts = UnixTimeLib.UnixSeconds(DateTime.UtcNow);

				yesterday = new DbStatsCounts
				{
					Records = db.RecordCount(fromUtcTimestamp, toUtcTimestamp),
					Period = DateTimeLib.ToReadableString(db.TimeSpan(fromUtcTimestamp, toUtcTimestamp), true),
					Callsigns = db.CallCount(fromUtcTimestamp, toUtcTimestamp),
					Countries = db.DxccCount(fromUtcTimestamp, toUtcTimestamp),
					Gridsquares = db.GridCount(fromUtcTimestamp, toUtcTimestamp),
					States = db.StateCount(fromUtcTimestamp, toUtcTimestamp),
					Provinces = db.ProvinceCount(fromUtcTimestamp, toUtcTimestamp),
					Continents = db.ContCount(fromUtcTimestamp, toUtcTimestamp),
					Cqzones = db.CqZoneCount(fromUtcTimestamp, toUtcTimestamp),
					Ituzones = db.ItuZoneCount(fromUtcTimestamp, toUtcTimestamp),
					Prefixes = db.PrefixCount(fromUtcTimestamp, toUtcTimestamp)
				};
			}
			// When the calculation was skipped, Yesterday is published as null.
			var evtUpdated = new EventDBStatsUpdated() {Yesterday = yesterday};
			hub.Publish(evtUpdated);
			TraceElapsed(sw.Elapsed, "UpdateStatisticsYesterdayView");
		}

		private async Task UpdateStatusBarAsync()
		{
			if (DbIsNull(db, nameof(UpdateStatusBarAsync)))
			{
				return;
			}

			var sw = Stopwatch.StartNew();
			long recs = 0;
			// The count runs on the thread pool, and the rest of the method continues on the
			// calling UI thread.
			await Task.Run(() => recs = db.RecordCount()).ConfigureAwait(true);

			var fi = dbDataFile;
			// update status bar
			fi.Refresh();

			TraceElapsed(sw.Elapsed, nameof(UpdateStatusBarAsync));

			StatusBar.Status2 = string.Concat(
				recs.Humanise(), " Recs (", fi.Length.GetBytesReadable(),
				")");
		}

		/// <summary>
		/// Runs the count on the calling thread, then marshals every status bar change onto the
		/// status bar's thread through SynchronizeInvoke.
		/// </summary>
		private void UpdateStatusBarNew()
		{
			if (DbIsNull(db, nameof(UpdateStatusBarNew)))
			{
				return;
			}

			var sw = Stopwatch.StartNew();
			long recs = db.RecordCount();

			var fi = dbDataFile;
			fi.Refresh();

			TraceElapsed(sw.Elapsed, nameof(UpdateStatusBarNew));

			SynchronizeInvoke.Invoke(StatusBar, () =>
			{
				StatusBar.Status2 = string.Concat(
					recs.Humanise(), " Recs (", fi.Length.GetBytesReadable(),
					")");

				// A medianAge of zero or less leaves the DT panel untouched.
				if (medianAge <= 0)
				{
					return;
				}

				StatusBar.Status1 = "  DT " + HamMisc.DTFormatted(median) + "  ";
				StatusBar.StatusToolTipText1 = $"Median DT from {medianSamples} decodes received last {medianAge} secs";

				// The ±2 test must come before the ±1 test, since ±1 alone would also catch values
				// beyond 2. For example, -2.5 gets the red background, 1.5 gets yellow and 0.4
				// gets the default colours.
				if (median is <= -2 or >= 2)
				{
					StatusBar.StatusBackColor1 = Color.FromArgb(255, 140, 140);
					StatusBar.StatusForeColor1 = Color.Black;
				}
				else if (median is <= -1 or >= 1)
				{
					StatusBar.StatusBackColor1 = Color.FromArgb(255, 255, 140);
					StatusBar.StatusForeColor1 = Color.Black;
				}
				else
				{
					StatusBar.StatusBackColor1 = SystemColors.Control;
					StatusBar.StatusForeColor1 = SystemColors.ControlText;
				}
			});
		}

		/// <summary>
		/// Called once for each record taken from the decode queue.
		/// </summary>
		private void DecodesConsumer(DecodeRecord rec)
		{
			// If null record just skip
			if (rec == null)
			{
				// This is the signal for the consumer to stop
				return;
			}

			try
			{
				// Failures are logged and swallowed, so one bad record does not stop the records
				// that follow.
				db.AddRecord(rec, 2000);
			}
			catch (Exception e)
			{
				Nlog.Error(e);
			}

			// Update view if queue is empty
			if (decodeQueue.Count == 0)
			{
				Task.Run(FilterApply);
				Task.Run(() => { db.CommitTransaction(false); });
			}
		}

		/// <summary>
		/// Exceptions are logged here because this runs as a fire-and-forget task with nothing
		/// awaiting it.
		/// </summary>
		private void FilterApply()
		{
			try
			{
				filter.Apply(nameof(FilterApply));
			}
			catch (Exception e)
			{
				Nlog.Error(e);
			}
		}

		/// <summary>
		/// Wraps the commit in the same log-and-continue pattern as FilterApply.
		/// </summary>
		private void CommitTransaction()
		{
			try
			{
				db.CommitTransaction(false);
			}
			catch (Exception e)
			{
				Nlog.Error(e);
			}
		}

		#region Event Handlers

		private void TsMnuFHClipboard_Click(object sender, EventArgs e)
		{
			if ((sender as ToolStripItem) == null)
			{
				return;
			}

			// The first menu item's Tag carries the CellLocation of the clicked cell; with no tag,
			// nothing is done.
			object tag = CmsCellFilterAndHide.Items[0].Tag;

			if (tag == null)
			{
				return;
			}

			var loc = (CellLocation) tag;
			// The cell value is trimmed, and blank content ends the handler below.
			string content = Dgv.Rows[loc.RowIndex].Cells[loc.ColumnIndex].Value!.ToString()!.Trim();

			if (string.IsNullOrEmpty(content))
			{
				return;
			}

			try
			{
				// Copies with copy set to true so the text outlives the application, retrying up
				// to 10 times 100 ms apart; clipboard errors are ignored.
				Clipboard.SetDataObject(content, true, 10, 100);
			}
			catch
			{
			}
		}

		private void TsMnuFHBrowser_Click(object sender, EventArgs e)
		{
			if ((sender as ToolStripItem) == null)
			{
				return;
			}

			object tag = CmsCellFilterAndHide.Items[0].Tag;
			if (tag == null)
			{
				return;
			}

			var loc = (CellLocation) tag;
			string content = Dgv.Rows[loc.RowIndex].Cells[loc.ColumnIndex].Value!.ToString()!.Trim();
			
			if (string.IsNullOrEmpty(content))
			{
				return;
			}
			
			// The trimmed cell text is appended to the QRZ lookup path, and shell execution opens
			// it in the default browser.
			var url = "https://www.qrz.com/db/" + content;
		
			using var p = new Process();
			try
			{
				p.StartInfo.UseShellExecute = true;
				p.StartInfo.FileName = url;
				p.Start();
			}
			catch (Exception exception)
			{
				Nlog.Error(exception);
			}
		}

		private void TsMnuFHTextMessage_Click(object sender, EventArgs e)
		{
			if ((sender as ToolStripItem) == null)
			{
				return;
			}

			object tag = CmsCellFilterAndHide.Items[0].Tag;
			if (tag == null)
			{
				return;
			}

			var loc = (CellLocation) tag;
			string content = Dgv.Rows[loc.RowIndex].Cells[loc.ColumnIndex].Value!.ToString()!.Trim();

			if (string.IsNullOrEmpty(content))
			{
				return;
			}

			// The text sent is "Call:" plus the cell text plus ":10"; for cell text K1ABC it is
			// "Call:K1ABC:10".
			var msg = $"Call:{content}:{10}";

			using var udpClient = new UdpClient();
			// Connect on UDP performs no handshake; it only fixes the loopback address and
			// remoteUdpPort as the target for Send.
			udpClient.Connect("127.0.0.1", remoteUdpPort);
			// Sends a message to the host to which you have connected.

			try
			{
				var sendBytes = Encoding.ASCII.GetBytes(msg);

				Nlog.Info("Sending to JTAlert : {Data}", msg);

				udpClient.Send(sendBytes, sendBytes.Length);
			}
			catch (Exception ex)
			{
				Nlog.Error(ex, "Error sending to JTAlert");
			}
		}

		#endregion

		#region Dispose

		/// <summary>
		///     Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Designer components are disposed only on an explicit Dispose, not from a finalizer.
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#endregion
	}
}
