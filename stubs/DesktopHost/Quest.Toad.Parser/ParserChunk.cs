// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Parser
{
    /// <summary>A chunk of a parsed script (the statement kind a parser's chunks are read as), with the parser's chunk.</summary>
    public partial interface ParserChunk : IParserChunk
    {
        Quest.QP5.Chunk Chunk { get; }
    }
}
