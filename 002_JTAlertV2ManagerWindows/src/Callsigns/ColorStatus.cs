/*
 * Plain settings object holding colour strings for a border, three alert levels, low-confidence
 * decodes and a badge; unlike SampleColorStatus it raises no change notifications, so bindings are
 * not told of later edits.
 */
using System.Windows.Media;

namespace JTAlertV2.Manager.Windows.Callsigns;
public class ColorStatus
{
    /// <summary>
    /// Color.ToString yields #AARRGGBB text, e.g. Silver gives #FFC0C0C0 and Transparent gives
    /// #00FFFFFF, so every default is a string in that form.
    /// </summary>
    public string Border { get; set; } = Colors.Silver.ToString();
    public string Alert1Foreground { get; set; } = Colors.Black.ToString();
    public string Alert1Background { get; set; } = Colors.White.ToString();
    public string Alert2Foreground { get; set; } = Colors.Black.ToString();
    public string Alert2Background { get; set; } = Colors.White.ToString();
    public string Alert3Foreground { get; set; } = Colors.Black.ToString();
    public string Alert3Background { get; set; } = Colors.White.ToString();
    public string LowConfidenceForeground { get; set; } = Colors.Black.ToString();
    public string LowConfidenceBackground { get; set; } = Colors.White.ToString();
    public string BadgeForeground { get; set; } = Colors.Transparent.ToString();
    public string BadgeBackground { get; set; } = Colors.Transparent.ToString();
}
