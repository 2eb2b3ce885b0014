// Replacement for the SQL parser library QP5 (not served): only the members the parts call.
using System.Xml;

namespace Quest.QP5
{
    public partial class Chunk
    {
        /// <summary>Whether the statement is one the parser understands (not a comment or unknown text).</summary>
        public bool CanBeParsed
        {
            get { return ChunkType != ChunkTypes.Unknown && ChunkType != ChunkTypes.Comment && ChunkType != ChunkTypes.Empty && ChunkType != ChunkTypes.Blank; }
        }

        public int MessageCount { get { return Messages == null ? 0 : Messages.Count; } }

        /// <summary>The parse tree as XML: PARSEINFO with the statement's CHUNK.</summary>
        public XmlDocument ParseInfo()
        {
            var doc = new XmlDocument();
            var root = doc.AppendChild(doc.CreateElement("PARSEINFO"));
            var tree = _root.Element;
            if (tree != null)
                foreach (var child in tree.Elements())
                {
                    var imported = new XmlDocument();
                    imported.LoadXml(child.ToString());
                    root.AppendChild(doc.ImportNode(imported.DocumentElement, true));
                }
            return doc;
        }

        public XmlDocument ParseInfo(ParseInfoFlag flags) { return ParseInfo(); }
    }
}
