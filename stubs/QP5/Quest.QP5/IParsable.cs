// Replacement for the SQL parser library QP5 (not served): a parsed piece of a script (a chunk or a statement within it).
using System.Xml;

namespace Quest.QP5
{
    public partial interface IParsable
    {
        ChunkTypes ChunkType { get; }
        XmlDocument ParseInfo(ParseInfoFlag flags);
    }
}
