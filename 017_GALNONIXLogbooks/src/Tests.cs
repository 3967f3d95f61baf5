/*
 * Declares a class whose only member is an empty parameterless constructor.
 */
using GALNONIX.Common.DB;

namespace GALNONIX.Logbooks
{
    public class Tests
    {
        public Tests() { }
    }
}
