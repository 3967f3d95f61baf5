using System.IO;

using Easy.MessageHub;

namespace Decodes
{
    /// <summary>
    /// The parameters passed to the maintenance form.
    /// </summary>
    public class FormMaintenanceArgs
    {
        /// <summary>
        /// Settings the maintenance form reads and may change.
        /// </summary>
        public AppSettings Settings { get; set; }
        public FileInfo DBDataFile { get; set; }
        public FileInfo DBLookupFile { get; set; }
        public IMessageHub Hub { get; set; }

        /// <summary>
        /// Used as the window caption unless the caller sets another.
        /// </summary>
        public string FormTitle { get; set; } = "Maintenance";
    }
}
