/*
 * Attaches a commit-hash string to an assembly and hands it back unchanged through CommitHash and
 * ToString; no format is checked.
 */
using System;

namespace GALNONIX.Core.Assembly {
    [AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
    public sealed class AssemblyCommitHash : Attribute {
        private readonly string Value;

        /// <summary>
        /// The parameterless form stores an empty string.
        /// </summary>
        public AssemblyCommitHash() : this(string.Empty) {
        }

        public AssemblyCommitHash(string commitHash) {
            this.Value = commitHash;
        }

        public string CommitHash {
            get { return this.Value; }
        }

        public override string ToString() {
            return CommitHash;
        }
    }
}
