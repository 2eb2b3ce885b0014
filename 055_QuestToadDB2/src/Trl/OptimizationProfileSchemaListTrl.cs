/*
 * Forms the top level of the optimization profile tree: one row per distinct schema in
 * SYSTOOLS.OPT_PROFILE, each becoming an OptimizationProfileListTrl for that schema. The two
 * classes nest, and the schema written into the child locator is the parameter the child's query
 * reads back. Init must run before construction.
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
  public sealed class OptimizationProfileSchemaListTrl : SqlTrl, ITrlType
  {
    private const string strLUWOptProfileSchemas = "SELECT DISTINCT SCHEMA from SYSTOOLS.OPT_PROFILE ORDER BY SCHEMA FOR FETCH ONLY WITH UR";

    private static Sql optProfileSchemaListSql;

    public OptimizationProfileSchemaListTrl(string trl, IConnection conn) : base(trl, conn)
    {
      sql = optProfileSchemaListSql;
      this.Description = GlobalString.Schemas;
    }

    /// <summary>
    /// Rewrites only the schema part of a copy of this locator, so the child list queries profiles
    /// for exactly that schema.
    /// </summary>
    protected override ITrl CreateTrl(FastRow row)
    {

      TrlParser parser = new TrlParser(this);
      parser.Schema = row[0].ToString();

      return new OptimizationProfileListTrl(parser.ToString(), Connection);
    }
    public static void Init()
    {
      optProfileSchemaListSql = new Sql(typeof(OptimizationProfileSchemaListTrl), "OptimizationProfileSchemaList",
          "List of optimization profile schemas",
          strLUWOptProfileSchemas, "DB2", "9.0");
    }
    
    /// <summary>
    /// Unlike the profile-name list, the schema list is not placed under a schema.
    /// </summary>
    public bool InSchema => false;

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
