using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.SqlServer.Trl
{
    /// <summary>
    /// A SQL Server tab node: runs its registered query (with SqlParameter values) on the
    /// connection and hands the rows to the control its callback builds.
    /// </summary>
    public class SSShowTrl : ShowTrl
    {
        public SSShowTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
        }

        public SSShowTrl(string trl, IConnection conn, ShowTrlCallback showCallback)
            : base(trl, conn, showCallback)
        {
        }

        private DBObjectLiveCache _liveCache;

        /// <summary>The tab's rows as kept in the live cache (what EncapsulateData wraps them in).</summary>
        protected new DBObjectLiveCache GetLiveCache()
        {
            object data = Data;
            if (_liveCache == null || !ReferenceEquals(_liveCache.Data, data))
                _liveCache = EncapsulateData(data) as DBObjectLiveCache ?? new DBObjectLiveCache(this, data);
            return _liveCache;
        }
    }
}
