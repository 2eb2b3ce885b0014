// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Parser
{
    public static class ParserChunkExtensions
    {
        /// <summary>Releases a chunk (its parse tree) when it is disposable; chunks here hold nothing to release.</summary>
        public static void Dispose(this IParserChunk chunk) { var d = chunk as System.IDisposable; if (d != null) d.Dispose(); }
    }
}
