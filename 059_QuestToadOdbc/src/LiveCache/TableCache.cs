/*
 * Invalidates a table's own cache entry first and then the live column list cache for the same
 * location and database object, passing the update flag through.
 */
using Quest.Toad.Cache;
using Quest.Toad.Trl;
using Quest.Toad.Odbc.Scheme;
using Quest.Toad.Odbc.Scheme.ColumnList;

namespace Quest.Toad.Odbc.LiveCache
{
	public class TableCache : SimpleObjectCache
	{
    #region Constructor
		public TableCache(ITrl trl, object data) : base(trl, data) {}
    #endregion
  
  

		public override void InvalidateCache(bool update)
		{
			base.InvalidateCache(update);
      
			//invalidate colummn caches
      string trlString =TrlStrings.CreateNewStringTrl(typeof (ColumnListTrl), Trl.Location, Trl.Parser.DatabaseObject, null);
      Toad.Cache.LiveCache.InvalidateCache(trlString, update);
            
		}
	}
}
