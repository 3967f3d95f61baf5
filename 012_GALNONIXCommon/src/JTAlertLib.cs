using System;
using System.IO;

namespace GALNONIX.Common
{
    /// <summary>
    /// Files kept per callsign under the user's local application data.
    /// </summary>
    public class JTAlertLib
    {
        private readonly string callsign;

        public JTAlertLib(string callsign)
        {
            this.callsign = callsign;
        }

        /// <summary>
        /// The named file in LocalApplicationData\JTAlert\&lt;callsign&gt;\config; the folder is
        /// created when missing, the file is not.
        /// </summary>
        public FileInfo ConfigFile(string name)
        {
            var folder = Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "JTAlert", this.callsign, "config"));
            return new FileInfo(Path.Combine(folder.FullName, name));
        }
    }
}
