// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Xml;

namespace Quest.Toad.Util
{
    public static partial class XmlUtil
    {
        /// <summary>Reads a true/false element; false (and the value left as it was) when missing or not a boolean.</summary>
        public static bool TryGetElement(XmlNode doc, string xpath, ref bool value)
        {
            string s = null;
            bool parsed;
            if (!TryGetElement(doc, xpath, ref s) || !bool.TryParse(s, out parsed))
                return false;
            value = parsed;
            return true;
        }
    }
}
