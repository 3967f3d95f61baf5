using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace GALNONIX.Common
{
    public static class ReflectionHelper
    {
        /// <summary>
        /// Property name to [Description] text for every public property of the type; a property
        /// without the attribute maps to an empty string.
        /// </summary>
        public static Dictionary<string, string> GetDescriptionAttributes(Type type)
        {
            var descriptions = new Dictionary<string, string>();

            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(type))
            {
                descriptions[property.Name] = property.Description ?? string.Empty;
            }

            return descriptions;
        }

        /// <summary>
        /// The description of the named property, or an empty string when the name is unknown.
        /// </summary>
        public static string DiscriptionValue(Dictionary<string, string> descriptions, string propertyName)
        {
            return descriptions.TryGetValue(propertyName, out var description) ? description : string.Empty;
        }
    }
}
