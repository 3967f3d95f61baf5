namespace GALNONIX.CommonControls.Models
{
    /// <summary>
    /// The three segments of TriButtonGroup; Off is the default state.
    /// </summary>
    public enum TriButtonState
    {
        Off,
        On,
        Pause
    }

    /// <summary>
    /// Side of TriButtonGroup on which its label is placed; Top is the default.
    /// </summary>
    public enum LabelPlacement
    {
        Top,
        Bottom,
        Left,
        Right
    }
}
