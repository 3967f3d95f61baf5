using System.Diagnostics;
using System.Reflection;

namespace JTAlertV2.Manager.Windows.About;

/// <summary>
/// Version of the running program, read from its executable as "major.minor.build", as the other
/// windows show it.
/// </summary>
public static class Version
{
    public static string AppVersion
    {
        get
        {
            FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly()!.Location);
            return $"{fvi.ProductMajorPart}.{fvi.ProductMinorPart}.{fvi.ProductBuildPart}";
        }
    }
}
