// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;

namespace Quest.Toad.Util
{
    /// <summary>Small helpers over System.Xml used by saved settings and connections.</summary>
    public static partial class XmlUtil
    {
        public static XmlElement SetElement(XmlElement parent, string name, string value)
        {
            XmlElement e = parent[name];
            if (e == null)
            {
                e = parent.OwnerDocument.CreateElement(name);
                parent.AppendChild(e);
            }
            e.InnerText = value ?? string.Empty;
            return e;
        }

        public static bool TryGetElement(XmlNode doc, string xpath, ref string value)
        {
            XmlNode n = doc.SelectSingleNode(xpath);
            if (n == null) return false;
            value = n.InnerText;
            return true;
        }

        public static string GetElement(XmlNode doc, string xpath, string defaultValue)
        {
            string s = null;
            return TryGetElement(doc, xpath, ref s) ? s : defaultValue;
        }
    }
}
