/*
 * Carries a support-URL string on an assembly, stored as given and returned by both SupportUrl and
 * ToString.
 */
using System;

namespace GALNONIX.Core.Assembly {
    [AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
    public sealed class AssemblySupportUrl : Attribute {
        private readonly string Value;

        /// <summary>
        /// Leaves the value as an empty string when no argument is passed.
        /// </summary>
        public AssemblySupportUrl() : this(string.Empty) {
        }

        public AssemblySupportUrl(string supportUrl) {
            this.Value = supportUrl;
        }

        public string SupportUrl {
            get { return this.Value; }
        }

        public override string ToString() {
            return SupportUrl;
        }
    }
}
