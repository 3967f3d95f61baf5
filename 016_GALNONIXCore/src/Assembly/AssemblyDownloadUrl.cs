/*
 * Carries a download-URL string on an assembly, stored unvalidated and read back through
 * DownloadUrl or ToString.
 */
using System;

namespace GALNONIX.Core.Assembly {
    /// <summary>
    /// Usable once per assembly, since AllowMultiple keeps its false default.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
    public sealed class AssemblyDownloadUrl : Attribute {
        private readonly string Value;

        public AssemblyDownloadUrl() : this(string.Empty) {
        }

        public AssemblyDownloadUrl(string downloadUrl) {
            this.Value = downloadUrl;
        }

        public string DownloadUrl {
            get { return this.Value; }
        }

        public override string ToString() {
            return DownloadUrl;
        }
    }
}
