/*
 * Adds a persistent cache level under an object node that has no children. Reads try the in-memory
 * cache first. On a miss they load from OdbcPersistentCache, keyed by Location, and put the result
 * back into memory through base.CacheData, so the reload is not written to disk again. Writes go
 * to both levels, and invalidation deletes the file before clearing memory.
 */
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.Trl;
using Quest.Toad.DatabaseBrowser;
using Quest.Toad.Util.Iterators;
using Quest.Toad.Cache;
using Quest.Toad.Cache.Persistent;
using Quest.Toad.Filter;
using Quest.Toad.LiveCache;
using Quest.Toad.UserFunctions;
using System.Data.OleDb;
using Quest.Toad.Odbc.LiveCache;
using Quest.Toad.Util.Precompiled;

namespace Quest.Toad.Odbc.Trl
{
	public class OdbcCachedObjectTrl : ObjectTrl
	{
		public OdbcCachedObjectTrl(string trl, IConnection conn) : base (trl, conn)
		{
		}

		public override TrlCollection GetTrls() 
		{
			return new TrlCollection();
		}

		protected override object GetCacheData(bool filtered)
		{
			object data = base.GetCacheData(filtered);
			if (data==null)
			{
				data = GetPersistentData(this);
				if (data!=null)
					base.CacheData(data);
			}
			return data;
		}

		public override void CacheData(object data)
		{
			base.CacheData(data);
			CachePersistentData(this, data);
		}

		internal static void CachePersistentData(ITrl trl, object data)
		{
			if (data==null)
				return;

			OdbcPersistentCache.CachePersistentData(trl.Location, data);
		}

		internal static object GetPersistentData(ITrl trl)
		{
			return OdbcPersistentCache.GetPersistentData(trl.Location);
		}

		public override void InvalidateCache()
		{
			OdbcPersistentCache.DeleteCacheFile(Location);
			base.InvalidateCache();
		}

	}
}
