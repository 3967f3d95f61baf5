namespace Decodes.Properties
{
    /// <summary>
    /// The SQL scripts held in Resources.resx (files under src/Resources).
    /// </summary>
    internal static class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager =>
            resourceMan ??= new System.Resources.ResourceManager("Decodes.Properties.Resources", typeof(Resources).Assembly);

        /// <summary>
        /// Creates the tables of the data file (settings, instance, cq, call, data, udp).
        /// </summary>
        internal static string create_data_sql => ResourceManager.GetString("create_data_sql");

        /// <summary>
        /// Creates and fills the lookup file's band, mode, dxcc, state and cnty tables.
        /// </summary>
        internal static string create_lookup_sql => ResourceManager.GetString("create_lookup_sql");

        /// <summary>
        /// Stores one decode: its instance, CQ type and callsign rows, the data row and the datagram,
        /// keeping only the last @udpreclimit datagrams.
        /// </summary>
        internal static string insert_sql => ResourceManager.GetString("insert_sql");

        internal static string pragma_sql => ResourceManager.GetString("pragma_sql");
    }
}
