using System.IO;

using Easy.MessageHub;

namespace Decodes
{
    /// <summary>
    /// The arguments passed to the statistics form.
    /// </summary>
    public class FormStatsArgs
    {
        /// <summary>
        /// Read for the expanded state and visible rows of each view, and written back as they change.
        /// </summary>
        public AppSettings Settings { get; set; }
        public FileInfo DBDataFile { get; set; }
        public FileInfo DBLookupFile { get; set; }
        public IMessageHub Hub { get; set; }
        public string FormTitle { get; set; } = "Statistics";
    }
}
