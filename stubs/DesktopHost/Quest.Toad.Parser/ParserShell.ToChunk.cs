// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.QP5;

namespace Quest.Toad.Parser
{
    public partial class ParserShell
    {
        /// <summary>The QP5 statement a parser chunk stands for (what a special execution context carries); null for another kind of chunk.</summary>
        public static Chunk ToChunk(IParserChunk chunk)
        {
            ChunkWrapper wrapper = chunk as ChunkWrapper;
            if (wrapper != null)
                return wrapper.Chunk;
            return (object)chunk as Chunk;
        }
    }
}
