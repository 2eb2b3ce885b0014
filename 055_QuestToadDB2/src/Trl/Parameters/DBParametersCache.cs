/*
 * When invalidated, clears the live-cache entry at this path plus "/ALL" and, if data is held,
 * invalidates each per-node child of the owning DBParametersTrl.
 */
using System;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.Parameters
{
	[Serializable]
	public sealed class DBParametersCache : SimpleObjectCache
	{
		private IConnection conn;
		public DBParametersCache(ITrl trl, object data) : base(trl, data)
		{
			conn = trl.Connection;
		}

		public override void InvalidateCache(bool update)
		{
			global::Quest.Toad.Cache.LiveCache.InvalidateCache(TrlPath + "/ALL", update);
			if (HasData)
			{
				DBParametersTrl dbParametersTrl = Trl as DBParametersTrl;
				if (dbParametersTrl != null)
				{
					// GetTrls builds new per-node trls on each call, and each one's
					// InvalidateCache is called in turn.
					foreach (ShowParametersTrl trl in dbParametersTrl.GetTrls())
					{
						trl.InvalidateCache();
					}
				}
			}
		}
	}
}
