namespace JTAlertV2.Manager.Windows.Callsigns.Models;

/// <summary>
/// ToString returns Name, so a list showing this type without a template displays Name.
/// </summary>
public class BandTypeModel
{
    public BandType Value { get; set; }
    public string Name { get; set; } = string.Empty;

    public override string ToString() => Name;
}
