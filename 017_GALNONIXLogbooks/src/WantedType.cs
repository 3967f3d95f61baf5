/*
 * Nine wanted categories, one for each list held in WantedLists.
 */
namespace GALNONIX.Logbooks
{
    public enum WantedType
    {
        Cnty,
        Cont,
        CqZone,
        Dxcc,
        Grid,
        MthonDxcc,
        MthonZone,
        Prefix,
        State
    }
}
