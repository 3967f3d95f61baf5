/*
 * Holds seven mode on/off flags, all on by default. The ObservableProperty attribute generates
 * notifying properties such as ModeFT8 in this partial class. ToString joins the enabled mode
 * names in a fixed order with commas.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JTAlertV2.Shared;

public partial class ActivityModesState : ObservableObject
{
    [ObservableProperty] private bool modeFT8 = true;
    [ObservableProperty] private bool modeFT4 = true;
    [ObservableProperty] private bool modeFT2 = true;
    [ObservableProperty] private bool modeJT9 = true;
    [ObservableProperty] private bool modeJT65 = true;
    [ObservableProperty] private bool modeFST4 = true;
    [ObservableProperty] private bool modeQ65 = true;

    public override string ToString()
    {
        var sb = new System.Text.StringBuilder();

        if (ModeFT8)
        {
            sb.Append("FT8,");
        }

        if (ModeFT4)
        {
            sb.Append("FT4,");
        }

        if (ModeFT2)
        {
            sb.Append("FT2,");
        }

        if (ModeJT9)
        {
            sb.Append("JT9,");
        }

        if (ModeJT65)
        {
            sb.Append("JT65,");
        }

        if (ModeFST4)
        {
            sb.Append("FST4,");
        }

        if (ModeQ65)
        {
            sb.Append("Q65,");
        }

        // Drops the trailing comma, so FT8 and Q65 alone give "FT8,Q65". With none enabled it
        // returns an empty string.
        if (sb.Length > 0)
        {
            return sb.ToString().Remove(sb.Length - 1);
        }

        return string.Empty;
    }
}
