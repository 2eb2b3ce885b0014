/*
 * Extends the ODBC live table-list cache. When the bound item is a table list, it deletes the
 * persisted file and the live cache entry for the table-list location, then runs the base
 * invalidation in all cases.
 */
using Quest.Toad.Cache;
using Quest.Toad.Odbc.Scheme;
using Quest.Toad.Odbc.Scheme.TableList;
using Quest.Toad.Trl;

namespace Quest.Toad.Postgres.LiveCache
{
    public class TableListCache : Odbc.LiveCache.TableListCache
    {
        #region Constructors

        public TableListCache(ITrl trl, object data)
            : base(trl, data)
        {
        }

        #endregion

        #region Methods

        public override void InvalidateCache(bool update)
        {
            if (Trl is Trl.Tables.TableListTrl)
            {
                // The location is rebuilt from the table-list type and the current location, with
                // both extra parts null.
                string loc = TrlStrings.CreateNewStringTrl(typeof(Trl.Tables.TableListTrl), Trl.Location, null, null);
                DropCache(loc);
                Quest.Toad.Cache.LiveCache.InvalidateCache(loc, update);
            }

            base.InvalidateCache(update);
        
        }

        private static void DropCache(string location)
        {
            OdbcPersistentCache.DeleteCacheFile(location);
        }

        #endregion
    }
}
