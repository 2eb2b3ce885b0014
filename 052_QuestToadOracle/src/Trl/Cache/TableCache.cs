/*
 * Invalidates a cached table object and, with it, cached entries kept at fixed sub-paths below the
 * table's trl. InvalidateCache first runs the base invalidation, then calls the static
 * LiveCache.InvalidateCache once per child path, passing the caller's update flag unchanged to
 * each call. A sub-path added to the table elsewhere stays cached after an invalidation unless it
 * is listed here.
 */
using System;
using Quest.Toad.Cache;
using Quest.FastData;
using Quest.Toad.Trl;

namespace Quest.Toad.Oracle.Trl.Cache
{
    #region Class TableCache

	/// <summary>
	/// SimpleObjectCache for a table. Invalidating it also invalidates
	/// the cached details, index and script entries below the table's trl.
	/// </summary>
    [Serializable]
    public sealed class TableCache : SimpleObjectCache
    {
		#region Constructors

        /// <summary>
		/// Constructor that passes parameters to the base class.
		/// </summary>
		/// <param name="trl"></param>
		/// <param name="obj"></param>
        public TableCache(ITrl trl, object obj)
            : base(trl, obj)
        {
        }

		#endregion

		/// <summary>
		/// Overridden to repopulate cache for this node.
		/// </summary>
		/// <param name="update"></param>
        public override void InvalidateCache(bool update)
        {
            // The table's own entry is invalidated before any of its children.
            base.InvalidateCache(update);

            // Each child path is TrlPath plus a fixed suffix, so a TrlPath of "T" gives
            // "T/ANALYZEDATE"; these suffixes must match the paths the children are cached under.
            Quest.Toad.Cache.LiveCache.InvalidateCache(TrlPath + "/ANALYZEDATE", update);
            Quest.Toad.Cache.LiveCache.InvalidateCache(TrlPath + "/COMMENT", update);
            Quest.Toad.Cache.LiveCache.InvalidateCache(TrlPath + "/PRIVILEGES", update);

            // These suffixes are the names of detail trl classes rather than upper-case keys, so
            // renaming such a class without updating this list leaves its cached data in place.
            Quest.Toad.Cache.LiveCache.InvalidateCache(TrlPath + "/TableColumnsInfoTrl", update);
            Quest.Toad.Cache.LiveCache.InvalidateCache(TrlPath + "/TableCommentTrl", update);
            Quest.Toad.Cache.LiveCache.InvalidateCache(TrlPath + "/TableOverflowPhysicalInfoTrl", update);
            Quest.Toad.Cache.LiveCache.InvalidateCache(TrlPath + "/TableExternalAttrTrl", update);
            Quest.Toad.Cache.LiveCache.InvalidateCache(TrlPath + "/TableExternalLocationsTrl", update);
            Quest.Toad.Cache.LiveCache.InvalidateCache(TrlPath + "/ClusterColumnsTrl", update);
            Quest.Toad.Cache.LiveCache.InvalidateCache(TrlPath + "/TableQueueAttrTrl", update);
            Quest.Toad.Cache.LiveCache.InvalidateCache(TrlPath + "/TableIsExternalTrl", update);
            Quest.Toad.Cache.LiveCache.InvalidateCache(TrlPath + "/TableIsQueueTrl", update);
            Quest.Toad.Cache.LiveCache.InvalidateCache(TrlPath + "/TablePhysicalInfoTrl", update); 

			// Index and index column entries.
			Quest.Toad.Cache.LiveCache.InvalidateCache(TrlPath + "/TABLEINDEX", update);
            Quest.Toad.Cache.LiveCache.InvalidateCache(TrlPath + "/INDEXCOLUMNS", update);

            // Script entries sit one level deeper, under SCRIPT, with one entry per script
            // variant.
            Quest.Toad.Cache.LiveCache.InvalidateCache(TrlPath + "/SCRIPT/STANDARD", update);
            Quest.Toad.Cache.LiveCache.InvalidateCache(TrlPath + "/SCRIPT/IOT", update);
            Quest.Toad.Cache.LiveCache.InvalidateCache(TrlPath + "/SCRIPT/TEMP", update);
            Quest.Toad.Cache.LiveCache.InvalidateCache(TrlPath + "/SCRIPT/PARTITIONED", update);
            Quest.Toad.Cache.LiveCache.InvalidateCache(TrlPath + "/SCRIPT/NESTED", update);
            Quest.Toad.Cache.LiveCache.InvalidateCache(TrlPath + "/SCRIPT/DROPPED", update);
            Quest.Toad.Cache.LiveCache.InvalidateCache(TrlPath + "/SCRIPT/EXTERNAL", update);
            Quest.Toad.Cache.LiveCache.InvalidateCache(TrlPath + "/SCRIPT/CLUSTERED", update);
            Quest.Toad.Cache.LiveCache.InvalidateCache(TrlPath + "/SCRIPT/OBJECT", update);
            // Table statistics are the last entry invalidated.
            Quest.Toad.Cache.LiveCache.InvalidateCache(TrlPath + "/TABLESTATS", update);
        }
    }

	#endregion
}
