/*
 * Extends the ODBC live table cache. When the bound item is a table, invalidation first clears the
 * table's in-memory cache and persisted cache file. It then does the same for each child item
 * before the base invalidation runs.
 */
using Quest.Toad.Cache;
using Quest.Toad.Odbc.Scheme;
using Quest.Toad.Trl;

namespace Quest.Toad.Postgres.LiveCache
{
    public class TableCache : Odbc.LiveCache.TableCache
    {
        #region Constructors

        public TableCache(ITrl trl, object data)
            : base(trl, data)
        {
        }

        #endregion

        #region Methods

        public override void InvalidateCache(bool update)
        {
            if (Trl is Trl.Tables.TableTrl)
            {
                (Trl as Trl.Tables.TableTrl).InvalidateCache();

                DropCache(Trl.Location);

                // Children that are CachedTrl also drop their in-memory cache. Every child's cache
                // file is deleted either way.
                foreach (ITrl trl in Trl.GetTrls())
                {
                    CachedTrl t = trl as CachedTrl;

                    if (t != null)
                        t.InvalidateCache();

                    DropCache(trl.Location);
                }

            }
            // The base invalidation runs for every item type, not only for tables.
            base.InvalidateCache(update);
        
        }

        private static void DropCache(string location)
        {
            OdbcPersistentCache.DeleteCacheFile(location);
        }

        #endregion
    }
}
