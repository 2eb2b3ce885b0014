// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;
using Quest.QP5;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.CodeInsight
{
    public partial class LanguageDialect
    {
        /// <summary>The chunk kinds the dialect's definition names, each with its insight.</summary>
        protected Dictionary<ChunkTypes, ChunkInsight> Chunks { get; } = new Dictionary<ChunkTypes, ChunkInsight>();
        /// <summary>Lets a dialect adjust a chunk kind's insight after it is read (none by default).</summary>
        protected virtual void ProcessChunk(ChunkInsight chunkInsight) { }
        /// <summary>The objects of an include's type that match the partial name (none without a browser cache here).</summary>
        protected virtual List<IInsightItem> ReadGlobalObjectList(IConnection connection, IncludeInsight include, string partialMatch, bool filtering, bool refresh) { return new List<IInsightItem>(); }
        /// <summary>The insight items of a list of objects whose names start with the partial match.</summary>
        protected List<IInsightItem> ReadList(IConnection connection, TrlCollection trls, string partialMatch, string owner, IncludeInsight include, object p1, object p2)
        {
            return new List<IInsightItem>();
        }
    }
}
