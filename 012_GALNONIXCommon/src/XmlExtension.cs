/*
 * Turns any value into indented XML text with XmlSerializer and returns an empty string for null.
 */
namespace GALNONIX.Common
{
    using System.IO;
    using System.Xml;
    using System.Xml.Serialization;

    public static class XmlExtension
    {
        public static string Serialize<T>(this T value)
        {
            if (value == null)
                return string.Empty;
            // The serializer is built for the static type T, not the value's runtime type.
            var serializer = new XmlSerializer(typeof(T));
            using (var stringWriter = new StringWriter())
            using (var xmlWriter = XmlWriter.Create(stringWriter, new XmlWriterSettings { Indent = true }))
            {
                serializer.Serialize(xmlWriter, value);
                return stringWriter.ToString();
            }
            
        }
    }
}
