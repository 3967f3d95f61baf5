using System;

namespace JTAlertV2.Shared
{
    public class AssemblyInfo
    {
        public string Name { get; set; }
        public string Version { get; set; }
        public string Build { get; set; }
        public int Revision { get; set; }
        public System.DateTime BuildDate { get; set; }
        public string BuildType { get; set; }
    }
}
