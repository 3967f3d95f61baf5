/*
 * Declares a public class with no members and no behaviour.
 */
namespace GALNONIX.Logbooks.Log4OM2.SQLite
{
    public class LogConfig
    {
    }
}
