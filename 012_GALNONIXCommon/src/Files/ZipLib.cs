/*
 * Provides helpers for reading, changing and extracting zip archives. Each method opens the
 * archive itself and disposes it before it returns, so no archive stays open between calls. The
 * methods handle a missing archive in different ways: the count is -1, the existence check is
 * false, deletion does nothing and the content list is empty, while extraction and old-entry
 * removal let the open fail. Lookups by name compare only the entry's file name, ignoring case, so
 * "docs/Readme.TXT" matches "readme.txt".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace GALNONIX.Common.Files
{
    public static class ZipLib
    {
        /// <summary>
        /// ZipFileEntryCount
        /// Return -ve number if zipFile does not exist
        /// </summary>
        public static int ZipFileEntryCount(FileInfo zipFile)
        {
            // Returning -1 tells a missing archive apart from an empty one, which gives 0.
            if (!zipFile.Exists) return -1;

            try
            {
                using (var archive = ZipFile.OpenRead(zipFile.FullName))
                {
                    return archive.Entries.Count;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// ZipExists
        /// </summary>
        public static bool ZipFileEntryExists(FileInfo zipFile, string name)
        {
            if (!zipFile.Exists) return false;

            try
            {
                using (var archive = ZipFile.OpenRead(zipFile.FullName))
                {
                    foreach (var file in archive.Entries)
                    {
                        // The search stops at the first entry whose file name matches, whatever
                        // folder that entry is in.
                        if (file.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            return false;
        }

        public static void ZipFileEntryDelete(FileInfo zipFile, string name)
        {
            if (!zipFile.Exists) return;

            try
            {
                using (var fs = new FileStream(zipFile.FullName, FileMode.Open))
                {
                    using (var archive = new ZipArchive(fs, ZipArchiveMode.Update))
                    {
                        // The loop runs backwards because Delete removes the entry from Entries,
                        // and a forward index would then skip the next entry. Every matching entry
                        // is removed, including same-named files in different folders.
                        for (var i = archive.Entries.Count - 1; i >= 0; i--)
                        {
                            var file = archive.Entries[i];
                            if (file.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                            {
                                file.Delete();
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static IEnumerable<ZipArchiveEntry> ZipFileContents(FileInfo zipFile)
        {
            var list = new List<ZipArchiveEntry>();

            // A missing archive gives an empty list, not an exception.
            if (!zipFile.Exists) return list;

            try
            {
                using (var archive = ZipFile.OpenRead(zipFile.FullName))
                {
                    foreach (var file in archive.Entries)
                    {
                        list.Add(file);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            return list;
        }


        /// <summary>
        /// ZipAdd
        /// </summary>
        public static void AddFileToZipFile(FileInfo zipPath, FileInfo file, CompressionLevel level = CompressionLevel.Optimal)
        {
            AddFilesToZipFile(zipPath, new[] { file }, level);
        }

        /// <summary>
        /// ZipAdd
        /// </summary>
        public static void AddFilesToZipFile(FileInfo zipPath, FileInfo[] files, CompressionLevel level = CompressionLevel.Optimal)
        {
            if (files == null || files.Length == 0) return;

            try
            {
                // The archive opens in Update mode so new entries are added alongside the existing
                // ones.
                using (var archive = ZipFile.Open(zipPath.FullName, ZipArchiveMode.Update))
                {
                    foreach (var file in files)
                    {
                        // Each entry is named with the file's bare name, so it sits at the archive
                        // root. Adding a name that already exists creates a second entry rather
                        // than replacing the first.
                        archive.CreateEntryFromFile(file.FullName, file.Name, level);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Extract an entry to a destination directory
        /// </summary>
        public static FileInfo ZipFileExtractEntry(FileInfo zipFile, string name, FileInfo destination, bool overwrite)
        {
            // A destination with no parent directory, such as a drive root, is rejected before the
            // archive is opened.
            if (destination.Directory == null) throw new ArgumentNullException();

            try
            {
                // Make sure the destination directory exists
                destination.Directory.Create();

                using (var archive = ZipFile.OpenRead(zipFile.FullName))
                {
                    foreach (var entry in archive.Entries)
                    {
                        // destination is the full path of the output file, so the entry is written
                        // under that name and not under its own name.
                        if (!entry.Name.Equals(name, StringComparison.OrdinalIgnoreCase)) continue;

                        // When overwrite is false and the file already exists, ExtractToFile
                        // throws an IOException.
                        entry.ExtractToFile(destination.FullName, overwrite);
                        destination.Refresh();
                        if (!destination.Exists)
                        {
                            throw new FileNotFoundException(destination.FullName);
                        }
                        // Length is the entry's uncompressed size, so a complete extraction must
                        // match it exactly; only the first matching entry is extracted.
                        if (destination.Length == entry.Length)
                        {
                            break;
                        }

                        throw new FileLoadException(FileSizeMismatchMessage(destination.Length, entry.Length), destination.FullName);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            return null;
        }

        /// <summary>
        /// Extract all entries and sub directories to a destination directory
        /// </summary>
        public static void ZipFileExtractEntries(FileInfo zipFile, DirectoryInfo destination, bool overwrite)
        {
            if (destination == null) throw new ArgumentNullException();

            try
            {
                // Make sure the destination directory exists
                destination.Create();

                // The trailing separator keeps the prefix check below exact: without it, with a
                // root of C:\out, an entry resolving to C:\out2\a.txt would pass.
                var destinationRoot = Path.GetFullPath(destination.FullName);
                if (!destinationRoot.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
                {
                    destinationRoot += Path.DirectorySeparatorChar;
                }

                using (var archive = ZipFile.OpenRead(zipFile.FullName))
                {
                    foreach (var entry in archive.Entries)
                    {
                        var entryPath = Path.GetFullPath(Path.Combine(destinationRoot, entry.FullName));
                        // An entry such as "../x.txt" resolves outside the root and stops the
                        // whole extraction. Files already written stay in place.
                        if (!entryPath.StartsWith(destinationRoot, StringComparison.OrdinalIgnoreCase))
                        {
                            throw new IOException($"Zip entry '{entry.FullName}' is outside the destination directory");
                        }
                        var entryFile = new FileInfo(entryPath);
                        // Directory entries have an empty Name because their FullName ends in a
                        // slash; only their folder is created.
                        if (string.IsNullOrEmpty(entry.Name))
                        {
                            // Directory entry
                            entryFile.Directory?.Create();
                            continue;
                        }
                        // The parent folders are created first because ExtractToFile does not
                        // create directories.
                        entryFile.Directory?.Create();
                        entry.ExtractToFile(entryFile.FullName, overwrite);
                        entryFile.Refresh();
                        if (!entryFile.Exists)
                        {
                            throw new FileNotFoundException(destination.FullName);
                        }
                        if (entryFile.Length == entry.Length)
                        {
                            continue;
                        }

                        throw new FileLoadException(FileSizeMismatchMessage(entryFile.Length, entry.Length), entryFile.FullName);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Remove any entries in an archive older than a certain number of days
        /// </summary>
        public static void ZipFileDeleteOldEntries(FileInfo zipFile, int days)
        {
            try
            {
                using (var fs = new FileStream(zipFile.FullName, FileMode.Open))
                {
                    using (var archive = new ZipArchive(fs, ZipArchiveMode.Update))
                    {
                        // Example: with days = 30, an entry last written 31 days ago is on or
                        // before the cutoff and is deleted. A negative value moves the cutoff into
                        // the future.
                        var lastDate = DateTime.Now.AddDays(-days);
                        // Iterating backwards keeps the indexes valid while entries are deleted.
                        for (var i = archive.Entries.Count - 1; i >= 0; i--)
                        {
                            var file = archive.Entries[i];
                            if (file.LastWriteTime <= lastDate)
                            {
                                file.Delete();
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Calculate the compression efficiency
        /// </summary>
        /// <param name="entry"></param>
        /// <returns></returns>
        public static double CompressedPercent(ZipArchiveEntry entry)
        {
            // -1 marks a null or zero-length entry, which also avoids dividing by zero.
            if (entry == null || entry.Length == 0) return -1;
            // Example: Length 1000 and CompressedLength 250 give 100 - 25 = 75. A stored entry
            // gives 0, and an entry that grew when compressed gives a negative value.
            return 100 - ((double)entry.CompressedLength / entry.Length * 100);
        }
        private static string FileSizeMismatchMessage(long len1, long len2)
        {
            // len1 is the size of the extracted file on disk, and len2 is the entry's uncompressed
            // size.
            return $@"File size error : file size ({len1}) should equal zip entry size ({len2})";
        }
    }
}
