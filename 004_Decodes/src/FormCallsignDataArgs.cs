/*
 * Bundles two database FileInfo values, a window title defaulting to "Callsign" and an
 * Easy.MessageHub hub into one settable object.
 */
#region using directives

using System.IO;

using Easy.MessageHub;

#endregion

namespace Decodes
{
    public class FormCallsignDataArgs
    {
        #region Public Getters and Setters
        public FileInfo DBDataFile { get; set; }
        public FileInfo DBLookupFile { get; set; }
        public string FormTitle { get; set; } = "Callsign";
        public IMessageHub Hub { get; set; }
        #endregion
    }
}
