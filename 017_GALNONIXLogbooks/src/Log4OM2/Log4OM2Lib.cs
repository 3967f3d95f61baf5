/*
 * Finds the current user's Log4OM 2 configuration under the roaming application data folder, reads
 * its JSON configuration file and exposes the running configuration's id, description and database
 * settings. Refresh resolves the directory, then the two files inside it, then deserializes the
 * configuration. Each step yields null when its input is missing, so the later steps fall through
 * quietly. ToString formats the results as padded title/value lines through Status.
 */
using System;
using System.IO;
using System.Text;
using GALNONIX.Core;
using JetBrains.Annotations;
using GALNONIX.Logbooks.Log4OM2.Config;

using Newtonsoft.Json;
using static GALNONIX.Logbooks.ILogbook;

namespace GALNONIX.Logbooks.Log4OM2
{
    /// <summary>
    ///   Check <see href="https://log4om.com/" /> for more information.
    /// </summary>
    [PublicAPI]
    public class Log4OM2Lib
    {
        /// <summary>
        /// Every property is filled during construction, so a new instance already reflects the
        /// file on disk. Call Refresh again to pick up later changes.
        /// </summary>
        public Log4OM2Lib()
        {
            Refresh();
        }

        public string ConfigId { get; private set; }

        public string ConfigDescription { get; private set; }

        public DbConfiguration DbConfiguration { get; private set; }

        public DirectoryInfo ConfigDir { get; private set; }

        public FileInfo ConfigFile { get; private set; }
        /// <summary>
        /// This file is located next to the configuration but only exposed; this class never parses
        /// its contents.
        /// </summary>
        public FileInfo StatusFile { get; private set; }

        /// <summary>
        /// Pads the title so the values line up in a column. ToString passes 13, so a 5-character
        /// title gets 8 trailing spaces; a title longer than pad is not truncated.
        /// </summary>
        public static string Status(string title, int pad, object text)
        {
            return string.Format(Translations.Display___0__1_, title.PadRight(pad), text);
        }

        public void Refresh()
        {
            // Order matters: GetConfigFile and GetStatusFile read ConfigDir, and
            // GetRootConfiguration reads ConfigFile, so each must be assigned before the next
            // call.
            ConfigDir = GetConfigDir();
            ConfigFile = GetConfigFile();
            StatusFile = GetStatusFile();

            var config = GetRootConfiguration();
            // A missing or unparsable file, or one without UserConfigs, resets the identity fields
            // to empty strings and null, so no stale values remain.
            if (config == null || config.UserConfigs == null)
            {
                ConfigId = string.Empty;
                ConfigDescription = string.Empty;
                DbConfiguration = null;
                return;
            }

            // The loop does not stop at the first match, so the last entry with the running id
            // wins. If none matches, the three properties keep their previous values, which are
            // null on the first call.
            foreach (var userConfig in config.UserConfigs)
            {
                if (userConfig.ConfigurationId != config.RunningConfigurationId) continue;
                ConfigId = userConfig.ConfigurationId;
                ConfigDescription = userConfig.FriendlyDescription;
                DbConfiguration = userConfig.DbConfiguration;
            }
        }


