// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;

namespace Quest.Toad.CodeInsight
{
    public partial class ChunkInsight
    {
        /// <summary>The objects code completion offers in the statement when no context narrows them, in order.</summary>
        public List<IncludeInsight> DefaultInclude { get; } = new List<IncludeInsight>();
    }
}
