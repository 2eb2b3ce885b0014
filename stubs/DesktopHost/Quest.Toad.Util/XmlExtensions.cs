// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Xml;

namespace Quest.Toad.Util
{
    /// <summary>XmlUtil's helpers in extension form (element.SetElement(...), doc.TryGetElement(...)).</summary>
    public static partial class XmlExtensions
    {
        public static XmlElement SetElement(this XmlElement parent, string name, string value)
        {
            return XmlUtil.SetElement(parent, name, value);
        }

        public static bool TryGetElement(this XmlNode doc, string xpath, ref string value)
        {
            return XmlUtil.TryGetElement(doc, xpath, ref value);
        }
    }
}
