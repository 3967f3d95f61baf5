namespace JTAlertV2.Services.DxLab
{
    /// <summary>
    /// Numbered from 1, so the default value 0 matches no command.
    /// </summary>
    public enum DxlabCommandType
    {
        Lookup = 1,
        RotateSP = 2,
        RotateLP = 3,
        PostSpot = 4,

        // The name the 002 callsign windows send a lookup under.
        FindCall = Lookup
    }
}
