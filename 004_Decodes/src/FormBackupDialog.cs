/*
 * Backs up the two database files from a small dialog. Load reads the paths from Args and suggests
 * a Backup folder beside the data file. The Backup button passes the trimmed folder to a
 * BackgroundWorker. The worker runs Backup inside EventDbConnActionRequired.WhileClosed, so the
 * connection holders are asked to close first and to reopen afterwards. The completion handler
 * reports the new folder or the error.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using GALNONIX.Common;

using NLog;

using static GALNONIX.Core.MyNLogger;

namespace Decodes
{
    /// <summary>
    /// Database Backup: copies the history and lookup files into a new folder, named after the
    /// time of the backup, under the chosen backup folder (by default Backup beside the files).
    /// Every holder of a connection to the files closes it while they are copied.
    /// </summary>
    public class FormBackupDialog : Form, IChildForm
    {
        /// <summary>
        /// Logger named after the declaring type; used only to record a failed backup.
        /// </summary>
        private static readonly Logger Nlog = LogManager(MethodBase.GetCurrentMethod().DeclaringType?.FullName);

        #region Class Variables

        private IContainer components;

        private Label LblFiles;
        private Label LblDir;
        private TextBox TxtDir;
        private Button BtnBrowse;
        private Label LblStatus;
        private GALNONIX.CommonControls.NoFocusCueButton.NoFocusCueButton BtnBackup;
        private GALNONIX.CommonControls.NoFocusCueButton.NoFocusCueButton BtnClose;
        private BackgroundWorker BwBackup;

        /// <summary>
        /// Set in Load; the worker thread later reads its Hub and file paths.
        /// </summary>
        private FormMaintenanceArgs args;

        #endregion Class Variables

        #region Constructors

        public FormBackupDialog()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Properties

        public object Args { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Copies both files into folder\yyyyMMdd_HHmmss (UTC) and returns that folder.
        /// </summary>
        internal static DirectoryInfo Backup(FileInfo dataFile, FileInfo lookupFile, string folder)
        {
            // The folder name is the UTC time as four-digit year, month and day, an underscore,
            // then hours, minutes and seconds. Directory.CreateDirectory creates any missing
            // parents, and returns the folder if it already exists. Two backups within the same
            // second therefore share one folder.
            var dir = Directory.CreateDirectory(Path.Combine(folder, DateTime.UtcNow.ToString("yyyyMMdd_HHmmss", CultureInfo.InvariantCulture)));
            // Overwrite is true, so a second backup in the same second replaces the first copies
            // instead of throwing.
            dataFile.CopyTo(Path.Combine(dir.FullName, dataFile.Name), true);
            lookupFile.CopyTo(Path.Combine(dir.FullName, lookupFile.Name), true);
            return dir;
        }

        private void FormBackupDialog_Load(object sender, EventArgs e)
        {
            // Without FormMaintenanceArgs the dialog has no files to copy, so it closes at once.
            if (!(Args is FormMaintenanceArgs formArgs))
            {
                Close();
                return;
            }

            args = formArgs;
            Text = args.FormTitle;
            LblFiles.Text = $"{args.DBDataFile.FullName}{Environment.NewLine}{args.DBLookupFile.FullName}";
            TxtDir.Text = Path.Combine(args.DBDataFile.DirectoryName, "Backup");
        }

        /// <summary>
        /// Lets the user pick the folder that box holds; also the export dialog's Browse.
        /// </summary>
        internal static void BrowseFolder(IWin32Window owner, TextBox box)
        {
            using (var dialog = new FolderBrowserDialog { SelectedPath = box.Text })
            {
                // The text box changes only on OK; Cancel keeps what was there.
                if (dialog.ShowDialog(owner) == DialogResult.OK)
                {
                    box.Text = dialog.SelectedPath;
                }
            }
        }

        private void BtnBrowse_Click(object sender, EventArgs e) => BrowseFolder(this, TxtDir);

        private void BtnBackup_Click(object sender, EventArgs e)
        {
            // Guards against a second click while a copy is still running, because RunWorkerAsync
            // throws on a busy worker.
            if (BwBackup.IsBusy)
            {
                return;
            }

            // Stays disabled until RunWorkerCompleted enables it again, on success or failure.
            BtnBackup.Enabled = false;
            LblStatus.Text = "Copying ...";
            BwBackup.RunWorkerAsync(TxtDir.Text.Trim());
        }

        private void BwBackup_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread. Name is the Source of both events. RefreshStats is false
            // because a copy does not change the data. The folder returned by Backup becomes
            // e.Result.
            e.Result = EventDbConnActionRequired.WhileClosed(args.Hub, Name, false, () => Backup(args.DBDataFile, args.DBLookupFile, (string)e.Argument));
        }

        private void BwBackup_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Nlog.Error(e.Error);
            }

            // Error is checked before Result is read, because reading Result after a failed run
            // throws.
            LblStatus.Text = e.Error != null ? "Backup failed : " + e.Error.Message : "Copied to " + ((DirectoryInfo)e.Result).FullName;
            BtnBackup.Enabled = true;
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
            this.LblFiles = new System.Windows.Forms.Label();
            this.LblDir = new System.Windows.Forms.Label();
            this.TxtDir = new System.Windows.Forms.TextBox();
            this.BtnBrowse = new System.Windows.Forms.Button();
            this.LblStatus = new System.Windows.Forms.Label();
            this.BtnBackup = new GALNONIX.CommonControls.NoFocusCueButton.NoFocusCueButton();
            this.BtnClose = new GALNONIX.CommonControls.NoFocusCueButton.NoFocusCueButton();
            this.BwBackup = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // LblFiles
            // 
            this.LblFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LblFiles.Location = new System.Drawing.Point(12, 12);
            this.LblFiles.Name = "LblFiles";
            this.LblFiles.Size = new System.Drawing.Size(396, 34);
            // 
            // LblDir
            // 
            this.LblDir.AutoSize = true;
            this.LblDir.Location = new System.Drawing.Point(12, 58);
            this.LblDir.Name = "LblDir";
            this.LblDir.Text = "Backup folder";
            // 
            // TxtDir
            // 
            this.TxtDir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TxtDir.Location = new System.Drawing.Point(100, 55);
            this.TxtDir.Name = "TxtDir";
            this.TxtDir.Size = new System.Drawing.Size(272, 20);
            this.TxtDir.TabIndex = 0;
            // 
            // BtnBrowse
            // 
            this.BtnBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnBrowse.Location = new System.Drawing.Point(378, 53);
            this.BtnBrowse.Name = "BtnBrowse";
            this.BtnBrowse.Size = new System.Drawing.Size(30, 23);
            this.BtnBrowse.TabIndex = 1;
            this.BtnBrowse.Text = "...";
            this.BtnBrowse.Click += new System.EventHandler(this.BtnBrowse_Click);
            // 
            // LblStatus
            // 
            this.LblStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LblStatus.Location = new System.Drawing.Point(12, 85);
            this.LblStatus.Name = "LblStatus";
            this.LblStatus.Size = new System.Drawing.Size(396, 30);
            // 
            // BtnBackup
            // 
            this.BtnBackup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnBackup.Location = new System.Drawing.Point(252, 122);
            this.BtnBackup.Name = "BtnBackup";
            this.BtnBackup.Size = new System.Drawing.Size(75, 25);
            this.BtnBackup.TabIndex = 2;
            this.BtnBackup.Text = "Backup";
            this.BtnBackup.Click += new System.EventHandler(this.BtnBackup_Click);
            // 
            // BtnClose
            // 
            this.BtnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnClose.Location = new System.Drawing.Point(333, 122);
            this.BtnClose.Name = "BtnClose";
            this.BtnClose.Size = new System.Drawing.Size(75, 25);
            this.BtnClose.TabIndex = 3;
            this.BtnClose.Text = "Close";
            this.BtnClose.Click += new System.EventHandler(this.BtnClose_Click);
            // 
            // BwBackup
            // 
            this.BwBackup.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BwBackup_DoWork);
            this.BwBackup.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BwBackup_RunWorkerCompleted);
            // 
            // FormBackupDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(420, 159);
            this.Controls.Add(this.LblFiles);
            this.Controls.Add(this.LblDir);
            this.Controls.Add(this.TxtDir);
            this.Controls.Add(this.BtnBrowse);
            this.Controls.Add(this.LblStatus);
            this.Controls.Add(this.BtnBackup);
            this.Controls.Add(this.BtnClose);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 190);
            this.Name = "FormBackupDialog";
            this.ShowInTaskbar = false;
            this.Text = "Backup";
            this.Load += new System.EventHandler(this.FormBackupDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Windows Form Designer generated code

        #endregion Methods
    }
}
