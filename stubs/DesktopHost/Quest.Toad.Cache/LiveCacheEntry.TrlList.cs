// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Runtime.CompilerServices;
using Quest.FastData;
using Quest.Toad.Trl;

namespace Quest.Toad.Cache
{
    public partial class LiveCacheEntry
    {
        private readonly ConditionalWeakTable<FastTable, TrlCollection> _lists = new ConditionalWeakTable<FastTable, TrlCollection>();

        /// <summary>The node list made earlier from the result table, if any.</summary>
        public TrlCollection GetTrlList(FastTable table) { TrlCollection list; return table != null && _lists.TryGetValue(table, out list) ? list : null; }

        /// <summary>Keeps the node list made from the result table.</summary>
        public void SetTrlList(FastTable table, TrlCollection list) { if (table == null) return; _lists.Remove(table); _lists.Add(table, list); }
    }
}
