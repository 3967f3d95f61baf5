using System.Runtime.CompilerServices;

namespace GALNONIX.Core {
    public static class MethodName {
        /// <summary>
        /// The name of the calling method (or the name given), for log lines.
        /// </summary>
        public static string Show([CallerMemberName] string name = "") {
            return name;
        }
    }
}
