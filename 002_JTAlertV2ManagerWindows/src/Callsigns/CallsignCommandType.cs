namespace JTAlertV2.Manager.Windows.Callsigns;

/// <summary>
/// What the Manager is asked to do with a call from the callsign menus (CallsignCommandMessage).
/// </summary>
public enum CallsignCommandType
{
    QsoHistory,
    QrzBrowse,
    AddWanted1,
    AddWanted2,
    AddWanted3,
    DelWanted,
    AddIgnored,
    DelIgnored,
    AddTempIgnored,
    DelTempIgnored,
    CopyCall,
    CopyDF,
    TextMessage
}
