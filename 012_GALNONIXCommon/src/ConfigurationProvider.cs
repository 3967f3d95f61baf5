using System.IO;
using GALNONIX.Core.Serialization;

namespace GALNONIX.Common
{
    /// <summary>
    /// Keeps one [Serializable] settings object in a binary file (GALNONIX.Core.Serialization.Binary);
    /// compress says whether that file is GZip-compressed.
    /// </summary>
    public class ConfigurationProvider<T> where T : new()
    {
        private readonly FileInfo file;
        private readonly bool compress;
        private T config;

        public ConfigurationProvider(FileInfo file, bool compress)
        {
            this.file = file;
            this.compress = compress;
        }

        /// <summary>
        /// The saved settings; a missing or unreadable file gives new T().
        /// </summary>
        public T Load()
        {
            this.config = Binary.ReadFromFile<T>(this.file, this.compress);
            if (this.config == null)
            {
                this.config = new T();
            }

            return this.config;
        }

        /// <summary>
        /// Writes the object Load returned, with the changes made to it since.
        /// </summary>
        public void WriteConfig()
        {
            Binary.WriteToFile(this.file, this.config, this.compress);
        }
    }
}
