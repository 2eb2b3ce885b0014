// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.Parser
{
    /// <summary>A chunk holds the parser's resources for its statement until it is disposed.</summary>
    public partial interface IParserChunk : IDisposable
    {
    }
}
