/*
 * Marker class in GALNONIX.Logbooks; its public constructor does nothing.
 */
namespace GALNONIX.Logbooks {
    public class HRDv6Lib {
        public HRDv6Lib() {}
    }
}
