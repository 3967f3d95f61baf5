using Easy.MessageHub;

namespace Decodes
{
    /// <summary>
    /// The arguments passed to the generic Settings form.
    /// </summary>
    public class FormSettingsArgs
    {
        /// <summary>
        /// Settings shown and edited by the form.
        /// </summary>
        public AppSettings Settings { get; set; }

        public IMessageHub Hub { get; set; }

        /// <summary>
        /// Used as the window caption unless replaced.
        /// </summary>
        public string FormTitle { get; set; } = "Settings";
    }
}
