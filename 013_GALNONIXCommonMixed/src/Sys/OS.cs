using System.Runtime.InteropServices;

namespace GALNONIX.Common.Mixed.Sys;

public static class OS
{
    /// <summary>
    /// The running operating system, e.g. "Microsoft Windows 10.0.19045".
    /// </summary>
    public static string OSDescription()
    {
        return RuntimeInformation.OSDescription;
    }

    /// <summary>
    /// The operating system's processor architecture: X86, X64, Arm or Arm64.
    /// </summary>
    public static string OSArchitecture()
    {
        return RuntimeInformation.OSArchitecture.ToString();
    }
}
