using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization.Formatters.Binary;

namespace GALNONIX.Core.Serialization {
    /// <summary>
    /// [Serializable] objects to and from files with BinaryFormatter, GZip-compressed when the
    /// compress flag is set on writing. Reading accepts both forms: a file that starts with the
    /// GZip header is decompressed whatever the flag says.
    /// </summary>
    public static class Binary {
        private static readonly NLog.Logger Nlog = MyNLogger.LogManager(typeof(Binary).FullName);

        /// <summary>
        /// A missing or unreadable file gives default(T).
        /// </summary>
        public static T ReadFromFile<T>(FileInfo file, bool compress) {
            if (!File.Exists(file.FullName)) return default(T);
            try {
                using (Stream stream = File.OpenRead(file.FullName)) {
                    bool gzip = stream.ReadByte() == 0x1F && stream.ReadByte() == 0x8B;
                    stream.Position = 0;
                    using (Stream input = gzip ? new GZipStream(stream, CompressionMode.Decompress) : stream) {
                        return (T)new BinaryFormatter().Deserialize(input);
                    }
                }
            }
            catch (System.Exception ex) {
                Nlog.Error(ex, "ReadFromFile {0}", file.FullName);
                return default(T);
            }
        }

        public static void WriteToFile(FileInfo file, object obj, bool compress) {
            using (Stream stream = File.Create(file.FullName))
            using (Stream output = compress ? new GZipStream(stream, CompressionMode.Compress) : stream) {
                new BinaryFormatter().Serialize(output, obj);
            }
        }
    }
}
