using System.Collections.Generic;
using System.IO;

using Easy.MessageHub;

namespace Decodes
{
    /// <summary>
    /// The arguments passed to the form that opens, saves or deletes filter and layout files.
    /// </summary>
    public class FormManageFilesArgs
    {
        public string FormTitle { get; set; } = "Files";
        /// <summary>
        /// Search pattern of the files listed, e.g. "*.filter".
        /// </summary>
        public string FileExtensionMask { get; set; } = "*.*";
        /// <summary>
        /// Extension given to a saved file, e.g. ".filter".
        /// </summary>
        public string SaveFileExtension { get; set; } = string.Empty;
        public bool TopDirectoryOnly { get; set; }
        public DirectoryInfo Directory { get; set; }
        /// <summary>
        /// File names never listed, such as the last-session file.
        /// </summary>
        public List<string> IgnoreFileList { get; set; } = new List<string>();
        public IMessageHub Hub { get; set; }
        public DialogType DialogType { get; set; }
        public string DescriptionFull { get; set; } = string.Empty;
        public FileType FileType { get; set; }
        public string HelpFile { get; set; } = string.Empty;
        public string HelpTopic { get; set; } = string.Empty;
    }
}
