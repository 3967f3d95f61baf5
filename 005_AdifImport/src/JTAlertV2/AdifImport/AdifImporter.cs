using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

namespace JTAlertV2.AdifImport
{
    /// <summary>
    /// Reads a whole ADIF file at once through AdifReader.
    /// </summary>
    internal class AdifImporter
    {
        private readonly AdifReader reader;

        public AdifImporter(FileInfo file)
        {
            reader = new AdifReader(file);
        }

        public string ProgramId => reader.ProgramId;
        public string FileSize => reader.FileSize;
        public long LineCount => reader.LineCount;
        public AdifSourceType SourceType => reader.SourceType;

        /// <summary>
        /// Milliseconds taken by Records().
        /// </summary>
        public long ElapsedToArray { get; private set; }

        public ImportedRecords Records()
        {
            var sw = Stopwatch.StartNew();
            // ToArray reads and parses the whole file before the stopwatch is read, so
            // ElapsedToArray covers all of it and every record is held in memory at once.
            var recs = reader.ReadFileEnumerable(Encoding.UTF8).ToArray();
            ElapsedToArray = sw.GetElapsedMilliseconds();
            return new ImportedRecords(recs, reader);
        }
    }
}
