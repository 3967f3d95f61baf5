using System;
using System.Linq;
using System.Xml.Linq;

namespace GALNONIX.Common.Strings
{
    public static class XmlLib
    {
        /// <summary>
        /// The text of the first element named element (inside the first element named parent,
        /// when given); names match without namespace or case. Empty when absent.
        /// </summary>
        public static string GetValue(string xml, string element, string parent = null)
        {
            XElement root = XDocument.Parse(xml).Root;
            if (root == null) return string.Empty;

            if (!string.IsNullOrEmpty(parent))
            {
                root = root.DescendantsAndSelf().FirstOrDefault(e => IsNamed(e, parent));
                if (root == null) return string.Empty;
            }

            return root.Descendants().FirstOrDefault(e => IsNamed(e, element))?.Value ?? string.Empty;
        }

        private static bool IsNamed(XElement e, string name)
        {
            return string.Equals(e.Name.LocalName, name, StringComparison.OrdinalIgnoreCase);
        }
    }
}
