/*
 * Stores a build-number string as an assembly attribute; the value is kept as given, with no
 * parsing, and exposed through BuildNumber and ToString.
 */
using System;

namespace GALNONIX.Core.Assembly {
    /// <summary>
    /// Applies to assemblies only, once each.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
    public sealed class AssemblyBuildNumberAttribute : Attribute {
        private readonly string Value;

        public AssemblyBuildNumberAttribute() : this(string.Empty) {
        }

        public AssemblyBuildNumberAttribute(string buildNumber) {
            this.Value = buildNumber;
        }

        public string BuildNumber {
            get { return this.Value; }
        }

        public override string ToString() {
            return BuildNumber;
        }
    }
}
