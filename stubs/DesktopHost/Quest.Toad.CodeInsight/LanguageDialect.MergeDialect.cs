// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Xml;

namespace Quest.Toad.CodeInsight
{
    public partial class LanguageDialect
    {
        /// <summary>Adds a database's own dialect definitions to the base definition (its elements appended under the root).</summary>
        protected void MergeDialect(XmlDocument dialect)
        {
            if (dialect == null || dialect.DocumentElement == null) return;
            if (Definition == null || Definition.DocumentElement == null) { Definition = dialect; return; }
            foreach (XmlNode node in dialect.DocumentElement.ChildNodes)
                Definition.DocumentElement.AppendChild(Definition.ImportNode(node, true));
        }
    }
}
