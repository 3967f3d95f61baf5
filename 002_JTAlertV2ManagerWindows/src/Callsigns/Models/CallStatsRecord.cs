/*
 * Holds a count, a called count and low/high bounds for dB and DT values.
 */
namespace JTAlertV2.Manager.Windows.Callsigns.Models;

public class CallStatsRecord()
{
    public int Count { get; set; }
    public int CalledCount { get; set; }
    /// <summary>
    /// Each low bound starts at 999 and each high bound at -999, so an untouched record has low
    /// greater than high.
    /// </summary>
    public int DbLow { get; set; } = 999;
    public int DbHigh { get; set; } = -999;
    public double DtLow { get; set; } = 999;
    public double DtHigh { get; set; } = -999;
}
