/*
 * Declares an empty class whose only member is a parameterless constructor.
 */
using MySql.Data.MySqlClient;

namespace GALNONIX.Logbooks.Log4OM2.MySQL
{
    public class LogLib
    {
        public LogLib()
        {
        }
    }
}
