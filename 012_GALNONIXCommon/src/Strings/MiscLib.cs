using System.IO;

namespace GALNONIX.Common.Strings
{
    public static class MiscLib
    {
        /// <summary>
        /// The file's size as StringLib.GetBytesReadable gives it; refresh re-reads the size from
        /// disk first.
        /// </summary>
        public static string GetBytesReadable(this FileInfo file, bool refresh)
        {
            if (refresh) file.Refresh();
            return file.Length.GetBytesReadable();
        }
    }
}
