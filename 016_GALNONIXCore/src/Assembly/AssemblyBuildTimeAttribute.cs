/*
 * Records a build-time string on an assembly; the stored text is returned as is by BuildTime and
 * by ToString.
 */
using System;

namespace GALNONIX.Core.Assembly {
    [AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
    public sealed class AssemblyBuildTimeAttribute : Attribute {
        private readonly string Value;

        /// <summary>
        /// Without an argument the value is an empty string.
        /// </summary>
        public AssemblyBuildTimeAttribute() : this(string.Empty) {
        }

        public AssemblyBuildTimeAttribute(string buildTime) {
            this.Value = buildTime;
        }

        public string BuildTime {
            get { return this.Value; }
        }

        public override string ToString() {
            return BuildTime;
        }
    }
}
