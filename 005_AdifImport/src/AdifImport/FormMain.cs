/*
 * Imports one ADIF log file into a freshly built SQLite database and reports progress and
 * statistics in a small window. When the form loads, it reads its saved settings, recreates the
 * SQLite file and starts a BackgroundWorker. The worker calls ProcessFile, which splits the text
 * into records, converts each record with ExtractData and inserts it through one prepared command
 * inside a single transaction, then builds the indexes. Worker-side UI updates go through
 * Description, ShowProgress and ShowResult. The finished flag blocks closing until the worker's
 * completion handler sets it; the handler then closes the window or leaves it open depending on
 * the Expanded setting.
 */
using System;
using System.ComponentModel;
using System.Data.SQLite;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using AdifImport.Properties;
using GALNONIX.CommonControls;
using GALNONIX.Common;
using GALNONIX.Common.DB;
using GALNONIX.Common.Files;
using GALNONIX.Common.Ham;
using GALNONIX.Common.Strings;
using GALNONIX.Core;
using NLog;

namespace AdifImport
{
	[System.Reflection.Obfuscation(Feature = "renaming", ApplyToMembers = false)]
	public partial class FormMain : Form
	{
		/// <summary>
		/// Static, so the static CreateSqliteFile can log. The constructor replaces it with a
		/// logger named after the product and instance, so later log lines go to that per-instance
		/// logger.
		/// </summary>
		private static Logger nlog = MyNLogger.LogManager(typeof(FormMain).FullName);

		/// <summary>
		/// Set once from the command-line arguments. adifFile is the input and sqliteFile is the
		/// output, which is deleted and rebuilt on every run.
		/// </summary>
		private readonly FileInfo	adifFile;
		private readonly string 	callsign;
		private readonly string		instance;
		private readonly FileInfo	sqliteFile;

		/// <summary>
		/// Created in FormMain_Load, so settings and configProvider are null until Load runs; the
		/// closing handlers assume Load has completed.
		/// </summary>
		private ConfigurationProvider<AppSettings>	configProvider;
		/// <summary>
		/// Stays false while the import runs, and FormMain_FormClosing cancels every close attempt
		/// until the completion handler sets it.
		/// </summary>
		private bool								finished;

		private AppSettings 		settings;

		/// <summary>
		/// Set by ProcessFile from the file header and then read for every record, so they must be
		/// set before the insert loop starts.
		/// </summary>
		private bool isLotwSource;
		private bool isQrzSource;

		/// <summary>
		/// QSL tallies filled by the insert loop and printed at the end of ProcessFile.
		/// </summary>
		private long lotwCnt = 0;
		private long eqslCnt = 0;
		private long qrzCnt  = 0;
		private long cardCnt = 0;

		public FormMain(AppArguments appArgs)
		{
			this.InitializeComponent();

			this.Title("ADIF File Import");

			this.instance	= appArgs.Instance;
			this.callsign	= appArgs.Callsign;
			this.adifFile	= appArgs.AdifFile;
			this.sqliteFile = appArgs.SqliteFile;

			// Reassigns the shared static logger, so CreateSqliteFile also logs under this
			// instance's name from here on.
			nlog = MyNLogger.LogManager(Application.ProductName + "_" + this.instance);

			nlog.Info("Cmd Line : " + Environment.CommandLine);
			nlog.Info("    call : " + this.callsign);
			nlog.Info("      in : " + this.adifFile);
			nlog.Info("     out : " + this.sqliteFile);
			nlog.Info("instance : " + appArgs.Instance);
		}

		/// <summary>
		/// Deletes any existing file, creates an empty one, then opens it without asking the
		/// wrapper to create a file and runs the schema script. Any error is logged and rethrown,
		/// so a failure in FormMain_Load stops the import before the worker starts.
		/// </summary>
		internal static void CreateSqliteFile(FileInfo file)
		{
			try
			{
				if (file.Exists)
				{
					file.Delete();
				}

				FileLib.CreateEmptyFile(file);

				using (var db = new SQLite(file, createNewFile: false))
				{
					CreateSqliteTables(db);
				}
			}
			catch (Exception ex)
			{
				nlog.Error(ex);
				throw;
			}
		}


		private static void CreateSqliteTables(SQLite db)
		{
			db.ExecuteNonQuery(CreateTablesQuery());
		}


