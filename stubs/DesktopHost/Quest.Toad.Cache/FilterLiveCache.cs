// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Trl;

namespace Quest.Toad.Cache
{
    /// <summary>A cached object list that the browser filter is applied to.</summary>
    public partial class FilterLiveCache : DBObjectLiveCache
    {
        public FilterLiveCache(ITrl trl, object data) : base(trl, data) { }
    }
}
