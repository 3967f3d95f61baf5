using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GALNONIX.Core.Serialization;

namespace GALNONIX.Common.Files
{
    /// <summary>
    /// Local MRU file settings
    /// </summary>
    public class MruList
    {
        [Serializable]
        public struct FileData
        {
            public string FullName { get; set; }
            public string Description { get; set; }
        }

        /// <summary>
        /// Event class to call when a file is clicked
        /// </summary>
        /// <param name="fileName"></param>
        public delegate void FileSelectedEventHandler(FileInfo fileName);

        /// <summary>
        /// Event instance to call when a file is clicked
        /// </summary>
        public event FileSelectedEventHandler FileSelected;

        private readonly ToolStripMenuItem[] menuItems;
        private readonly int numFiles;
        private readonly ToolStripSeparator separator;
        private readonly FileInfo settingsFile;

        /// <summary>
        /// Files have file extensions, but hide them from the menu item
        /// </summary>
        private readonly bool hideFileExtension;

        private List<FileData> fileDataList;

        /// <summary>
        /// Constructor to initialise the class
        /// </summary>
        /// <param name="menu">The ToolStripMenuItem</param>
        /// <param name="num_files">The number of files to have in the MRU list</param>
        /// <param name="saveDir">The directory the MRUs will be save to</param>
        /// <param name="fileName">The filename of the saved settings file</param>
        /// <param name="hideFileExtension">Flag to hide a file's extension in the menu</param>
        public MruList(ToolStripMenuItem menu, int num_files, DirectoryInfo saveDir, string fileName, bool hideFileExtension = false)
        {
            // The settings file is saved and read back with compression.
            this.settingsFile = new FileInfo(Path.Combine(saveDir.FullName, fileName));
            this.numFiles = num_files;
            this.hideFileExtension = hideFileExtension;

            // The separator stays hidden until at least one file is listed, so an empty list adds
            // nothing visible to the menu.
            this.separator = new ToolStripSeparator { Visible = false };
            menu.DropDownItems.Add(this.separator);

            // Create the required number of menu items
            this.menuItems = new ToolStripMenuItem[this.numFiles + 1];
            for (var i = 0; i < this.numFiles; i++)
            {
                this.menuItems[i] = new ToolStripMenuItem { Visible = false };
                menu.DropDownItems.Add(this.menuItems[i]);
            }

            // LoadFiles must run before ShowFiles because it replaces fileDataList, which
            // ShowFiles reads.
            this.LoadFiles();

            // Display the files in the menu
            this.ShowFiles();
        }

        /// <summary>
        /// Add a new file to the list
        /// </summary>
        /// <param name="file"></param>
        /// <param name="description"></param>
        public void AddFile(FileInfo file, string description = "")
        {
            // Remove it from the list if it's already there
            this.RemoveFileInfo(file);

            // Add the file to the top of the list
            this.fileDataList.Insert(0, new FileData { FullName = file.FullName, Description = description });

            // Remove the last file
            if (this.fileDataList.Count > this.numFiles)
            {
                // Only one entry can be over the limit after a single insert, so removing index
                // numFiles trims the list back to numFiles.
                this.fileDataList.RemoveAt(this.numFiles);
            }

            // Display the files
            this.ShowFiles();

            // Save settings
            this.SaveFiles();
        }

        /// <summary>
        /// Remove the file and update the menu display and save settings
        /// </summary>
        /// <param name="file"></param>
        public void RemoveFile(FileInfo file)
        {
            // Removing a file not in the list still rewrites the settings file and refreshes the
            // menu.
            this.RemoveFileInfo(file);
            this.ShowFiles();
            this.SaveFiles();
        }

        /// <summary>
        /// Reload setting values and update the menu display and save settings
        /// </summary>
        public void Reload()
        {
            // Re-read the last used files
            this.LoadFiles();

            // Display the menu and save the settings
            this.ShowFiles();
            // Saving after a reload writes back only files that still exist, dropping missing ones
            // from the settings file.
            this.SaveFiles();
        }

        private void File_Click(object sender, EventArgs e)
        {
            if (this.FileSelected != null)
            {
                if (sender is ToolStripMenuItem menuItem)
                {
                    // The menu item's Tag holds the FileInfo set in ShowFiles; a listener gets
                    // null if the Tag is not a FileInfo.
                    this.FileSelected(menuItem.Tag as FileInfo);
                }
            }
        }

        /// <summary>
        /// Read the file settings from the settings file
        /// </summary>
        private void LoadFiles()
        {
            // Initialise the lsit regardless of anything else
            this.fileDataList = new List<FileData>();

            // Read the file list
            List<FileData> files = Binary.ReadFromFile<List<FileData>>(this.settingsFile, compress: true);
            // A missing or unreadable settings file leaves the list empty rather than failing.
            if (files == null) return;

            // Make sure all the filenames still exist
            foreach (FileData file in files)
            {
                // Entries whose file no longer exists on disk are dropped here, so the menu never
                // lists a missing file.
                if (File.Exists(file.FullName) && this.fileDataList.Count < this.numFiles)
                {
                    this.fileDataList.Add(new FileData { FullName = file.FullName, Description = file.Description });
                }
            }
        }

        /// <summary>
        /// Remove a specific file from the list
        /// </summary>
        /// <param name="file"></param>
        private void RemoveFileInfo(FileInfo file)
        {
            // Walking backwards keeps indexes valid while removing, and removes every duplicate of
            // the path, not just the first.
            for (var i = this.fileDataList.Count - 1; i >= 0; i--)
            {
                // Paths are compared with exact, case-sensitive equality, so the same file in
                // different casing counts as a different entry.
                if (this.fileDataList[i].FullName == file.FullName)
                {
                    this.fileDataList.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Save the settings file
        /// </summary>
        private void SaveFiles()
        {
            Binary.WriteToFile(this.settingsFile, this.fileDataList, compress: true);
        }

        /// <summary>
        /// Show the file names in the menus
        /// </summary>
        private void ShowFiles()
        {
            this.separator.Visible = this.fileDataList.Count > 0;

            // Set the menu items with file names
            for (var i = 0; i < this.fileDataList.Count; i++)
            {
                var file = new FileInfo(this.fileDataList[i].FullName);
                // An empty description adds nothing; otherwise "report.txt" with description "Q1"
                // shows as "report.txt : [Q1]".
                var desc = string.IsNullOrEmpty(this.fileDataList[i].Description) ? string.Empty : $" : [{this.fileDataList[i].Description}]";
                var name = this.hideFileExtension ? Path.GetFileNameWithoutExtension(file.Name) : file.Name;
                // The leading "&" makes the number an access key, so the first item reads "1.
                // name" and responds to Alt+1.
                this.menuItems[i].Text = $@"&{i + 1}. {name}{desc}";
                this.menuItems[i].Visible = true;
                this.menuItems[i].Tag = file;
                // Detaching before attaching keeps exactly one handler per item, since ShowFiles
                // runs on every add, remove and reload.
                this.menuItems[i].Click -= this.File_Click;
                this.menuItems[i].Click += this.File_Click;
            }

            // Now hide the remainders
            for (var i = this.fileDataList.Count; i < this.numFiles; i++)
            {
                this.menuItems[i].Visible = false;
                // Hidden slots lose their handler so a stale item cannot raise FileSelected.
                this.menuItems[i].Click -= this.File_Click;
            }
        }
    }
}
