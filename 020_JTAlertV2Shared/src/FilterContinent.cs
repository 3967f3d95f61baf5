#nullable enable

namespace JTAlertV2.Shared;

public enum FilterContinent
{
    /// <summary>
    /// ALL means no continent filter; the other values are two-letter continent codes.
    /// </summary>
    ALL,
    AF, // Africa
    AN, // Antarctica
    AS, // Asia
    EU, // Europe
    NA, // North America
    OC, // Oceania
    SA, // South America
}
