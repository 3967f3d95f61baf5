namespace setting.Language
{
    internal static class Language
    {
        /// <summary>
        /// The start of the JTAlertV2 main window's title, by which the headless import finds it.
        /// </summary>
        public const string DESCRIPTION_TEXT = "JTAlertV2";
    }
}
