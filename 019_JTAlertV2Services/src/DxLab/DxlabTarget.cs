namespace JTAlertV2.Services.DxLab
{
    /// <summary>
    /// Numbered from 1, so the default value 0 matches no target.
    /// </summary>
    public enum DxlabTarget
    {
        DXK = 1,
        SC = 2,
        PF = 3,
        DXV = 4,

        // The names the 002 windows send under (LaunchCheck is their DXKeeper menu's target).
        DXKeeper = DXK,
        LaunchCheck = DXK,
        Pathfinder = PF,
        DXView = DXV,
        DxView = DXV,
    }
}
