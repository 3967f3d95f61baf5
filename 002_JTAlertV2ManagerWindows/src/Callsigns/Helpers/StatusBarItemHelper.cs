namespace JTAlertV2.Manager.Windows.Callsigns.Helpers;

/// <summary>
/// Helpers the callsigns status bar imports statically (MainStatusBar); none is called yet.
/// </summary>
public static class StatusBarItemHelper
{
}
