/*
 * Adds an XmlNode extension that returns a named attribute's value, or the given default (empty
 * string unless passed) when the attribute is absent.
 */
using System.Xml;

namespace System.Xml
{
    public static class XmlExtensions
    {
        public static string GetAttributeValue(this XmlNode node, string name, string defaultValue = "")
        {
            XmlAttribute attr1 = node.Attributes[name];
            if (attr1 == null)
            {
                return defaultValue;
            }
            return attr1.Value;
        }

    }
}
