/*
 * Declares a class whose only member is an empty parameterless constructor.
 */
using GALNONIX.Common.Strings;


namespace GALNONIX.Logbooks
{
    public class LogConfig
    {
        public LogConfig()
        {

        }
    }
}
