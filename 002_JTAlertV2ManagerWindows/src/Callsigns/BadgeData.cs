/*
 * Holds a badge's optional text, background and foreground strings, plus its shape and animation
 * setting.
 */
namespace JTAlertV2.Manager.Windows.Callsigns;

public class BadgeData
{
	public string? Text { get; set; }

	public string? Background { get; set; }

	public string? Foreground { get; set; }

	public BadgeShape Shape { get; set; }

	public AnimateType Animate { get; set; }
}
