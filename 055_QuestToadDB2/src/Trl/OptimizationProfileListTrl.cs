/*
 * Lists the optimization profile names stored in SYSTOOLS.OPT_PROFILE for the schema taken from
 * this locator, on DB2 9.0 and later. Each profile name becomes a plain child locator that keeps
 * this locator's parts and puts the name in the object slot. Init must run before construction so
 * the shared query exists.
 */
using System.Collections.Generic;
using System.ComponentModel.Design;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Trl.Catalog;
using Quest.Toad.Util;
using Quest.Toad.DB2.Dov;
using Quest.Toad.DB2.Common;

using Quest.FastData;
namespace Quest.Toad.DB2.Trl
{
  public sealed class OptimizationProfileListTrl : SqlTrl
  {
    private const string strLUWOptProfiles = "SELECT NAME from SYSTOOLS.OPT_PROFILE WHERE SCHEMA = ? ORDER BY NAME FOR FETCH ONLY WITH UR";

    private static Sql optProfileListSql;

    public OptimizationProfileListTrl(string trl, IConnection conn) : base(trl, conn)
    {
      TrlParser parser = new TrlParser(trl);
      sql = optProfileListSql;
      // The schema part of the locator fills the single '?' in the query.
      this.Parameters = new object[] { parser.Schema };
      this.Description = GlobalString.OptimizationProfiles;
    }

    public static void Init()
    {
      optProfileListSql = new Sql(typeof(OptimizationProfileListTrl), "OptimizationProfileList",
          "List of optimization profile names",
          strLUWOptProfiles, "DB2", "9.0");
    }


    /// <summary>
    /// Copies this locator's parts, so only the object name differs from the parent's path.
    /// </summary>
    protected override ITrl CreateTrl(FastRow row)
    {

      TrlParser parser = new TrlParser(this);
      parser.DatabaseObject = row[0].ToString();

      return new BaseTrl(parser.ToString(), Connection);
    }

    /// <summary>
    /// Marks the list as belonging to a schema, while ParentDescription and SubFolder give no
    /// value.
    /// </summary>
    public bool InSchema => true;

    public string ParentDescription
    {
      get
      {
        return null;
      }
    }
    public string SubFolder
    {
      get
      {
        return null;
      }
    }


  }
}
