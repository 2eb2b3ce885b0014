// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;
using Quest.QP5;

namespace Quest.Toad.CodeInsight
{
    /// <summary>What code insight knows about a kind of chunk: its chunk types and the objects it starts defining.</summary>
    public partial class ChunkInsight
    {
        public List<ChunkTypes> ChunkTypes { get; } = new List<ChunkTypes>();
        public List<ObjectInsight> StartObjectDefinition { get; } = new List<ObjectInsight>();
    }
}
