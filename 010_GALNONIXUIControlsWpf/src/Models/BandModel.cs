/*
 * Pairs an integer index with a display string, and ToString returns the string for display.
 */
namespace GALNONIX.UIControls.Wpf.Models;

public class BandModel
{
    public int Index { get; set; }
    public string Value { get; set; }

    public BandModel (int index, string value)
    {
        this.Index = index;
        this.Value = value;
    }

    public override string ToString () => this.Value;
}
