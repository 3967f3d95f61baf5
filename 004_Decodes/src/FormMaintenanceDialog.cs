/*
 * A dialog that writes the decode history to a timestamped export file and then trims it. Load
 * reads the starting choices from the FormMaintenanceArgs passed in Args. Export writes those
 * choices back into args.Settings and starts BwExport. The worker runs ExportAndTrim inside
 * EventDbConnActionRequired.WhileClosed with the hub from the args. ExportAndTrim opens its own
 * DecodesDB, reads and reverses all rows, formats them with Adif and applies the trim type. The
 * completion handler shows either the returned summary or the error in LblStatus.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

using GALNONIX.Common;
using GALNONIX.Common.DateTimes;
using GALNONIX.Common.Ham;

using NLog;

using static GALNONIX.Core.MyNLogger;

namespace Decodes
{
    /// <summary>
    /// Database Export: writes the whole decode history to an ADIF file in the export folder
    /// (settings.Exporting), then trims the history as settings.Misc.DbTrimType says. Every holder
    /// of a connection to the history file closes it while the export runs.
    /// </summary>
    public class FormMaintenanceDialog : Form, IChildForm
    {
        private static readonly Logger Nlog = LogManager(MethodBase.GetCurrentMethod().DeclaringType?.FullName);

        #region Class Variables

        private IContainer components;

        private GroupBox GrpExport;
        private Label LblType;
        private ComboBox CboType;
        private Label LblDir;
        private TextBox TxtDir;
        private Button BtnBrowse;
        private CheckBox ChkHeader;
        private CheckBox ChkFooter;
        private GroupBox GrpTrim;
        private ComboBox CboTrim;
        private Label LblTrim;
        private Label LblStatus;
        private GALNONIX.CommonControls.NoFocusCueButton.NoFocusCueButton BtnExport;
        private GALNONIX.CommonControls.NoFocusCueButton.NoFocusCueButton BtnClose;
        private BackgroundWorker BwExport;

        /// <summary>
        /// Set only in Load, once Args has been checked; the export handlers read the settings,
        /// files and hub through it.
        /// </summary>
        private FormMaintenanceArgs args;

        #endregion Class Variables

        #region Constructors

        public FormMaintenanceDialog()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Properties

        public object Args { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Exports every decode, oldest first, to a new file named after the time of export, e.g.
        /// Decodes_20250101_120000.adi, then trims: None keeps the history, Clear removes the
        /// exported decodes from it, Delete starts a new empty history file, Archive moves the
        /// history file beside the export (same name, .sqlite) and starts a new one.
        /// </summary>
        internal static string ExportAndTrim(FormMaintenanceArgs a)
        {
            var exporting = a.Settings.Exporting;
            var trim = a.Settings.Misc.DbTrimType;
            // An empty folder setting falls back to the history file's own folder, the same
            // default that Load shows in TxtDir; CreateDirectory also returns a folder that
            // already exists.
            var dir = Directory.CreateDirectory(string.IsNullOrEmpty(exporting.Dir) ? a.DBDataFile.DirectoryName : exporting.Dir);
            var now = DateTime.UtcNow;
            // The timestamped path without an extension, so the Archive branch can put the .sqlite
            // copy under the same name.
            var name = Path.Combine(dir.FullName, "Decodes_" + now.ToString("yyyyMMdd_HHmmss", CultureInfo.InvariantCulture));
            // The extension is the export type's name in lower case, but the content always comes
            // from Adif.
            var file = name + "." + exporting.Type.ToString().ToLowerInvariant();
            List<DecodeRecord> rows;

            // This using block ends before the Delete or Move below, so this method's own
            // connection is closed by the time the history file is removed or moved.
            using (var db = new DecodesDB(a.DBDataFile, a.DBLookupFile))
            {
                // A new filter, applied so that its Query is built; GetDecodes takes its row limit
                // from the current record count, not from Rows.
                var all = new DecodesHistoryFilter { Rows = int.MaxValue };
                all.Apply();
                rows = db.GetDecodes(all.Query, (int)db.RecordCount());
                // Reverse turns the query's order around, so the file starts with the oldest
                // decode.
                rows.Reverse();
                // The export is written before any trimming, so a failed write throws before the
                // history is changed.
                File.WriteAllText(file, Adif(rows, exporting, now));

                // With no rows, Clear does nothing, which also keeps Max from running on an empty
                // list.
                if (trim == AppSettings.DbTrimType.Clear && rows.Count > 0)
                {
                    // The cut is one past the newest exported TimeStamp; for example, a newest
                    // value of 5000 gives 5001.
                    db.TrimDbTable("data", rows.Max(r => r.TimeStamp) + 1);
                    // Their datagrams go too: the next decodes take their ids again.
                    db.ExecuteNoQuery("DELETE FROM udp;");
                    // Rebuilds the SQLite file after the deletes so that it shrinks.
                    db.Vacuum();
                }
            }

            if (trim == AppSettings.DbTrimType.Delete)
            {
                a.DBDataFile.Delete();
            }
            else if (trim == AppSettings.DbTrimType.Archive)
            {
                File.Move(a.DBDataFile.FullName, name + ".sqlite");
            }

            // FileInfo caches Exists, so it is refreshed after a Delete or Move. A missing file is
            // then made again from its schema script, while None and Clear leave the file in
            // place.
            a.DBDataFile.Refresh();
            if (!a.DBDataFile.Exists)
            {
                FormMain.CreateSqliteDecodesFile(a.DBDataFile);
            }

            // The trim type's enum name ends the text that BwExport_RunWorkerCompleted shows.
            return $"{rows.Count} decodes exported to {Path.GetFileName(file)} : history {trim}";
        }

        /// <summary>
        /// The ADIF text: an optional header, one record per decode, and an optional footer line
        /// with the record count. Fields without a value (0 for numbers) are left out.
        /// </summary>
        private static string Adif(List<DecodeRecord> rows, AppSettings.Export exporting, DateTime now)
        {
            var sb = new StringBuilder();

            // Text before the first tag is free ADIF header text; the header ends at <EOH>.
            if (exporting.Header)
            {
                sb.AppendLine("Decodes history export");
                sb.Append(AdifLib.AdiEncodeField("ADIF_VER", "3.1.4"));
                sb.Append(AdifLib.AdiEncodeField("CREATED_TIMESTAMP", DateTimeLib.AdifDate(now) + " " + DateTimeLib.AdifTime(now)));
                sb.Append(AdifLib.AdiEncodeField("PROGRAMID", "Decodes"));
                sb.AppendLine("<EOH>");
            }

            foreach (var r in rows)
            {
                // TimeStamp holds Unix seconds, and both QSO_DATE and TIME_ON come from this one
                // converted value.
                var time = UnixTimeLib.UnixDateTime(r.TimeStamp);
                sb.Append(AdifLib.AdiEncodeField("CALL", r.Callsign));
                sb.Append(AdifLib.AdiEncodeField("QSO_DATE", DateTimeLib.AdifDate(time)));
                sb.Append(AdifLib.AdiEncodeField("TIME_ON", DateTimeLib.AdifTime(time)));
                sb.Append(AdifLib.AdiEncodeField("BAND", r.BandVal));
                sb.Append(AdifLib.AdiEncodeField("MODE", r.ModeVal));
                // The dial frequency plus the audio offset, in MHz.
                sb.Append(AdifLib.AdiEncodeField("FREQ", r.QRG > 0 ? (r.QRG + r.DF / 1e6).ToString("0.000000", CultureInfo.InvariantCulture) : string.Empty));
                sb.Append(AdifLib.AdiEncodeField("RST_RCVD", r.DBVal));
                sb.Append(AdifLib.AdiEncodeField("GRIDSQUARE", r.Grid));
                sb.Append(AdifLib.AdiEncodeField("DXCC", Number(r.Dxcc_id)));
                sb.Append(AdifLib.AdiEncodeField("COUNTRY", r.DxccName));
                sb.Append(AdifLib.AdiEncodeField("CONT", r.Cont));
                sb.Append(AdifLib.AdiEncodeField("STATE", r.StateCode));
                sb.Append(AdifLib.AdiEncodeField("CQZ", Number(r.CQZ)));
                sb.Append(AdifLib.AdiEncodeField("ITUZ", Number(r.ITUZ)));
                sb.Append(AdifLib.AdiEncodeField("PFX", r.Prefix));
                sb.Append(AdifLib.AdiEncodeField("DISTANCE", r.DistanceVal));
                sb.AppendLine("<EOR>");
            }

            if (exporting.Footer)
            {
                // The count line comes after the last <EOR>, outside every record.
                sb.AppendLine($"{rows.Count} records");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Zero and negative values give an empty string.
        /// </summary>
        private static string Number(int value) => value > 0 ? value.ToString(CultureInfo.InvariantCulture) : string.Empty;

        private void FormMaintenanceDialog_Load(object sender, EventArgs e)
        {
            // A null Args, or Args of another type, closes the dialog at once.
            if (!(Args is FormMaintenanceArgs formArgs))
            {
                Close();
                return;
            }

            args = formArgs;
            Text = args.FormTitle;
            // Each DataSource is set before its SelectedItem, so the saved choice is in the list
            // when it is selected.
            CboType.DataSource = Enum.GetValues(typeof(ExportType));
            CboTrim.DataSource = Enum.GetValues(typeof(AppSettings.DbTrimType));
            CboType.SelectedItem = args.Settings.Exporting.Type;
            CboTrim.SelectedItem = args.Settings.Misc.DbTrimType;
            TxtDir.Text = string.IsNullOrEmpty(args.Settings.Exporting.Dir) ? args.DBDataFile.DirectoryName : args.Settings.Exporting.Dir;
            ChkHeader.Checked = args.Settings.Exporting.Header;
            ChkFooter.Checked = args.Settings.Exporting.Footer;
        }

        private void BtnBrowse_Click(object sender, EventArgs e) => FormBackupDialog.BrowseFolder(this, TxtDir);

        /// <summary>
        /// The choices go into the settings, which the main window saves, and the export runs off
        /// the UI thread.
        /// </summary>
        private void BtnExport_Click(object sender, EventArgs e)
        {
            // A click during a running export is ignored; the button is also disabled until the
            // worker completes.
            if (BwExport.IsBusy)
            {
                return;
            }

            args.Settings.Exporting.Type = (ExportType)CboType.SelectedItem;
            // The folder is trimmed before it is stored, so a folder of only spaces becomes empty
            // and ExportAndTrim falls back to the history file's folder.
            args.Settings.Exporting.Dir = TxtDir.Text.Trim();
            args.Settings.Exporting.Header = ChkHeader.Checked;
            args.Settings.Exporting.Footer = ChkFooter.Checked;
            args.Settings.Misc.DbTrimType = (AppSettings.DbTrimType)CboTrim.SelectedItem;
            // Enabled again in BwExport_RunWorkerCompleted, whatever the outcome.
            BtnExport.Enabled = false;
            LblStatus.Text = "Exporting ...";
            BwExport.RunWorkerAsync();
        }

        private void BwExport_DoWork(object sender, DoWorkEventArgs e)
        {
            // The dialog's Name is passed as the source. Whatever ExportAndTrim returns becomes
            // e.Result, and whatever it throws becomes e.Error in the completion handler.
            e.Result = EventDbConnActionRequired.WhileClosed(args.Hub, Name, true, () => ExportAndTrim(args));
        }

        private void BwExport_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Nlog.Error(e.Error);
            }

            // The error message is shown in place of the summary, because e.Result cannot be read
            // once the worker has failed.
            LblStatus.Text = e.Error != null ? "Export failed : " + e.Error.Message : (string)e.Result;
            BtnExport.Enabled = true;
        }

        private void BtnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.GrpExport = new System.Windows.Forms.GroupBox();
            this.LblType = new System.Windows.Forms.Label();
            this.CboType = new System.Windows.Forms.ComboBox();
            this.LblDir = new System.Windows.Forms.Label();
            this.TxtDir = new System.Windows.Forms.TextBox();
            this.BtnBrowse = new System.Windows.Forms.Button();
            this.ChkHeader = new System.Windows.Forms.CheckBox();
            this.ChkFooter = new System.Windows.Forms.CheckBox();
            this.GrpTrim = new System.Windows.Forms.GroupBox();
            this.LblTrim = new System.Windows.Forms.Label();
            this.CboTrim = new System.Windows.Forms.ComboBox();
            this.LblStatus = new System.Windows.Forms.Label();
            this.BtnExport = new GALNONIX.CommonControls.NoFocusCueButton.NoFocusCueButton();
            this.BtnClose = new GALNONIX.CommonControls.NoFocusCueButton.NoFocusCueButton();
            this.BwExport = new System.ComponentModel.BackgroundWorker();
            this.GrpExport.SuspendLayout();
            this.GrpTrim.SuspendLayout();
            this.SuspendLayout();
            // 
            // GrpExport
            // 
            this.GrpExport.Controls.Add(this.LblType);
            this.GrpExport.Controls.Add(this.CboType);
            this.GrpExport.Controls.Add(this.LblDir);
            this.GrpExport.Controls.Add(this.TxtDir);
            this.GrpExport.Controls.Add(this.BtnBrowse);
            this.GrpExport.Controls.Add(this.ChkHeader);
            this.GrpExport.Controls.Add(this.ChkFooter);
            this.GrpExport.Location = new System.Drawing.Point(12, 12);
            this.GrpExport.Name = "GrpExport";
            this.GrpExport.Size = new System.Drawing.Size(356, 110);
            this.GrpExport.TabStop = false;
            this.GrpExport.Text = "Export";
            // 
            // LblType
            // 
            this.LblType.AutoSize = true;
            this.LblType.Location = new System.Drawing.Point(10, 25);
            this.LblType.Name = "LblType";
            this.LblType.Text = "Type";
            // 
            // CboType
            // 
            this.CboType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CboType.Location = new System.Drawing.Point(70, 21);
            this.CboType.Name = "CboType";
            this.CboType.Size = new System.Drawing.Size(100, 21);
            this.CboType.TabIndex = 0;
            // 
            // LblDir
            // 
            this.LblDir.AutoSize = true;
            this.LblDir.Location = new System.Drawing.Point(10, 53);
            this.LblDir.Name = "LblDir";
            this.LblDir.Text = "Folder";
            // 
            // TxtDir
            // 
            this.TxtDir.Location = new System.Drawing.Point(70, 50);
            this.TxtDir.Name = "TxtDir";
            this.TxtDir.Size = new System.Drawing.Size(240, 20);
            this.TxtDir.TabIndex = 1;
            // 
            // BtnBrowse
            // 
            this.BtnBrowse.Location = new System.Drawing.Point(316, 48);
            this.BtnBrowse.Name = "BtnBrowse";
            this.BtnBrowse.Size = new System.Drawing.Size(30, 23);
            this.BtnBrowse.TabIndex = 2;
            this.BtnBrowse.Text = "...";
            this.BtnBrowse.Click += new System.EventHandler(this.BtnBrowse_Click);
            // 
            // ChkHeader
            // 
            this.ChkHeader.AutoSize = true;
            this.ChkHeader.Location = new System.Drawing.Point(70, 80);
            this.ChkHeader.Name = "ChkHeader";
            this.ChkHeader.TabIndex = 3;
            this.ChkHeader.Text = "Header";
            // 
            // ChkFooter
            // 
            this.ChkFooter.AutoSize = true;
            this.ChkFooter.Location = new System.Drawing.Point(170, 80);
            this.ChkFooter.Name = "ChkFooter";
            this.ChkFooter.TabIndex = 4;
            this.ChkFooter.Text = "Footer";
            // 
            // GrpTrim
            // 
            this.GrpTrim.Controls.Add(this.LblTrim);
            this.GrpTrim.Controls.Add(this.CboTrim);
            this.GrpTrim.Location = new System.Drawing.Point(12, 128);
            this.GrpTrim.Name = "GrpTrim";
            this.GrpTrim.Size = new System.Drawing.Size(356, 55);
            this.GrpTrim.TabStop = false;
            this.GrpTrim.Text = "After the export";
            // 
            // LblTrim
            // 
            this.LblTrim.AutoSize = true;
            this.LblTrim.Location = new System.Drawing.Point(10, 25);
            this.LblTrim.Name = "LblTrim";
            this.LblTrim.Text = "History";
            // 
            // CboTrim
            // 
            this.CboTrim.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CboTrim.Location = new System.Drawing.Point(70, 21);
            this.CboTrim.Name = "CboTrim";
            this.CboTrim.Size = new System.Drawing.Size(100, 21);
            this.CboTrim.TabIndex = 5;
            // 
            // LblStatus
            // 
            this.LblStatus.Location = new System.Drawing.Point(12, 190);
            this.LblStatus.Name = "LblStatus";
            this.LblStatus.Size = new System.Drawing.Size(356, 30);
            // 
            // BtnExport
            // 
            this.BtnExport.Location = new System.Drawing.Point(212, 225);
            this.BtnExport.Name = "BtnExport";
            this.BtnExport.Size = new System.Drawing.Size(75, 25);
            this.BtnExport.TabIndex = 6;
            this.BtnExport.Text = "Export";
            this.BtnExport.Click += new System.EventHandler(this.BtnExport_Click);
            // 
            // BtnClose
            // 
            this.BtnClose.Location = new System.Drawing.Point(293, 225);
            this.BtnClose.Name = "BtnClose";
            this.BtnClose.Size = new System.Drawing.Size(75, 25);
            this.BtnClose.TabIndex = 7;
            this.BtnClose.Text = "Close";
            this.BtnClose.Click += new System.EventHandler(this.BtnClose_Click);
            // 
            // BwExport
            // 
            this.BwExport.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BwExport_DoWork);
            this.BwExport.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BwExport_RunWorkerCompleted);
            // 
            // FormMaintenanceDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(380, 262);
            this.Controls.Add(this.GrpExport);
            this.Controls.Add(this.GrpTrim);
            this.Controls.Add(this.LblStatus);
            this.Controls.Add(this.BtnExport);
            this.Controls.Add(this.BtnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMaintenanceDialog";
            this.ShowInTaskbar = false;
            this.Text = "Maintenance";
            this.Load += new System.EventHandler(this.FormMaintenanceDialog_Load);
            this.GrpExport.ResumeLayout(false);
            this.GrpExport.PerformLayout();
            this.GrpTrim.ResumeLayout(false);
            this.GrpTrim.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion Windows Form Designer generated code

        #endregion Methods
    }
}