		private static string CreateTablesQuery()
		{
			return Resources.create_sql + Resources.pragma_sql;
		}


		/// <summary>
		/// Pulls the fixed set of ADIF fields out of one record's text and upper-cases the
		/// code-like fields such as call, mode, grid, state and QSL flags. Free-text fields (name,
		/// QTH, address) and numeric fields keep their case.
		/// </summary>
		private static AdifRecordData ExtractData(string record)
		{
			record += "??????";

			var row = new AdifRecordData();

			row.QSO_DATE			      = AdifLib.AdiGetField("QSO_DATE", 			    record);
			row.TIME_ON				      = AdifLib.AdiGetField("TIME_ON", 			    record);
			row.CALL				      = AdifLib.AdiGetField("CALL", 				    record).ToUpper();
			row.MODE				      = AdifLib.AdiGetField("MODE", 				    record).ToUpper();
			row.SUBMODE				      = AdifLib.AdiGetField("SUBMODE", 			    record).ToUpper();
			row.PFX					      = AdifLib.AdiGetField("PFX", 				    record).ToUpper();
			row.FREQ				      = AdifLib.AdiGetField("FREQ", 				record);
			row.BAND				      = AdifLib.AdiGetField("BAND", 				record);
			row.GRIDSQUARE			      = AdifLib.AdiGetField("GRIDSQUARE", 		    record).ToUpper();
			row.VUCC_GRIDS			      = AdifLib.AdiGetField("VUCC_GRIDS", 		    record).ToUpper();
			row.DXCC				      = AdifLib.AdiGetField("DXCC", 				record);
			row.CNTY				      = AdifLib.AdiGetField("CNTY", 				record);
			row.CONT				      = AdifLib.AdiGetField("CONT", 				record).ToUpper();
			row.IOTA				      = AdifLib.AdiGetField("IOTA", 				record);
			row.STATE				      = AdifLib.AdiGetField("STATE", 				record).ToUpper();
			row.CQZ					      = AdifLib.AdiGetField("CQZ", 				record);
			row.ITUZ				      = AdifLib.AdiGetField("ITUZ", 				record);
			row.QSL_RCVD			      = AdifLib.AdiGetField("QSL_RCVD", 			record).ToUpper();
			row.LOTW_QSL_RCVD 		      = AdifLib.AdiGetField("LOTW_QSL_RCVD", 		record).ToUpper();
			row.EQSL_QSL_RCVD 		      = AdifLib.AdiGetField("EQSL_QSL_RCVD", 		record).ToUpper();
			row.APP_QRZLOG_QSLDATE	      = AdifLib.AdiGetField("APP_QRZLOG_QSLDATE", 	record).ToUpper();
			row.NAME 		          	  = AdifLib.AdiGetField("NAME", 			    record);
			row.QTH 		          	  = AdifLib.AdiGetField("QTH", 			        record);
			row.ADDRESS 		          = AdifLib.AdiGetField("ADDRESS", 			    record);
			row.STATION_CALLSIGN 		  = AdifLib.AdiGetField("STATION_CALLSIGN", 	record).ToUpper();

			// When BAND is absent, it is derived from FREQ in MHz converted to Hz. For example,
			// "14.074" becomes 14,074,000, which is passed to Band.BandString.
			if (string.IsNullOrEmpty(row.BAND))
			{
				row.BAND = Band.BandString((ulong) (NumberLib.ParseDoubleSafe(row.FREQ) * 1000000));
			}

			// An FT4 or FST4 submode is promoted to the mode, so these contacts are stored under
			// their own mode and not under the parent mode.
			if (row.SUBMODE == "FT4")
			{
				row.MODE = "FT4";
			}

			if (row.SUBMODE == "FST4")
			{
				row.MODE = "FST4";
			}

			return row;
		}


		private static string IndexTablesQuery()
		{
			return Resources.index_sql;
		}


		private static string InsertParameterisedQuery()
		{
			return Resources.insert_sql;
		}


		#region Event Handlers

		private void BtnClose_Click(object sender, EventArgs e)
		{
			this.Close();
		}


