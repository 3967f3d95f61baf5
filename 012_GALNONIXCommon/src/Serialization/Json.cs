using System;
using System.IO;
using Newtonsoft.Json;

namespace GALNONIX.Common.Serialization
{
    /// <summary>
    /// JSON through Newtonsoft.Json: files (written indented) and strings.
    /// </summary>
    public static class Json
    {
        /// <summary>
        /// A missing file gives a new T. An unreadable file throws when throwOnError is set, else
        /// also gives a new T.
        /// </summary>
        public static T ReadFromFile<T>(FileInfo file, bool throwOnError) where T : new()
        {
            if (!File.Exists(file.FullName)) return new T();
            try
            {
                T value = JsonConvert.DeserializeObject<T>(File.ReadAllText(file.FullName));
                return value == null ? new T() : value;
            }
            catch (Exception) when (!throwOnError)
            {
                return new T();
            }
        }

        /// <summary>
        /// createDirectory makes the file's folder when it is missing.
        /// </summary>
        public static void WriteToFile(FileInfo file, object value, bool createDirectory = false)
        {
            if (createDirectory) file.Directory?.Create();
            File.WriteAllText(file.FullName, JsonConvert.SerializeObject(value, Formatting.Indented));
        }

        public static T JsonDeserialize<T>(this string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        /// <summary>
        /// The escape handling is the one the sender wrote the text with.
        /// </summary>
        public static T JsonDeserialize<T>(this string json, StringEscapeHandling escapeHandling)
        {
            return JsonConvert.DeserializeObject<T>(json, new JsonSerializerSettings { StringEscapeHandling = escapeHandling });
        }

        public static string JsonSerialize(this object value)
        {
            return JsonConvert.SerializeObject(value);
        }
    }
}
