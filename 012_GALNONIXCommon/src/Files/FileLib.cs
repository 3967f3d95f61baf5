using System.IO;

namespace GALNONIX.Common.Files
{
    public static class FileLib
    {
        /// <summary>
        /// Creates (or truncates to) an empty file, creating its folder when missing.
        /// </summary>
        public static void CreateEmptyFile(FileInfo file)
        {
            file.Directory?.Create();
            File.WriteAllBytes(file.FullName, new byte[0]);
            file.Refresh();
        }
    }
}
