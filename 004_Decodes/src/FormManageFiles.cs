/*
 * Lists the files in one folder that match the args' mask, leaving out the names in the ignore
 * list, sorted by name, each with the description read from it as a filter or a layout. The single
 * action button acts by DialogType. Open and Save publish an event on the args' hub that carries
 * the chosen or typed file, then close, and this form reads and writes nothing itself. Delete
 * removes the file here, publishes EventRefreshMRU and lists the folder again. Args must be set
 * before the form loads, because every handler reads the args field that Load fills.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using GALNONIX.Common;
using GALNONIX.Core.Serialization;

namespace Decodes
{
    /// <summary>
    /// Lists the saved filter or layout files of one folder (the last-session files left out) with
    /// their descriptions, and opens, saves or deletes one as its DialogType says. Opening and
    /// saving are done by the main window, which gets EventOpenFile or EventSaveFile; after a
    /// delete the recent-file menus are read again (EventRefreshMRU).
    /// </summary>
    public class FormManageFiles : Form, IChildForm
    {
        #region Class Variables

        private IContainer components;

        private ListView LvFiles;
        private ColumnHeader ColName;
        private ColumnHeader ColDescription;
        private Label LblName;
        private TextBox TxtName;
        private Label LblDescription;
        private TextBox TxtDescription;
        private GALNONIX.CommonControls.NoFocusCueButton.NoFocusCueButton BtnAction;
        private GALNONIX.CommonControls.NoFocusCueButton.NoFocusCueButton BtnHelp;
        private GALNONIX.CommonControls.NoFocusCueButton.NoFocusCueButton BtnClose;

        /// <summary>
        /// Null until Load copies Args into it; every handler after Load relies on it.
        /// </summary>
        private FormManageFilesArgs args;

        #endregion Class Variables

        #region Constructors

        public FormManageFiles()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Set by the opener before the form is shown; Load closes the form at once unless this
        /// holds a FormManageFilesArgs.
        /// </summary>
        public object Args { get; set; }

        #endregion Properties

        #region Methods

        private void FormManageFiles_Load(object sender, EventArgs e)
        {
            if (!(Args is FormManageFilesArgs formArgs))
            {
                Close();
                return;
            }

            args = formArgs;
            Text = args.FormTitle;
            // The caption is the DialogType member name, so DialogType.Delete shows "Delete".
            BtnAction.Text = args.DialogType.ToString();
            // The name and description boxes are used only when saving; for Open and Delete they
            // are hidden.
            LblName.Visible = TxtName.Visible = LblDescription.Visible = TxtDescription.Visible = args.DialogType == DialogType.Save;
            // Filled even when hidden; when saving it is the default description for a new file.
            TxtDescription.Text = args.DescriptionFull;
            BtnHelp.Enabled = !string.IsNullOrEmpty(args.HelpFile);
            ListFiles();
        }

        private void ListFiles()
        {
            var option = args.TopDirectoryOnly ? SearchOption.TopDirectoryOnly : SearchOption.AllDirectories;

            LvFiles.BeginUpdate();
            LvFiles.Items.Clear();
            // IgnoreFileList is compared with FileInfo.Name, which is the name with its extension
            // and without its folder, and the comparison is case-sensitive. With AllDirectories,
            // files in subfolders are listed too and sorted by name alone.
            foreach (var file in args.Directory.GetFiles(args.FileExtensionMask, option).Where(f => !args.IgnoreFileList.Contains(f.Name)).OrderBy(f => f.Name))
            {
                // The first column drops the extension, and Tag keeps the FileInfo that
                // SelectedFile reads back.
                LvFiles.Items.Add(new ListViewItem(new[] { Path.GetFileNameWithoutExtension(file.Name), Description(file) }) { Tag = file });
            }
            LvFiles.EndUpdate();
        }

        /// <summary>
        /// The description saved in the file; empty for a file that cannot be read.
        /// </summary>
        private string Description(FileInfo file)
        {
            // FileType chooses which record type the file is read as; a null record or a null
            // Description both give an empty string.
            return (args.FileType == FileType.Filter
                ? Binary.ReadFromFile<DecodesHistoryFilter>(file, true)?.Description
                : Binary.ReadFromFile<DecodesHistoryLayout>(file, true)?.Description) ?? string.Empty;
        }

        /// <summary>
        /// MultiSelect is off, so the first selected item is the only one; null when nothing is
        /// selected.
        /// </summary>
        private FileInfo SelectedFile => LvFiles.SelectedItems.Count > 0 ? (FileInfo)LvFiles.SelectedItems[0].Tag : null;

        /// <summary>
        /// When saving, a chosen file gives its name and description, so it can be overwritten.
        /// </summary>
        private void LvFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (args.DialogType == DialogType.Save && LvFiles.SelectedItems.Count > 0)
            {
                // The item text has no extension; the Save branch adds SaveFileExtension back, so
                // saving now targets the selected file's name.
                TxtName.Text = LvFiles.SelectedItems[0].Text;
                TxtDescription.Text = LvFiles.SelectedItems[0].SubItems[1].Text;
            }
        }

        private void LvFiles_DoubleClick(object sender, EventArgs e)
        {
            // A double-click does whatever the button does in the current mode.
            BtnAction.PerformClick();
        }

        private void BtnAction_Click(object sender, EventArgs e)
        {
            switch (args.DialogType)
            {
                case DialogType.Open:
                    // With nothing selected, nothing happens and the form stays open.
                    if (SelectedFile != null)
                    {
                        args.Hub.Publish(new EventOpenFile { File = SelectedFile, FileType = args.FileType });
                        Close();
                    }
                    break;

                case DialogType.Save:
                    // Example: "Evening" with SaveFileExtension ".filter" becomes Evening.filter
                    // in args.Directory; "Evening.FILTER" is kept as typed, because the suffix
                    // test ignores case.
                    var name = TxtName.Text.Trim();
                    // A blank name does nothing and gives no message.
                    if (name.Length == 0)
                    {
                        return;
                    }

                    var file = new FileInfo(Path.Combine(args.Directory.FullName, name.EndsWith(args.SaveFileExtension, StringComparison.OrdinalIgnoreCase) ? name : name + args.SaveFileExtension));
                    // An existing file goes ahead only if the user confirms the overwrite;
                    // otherwise the form stays open so another name can be chosen.
                    if (!file.Exists || MsgBox.PromptOverwriteFile(file))
                    {
                        args.Hub.Publish(new EventSaveFile { File = file, Description = TxtDescription.Text.Trim(), FileType = args.FileType });
                        Close();
                    }
                    break;

                case DialogType.Delete:
                    if (SelectedFile != null && MsgBox.PromptDeleteFile(SelectedFile))
                    {
                        // The form stays open after a delete so more files can be removed;
                        // ListFiles rebuilds the list so the deleted row disappears.
                        SelectedFile.Delete();
                        args.Hub.Publish(new EventRefreshMRU());
                        ListFiles();
                    }
                    break;
            }
        }

        private void BtnHelp_Click(object sender, EventArgs e)
        {
            // HelpFile is resolved against the program folder; Load disables this button when
            // HelpFile is empty.
            Help.ShowHelp(this, Path.Combine(Application.StartupPath, args.HelpFile), HelpNavigator.Topic, args.HelpTopic);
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

        /// <summary>
        /// The list is anchored on all four sides and grows with the form, while the name and
        /// description rows and the three buttons stay pinned to the bottom.
        /// </summary>
        private void InitializeComponent()
        {
            this.LvFiles = new System.Windows.Forms.ListView();
            this.ColName = new System.Windows.Forms.ColumnHeader();
            this.ColDescription = new System.Windows.Forms.ColumnHeader();
            this.LblName = new System.Windows.Forms.Label();
            this.TxtName = new System.Windows.Forms.TextBox();
            this.LblDescription = new System.Windows.Forms.Label();
            this.TxtDescription = new System.Windows.Forms.TextBox();
            this.BtnAction = new GALNONIX.CommonControls.NoFocusCueButton.NoFocusCueButton();
            this.BtnHelp = new GALNONIX.CommonControls.NoFocusCueButton.NoFocusCueButton();
            this.BtnClose = new GALNONIX.CommonControls.NoFocusCueButton.NoFocusCueButton();
            this.SuspendLayout();
            // 
            // LvFiles
            // 
            this.LvFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LvFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.ColName, this.ColDescription });
            this.LvFiles.FullRowSelect = true;
            this.LvFiles.HideSelection = false;
            this.LvFiles.Location = new System.Drawing.Point(12, 12);
            this.LvFiles.MultiSelect = false;
            this.LvFiles.Name = "LvFiles";
            this.LvFiles.Size = new System.Drawing.Size(436, 170);
            this.LvFiles.TabIndex = 0;
            this.LvFiles.View = System.Windows.Forms.View.Details;
            this.LvFiles.SelectedIndexChanged += new System.EventHandler(this.LvFiles_SelectedIndexChanged);
            this.LvFiles.DoubleClick += new System.EventHandler(this.LvFiles_DoubleClick);
            // 
            // ColName
            // 
            this.ColName.Text = "File";
            this.ColName.Width = 140;
            // 
            // ColDescription
            // 
            this.ColDescription.Text = "Description";
            this.ColDescription.Width = 290;
            // 
            // LblName
            // 
            this.LblName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.LblName.AutoSize = true;
            this.LblName.Location = new System.Drawing.Point(12, 193);
            this.LblName.Name = "LblName";
            this.LblName.Text = "File name";
            // 
            // TxtName
            // 
            this.TxtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TxtName.Location = new System.Drawing.Point(90, 190);
            this.TxtName.Name = "TxtName";
            this.TxtName.Size = new System.Drawing.Size(358, 20);
            this.TxtName.TabIndex = 1;
            // 
            // LblDescription
            // 
            this.LblDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.LblDescription.AutoSize = true;
            this.LblDescription.Location = new System.Drawing.Point(12, 219);
            this.LblDescription.Name = "LblDescription";
            this.LblDescription.Text = "Description";
            // 
            // TxtDescription
            // 
            this.TxtDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TxtDescription.Location = new System.Drawing.Point(90, 216);
            this.TxtDescription.Name = "TxtDescription";
            this.TxtDescription.Size = new System.Drawing.Size(358, 20);
            this.TxtDescription.TabIndex = 2;
            // 
            // BtnAction
            // 
            this.BtnAction.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnAction.Location = new System.Drawing.Point(211, 250);
            this.BtnAction.Name = "BtnAction";
            this.BtnAction.Size = new System.Drawing.Size(75, 25);
            this.BtnAction.TabIndex = 3;
            this.BtnAction.Click += new System.EventHandler(this.BtnAction_Click);
            // 
            // BtnHelp
            // 
            this.BtnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnHelp.Location = new System.Drawing.Point(292, 250);
            this.BtnHelp.Name = "BtnHelp";
            this.BtnHelp.Size = new System.Drawing.Size(75, 25);
            this.BtnHelp.TabIndex = 4;
            this.BtnHelp.Text = "Help";
            this.BtnHelp.Click += new System.EventHandler(this.BtnHelp_Click);
            // 
            // BtnClose
            // 
            this.BtnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnClose.Location = new System.Drawing.Point(373, 250);
            this.BtnClose.Name = "BtnClose";
            this.BtnClose.Size = new System.Drawing.Size(75, 25);
            this.BtnClose.TabIndex = 5;
            this.BtnClose.Text = "Close";
            this.BtnClose.Click += new System.EventHandler(this.BtnClose_Click);
            // 
            // FormManageFiles
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(460, 287);
            this.Controls.Add(this.LvFiles);
            this.Controls.Add(this.LblName);
            this.Controls.Add(this.TxtName);
            this.Controls.Add(this.LblDescription);
            this.Controls.Add(this.TxtDescription);
            this.Controls.Add(this.BtnAction);
            this.Controls.Add(this.BtnHelp);
            this.Controls.Add(this.BtnClose);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(360, 250);
            this.Name = "FormManageFiles";
            this.ShowInTaskbar = false;
            this.Text = "Files";
            this.Load += new System.EventHandler(this.FormManageFiles_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Windows Form Designer generated code

        #endregion Methods
    }
}