		/// <summary>
		/// Runs on the worker thread, so ProcessFile must touch controls only through the
		/// SynchronizeInvoke helpers. An exception here shows up as e.Error in the completion
		/// handler.
		/// </summary>
		private void BwImport_DoWork(object sender, DoWorkEventArgs e)
		{
			this.ProcessFile(this.adifFile);
		}


		private void BwImport_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// If the view is collapsed the window closes itself, unless the import failed. If
			// expanded, it stays open so the results can be read, with Close enabled.
			this.finished = true;
			this.btnClose.Enabled = true;

			if (e.Error != null)
			{
				nlog.Error(e.Error);
				this.Description("Import failed : " + e.Error.Message);
				this.ShowResult("Import failed : " + e.Error.Message);
				return;
			}

			if (this.settings.Expanded)
			{
				return;
			}

			this.Close();
		}


		private void Description(string text)
		{
			SynchronizeInvoke.Invoke(this.lblDescription, () => { this.lblDescription.Text = text; });
		}


		/// <summary>
		/// Saves settings, including the layout captured in FormClosing, and then ends the whole
		/// application, not just this form.
		/// </summary>
		private void FormMain_FormClosed(object sender, FormClosedEventArgs e)
		{
			this.configProvider.WriteConfig();

			Application.Exit();
		}


		/// <summary>
		/// The layout is saved even when the close is cancelled. RestoreBounds is used when the
		/// window is not in its normal state, so the normal size is stored.
		/// </summary>
		private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
		{
			e.Cancel = !this.finished;

			this.settings.WindowLayout.Location = this.Location;
			this.settings.WindowLayout.Size 	= this.WindowState == FormWindowState.Normal ? this.Size : this.RestoreBounds.Size;
		}


		/// <summary>
		/// The order matters: settings must be loaded before layout and resizing read them, and the
		/// database must exist before the worker begins inserting.
		/// </summary>
		private void FormMain_Load(object sender, EventArgs e)
		{
			var filename 				= System.Windows.Forms.Application.ProductName + "_" + this.instance + ".config";
			var jtalert 				= new JTAlertLib(this.callsign);
			// The config file name is built from the product name and instance, so separate
			// instances keep separate settings.
			var file 					= jtalert.ConfigFile(filename);

			this.configProvider			= new ConfigurationProvider<AppSettings> (file, true);

			this.settings				= this.configProvider.Load();

			this.Location 				= this.settings.WindowLayout.Location;

			this.LayoutForm();
			this.ResizeForm(this.settings.Expanded);

			CreateSqliteFile(this.sqliteFile);

			// The IsBusy check keeps a second Load from starting the worker twice.
			if (!this.bwImport.IsBusy)
			{
				this.bwImport.RunWorkerAsync();
			}
		}


		/// <summary>
		/// Stacks the panel, the results box and the Close button with 6-pixel gaps. At designer
		/// sizes the results box sits at y = 6 + 129 + 6 = 141, and Close is right-aligned to it at
		/// x = 6 + 796 - 139 = 663, y = 141 + 549 + 6 = 696.
		/// </summary>
		private void LayoutForm()
		{
			this.pnlProgress.Location 			= new Point(6, 6);
			this.scrollableLabel.Location 		= new Point(6, 6 + this.pnlProgress.Height + 6);
			this.btnClose.Location 				= new Point(this.scrollableLabel.Left + this.scrollableLabel.Width - this.btnClose.Width,
															this.scrollableLabel.Top + this.scrollableLabel.Height + 6);

			this.lblDescription.Text			= string.Empty;
			this.lblProgress.Text				= string.Empty;
			this.lblPercentage.Text				= string.Empty;
		}

		/// <summary>
		/// Toggles the view and stores the choice in settings, so it is written on close and also
		/// decides whether the window closes itself when the import finishes.
		/// </summary>
		private void PicExpand_Click(object sender, EventArgs e)
		{
			this.settings.Expanded	= !this.settings.Expanded;
			this.ResizeForm(this.settings.Expanded);
		}

		#endregion


