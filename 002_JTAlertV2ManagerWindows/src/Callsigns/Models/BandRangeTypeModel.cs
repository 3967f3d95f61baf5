/*
 * Pairs a BandRangeType value with a display name, and ToString returns that name.
 */
namespace JTAlertV2.Manager.Windows.Callsigns.Models;

public class BandRangeTypeModel()
{
    public BandRangeType Value { get; set; }
    public string Name { get; set; } = string.Empty;

    public override string ToString()
    {
        return Name;
    }
}
