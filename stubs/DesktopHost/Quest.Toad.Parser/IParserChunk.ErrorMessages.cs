// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Parser
{
    public partial interface IParserChunk
    {
        /// <summary>Whether the parser reported errors for the statement.</summary>
        bool HasErrorMessages { get; }
    }
}
