/*
 * Plain data holders with no logic beyond ToString. EventOpenFile and EventSaveFile each carry a
 * FileInfo and a FileType, and the save one adds a Description. CheckListBoxItem pairs an int Tag
 * with display Text.
 */
#region using directives

using System.IO;

#endregion

namespace Decodes
{
    #region OpenFileEvent
    public sealed class EventOpenFile
    {
        #region Constructor
        #endregion

        #region Public Getters and Setters
        public FileInfo File { get; set; }
        public FileType FileType { get; set; }
        #endregion

    }
    #endregion

    #region SaveFileEvent
    public sealed class EventSaveFile
    {
        #region Constructor
        #endregion

        #region Public Getters and Setters
        public FileInfo File { get; set; }
        public string Description { get; set; }
        public FileType FileType { get; set; }
        #endregion

    }
    #endregion

    #region Checklistbox Item class
    public class CheckListBoxItem
    {
        #region Constructor
        #endregion

        #region Public Getters and Setters
        public int Tag { get; set; }
        public string Text { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// List controls that show items through ToString display Text here, while Tag keeps the
        /// id.
        /// </summary>
        public override string ToString()
        {
            return Text;
        }
        #endregion
    }
    #endregion
}
