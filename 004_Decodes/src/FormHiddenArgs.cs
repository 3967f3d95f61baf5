using System.Collections.Generic;

using Easy.MessageHub;

using GALNONIX.Common;

namespace Decodes
{
    /// <summary>
    /// The arguments passed to the generic Hidden form.
    /// </summary>
    public class FormHiddenArgs
    {
        /// <summary>
        /// Gets or sets the MessageHub for pub/sub events.
        /// </summary>
        public IMessageHub Hub { get; set; }

        /// <summary>
        /// Gets or sets the title of the form.
        /// </summary>
        public string FormTitle { get; set; } = "Hidden";

        /// <summary>
        /// Gets or sets the heading above the checklist (optional).
        /// </summary>
        public string Heading { get; set; } = string.Empty;

        /// <summary>
        /// The caller's set of hidden ids. On OK the dialog removes unchecked ids from this same
        /// instance.
        /// </summary>
        public HashSet<int> FilterHashSet { get; set; }

        /// <summary>
        /// Gets or sets the data source for populating the CheckedListBox control in the form.
        /// </summary>
        public HashSet<KVPair> KvHashSet { get; set; }
    }
}
