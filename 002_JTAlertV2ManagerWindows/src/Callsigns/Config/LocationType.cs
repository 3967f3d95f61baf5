/*
 * Location kinds from continent down to grid and zones, with None as the default.
 */
namespace JTAlertV2.Manager.Windows.Callsigns.Config;

public enum LocationType { None, Continent, Country, State, Grid, ItuZone, CqZone}
