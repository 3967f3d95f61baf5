namespace GALNONIX.Common
{
    public static class MiscLibrary
    {
        /// <summary>
        /// Row and column of a grid cell.
        /// </summary>
        public struct CellLocation
        {
            public CellLocation(int rowIndex, int columnIndex)
            {
                RowIndex = rowIndex;
                ColumnIndex = columnIndex;
            }

            public int RowIndex { get; set; }
            public int ColumnIndex { get; set; }
        }

        public static bool IsEven(int value)
        {
            return value % 2 == 0;
        }

        /// <summary>
        /// A byte count in B, KB, MB, GB or TB, as StringLib.GetBytesReadable gives it.
        /// </summary>
        public static string GetBytesReadable(long bytes)
        {
            return Strings.StringLib.GetBytesReadable(bytes);
        }
    }
}
