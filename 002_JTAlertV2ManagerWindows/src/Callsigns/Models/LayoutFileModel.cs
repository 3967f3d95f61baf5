namespace JTAlertV2.Manager.Windows.Callsigns.Models;

/// <summary>
/// One layout file in the layout picker; a blank model stands for "no layout".
/// </summary>
public class LayoutFileModel
{
    public string ShortName { get; set; } = string.Empty;
    public string LongName { get; set; } = string.Empty;
    public string Path { get; set; } = string.Empty;

    public override string ToString() => ShortName;
}
