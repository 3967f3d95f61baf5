/*
 * An empty class whose constructor does nothing.
 */
namespace GALNONIX.Logbooks
{
    public class HRDv5Lib
    {
        public HRDv5Lib()
        {

        }
    }
}
