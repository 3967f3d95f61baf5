namespace JTAlertV2.Core
{
    /// <summary>
    /// Global values
    /// </summary>
    public static class Globals
    {
        /// <summary>
        /// Number of the running instance, shared process-wide.
        /// </summary>
        public static int Instance { get; set; }
    }
}
