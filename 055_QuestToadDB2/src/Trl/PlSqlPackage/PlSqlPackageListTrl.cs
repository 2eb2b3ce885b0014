/*
 * Lists PL/SQL packages, which are DB2 modules of type 'P', either in one schema or without a
 * schema filter. It also registers the PLSQLPACKAGE object type so that list nodes and
 * single-package nodes can be created from it. After the query loads, Done renames three column
 * captions and turns owner-type codes into readable words before the base Done runs. Optional
 * columns are offered through ITrlExtraColumnsAvailable.
 */
using System;
using System.Collections.Generic;

using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.Loading;
using Quest.Toad.Trl;
using Quest.Toad.Trl.Perspective;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.PlSqlPackage
{
  [DB2InitStep(InitPriority.Properties)]
  public sealed class PlSqlPackageListTrl : DB2BaseSubSchemaObjectListTrl, ITrlExtraColumnsAvailable
  {
    public PlSqlPackageListTrl(IConnection conn, string schemaName = null)
      : this(CombineLocation(conn.TypeTrlPath, "PLSQLPACKAGE", schemaName), conn)
    {
      CheckStringIsNotTrl(schemaName);
    }

    /// <summary>
    /// Image index 755 is the same one PlSqlPackageTrl sets on each package node.
    /// </summary>
    private PlSqlPackageListTrl(string trl, IConnection conn)
      : base(GlobalString.PlSqlPackages, 755, "62", trl, conn)
    {
    }

    protected internal override Sql GenerateSql()
    {
      // Only rows with MODULETYPE 'P' are listed. The schema predicate and its single placeholder
      // sit inside the {{Schema}} region, and the column list and ORDER BY sit inside {{Count}}
      // regions.
      return new Sql(typeof (PlSqlPackageListTrl), "PlSqlPackageList", "PlSqlPackage List",
      @"
SELECT
    {{Count(Start)}}
    MODULENAME, MODULESCHEMA, DIALECT, OWNER, OWNERTYPE, CREATE_TIME, REMARKS
    {{Count(End)}}
FROM syscat.modules 
WHERE MODULETYPE = 'P' {{Schema(Start)}} AND MODULESCHEMA = ? {{Schema(End)}}
{{Filter}}
{{Count(Start)}}
ORDER BY MODULENAME  {{Count(End)}}
FOR FETCH ONLY WITH UR",
       "DB2", "9.7");
    }

    public static void Init()
    {
      // Two factories are registered: one builds the list from a connection and an optional
      // schema, the other builds a single-package node from its location.
      DB2ObjectTypeInfo.Register("PLSQLPACKAGE",
                                 GlobalString.PlSqlPackage,
                                 GlobalString.PlSqlPackages,
                                 (conn, schema) => new PlSqlPackageListTrl(conn, schema),
                                 (trl, conn) => new PlSqlPackageTrl(trl, conn));
    }

    protected override void Done(object sender, EventArgs args)
    {
      TrlUtil.ProcessDefaultColumns(this);

      // Only these three columns get new captions here; the others keep whatever captions they
      // already have.
      TrlUtil.SetColumnCaptions(FastTable, new Dictionary<string, string>
      {
        {"MODULENAME", DB2Captions.Name},
        {"MODULESCHEMA", DB2Captions.Schema},
        {"DIALECT", Global.GetString("Dialect")}
      });

      // OWNERTYPE codes S and U are shown as System and User.
      TrlUtil.SetCellValues(FastTable, new Dictionary<string, IDictionary<string, string>>
      {
        {
          "OWNERTYPE", new Dictionary<string, string>
          {
            {"S", Global.GetString("System")},
            {"U", Global.GetString("User")}
          }
        }
      });

      // Captions and cell values are changed before the base Done runs.
      base.Done(sender, args);
    }

    List<TrlExtraColumn> ITrlExtraColumnsAvailable.ExtraColumnsAvailable
    {
      get
      {
        List<TrlExtraColumn> available = new List<TrlExtraColumn>();
        // Every extra column is off by default. The ids "2" to "6" follow DIALECT through REMARKS
        // in the select list, which counts from 0 at MODULENAME and 1 at MODULESCHEMA.
        available.Add(new SimpleExtraColumn(Global.GetString("Dialect"), "2", isDefault: false));
        available.Add(new SimpleExtraColumn(DB2Captions.Owner, "3", isDefault: false));
        available.Add(new SimpleExtraColumn(DB2Captions.OwnerType, "4", isDefault: false));
        available.Add(new SimpleExtraColumn(DB2Captions.CreationTime, "5", isDefault: false));
        available.Add(new SimpleExtraColumn(DB2Captions.Remarks, "6", isDefault: false));
        return available;
      }
    }
  }
}
