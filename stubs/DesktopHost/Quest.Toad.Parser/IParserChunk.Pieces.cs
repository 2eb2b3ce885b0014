// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;

namespace Quest.Toad.Parser
{
    public partial interface IParserChunk
    {
        /// <summary>The statement's parsable pieces.</summary>
        IEnumerable<Quest.QP5.IParsable> Pieces { get; }
    }
}
