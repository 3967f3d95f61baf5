using System.Globalization;
using System.Resources;

namespace GALNONIX.Logbooks
{
    /// <summary>
    /// The strings of Translations.resx (SQL text, path parts, labels), one property per name the
    /// code uses.
    /// </summary>
    internal static class Translations
    {
        static ResourceManager resourceManager;

        /// <summary>
        /// Created on first use. The base name must match the embedded resx manifest name, or the
        /// first lookup throws MissingManifestResourceException.
        /// </summary>
        internal static ResourceManager ResourceManager => resourceManager ?? (resourceManager = new ResourceManager("GALNONIX.Logbooks.Translations", typeof(Translations).Assembly));

        /// <summary>
        /// When Culture is null, the lookups use the current UI culture.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// Each property looks its string up again on every access, with nothing cached. The key is
        /// a separate literal, so renaming a property does not rename its key. The key must equal
        /// the resx entry name exactly, or GetString returns null.
        /// </summary>
        internal static string BAND => ResourceManager.GetString("BAND", Culture);
        internal static string CALL => ResourceManager.GetString("CALL", Culture);
        internal static string FREQ => ResourceManager.GetString("FREQ", Culture);
        internal static string MODE => ResourceManager.GetString("MODE", Culture);
        internal static string QSO_DATE => ResourceManager.GetString("QSO_DATE", Culture);
        internal static string Config_Directory____0_ => ResourceManager.GetString("Config_Directory____0_", Culture);
        internal static string Config_File_______0_ => ResourceManager.GetString("Config_File_______0_", Culture);
        internal static string Number_of_Records__0_ => ResourceManager.GetString("Number_of_Records__0_", Culture);
        internal static string Last_QSO__________0_ => ResourceManager.GetString("Last_QSO__________0_", Culture);
        internal static string Is_valid_Schema____0_ => ResourceManager.GetString("Is_valid_Schema____0_", Culture);
        internal static string Short_Name____ => ResourceManager.GetString("Short_Name____", Culture);
        internal static string Long_Name____ => ResourceManager.GetString("Long_Name____", Culture);
        internal static string Display___0__1_ => ResourceManager.GetString("Display___0__1_", Culture);
        internal static string Config_dir___ => ResourceManager.GetString("Config_dir___", Culture);
        internal static string Config_file___ => ResourceManager.GetString("Config_file___", Culture);
        internal static string Config_id___ => ResourceManager.GetString("Config_id___", Culture);
        internal static string Config_name___ => ResourceManager.GetString("Config_name___", Culture);
        internal static string Log_Type___ => ResourceManager.GetString("Log_Type___", Culture);
        internal static string Log4OMLib_ToString__Log_Type_is_unknown___ => ResourceManager.GetString("Log4OMLib_ToString__Log_Type_is_unknown___", Culture);
        internal static string Log4OMLib_ToString__Path___ => ResourceManager.GetString("Log4OMLib_ToString__Path___", Culture);
        internal static string Host___ => ResourceManager.GetString("Host___", Culture);
        internal static string Port___ => ResourceManager.GetString("Port___", Culture);
        internal static string DB_Name___ => ResourceManager.GetString("DB_Name___", Culture);
        internal static string User___ => ResourceManager.GetString("User___", Culture);
        internal static string Password___ => ResourceManager.GetString("Password___", Culture);
        internal static string Secure_Connection___ => ResourceManager.GetString("Secure_Connection___", Culture);
        internal static string GetLogTypeDescription__0___is_not_supported => ResourceManager.GetString("GetLogTypeDescription__0___is_not_supported", Culture);
        internal static string SQLite => ResourceManager.GetString("SQLite", Culture);
        internal static string MySQL => ResourceManager.GetString("MySQL", Culture);
        internal static string MySql_Database => ResourceManager.GetString("MySql_Database", Culture);
        internal static string Log4OM2_Configuration => ResourceManager.GetString("Log4OM2_Configuration", Culture);
        internal static string Log4OM_Configuration => ResourceManager.GetString("Log4OM_Configuration", Culture);
        internal static string Config_xml => ResourceManager.GetString("Config_xml", Culture);
        internal static string Status_json => ResourceManager.GetString("Status_json", Culture);
        internal static string log4om => ResourceManager.GetString("log4om", Culture);
        /// <summary>
        /// These properties supply SQL text and path parts. Editing or translating those resx
        /// entries changes the query and the file names the code uses, not just the text shown to
        /// users.
        /// </summary>
        internal static string select_CALL__MODE__BAND__FREQ__QSO_DATE__TIME_ON_from__Translations_log4om_ => ResourceManager.GetString("select_CALL__MODE__BAND__FREQ__QSO_DATE__TIME_ON_from__Translations_log4om_", Culture);
        internal static string where_CALL___ => ResourceManager.GetString("where_CALL___", Culture);
        /// <summary>
        /// Key named exactly "____". Keep the property and the resx entry identical.
        /// </summary>
        internal static string ____ => ResourceManager.GetString("____", Culture);
        internal static string order_by_QSO_DATE_DESC__TIME_ON_DESC_limit_1_ => ResourceManager.GetString("order_by_QSO_DATE_DESC__TIME_ON_DESC_limit_1_", Culture);
        internal static string Id => ResourceManager.GetString("Id", Culture);
    }
}