		/// <summary>
		/// Reads the whole file into memory, splits it into records, inserts every record that has
		/// a call, adds extra rows for VUCC grids, builds the indexes and prints timings and QSL
		/// counts. Uses and mutates the source flags and counters, so it assumes a single run per
		/// form.
		/// </summary>
		internal void ProcessFile(FileInfo file)
		{
			this.Description(file.FullName);

			var totalStopwatch  = Stopwatch.StartNew();
			var subStopwatch	= Stopwatch.StartNew();

			string[] 	records;

			using (var sr = new StreamReader (file.FullName, System.Text.Encoding.UTF8))
			{
				var content = sr.ReadToEnd();

				// Source detection is a case-insensitive search for the PROGRAMID tag anywhere in
				// the text, so a file can match both sources.
				if (content.IndexOf("<PROGRAMID:10>QRZLogbook", StringComparison.OrdinalIgnoreCase) >= 0)
				{
					this.isQrzSource = true;
				}

				if (content.IndexOf("<PROGRAMID:4>LoTW", StringComparison.OrdinalIgnoreCase) >= 0)
				{
					this.isLotwSource = true;
				}

				var regex = new Regex("<eor>", RegexOptions.IgnoreCase);

				// Splitting on <eor> leaves the header joined to the first record and puts
				// whatever follows the last <eor> in a final piece. That final piece is why the
				// loop and the record count use Length - 1: for example, three records give four
				// pieces.
				records = regex.Split(content);

				content = string.Empty;
			}

			subStopwatch.Stop();

			this.ShowResult(string.Empty);

			if (this.isQrzSource)
			{
				this.ShowResult("      ADIF File : QRZ Log file");
			}

			if (this.isLotwSource)
			{
				this.ShowResult("      ADIF File : ARRL Lotw file");
			}
			
			this.ShowResult($"      ADIF File : {MiscLibrary.GetBytesReadable(file.Length),8} : {records.Length - 1,7:N0} records");
			this.ShowResult($"  ADIF to Array :  Elapsed : {subStopwatch.ElapsedMilliseconds,7:N0} ms");
			
			subStopwatch.Restart();

			// Every insert and the index build run inside one transaction, which is committed only
			// by EndTransaction after indexing.
			using (var db = new SQLite(this.sqliteFile, false))
			{
				db.BeginTransaction();

				var cmd = new SQLiteCommand
						  {
							  Connection 	= db.Connection,
							  CommandText 	= InsertParameterisedQuery()
						  };

				// The names must match the placeholders in the insert statement from resources.
				// The command is prepared once and only the values change per row.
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

				var iTotal	= records.Length - 1;

				for (var i = 0; i < iTotal; i++)
				{
					var row = ExtractData(records[i]);

					// Pieces without a CALL, such as an empty or header-only piece, are skipped
					// and not counted.
					if (string.IsNullOrEmpty(row.CALL))
					{
						continue;
					}
					
					// For QRZ files, any non-blank QRZ confirmation date is turned into QSL_RCVD =
					// "Y". This is why card confirmations are not counted for QRZ sources further
					// down.
					if (this.isQrzSource)
					{
						// QRZ Source processing

						if (! string.IsNullOrWhiteSpace(row.APP_QRZLOG_QSLDATE))
						{
							row.QSL_RCVD = "Y";
							this.qrzCnt += 1;
						}
					}

					// For LoTW files, the QSL received flag is moved into the LoTW column and the
					// card column is cleared. Every record with a call is counted as a LoTW QSL
					// here.
					if (this.isLotwSource)
					{
						row.LOTW_QSL_RCVD = row.QSL_RCVD;
						row.QSL_RCVD      = string.Empty;

						this.lotwCnt += 1;
					}

					cmd.Parameters["@call"].Value 	= row.CALL;
					cmd.Parameters["@dxcc"].Value 	= row.DXCC;
					cmd.Parameters["@cont"].Value = row.CONT;
					cmd.Parameters["@iota"].Value = row.IOTA;
					cmd.Parameters["@state"].Value = row.STATE;
					cmd.Parameters["@cnty"].Value = row.CNTY;
					cmd.Parameters["@cqz"].Value 	= row.CQZ;
					cmd.Parameters["@ituz"].Value 	= row.ITUZ;
					cmd.Parameters["@pfx"].Value  	= row.PFX;
					cmd.Parameters["@grid"].Value	= row.GRIDSQUARE;
					cmd.Parameters["@band"].Value 	= row.BAND;
					cmd.Parameters["@freq"].Value 	= row.FREQ;
					cmd.Parameters["@mode"].Value 	= row.MODE;
					cmd.Parameters["@submode"].Value 	= row.SUBMODE;
					cmd.Parameters["@date"].Value	= row.QSO_DATE;
					cmd.Parameters["@time"].Value 	= row.TIME_ON;
					cmd.Parameters["@lotw"].Value 	= row.LOTW_QSL_RCVD;
					cmd.Parameters["@eqsl"].Value 	= row.EQSL_QSL_RCVD;
					cmd.Parameters["@qsl"].Value  	= row.QSL_RCVD;
					cmd.Parameters["@name"].Value	= row.NAME;
					cmd.Parameters["@qth"].Value	= row.QTH;
					cmd.Parameters["@address"].Value	= row.ADDRESS;
					cmd.Parameters["@station"].Value	= row.STATION_CALLSIGN;

					cmd.ExecuteNonQuery();

					// A VUCC list of 2 to 4 grids adds one extra row per grid, with only @grid
					// changed, on top of the main row. For example, "FN31,FN32" yields three rows.
					// An empty list splits to one element and adds nothing; lists of 5 or more
					// grids also add nothing.
					var grids = row.VUCC_GRIDS.Split(',');
					if (grids.Length == 2)
					{
						cmd.Parameters["@grid"].Value	= grids[0];
						cmd.ExecuteNonQuery();
						cmd.Parameters["@grid"].Value	= grids[1];
						cmd.ExecuteNonQuery();
					}

					if (grids.Length == 3)
					{
						cmd.Parameters["@grid"].Value = grids[0];
						cmd.ExecuteNonQuery();
						cmd.Parameters["@grid"].Value = grids[1];
						cmd.ExecuteNonQuery();
						cmd.Parameters["@grid"].Value = grids[2];
						cmd.ExecuteNonQuery();
					}

					if (grids.Length == 4)
					{
						cmd.Parameters["@grid"].Value = grids[0];
						cmd.ExecuteNonQuery();
						cmd.Parameters["@grid"].Value = grids[1];
						cmd.ExecuteNonQuery();
						cmd.Parameters["@grid"].Value = grids[2];
						cmd.ExecuteNonQuery();
						cmd.Parameters["@grid"].Value = grids[3];
						cmd.ExecuteNonQuery();
					}

					// Progress is reported every 1000 records after the first. For example, i =
					// 1000 of 2500 shows 40 %.
					if (i % 1000 == 0 && i != 0)
					{
						this.ShowProgress(i, iTotal);
					}

					// The LoTW flag is counted here only for non-LoTW files, because LoTW files
					// were already counted per record above.
					if (!this.isLotwSource && !string.IsNullOrEmpty(row.LOTW_QSL_RCVD) && 
					     row.LOTW_QSL_RCVD == "Y")
					{
						this.lotwCnt += 1;
					}

					if (!string.IsNullOrEmpty(row.EQSL_QSL_RCVD) && row.EQSL_QSL_RCVD == "Y")
					{
						this.eqslCnt += 1;
					}

					// For QRZ files, QSL_RCVD may have been set from the QRZ date, so those rows
					// go to qrzCnt and not to the card tally.
					if (!this.isQrzSource && !string.IsNullOrEmpty(row.QSL_RCVD) &&
					     row.QSL_RCVD == "Y")
					{
						this.cardCnt += 1;
					}
				}

				cmd.Dispose();

				this.ShowProgress(iTotal, iTotal);

				subStopwatch.Stop();
				this.ShowResult($"Array to SQLite :  Elapsed : {subStopwatch.ElapsedMilliseconds,7:N0} ms");

				subStopwatch.Restart();
				// Indexes are built after the bulk insert and before the commit.
				db.ExecuteNonQuery(IndexTablesQuery());
				subStopwatch.Stop();
				this.ShowResult($"   Index SQLite :  Elapsed : {subStopwatch.ElapsedMilliseconds,7:N0} ms");

				totalStopwatch.Stop();
				
				db.EndTransaction();
				this.sqliteFile.Refresh();
				this.ShowResult($"    SQLite File : {MiscLibrary.GetBytesReadable(this.sqliteFile.Length),8} : {db.RecordCount("data"),7:N0} records");
				this.ShowResult(string.Empty);
				this.ShowResult($"       Finished :  Elapsed : {totalStopwatch.ElapsedMilliseconds,7:N0} ms");
				this.ShowResult(string.Empty);
				this.ShowResult($"     Throughput :  {records.Length / (totalStopwatch.ElapsedMilliseconds / 1000.0):N0} records/sec");
				this.ShowResult(string.Empty);
				this.ShowResult($"    Qsl by Lotw : {this.lotwCnt,7:N0}");
				this.ShowResult($"    Qsl by Eqsl : {this.eqslCnt,7:N0}");
				this.ShowResult($"    Qsl by Card : {this.cardCnt,7:N0}");
				if (this.isQrzSource)
				{
					this.ShowResult($"     Qsl by QRZ : {this.qrzCnt,7:N0}");
				}

				this.ShowResult(string.Empty);

				Thread.Sleep(1000);
				this.ShowProgress(iTotal, iTotal);

			}

			nlog.Info(StringLib.Repeat('=', 60));

			records		= null;

			GC.Collect();
		}


