/*
 * Answers platform questions by comparing Environment.OSVersion.Platform with PlatformID values,
 * and detects Mono by probing for the Mono.Runtime type; the IsMono* helpers combine that probe
 * with one platform check.
 */
using System;

namespace GALNONIX.Common
{
    public static class EnvironmentLib
    {
        public static bool IsWin32NT()
        {
            return Environment.OSVersion.Platform == PlatformID.Win32NT; ;
        }

        public static bool IsUnix()
        {
            return Environment.OSVersion.Platform == PlatformID.Unix;
        }

        public static bool IsMacOSX()
        {
            return (Environment.OSVersion.Platform == PlatformID.MacOSX);
        }

        /// <summary>
        /// Returns true if the current runtime is Mono
        /// </summary>
        /// <returns>True for Mono; False for MS .NET</returns>
        public static bool IsMono()
        {
            // Type.GetType returns null instead of throwing when the name cannot be resolved, so
            // this only tests whether that type exists in the running process.
            return Type.GetType("Mono.Runtime") != null;
        }

        public static bool IsMonoWin32NT()
        {
            return IsMono() && IsWin32NT();
        }

        public static bool IsMonoUnix()
        {
            return IsMono() && IsUnix();
        }

        public static bool IsMonoMacOSX()
        {
            return IsMono() && IsMacOSX();
        }
    }
}
