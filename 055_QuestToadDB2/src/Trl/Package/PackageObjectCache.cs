/*
 * Invalidates the cached data of a package object and then clears the live cache entries kept
 * under fixed sub-paths of its path. Group entries are cleared only when the connection type is
 * "DB2", and role entries only when the version is also 9.5 or later.
 */
using System;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Cache;

namespace Quest.Toad.DB2.Trl.Package {
	[Serializable]
	public class PackageObjectCache : SimpleObjectCache {
		private readonly IConnection conn;

		public PackageObjectCache(ITrl trl, object data)
			: base(trl, data) {
			conn = trl.Connection;
		}

		public override bool InvalidateChilds {
			get { return false; }
		}

		public override void InvalidateCache(bool update) {
			base.InvalidateCache(update);

			global::Quest.Toad.Cache.LiveCache.InvalidateCache(TrlPath + "/PROPERTIES", update);
			global::Quest.Toad.Cache.LiveCache.InvalidateCache(TrlPath + "/DEPENDENCY", update);
			global::Quest.Toad.Cache.LiveCache.InvalidateCache(TrlPath + "/PRIVILEGE", update);
			global::Quest.Toad.Cache.LiveCache.InvalidateCache(TrlPath + "/SQL", update);
			global::Quest.Toad.Cache.LiveCache.InvalidateCache(TrlPath + "/SCRIPT", update);
			global::Quest.Toad.Cache.LiveCache.InvalidateCache(TrlPath + "/USER", update);

			if (conn.Type == "DB2") {
				DatabaseVersion v = conn.Version;

				global::Quest.Toad.Cache.LiveCache.InvalidateCache(TrlPath + "/GROUP", update);

				// Version 9.5 or 10.1 clears roles, while 9.1 does not.
				if (v.Major > 9 || (v.Major == 9 && v.Minor >= 5))
					global::Quest.Toad.Cache.LiveCache.InvalidateCache(TrlPath + "/ROLE", update);
			}
		}
	}
}
