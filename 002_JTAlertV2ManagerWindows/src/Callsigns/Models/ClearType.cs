/*
 * Events that can trigger clearing, where None, valued zero, is the default.
 */
namespace JTAlertV2.Manager.Windows.Callsigns.Models;

public enum ClearType { None, NewPeriod, DecodesCleared, BandChange, ModeChange}
