using CommandLine;

namespace JTAlertV2.AdifImport
{
    /// <summary>
    /// The program's command line, e.g. --adif log.adi --sqlite log.sqlite --log import.log --instance 2.
    /// </summary>
    public class AppOptions
    {
        [Option('a', "adif", Required = true, HelpText = "ADIF file to import")]
        public string AdifFile { get; set; }

        /// <summary>
        /// Deleted and created anew by the import.
        /// </summary>
        [Option('s', "sqlite", Required = true, HelpText = "SQLite file to write")]
        public string SqliteFile { get; set; }

        [Option('l', "log", Required = true, HelpText = "File the import results are written to")]
        public string LogFile { get; set; }

        [Option('i', "instance", Default = 1, HelpText = "Instance number shown in the title")]
        public int Instance { get; set; }

        /// <summary>
        /// No window is shown and the program ends as soon as the import is done.
        /// </summary>
        [Option('n', "noui", HelpText = "Import without a window")]
        public bool NoUi { get; set; }
    }
}
