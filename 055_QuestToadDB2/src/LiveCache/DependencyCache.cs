using Quest.Toad.Cache;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.LiveCache
{
    /// <summary>
    /// The cached "uses" and "used by" lists of a dependency node, kept under the node's location
    /// like any object cache, so changing or dropping the object drops them.
    /// </summary>
    public class DependencyCache : DBObjectLiveCache
    {
        public DependencyCache(ITrl trl, object data) : base(trl, data) { }

        /// <summary>A cache whose node reads its lists with the given number of queries.</summary>
        public DependencyCache(ITrl trl, object data, int queryCount) : base(trl, data)
        {
            QueryCount = queryCount;
        }

        /// <summary>How many queries the node's lists come from (0 when not given).</summary>
        public int QueryCount { get; private set; }
    }
}
