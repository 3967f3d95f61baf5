namespace JTAlertV2.Manager.Windows.About;

/// <summary>
/// The timed event the about window holds for its next alert display (ShowNextAlertTimedEvent);
/// it carries no data of its own yet.
/// </summary>
public class TriggeredTimedEvent
{
}
