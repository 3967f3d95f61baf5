/*
 * Holds the text of an about box as string properties with no logic, each Value property paired
 * with a Label property that has the same suffix.
 */
namespace GALNONIX.Common
{
    /// <summary>
    /// Caption, values and their labels shown by an about dialog, passed to it as Args.
    /// </summary>
    public class About
    {
        public string Title { get; set; }

        /// <summary>
        /// Every property starts as null because none has an initializer, so the caller fills in
        /// each value it wants shown.
        /// </summary>
        public string ValueProductName { get; set; }
        public string ValueProductVersion { get; set; }
        public string ValueBuildNumber { get; set; }
        public string ValueBuildDate { get; set; }
        public string ValueCopyright { get; set; }
        public string ValueFramework { get; set; }
        public string ValueDescription { get; set; }
        public string ValueDbVersion { get; set; }

        /// <summary>
        /// The labels are listed in a different order from the values (DbVersion comes fourth here
        /// but last above), so match each label to its value by name, not by position.
        /// </summary>
        public string LabelProductName { get; set; }
        public string LabelProductVersion { get; set; }
        public string LabelBuildNumber { get; set; }
        public string LabelBuildDate { get; set; }
        public string LabelDbVersion { get; set; }
        public string LabelFramework { get; set; }
        public string LabelCopyright { get; set; }
        public string LabelDescription { get; set; }
    }
}
