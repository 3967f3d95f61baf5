/*
 * Support-request dialog. Load copies the callsign, name, email and CC flag from ContactArgs into
 * the fields, and the File menu collects extra attachment paths, either picked files or a screen
 * capture saved as a PNG. Send Request asks for a zip path and writes into it the request text,
 * the files and folders from ContactArgs and the attachments, advancing the progress bar once per
 * entry.
 */
namespace JTAlertV2.Manager.Support
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.IO.Compression;
    using System.Text;
    using System.Windows.Forms;

    public partial class FormMain : Form
    {
        /// <summary>
        /// Set once in the constructor and read by Load and Send Request. Fields edited on screen
        /// are not written back to it.
        /// </summary>
        private readonly ContactArgs args;
        /// <summary>
        /// Paths in the order they were added. The same path can appear more than once, and each
        /// occurrence becomes its own zip entry.
        /// </summary>
        private readonly List<string> attachments = new();

        public FormMain(ContactArgs args)
        {
            InitializeComponent();
            this.args = args;
        }

        private void FormMain_Load(object sender, EventArgs e)
        {
            this.TxtCallsign.Text = this.args.Callsign;
            this.TxtName.Text = this.args.Name;
            this.TxtEmail.Text = this.args.Email;
            this.ChkCC.Checked = this.args.CC;
        }

        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void MnuFileAttach_Click(object sender, EventArgs e)
        {
            using var dialog = new OpenFileDialog { Multiselect = true, Title = "Attach file" };
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                this.attachments.AddRange(dialog.FileNames);
            }
        }

        /// <summary>
        /// Captures the primary screen to a PNG file in the temporary folder and attaches it.
        /// </summary>
        private void MnuFileCapture_Click(object sender, EventArgs e)
        {
            Rectangle bounds = Screen.PrimaryScreen.Bounds;
            using var bitmap = new Bitmap(bounds.Width, bounds.Height);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
            }

            // The name carries UTC time to the second, so two captures taken in the same second
            // share one file name.
            string file = Path.Combine(Path.GetTempPath(), $"Capture_{DateTime.UtcNow:yyyyMMdd_HHmmss}.png");
            bitmap.Save(file, ImageFormat.Png);
            this.attachments.Add(file);
        }

        private void MnuFileClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void MnuHelp_Click(object sender, EventArgs e)
        {
            MessageBox.Show(this, "Describe the problem and press Send Request. The request, the files and folders JTAlert "
                + "lists for support and any files attached or captured from the File menu are packed into one "
                + "zip file, to be sent to support.", "Help");
        }

        /// <summary>
        /// Nothing here can send mail, so the request is packed into a zip file the user saves and sends:
        /// Request.txt, then each listed file (cut to its last MaxBytes bytes when MaxBytes is above 0) and
        /// each listed folder's files under their ZipFolder, and the attachments under "Attachments".
        /// </summary>
        private void BtnSend_Click(object sender, EventArgs e)
        {
            using var dialog = new SaveFileDialog
            {
                Filter = "Zip files|*.zip",
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory),
                FileName = $"Support_{this.TxtCallsign.Text}_{DateTime.UtcNow:yyyyMMdd_HHmmss}.zip"
            };
            if (dialog.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            // Each tuple holds the path read from disk, the path inside the zip and the byte
            // limit, where 0 means the whole file. A null Files or Folders list counts as empty.
            var entries = new List<(string Source, string Entry, long MaxBytes)>();
            foreach (var item in this.args.Files ?? new List<ContactArgs.FileToAdd>())
            {
                entries.Add((item.File, Path.Combine(item.ZipFolder ?? string.Empty, Path.GetFileName(item.File)), item.MaxBytes));
            }

            foreach (var item in this.args.Folders ?? new List<ContactArgs.FolderToAdd>())
            {
                // A missing folder is skipped without any message.
                if (!Directory.Exists(item.Folder)) continue;
                foreach (string file in Directory.GetFiles(item.Folder, "*", item.Recurse ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
                {
                    // The entry path is the file's path relative to the folder, placed under
                    // ZipFolder. For example, Folder C:\Logs, file C:\Logs\sub\a.txt and ZipFolder
                    // L give L\sub\a.txt, which is later stored as L/sub/a.txt.
                    entries.Add((file, Path.Combine(item.ZipFolder ?? string.Empty, file.Substring(item.Folder.Length).TrimStart('\\', '/')), 0));
                }
            }

            // Attachments go under Attachments with only their file name, so two attachments with
            // the same name in different folders get the same entry name.
            entries.AddRange(this.attachments.Select(file => (file, Path.Combine("Attachments", Path.GetFileName(file)), 0L)));

            // One step for Request.txt plus one per entry, so 3 entries give Maximum 4. The bar
            // reaches that value even when some files are skipped.
            this.progressBar1.Maximum = entries.Count + 1;
            this.progressBar1.Value = 0;
            using (ZipArchive zip = ZipFile.Open(dialog.FileName, ZipArchiveMode.Create))
            {
                // The request is built from what is on screen now, not from ContactArgs.
                string request = $"Callsign : {this.TxtCallsign.Text}\r\nName     : {this.TxtName.Text}\r\nEmail    : {this.TxtEmail.Text}\r\n"
                    + $"CC       : {this.ChkCC.Checked}\r\n\r\n{this.textBox1.Text}";
                using (Stream stream = zip.CreateEntry("Request.txt").Open())
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(request);
                    stream.Write(bytes, 0, bytes.Length);
                }

                this.progressBar1.Value++;
                foreach (var (source, entry, maxBytes) in entries)
                {
                    // Files that no longer exist are left out without a message, but they still
                    // advance the progress bar.
                    if (File.Exists(source))
                    {
                        // Zip entry names are stored with forward slashes.
                        AddFile(zip, source, entry.Replace('\\', '/'), maxBytes);
                    }

                    this.progressBar1.Value++;
                }
            }

            MessageBox.Show(this, $"Saved {dialog.FileName}\r\nPlease send it to support.", "Send Request");
        }

        /// <summary>
        /// Files may still be open for writing (logs), so they are read with sharing on.
        /// </summary>
        private static void AddFile(ZipArchive zip, string file, string entry, long maxBytes)
        {
            // For a 5000-byte file with MaxBytes 1000, the stream seeks to byte 4000 and copies
            // the last 1000 bytes. With MaxBytes 0, or a file no longer than the limit, the whole
            // file is copied.
            using var input = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
            if (maxBytes > 0 && input.Length > maxBytes)
            {
                input.Seek(-maxBytes, SeekOrigin.End);
            }

            using Stream output = zip.CreateEntry(entry).Open();
            input.CopyTo(output);
        }
    }
}
