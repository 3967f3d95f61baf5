namespace JTAlertV2.Manager.Windows.Models;

/// <summary>
/// File details of a program executable as the about window lists them.
/// </summary>
public class ExeProperties
{
    public string FileName { get; set; } = string.Empty;
    public string FileVersion { get; set; } = string.Empty;
    public string ProductName { get; set; } = string.Empty;
}
