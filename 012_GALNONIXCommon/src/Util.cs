using System;
using System.IO;

namespace GALNONIX.Common
{
    public static class Util
    {
        /// <summary>
        /// JTDX's data folder, LocalApplicationData\JTDX; named, not created.
        /// </summary>
        public static string GetJTDXDataPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "JTDX");
        }
    }
}
