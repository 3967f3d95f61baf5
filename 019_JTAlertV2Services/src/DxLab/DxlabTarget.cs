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
    }
}
