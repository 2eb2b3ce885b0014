/*
 * Cache for a view that runs its own base invalidation and then invalidates the live column list
 * cache for the same location and database object. Unlike TableListCache, it deletes no persisted
 * file and makes no transaction check.
 */
using Quest.Toad.Cache;
using Quest.Toad.Odbc.Scheme;
using Quest.Toad.Odbc.Scheme.ColumnList;
using Quest.Toad.Trl;

namespace Quest.Toad.Odbc.LiveCache
{
    public sealed class ViewCache : SimpleObjectCache
    {
        #region Constructor
        public ViewCache(ITrl trl, object data)
          : base(trl, data)
        { }
        #endregion

        public override void InvalidateCache(bool update)
        {
            base.InvalidateCache(update);

            //invalidate colummn caches
            string trlString = TrlStrings.CreateNewStringTrl(typeof(ColumnListTrl), Trl.Location, Trl.Parser.DatabaseObject, null);
            Toad.Cache.LiveCache.InvalidateCache(trlString, update);
        }
    }
}
