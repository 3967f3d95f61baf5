namespace JTAlertV2.Manager.Windows.Callsigns.Models;

// This is the order of display
public enum CountryNameType { Default, B4Date, VhfGrid }
