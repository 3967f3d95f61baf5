using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;

namespace GALNONIX.Common.Serialization
{
    /// <summary>
    /// BSON files through Newtonsoft.Json.Bson.
    /// </summary>
    public static class Bson
    {
        /// <summary>
        /// A missing file gives a new T. An unreadable file throws when throwOnError is set, else
        /// also gives a new T. rootIsArray reads a file whose root is an array (a list written by
        /// WriteToFile).
        /// </summary>
        public static T ReadFromFile<T>(FileInfo file, bool throwOnError, bool rootIsArray) where T : new()
        {
            if (!File.Exists(file.FullName)) return new T();
            try
            {
                using (var stream = File.OpenRead(file.FullName))
                using (var reader = new BsonDataReader(stream) { ReadRootValueAsArray = rootIsArray })
                {
                    T value = JsonSerializer.CreateDefault().Deserialize<T>(reader);
                    return value == null ? new T() : value;
                }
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
            using (var stream = File.Create(file.FullName))
            using (var writer = new BsonDataWriter(stream))
            {
                JsonSerializer.CreateDefault().Serialize(writer, value);
            }
        }
    }
}
