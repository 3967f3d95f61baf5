using System;
using System.IO;
using System.Threading.Tasks;

namespace JTAlertV2.AdifImport
{
    /// <summary>
    /// Writes imported records into the SQLite file through SqliteWriter. The QSL counts are those
    /// the reader made of the records.
    /// </summary>
    internal class SqliteExporter
    {
        private readonly FileInfo file;
        private readonly ImportedRecords recs;
        private readonly int step;

        public SqliteExporter(FileInfo file, ImportedRecords recs, AdifSourceType sourceType, int step)
        {
            this.file = file;
            this.recs = recs;
            this.step = step;
        }

        public string FileSize { get; private set; }
        public long RecordCount { get; private set; }
        public int LotwCnt => recs.Reader.LotwCnt;
        public int EqslCnt => recs.Reader.EqslCnt;
        public int CardCnt => recs.Reader.CardCnt;
        public int QrzCnt => recs.Reader.QrzCnt;

        /// <summary>
        /// Reports the number of records written after every step records, then the insert and
        /// index times.
        /// </summary>
        public async Task Run(IProgress<int> progress, IProgress<StatusMessage> status)
        {
            using (var writer = new SqliteWriter(file))
            {
                await writer.Begin();
                var count = 0;
                foreach (var rec in recs.Items)
                {
                    await writer.WriteAdifAsync(rec);
                    if (++count % step == 0)
                        progress.Report(count);
                }
                await writer.End();
                FileSize = writer.FileSize;
                RecordCount = writer.RecordCount;
                status.Report(new StatusMessage("SQLite Insert", "Elapsed", $"{writer.ElapsedInsertDb:N0} ms"));
                status.Report(new StatusMessage("SQLite Index", "Elapsed", $"{writer.ElapsedIndexDb:N0} ms"));
            }
        }
    }
}
