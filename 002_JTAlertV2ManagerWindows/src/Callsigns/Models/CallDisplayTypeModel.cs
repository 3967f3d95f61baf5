/*
 * Holds a CallDisplayType value with its name and description, both starting empty rather than
 * null.
 */
namespace JTAlertV2.Manager.Windows.Callsigns.Models;

public class CallDisplayTypeModel()
{
    public CallDisplayType Value { get; set; }
    public string Name { get; set; } = string.Empty;
    public string Description { get; set; } = string.Empty;
}
