using Easy.MessageHub;

namespace Decodes
{
    /// <summary>
    /// The arguments passed to the visible-columns form.
    /// </summary>
    public class FormColumnsArgs
    {
        public IMessageHub Hub { get; set; }
        public string FormTitle { get; set; } = "Columns";
    }
}
