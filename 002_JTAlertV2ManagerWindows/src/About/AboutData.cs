using System.Runtime.InteropServices;
using JTAlertV2.Manager.Windows.Models;
using JTAlertV2.Shared;

namespace JTAlertV2.Manager.Windows.About;

public class AboutData
{
    #region Public Properties

    public ExeProperties ExeProps { get; set; }
    /// <summary>
    /// Read from the running .NET runtime on each access, so it has no setter.
    /// </summary>
    public string Runtime => RuntimeInformation.FrameworkDescription;
    public string Status { get; set; }
    public string Copyright { get; set; } = JTAlertV2.Core.Constants.AppCopyright;
    public string? License { get; set; }
    public JTAppType JTAppType { get; set; }
    public int Instance { get; set; }
    public AssemblyInfo Assembly { get; set; }

    #endregion
}