        public override string ToString()
        {
            var sb = new StringBuilder();

            sb.AppendLine(Status(Translations.Config_dir___, 13, ConfigDir?.FullName));
            sb.AppendLine(Status(Translations.Config_file___, 13, ConfigFile?.FullName));
            sb.AppendLine(Status(Translations.Config_id___, 13, ConfigId));
            sb.AppendLine(Status(Translations.Config_name___, 13, ConfigDescription));

            // Without database settings the type cannot be known, so only the four configuration
            // lines and an unknown-type line are produced.
            if (DbConfiguration == null)
            {
                sb.AppendLine(Status(Translations.Log_Type___, 13, Translations.Log4OMLib_ToString__Log_Type_is_unknown___));
                return sb.ToString();
            }

            sb.AppendLine(Status(Translations.Log_Type___, 13, GetLogTypeDescription((LogType)DbConfiguration.DatabaseType)));

            // Only SQLite and MySQL add detail lines. A set MySQL password is shown as a fixed
            // mask, and an empty one is shown blank.
            switch ((LogType)DbConfiguration.DatabaseType)
            {
                case LogType.SQLite:
                    sb.AppendLine(Status(Translations.Log4OMLib_ToString__Path___, 13, DbConfiguration.Path));
                    break;
                case LogType.MySQL:
                    sb.AppendLine(Status(Translations.Host___, 13, DbConfiguration.Address));
                    sb.AppendLine(Status(Translations.Port___, 13, DbConfiguration.Port));
                    sb.AppendLine(Status(Translations.DB_Name___, 13, DbConfiguration.DatabaseName));
                    sb.AppendLine(Status(Translations.User___, 13, DbConfiguration.User));
                    sb.AppendLine(Status(Translations.Password___, 13, string.IsNullOrEmpty(DbConfiguration.Password) ? string.Empty : "********"));
                    sb.AppendLine(Status(Translations.Secure_Connection___, 13, DbConfiguration.SecureConnection));
                    break;
            }

            return sb.ToString();
        }

        private static string GetLogTypeDescription(LogType logType)
        {
            switch (logType)
            {
                case LogType.SQLite:
                    return Translations.SQLite;
                case LogType.MySQL:
                    return Translations.MySQL;
                default:
                    // Unrecognised types are reported by number, so a stored type of 5 gives the
                    // not-supported message containing 5.
                    return string.Format(Translations.GetLogTypeDescription__0___is_not_supported, (int)logType);
            }
        }

        /// <summary>
        ///   The typical location of the Log4OM configuration files.
        /// </summary>
        private DirectoryInfo GetConfigDir()
        {
            try
            {
                var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Translations.Log4OM2_Configuration);

                // A missing folder returns null, just as an exception does, so without Log4OM
                // installed every later lookup short-circuits.
                if (Directory.Exists(path))
                {
                    return new DirectoryInfo(path);
                }
            }
            catch (Exception)
            {
                // ignored. do not need to worry.
                // we just return null. the method which calls this method will handle the error. 
            }

            return null;
        }


        /// <summary>
        ///   The typical location of the Log4OM configuration file.
        /// </summary>
        private FileInfo GetConfigFile()
        {
            if (ConfigDir == null)
            {
                return null;
            }

            try
            {
                // The configuration file sits one subfolder below ConfigDir, while the status file
                // sits directly in it.
                var path = Path.Combine(ConfigDir.FullName, Translations.Log4OM_Configuration, Translations.Config_xml);
                if (File.Exists(path))
                {
                    return new FileInfo(path);
                }
            }
            catch (Exception)
            {
                // ignored. do not need to worry.
                // we just return null. the method which calls this method will handle the error. 
            }

            return null;
        }

        /// <summary>
        ///   The typical location of the Log4OM status file.
        /// </summary>
        private FileInfo GetStatusFile()
        {
            if (ConfigDir == null)
            {
                return null;
            }

            try
            {
                var path = Path.Combine(ConfigDir.FullName, Translations.Status_json);
                if (File.Exists(path))
                {
                    return new FileInfo(path);
                }
            }
            catch (Exception)
            {
                // ignored. do not need to worry.
                // we just return null. the method which calls this method will handle the error. 
            }

            return null;
        }

        private RootObject GetRootConfiguration()
        {
            // check we have a log4om configuration file to work with!
            if (ConfigFile == null || !ConfigFile.Exists)
            {
                return null;
            }

            try
            {
                // The whole file is read and parsed as JSON. Any read or parse failure, such as
                // malformed JSON, returns null, which Refresh treats the same as having no
                // configuration.
                return JsonConvert.DeserializeObject<RootObject>(File.ReadAllText(ConfigFile.FullName));
            }
            catch (Exception)
            {
            }

            return null;
        }
    }
}
