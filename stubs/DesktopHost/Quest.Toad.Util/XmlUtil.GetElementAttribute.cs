// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Xml;

namespace Quest.Toad.Util
{
    public static partial class XmlUtil
    {
        /// <summary>An attribute of an element, or an empty string when the element or the attribute is missing.</summary>
        public static string GetElementAttribute(XmlNode node, string attributeName)
        {
            if (node == null || node.Attributes == null)
                return string.Empty;
            XmlAttribute attribute = node.Attributes[attributeName];
            return attribute == null ? string.Empty : attribute.Value;
        }
    }
}
