using System;
using Quest.Toad.Cache;
using Quest.Toad.Trl;

namespace Quest.Toad.SqlServer.LiveCache
{
    /// <summary>
    /// The cached rows of a SQL Server object list, kept under the list's TRL so a change of an
    /// object in it drops the list.
    /// </summary>
    [Serializable]
    public class SqlServerListCache : DBObjectLiveCache
    {
        public SqlServerListCache(ITrl trl, object data)
            : base(trl, data)
        {
        }
    }
}
