/*
 * Adds files to a 7-Zip archive via the SevenZip wrapper, whose native 7z.dll is located once by
 * the static constructor. The single-file method delegates to the multi-file one, which compresses
 * each file separately, creating the archive if absent and appending otherwise.
 */
using SevenZip;

using System;
using System.IO;
using System.Reflection;

namespace GALNONIX.Common.Files
{
    public static class Zip7Lib
    {
        static Zip7Lib()
        {
            string assemblyFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // This follows the process bitness, not the OS, so a 32-bit process on 64-bit Windows
            // loads the x86 library.
            string libraryFolder = Environment.Is64BitProcess ? "x64" : "x86";

            SevenZipBase.SetLibraryPath(Path.Combine(assemblyFolder, libraryFolder, "7z.dll"));
        }

        public static void AddFileTo7ZipFile(FileInfo zip7File, FileInfo file, string password = "", CompressionLevel compressionLevel = CompressionLevel.Ultra)
        {
            AddFilesTo7ZipFile(zip7File, new FileInfo[] { file }, password, compressionLevel);
        }

        public static void AddFilesTo7ZipFile(FileInfo zip7File, FileInfo[] files, string password = "", CompressionLevel compressionLevel = CompressionLevel.Ultra)
        {
            // Null or empty input returns without creating the archive.
            if (files is null || files.Length == 0)
            {
                return;
            }

            try
            {
                foreach (var file in files)
                {
                    // Exists is cached by FileInfo; without refreshing, the file after the one
                    // that created the archive would still use Create.
                    zip7File.Refresh();

                    var compressor = new SevenZipCompressor()
                    {
                        CompressionLevel = compressionLevel,
                        CompressionMode = zip7File.Exists ? CompressionMode.Append : CompressionMode.Create,
                    };

                    // Blank or whitespace-only passwords produce unencrypted entries.
                    if (string.IsNullOrWhiteSpace(password))
                    {
                        compressor.CompressFiles(
                            zip7File.FullName,
                            new string[] { file.FullName });
                    }
                    else
                    {
                        compressor.CompressFilesEncrypted(
                            zip7File.FullName,
                            password,
                            new string[] { file.FullName });
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
