using System.IO;

using Easy.MessageHub;

namespace Decodes
{
    /// <summary>
    /// The arguments passed to the filter status form.
    /// </summary>
    public class FormFilterStatusArgs
    {
        public IMessageHub Hub { get; set; }

        /// <summary>
        /// Used as the window caption.
        /// </summary>
        public string FormTitle { get; set; } = "FilterStatus";
        /// <summary>
        /// Opened together with DBLookupFile on every status rebuild.
        /// </summary>
        public FileInfo DBDataFile { get; set; }
        public FileInfo DBLookupFile { get; set; }
    }
}
