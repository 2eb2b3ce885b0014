using System;
using Quest.Toad.Trl;

namespace Quest.Toad.SqlServer.LiveCache
{
    /// <summary>The cached rows of a database's function list.</summary>
    [Serializable]
    public class UdfListCache : SqlServerListCache
    {
        public UdfListCache(ITrl trl, object data)
            : base(trl, data)
        {
        }
    }
}