		/// <summary>
		/// The collapsed height ends at the top of the results box, which hides it. At designer
		/// sizes this gives 813 × 141 collapsed and 813 × 743 expanded (141 + 549 + 6 + 41 + 6).
		/// </summary>
		private void ResizeForm(bool expandedView)
		{
			var collapsedSize	= new Size(this.pnlProgress.Width + 12, this.scrollableLabel.Top);

			var expandedSize	= new Size(collapsedSize.Width,
										this.scrollableLabel.Top +
										this.scrollableLabel.Height + 6 +
										this.btnClose.Height +
										6);

			this.ClientSize = expandedView ? expandedSize : collapsedSize;

			this.toolTip1.SetToolTip(this.picExpand, expandedView
				? "Click to hide results"
				: "Click to show results");

			this.picExpand.Image = expandedView
				? Resources.collapse_png
				: Resources.expand_png;
		}


		/// <summary>
		/// Marshals onto the progress bar's thread.
		/// </summary>
		private void ShowProgress(int current, int total)
		{
			SynchronizeInvoke.Invoke(this.progressBar1, () =>
			{
				// A total of zero shows 100 %. Otherwise the value is truncated; for example, 999
				// of 1000 shows 99 %.
				var pct = total > 0 ? (int) (100.0 * current / total) : 100;

				this.lblPercentage.Text = $"{pct} %";
				this.lblProgress.Text   = $"Record : {current} of {total}";
				this.progressBar1.Value = pct;
				this.progressBar1.Refresh();
			});
		}


