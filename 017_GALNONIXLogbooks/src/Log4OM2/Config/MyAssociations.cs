/*
 * Carries no data: it has only an empty parameterless constructor.
 */
namespace GALNONIX.Logbooks.Log4OM2.Config
{
    public class MyAssociations
    {
        public MyAssociations()
        {
        }
    }
}
