// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Xml;

namespace Quest.Toad.Util
{
    public static partial class XmlUtil
    {
        public static void SetAttribute(XmlNode node, string name, string value)
        {
            XmlAttribute attribute = node.Attributes[name];
            if (attribute == null)
            {
                attribute = node.OwnerDocument.CreateAttribute(name);
                node.Attributes.Append(attribute);
            }
            attribute.Value = value;
        }
    }
}
