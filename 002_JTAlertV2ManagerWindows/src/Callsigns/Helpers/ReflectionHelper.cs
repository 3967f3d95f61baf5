/*
 * Reads or writes a public property by name through reflection. If the object has no such
 * property, the read returns null and the write does nothing.
 */
using System.Reflection;

namespace JTAlertV2.Manager.Windows.Callsigns.Helpers
{
    public static class ReflectionHelper
    {
        #region Public methods.

        public static object? GetPropertyValue(object o, string propertyName )
        {
            PropertyInfo? type = o.GetType().GetProperty(propertyName);
            return type?.GetValue(o, null);
        }

        public static void SetPropertyValue(object o, string propertyName,
                                            object? value )
        {
            PropertyInfo? type = o.GetType().GetProperty(propertyName);
            type?.SetValue(o, value, null);
        }

        #endregion Public methods.
    }
}
