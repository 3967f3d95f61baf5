namespace JTAlertV2.Manager.Windows.Callsigns.Models;

/// <summary>
/// A band group (Low to High) and the distance from which a call on it counts.
/// </summary>
public class RangeLimit
{
    public string Title { get; set; } = string.Empty;
    public int MinDistance { get; set; }
    public BandType Low { get; set; }
    public BandType High { get; set; }
}
