namespace Decodes.Properties
{
    /// <summary>
    /// The help file's name and the topics the dialogs open, held in HelpResources.resx.
    /// </summary>
    internal static class HelpResources
    {
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager =>
            resourceMan ??= new System.Resources.ResourceManager("Decodes.Properties.HelpResources", typeof(HelpResources).Assembly);

        /// <summary>
        /// File name of the help file (an HTML page), looked for beside the program; the topics are
        /// anchors in it.
        /// </summary>
        internal static string HelpFile => ResourceManager.GetString("HelpFile");

        internal static string T_ManageSavedFilters => ResourceManager.GetString("T_ManageSavedFilters");

        internal static string T_ManageSavedLayouts => ResourceManager.GetString("T_ManageSavedLayouts");
    }
}
