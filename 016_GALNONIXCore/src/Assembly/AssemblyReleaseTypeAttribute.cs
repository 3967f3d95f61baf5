/*
 * Keeps a release-type string on an assembly; it is free text, not an enum, returned unchanged by
 * ReleaseType and ToString.
 */
using System;

namespace GALNONIX.Core.Assembly {
    [AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
    public sealed class AssemblyReleaseTypeAttribute : Attribute {
        private readonly string Value;

        /// <summary>
        /// Parameterless use stores an empty string.
        /// </summary>
        public AssemblyReleaseTypeAttribute() : this(string.Empty) {
        }

        public AssemblyReleaseTypeAttribute(string releaseType) {
            this.Value = releaseType;
        }

        public string ReleaseType {
            get { return this.Value; }
        }

        public override string ToString() {
            return ReleaseType;
        }
    }
}