		/// <summary>
		/// Appends one line to the results box and writes the same text to the log. With append set
		/// to false the box is cleared first, but every call here uses the default.
		/// </summary>
		private void ShowResult(string text, bool append = true)
		{
			SynchronizeInvoke.Invoke(this.scrollableLabel, () =>
			{
				if (!append)
				{
					this.scrollableLabel.Text = string.Empty;
				}

				this.scrollableLabel.AppendText(text + Environment.NewLine);
			});

			nlog.Info(text);
		}


		private void Title(string text)
		{
			this.Text = text;
		}
	}
}	

namespace AdifImport
{
	partial class FormMain
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private Label lblProgress;
		private ProgressBar progressBar1;
		private Label lblDescription;
		/// <summary>
		/// Its DoWork and RunWorkerCompleted handlers are wired in InitializeComponent. The worker
		/// is started only from FormMain_Load.
		/// </summary>
		private BackgroundWorker bwImport;
		private Label lblPercentage;
		private Panel pnlProgress;
		private PictureBox picExpand;
		private ToolTip toolTip1;
		private Button btnClose;
		private GALNONIX.CommonControls.ScrollableLabel.ScrollableLabel scrollableLabel;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// components owns toolTip1 because it was constructed with it, so disposing components
			// also disposes the tooltip.
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
			this.lblProgress = new System.Windows.Forms.Label();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.lblDescription = new System.Windows.Forms.Label();
			this.bwImport = new System.ComponentModel.BackgroundWorker();
			this.lblPercentage = new System.Windows.Forms.Label();
			this.pnlProgress = new System.Windows.Forms.Panel();
			this.picExpand = new System.Windows.Forms.PictureBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.btnClose = new System.Windows.Forms.Button();
			this.scrollableLabel = new GALNONIX.CommonControls.ScrollableLabel.ScrollableLabel();
			this.pnlProgress.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picExpand)).BeginInit();
			this.SuspendLayout();
			// 
			// lblProgress
			// 
			this.lblProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lblProgress.Location = new System.Drawing.Point(0, 92);
			this.lblProgress.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
			this.lblProgress.Name = "lblProgress";
			this.lblProgress.Size = new System.Drawing.Size(717, 37);
			this.lblProgress.TabIndex = 1;
			this.lblProgress.Text = "lblProgress";
			// 
			// progressBar1
			// 
			this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.progressBar1.Location = new System.Drawing.Point(0, 42);
			this.progressBar1.Margin = new System.Windows.Forms.Padding(6);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(717, 37);
			this.progressBar1.TabIndex = 2;
			// 
			// lblDescription
			// 
			this.lblDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lblDescription.AutoEllipsis = true;
			this.lblDescription.Location = new System.Drawing.Point(0, 0);
			this.lblDescription.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(790, 37);
			this.lblDescription.TabIndex = 3;
			this.lblDescription.Text = "lblDescription";
			this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// bwImport
			// 
			this.bwImport.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BwImport_DoWork);
			this.bwImport.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BwImport_RunWorkerCompleted);
			// 
			// lblPercentage
			// 
			this.lblPercentage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblPercentage.Location = new System.Drawing.Point(726, 42);
			this.lblPercentage.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblPercentage.Name = "lblPercentage";
			this.lblPercentage.Size = new System.Drawing.Size(70, 37);
			this.lblPercentage.TabIndex = 6;
			this.lblPercentage.Text = "100%";
			this.lblPercentage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pnlProgress
			// 
			this.pnlProgress.BackColor = System.Drawing.SystemColors.Control;
			this.pnlProgress.Controls.Add(this.picExpand);
			this.pnlProgress.Controls.Add(this.progressBar1);
			this.pnlProgress.Controls.Add(this.lblPercentage);
			this.pnlProgress.Controls.Add(this.lblProgress);
            this.pnlProgress.Controls.Add(this.lblDescription);
			this.pnlProgress.Location = new System.Drawing.Point(20, 20);
			this.pnlProgress.Margin = new System.Windows.Forms.Padding(4);
			this.pnlProgress.Name = "pnlProgress";
			this.pnlProgress.Size = new System.Drawing.Size(801, 129);
			this.pnlProgress.TabIndex = 8;
			// 
			// picExpand
			// 
			this.picExpand.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.picExpand.Location = new System.Drawing.Point(768, 96);
			this.picExpand.Margin = new System.Windows.Forms.Padding(4);
			this.picExpand.Name = "picExpand";
			this.picExpand.Size = new System.Drawing.Size(31, 31);
			this.picExpand.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.picExpand.TabIndex = 8;
			this.picExpand.TabStop = false;
			this.picExpand.Click += new System.EventHandler(this.PicExpand_Click);
			// 
			// btnClose
			// 
			this.btnClose.Enabled = false;
			this.btnClose.Location = new System.Drawing.Point(682, 736);
			this.btnClose.Margin = new System.Windows.Forms.Padding(4);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(139, 41);
			this.btnClose.TabIndex = 9;
			this.btnClose.TabStop = false;
			this.btnClose.Text = "Close";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.BtnClose_Click);
			// 
			// scrollableLabel
			// 
			this.scrollableLabel.AutoScroll = true;
			this.scrollableLabel.BackColor = System.Drawing.Color.White;
			this.scrollableLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.scrollableLabel.Font = new System.Drawing.Font("Consolas", 9.857143F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.scrollableLabel.ForeColor = System.Drawing.SystemColors.WindowText;
			this.scrollableLabel.Location = new System.Drawing.Point(25, 172);
			this.scrollableLabel.Name = "scrollableLabel";
			this.scrollableLabel.Size = new System.Drawing.Size(796, 549);
			this.scrollableLabel.TabIndex = 10;
			// 
			// FormMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 24F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(834, 792);
			this.Controls.Add(this.scrollableLabel);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.pnlProgress);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(6);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormMain";
			this.TopMost = true;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormMain_FormClosed);
			this.Load += new System.EventHandler(this.FormMain_Load);
			this.pnlProgress.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.picExpand)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
