/*
 * Holds callsign, remote port, output directory and IsWsjtx flag (default true).
 */
namespace Decodes
{
    public class AppArguments
    {
        public string Callsign { get; set; }

        public int RemotePort { get; set; }

        public bool IsWsjtx { get; set; } = true;

        public string OutDir { get; set; }
    }
}
