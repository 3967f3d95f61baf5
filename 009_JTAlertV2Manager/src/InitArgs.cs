/*
 * Declares the command-line options: a required -i/--init value read into FileName, and hidden -d
 * and -t switches.
 */
using CommandLine;

namespace JTAlertV2.Manager
{
    public class InitArgs
    {
        [Option('i', "init", Required = true, HelpText = "Init string")]
        public string FileName { get; set; }

        [Option('d', Hidden = true)]
        public bool Debug { get; set; }
        [Option('t', Hidden = true)]
        public bool Testing { get; set; }
    }
}
