// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Xml.Linq;
using Quest.QP5;

namespace Quest.Toad.Parser
{
    /// <summary>The parse tree of a statement as LINQ to XML.</summary>
    public static class ParseInfoExtensions
    {
        public static XDocument XParseInfo(this IParserChunk chunk) { return ToX(chunk.ParseInfo()); }
        public static XDocument XParseInfo(this IParserChunk chunk, ParseInfoFlag flags) { return ToX(chunk.ParseInfo(flags)); }
        public static XDocument XParseInfo(this IParsable parsable, ParseInfoFlag flags) { return ToX(parsable.ParseInfo(flags)); }

        private static XDocument ToX(System.Xml.XmlDocument doc)
        {
            return doc == null || doc.DocumentElement == null ? new XDocument() : XDocument.Parse(doc.OuterXml);
        }
    }
}
