/*
 * Loads and saves a configuration object of any type as a BSON file. Reading falls back to a
 * freshly constructed default whenever the file is missing or cannot be read. Each failure is
 * reported in a modal warning message box. Writing stores the same object twice: as BSON at the
 * given path, and as JSON beside it.
 */
using System;
using System.IO;
using System.Windows;


namespace JTAlertV2.Core
{
    public static class Configuration
    {
        /// <summary>
        /// Read the configuration file
        /// </summary>
        public static T ReadConfigFile<T>(FileInfo configFile) where T : new()
        {
            string title = "Read Config File";
            string caption = "Config file not found.";
            caption += $"{Environment.NewLine}   {configFile.FullName}{Environment.NewLine}{Environment.NewLine}";
            caption += "Using new default configuration.";

            // A missing file is not treated as an error: the user is warned and new T() is
            // returned, which is why T must have a parameterless constructor.
            if (!configFile.Exists)
            {
                _ = MessageBox.Show(caption, title, MessageBoxButton.OK, MessageBoxImage.Warning);
                return new T();
            }

            try
            {
                return GALNONIX.Common.Serialization.Bson.ReadFromFile<T>(configFile, true, false);
            }
            catch (Exception ex)
            {
                // The exception goes to the console, and its message is shown to the user; the
                // caller never sees it and receives a default T.
                Console.WriteLine(ex);

                title += " : ERROR";
                caption = "An error occurred while reading the config file.";
                caption += $"{Environment.NewLine}   {configFile.FullName}{Environment.NewLine}{Environment.NewLine}";
                caption += ex.Message;
                caption += Environment.NewLine + Environment.NewLine + "Using new default configuration.";
                _ = MessageBox.Show(caption, title, MessageBoxButton.OK, MessageBoxImage.Warning);
                return new T();
            }            
        }

        /// <summary>
        /// Write the config file
        /// </summary>
        public static void WriteConfigFile<T>(FileInfo configFile, T config)
        {
            // A null config is ignored, so no file is written or replaced.
            if (config == null) { return; }
            GALNONIX.Common.Serialization.Bson.WriteToFile(configFile, config, true);
            // For example, settings.cfg also gets settings.cfg.json; because the BSON write runs
            // first with no catch, a failure there skips the JSON copy.
            GALNONIX.Common.Serialization.Json.WriteToFile(new FileInfo($"{configFile.FullName}.json"), config, true);
        }
    }
}
