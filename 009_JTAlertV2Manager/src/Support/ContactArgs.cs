/*
 * Carries the support request's contact details and the files and folders to include, with a
 * method that logs them at Debug level.
 */
using System.Collections.Generic;

namespace JTAlertV2.Manager.Support
{
    public class ContactArgs
    {
        public string Callsign { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public bool CC { get; set; }
        public List<FileToAdd> Files { get; set; }
        public List<FolderToAdd> Folders { get; set; }

        /// <summary>
        /// Files and Folders are enumerated directly, so both must be non-null here. FormMain
        /// treats a null list as empty.
        /// </summary>
        public void DumpArgs(NLog.Logger log)
        {
            log.Debug("Callsign : {Callsign}", Callsign);
            log.Debug("Name     : {Name}", Name);
            log.Debug("Email    : {Email}", Email);
            log.Debug("CC       : {CC}", CC);

            foreach (var item in Files)
            {
                log.Debug("  File   : {File}", item);
            }

            foreach (var item in Folders)
            {
                log.Debug("  Folder : {Folder}", item);
            }
        }

        /// <summary>
        /// A MaxBytes above 0 keeps only that many bytes from the end of the file. ToString gives
        /// "a.log, 1000, Logs" for File a.log, MaxBytes 1000 and ZipFolder Logs.
        /// </summary>
        public struct FileToAdd
        {
            public string File { get; set; }
            public long MaxBytes { get; set; }
            public string ZipFolder { get; set; }

            public override string ToString() => string.Format("{0}, {1}, {2}", File, MaxBytes, ZipFolder);
        }

        public struct FolderToAdd
        {
            public string Folder { get; set; }
            public bool Recurse { get; set; }
            public string ZipFolder { get; set; }

            public override string ToString() => string.Format("{0}, {1}, {2}", Folder, Recurse, ZipFolder);
        }
    }
}
