// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Xml.Linq;

namespace Quest.Toad.ExplainPlan
{
    /// <summary>Helpers of the explain plan viewers.</summary>
    public static partial class CommonExplainUtils
    {
        /// <summary>The XML text indented (text that is not XML is handed back unchanged).</summary>
        public static string FormatXML(string xml)
        {
            if (string.IsNullOrEmpty(xml)) return xml;
            try { return XElement.Parse(xml).ToString(); }
            catch (System.Xml.XmlException) { return xml; }
        }
    }
}
