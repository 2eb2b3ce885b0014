// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Text.RegularExpressions;

namespace Quest.Toad.Util
{
    public static partial class Global
    {
        /// <summary>Whether opening a connection opens its documents (off while a script runs).</summary>
        public static bool CreateConnectionDocumentsEnabled { get; set; } = true;

        /// <summary>The XML with its mapped-drive paths made UNC (no mapped drives here: unchanged).</summary>
        public static string UpdateUNCPathsForXmlFragment(string xml)
        {
            return xml;
        }

        /// <summary>The XML with its mapped-drive paths made UNC; the encoding is the one the text is written in.</summary>
        public static string UpdateUNCPathsForXmlFragment(string xml, System.Text.Encoding encoding)
        {
            return xml;
        }
    }
}
