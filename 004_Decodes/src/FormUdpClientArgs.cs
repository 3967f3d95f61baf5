namespace Decodes
{
    /// <summary>
    /// The arguments passed to the UDP client form; Port is the port this program receives decodes on.
    /// </summary>
    public class FormUdpClientArgs
    {
        public int Instance { get; set; }
        public int Packets { get; set; }
        public bool StartTimer { get; set; }
        public int Port { get; set; }
    }
}
