namespace JTAlertV2.Manager.Windows.Callsigns.Models;

// Note: same order as JTAlert v2
public enum SubPanelOrientation { Horizontal = 1, Vertical = 2 }
