/*
 * Cache for a table or view trl. On invalidation it deletes the persisted cache file and the live
 * entry for the enclosing table list or view list, and those for the object's column list. Only
 * then does it run OdbcCache's transaction check and invalidation.
 */
using System;
using Quest.Toad.Cache;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Odbc.Scheme;
using System.Windows.Forms;
using Quest.Toad.Odbc.Scheme.ColumnList;
using Quest.Toad.Odbc.Scheme.TableList;
using Quest.Toad.Odbc.Scheme.ViewList;

namespace Quest.Toad.Odbc.LiveCache
{

  [Serializable]
  public class TableListCache : OdbcCache
  {
    #region Constructor
    public TableListCache(ITrl trl, object data)
      : base(trl, data)
    {
    }
    #endregion

    /// <summary>
    /// Returns false; the dependent list and column caches are dropped explicitly in
    /// InvalidateCache instead.
    /// </summary>
    public override bool InvalidateChilds
    {
      get
      {
        return false;
      }
    }

    /// <summary>
    /// A TableTrl clears the table list for its location plus its column list, and a ViewTrl clears
    /// the view list plus its column list; any other trl goes straight to the base. The dependent
    /// caches are dropped before the base prompt, so they are cleared even when the user's answer
    /// leaves this entry cached.
    /// </summary>
    public override void InvalidateCache(bool update)
    {
      string trlString;
      if (Trl is TableTrl)
      {
        trlString = TrlStrings.CreateNewStringTrl(typeof(TableListTrl), Trl.Location, null, null);
        DropCache(trlString);
        Toad.Cache.LiveCache.InvalidateCache(trlString, update);

        trlString = TrlStrings.CreateNewStringTrl(typeof(ColumnListTrl), Trl.Location, Trl.Parser.DatabaseObject, null);
        DropCache(trlString);
        Toad.Cache.LiveCache.InvalidateCache(trlString, update);
      }

      if (Trl is ViewTrl)
      {
        trlString = TrlStrings.CreateNewStringTrl(typeof(ViewListTrl), Trl.Location, null, null);
        DropCache(trlString);
        Toad.Cache.LiveCache.InvalidateCache(trlString, update);

        trlString = TrlStrings.CreateNewStringTrl(typeof(ColumnListTrl), Trl.Location, Trl.Parser.DatabaseObject, null);
        DropCache(trlString);
        Toad.Cache.LiveCache.InvalidateCache(trlString, update);
      }

      base.InvalidateCache(update);
    }

    private static void DropCache(string location)
    {
      OdbcPersistentCache.DeleteCacheFile(location);
    }
  }
}
