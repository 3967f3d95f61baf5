/*
 * Continent choices for filtering activity; ALL is the default value of the enum.
 */
namespace JTAlertV2.Manager.Windows.Activity
{
    public enum FilterContinent
    {
        ALL,
        AF,
        AN,
        AS,
        EU,
        NA,
        OC,
        SA
    }
}
