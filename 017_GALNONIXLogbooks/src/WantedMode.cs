/*
 * Eight mode keys, the same set as WantedList's mode slots, numbered from Any = 0.
 */
namespace GALNONIX.Logbooks
{
    public enum WantedMode
    {
        Any,
        Digital,
        FT4,
        FT8,
        JT9,
        JT65,
        MSK144,
        QRA64
    }
}
