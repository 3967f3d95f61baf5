using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.Linq;


namespace GALNONIX.Common 
{   
    public class FormLib
    {
        /// <summary>
        /// Builds form title with the application product name and version
        /// </summary>
        /// <returns></returns>
        public static string BuildFormTitle()
        {
            return ApplicationProductTitle() + " (v" + Application.ProductVersion + ")";
        }

        public static string BuildFormTitleEx()
        {
            // The entry assembly is inserted through ToString, so its full display name appears,
            // or nothing when it is null.
            return $"{ApplicationProductTitle()} (v{Application.ProductVersion} build {Assembly.GetEntryAssembly()} )";
        }

        /// <summary>
        /// Builds form title with the application product name and a custom text
        /// </summary>
        /// <returns></returns>
        public static string BuildFormTitle(string text)
        {
            return ApplicationProductTitle() + " " + text;
        }

        /// <summary>
        /// formats the About box title to a full name
        /// </summary>
        /// <param name="text"></param>
        /// <returns>formatted title</returns>
        public static string BuildFormAboutTitle(string text = "About")
        {
            // With the default text this gives "About Ledger" for a product titled "Ledger".
            return text + " " + ApplicationProductTitle();
        }

        public static void ShowAndActivate(Form form)
        {
            form.Show();
            // Setting Normal after Show brings a minimised form back before it is activated.
            form.WindowState = FormWindowState.Normal;
            form.Activate();
        }

        /// <summary>
        /// Show the font select dialog. If user cancels, return the current font.
        /// </summary>
        /// <param name="font">Current font</param>
        /// <returns>If canceled return current, otherwise the selected font</returns>
        public static Font BrowseFont(Font font)
        {
            using (var dialog = new FontDialog
            {
                Font = font
            })
            {
                // On cancel the dialog's font is discarded and the passed font is returned
                // unchanged.
                if (dialog.ShowDialog() == DialogResult.OK)
                    font = dialog.Font;
            }

            return font;
        }

        /// <summary>
        /// Initialize an OpenFileDialog
        /// </summary>
        /// <param name="dir">A directory to set the initial location</param>
        /// <param name="title">Set the dialog title</param>
        /// <param name="filter">Sets the filter on the file select box</param>
        /// <returns>A initialized OpenFileDialog</returns>
        public static OpenFileDialog InitializeOpenFileDialog(FileSystemInfo dir, string title, string filter)
        {
            // The directory must be non-null; it need not exist, since only FullName is read.
            if (dir == null)
                throw new ArgumentNullException(nameof(dir));

            // initialize a new instance with preset parameters (they can be changed by the caller)
            var ofdChooseFile = new OpenFileDialog
            {
                Filter = filter,
                InitialDirectory = dir.FullName, //must be preInitialized prior to calling
                RestoreDirectory = true, //it should retain and rememeber the last browsed dir
                Multiselect = false, //must be chosen explicitly by the caller
                Title = title
            };

            // The caller owns the dialog and must dispose it.
            return ofdChooseFile;
        }

        /// <summary>
        /// Initialize a SaveFileDialog
        /// </summary>
        /// <param name="dir">A starting directory to begin the dialog</param>
        /// <param name="title">The title of the dialog</param>
        /// <param name="flter">The filter for the dialog</param>
        /// <param name="overwritePrompt">If true, prompt to overwrite existing files</param>
        /// <returns>A initialized SaveFileDialog</returns>
        public static SaveFileDialog
            InitializeSaveFileDialog(DirectoryInfo dir, string title, string flter, bool overwritePrompt)
        {
            // Same rule as the open dialog: a null directory is rejected before any dialog is
            // created.
            if (dir == null) throw new ArgumentNullException("dir");

            var sfdSaveFile = new SaveFileDialog
            {
                Filter = flter,
                InitialDirectory = dir.FullName, //must be preInitialized prior to calling
                RestoreDirectory = true, //it should retain and rememeber the last browsed dir
                OverwritePrompt = overwritePrompt, //Can be changed by the caller
                Title = title
            };

            // The caller owns the dialog and must dispose it.
            return sfdSaveFile;
        }

        /// <summary>
        /// Populates a CheckedListBox with the Visible items in a DataGridColViewCollection 
        /// </summary>
        /// <param name="clb">A CheckedListBox</param>
        /// <param name="dgvCols">a DataGridView.Columns collection</param>
        public static void PopulateColumnsList(CheckedListBox clb, DataGridViewColumnCollection dgvCols)
        {
            // Clearing first keeps list positions aligned with column indices, so item i refers to
            // column i.
            clb.Items.Clear();
                       
            for (var i = 0; i < dgvCols.Count; i++)
            {
                // A column's Tag, when set, overrides its header text as the label shown to the
                // user.
                var friendlyName = dgvCols[i].Tag != null ? dgvCols[i].Tag.ToString() : dgvCols[i].HeaderText;

                // Every column is added, hidden ones unchecked, so the checked state mirrors
                // Visible.
                clb.Items.Add(friendlyName, dgvCols[i].Visible);
            }
        }

        /// <summary>
        /// Gets the current fWindowSize of the form with variation to allow Restore maximization
        /// </summary>
        /// <param name="form">Reference to a Form</param>
        public static Size FormWindowSize(Form form)
        {
            // When minimised or maximised, Size reflects that state; RestoreBounds gives the
            // normal size worth saving.
            if (form.WindowState != FormWindowState.Normal)
            {
                return form.RestoreBounds.Size;
            }

            return form.Size;
        }

        /// <summary>
        /// Gets the current location of the form with variation to allow Restore maximization
        /// </summary>
        /// <param name="form">Reference to a Form</param>
        public static Point FormWindowLocation(Form form)
        {
            if (form.WindowState != FormWindowState.Normal)
            {
                // A minimised form's Location is off-screen, so the restore location is used
                // instead.
                return form.RestoreBounds.Location;
            }

            return form.Location;
        }

        /// <summary>
        /// Gets the WindowLayout around the form without returning Zero Point or Min WindowState Size
        /// </summary>
        /// <param name="form"></param>
        /// <returns></returns>
        public static WindowLayout WindowLayoutSafe(Form form)
        {
            // Location and size both come from RestoreBounds outside the normal state, so a saved
            // layout reopens at a usable normal size.
            return new WindowLayout(FormWindowLocation(form), FormWindowSize(form));
        }

        /// <summary>
        /// Returns the product name of the application and the
        ///  parent assembly's product name if no AssemblyTitle
        /// </summary>
        /// <returns></returns>
        private static string ApplicationProductTitle()
        {
            // fn attempt to get product name from assembly attribute, otherwise from appliction product            
            var title = Assembly.GetEntryAssembly()
                ?.GetCustomAttribute<AssemblyTitleAttribute>()?.Title;

            // An empty AssemblyTitle counts as missing, as does a null entry assembly when hosted
            // from unmanaged code.
            return !string.IsNullOrEmpty(title) 
                ? title 
                : Application.ProductName;
        }
    }
}
