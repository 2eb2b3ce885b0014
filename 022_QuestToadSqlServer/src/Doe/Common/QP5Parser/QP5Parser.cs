using System.Xml;
using System.Xml.Linq;
using Quest.QP5;

namespace Quest.Toad.SqlServer.Doe.Common.QP5Parser
{
    /// <summary>Parses T-SQL text with the QP5 parser: the parse tree of the first statement of a script.</summary>
    public static class QP5Parser
    {
        /// <summary>The parse tree (PARSEINFO XML) of the first statement the parser can read; null when there is none.</summary>
        public static XmlDocument GetFirstChunkXmlDocument(string script, ParseInfoFlag flags)
        {
            if (string.IsNullOrEmpty(script))
                return null;
            using (Shell shell = new Shell(Language.SqlServer))
            {
                shell.ChunkTerminator = ";";
                foreach (Chunk chunk in shell.Chunks(script, ParseInfoVersion.Current, flags))
                {
                    if (chunk.CanBeParsed)
                        return chunk.ParseInfo(flags);
                }
            }
            return null;
        }

        public static XElement ConvertToElement(XmlDocument document)
        {
            if (document == null || document.DocumentElement == null)
                return null;
            return XElement.Parse(document.DocumentElement.OuterXml);
        }
    }
}
