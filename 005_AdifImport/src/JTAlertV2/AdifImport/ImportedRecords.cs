namespace JTAlertV2.AdifImport
{
    /// <summary>
    /// The records of one ADIF file with the reader that read them, whose counts belong to them.
    /// </summary>
    internal class ImportedRecords
    {
        public ImportedRecords(AdifRecord[] items, AdifReader reader)
        {
            Items = items;
            Reader = reader;
        }

        public AdifRecord[] Items { get; }
        public AdifReader Reader { get; }
        public int Length => Items.Length;
    }
}
