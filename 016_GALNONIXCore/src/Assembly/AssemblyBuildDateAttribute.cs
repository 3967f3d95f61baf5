/*
 * Holds a build-date string on an assembly; the constructor stores it unchanged, and BuildDate and
 * ToString both return it.
 */
using System;

namespace GALNONIX.Core.Assembly {
    [AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
    public sealed class AssemblyBuildDateAttribute : Attribute {
        private readonly string Value;

        /// <summary>
        /// Defaults to an empty string, not null.
        /// </summary>
        public AssemblyBuildDateAttribute() : this(string.Empty) {
        }

        public AssemblyBuildDateAttribute(string buildDate) {
            this.Value = buildDate;
        }

        public string BuildDate {
            get { return this.Value; }
        }

        public override string ToString() {
            return BuildDate;
        }
    }
}
