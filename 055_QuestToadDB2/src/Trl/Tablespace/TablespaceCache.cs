/*
 * A serializable cache entry for a tablespace. Invalidating it also invalidates three
 * tablespace-list entries in LiveCache whose paths are derived from its own.
 */
using System;
using Quest.Toad.Trl;
using Quest.Toad.Cache;

namespace Quest.Toad.DB2.Trl.Tablespace
{
	[Serializable()]
	public sealed class TablespaceCache : SimpleObjectCache
	{
		public TablespaceCache(ITrl trl, object data)
			: base(trl, data)
		{
		}

		public override void InvalidateCache(bool update)
		{
			base.InvalidateCache(update);

			// Clearing DatabaseObject turns the tablespace path into its parent path, and each
			// list Type is then swapped in before converting to a key.
			TrlParser parser = new TrlParser(base.TrlPath);
			parser.DatabaseObject = null;
			parser.Type = "TABLESPACEREGULARLIST";
			global::Quest.Toad.Cache.LiveCache.InvalidateCache(parser.ToString(), update);

			parser.Type = "TABLESPACEDMSREGULARLARGELIST";
			global::Quest.Toad.Cache.LiveCache.InvalidateCache(parser.ToString(), update);

			parser.Type = "TABLESPACEDMSLARGELIST";
			global::Quest.Toad.Cache.LiveCache.InvalidateCache(parser.ToString(), update);
		}
	}
}
