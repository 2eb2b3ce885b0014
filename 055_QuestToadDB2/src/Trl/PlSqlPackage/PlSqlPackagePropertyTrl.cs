/*
 * Loads the property sheet for one PL/SQL package from syscat.modules, filtered by module name and
 * schema and limited to type 'P'. Three columns get readable captions, and OWNERTYPE codes S and U
 * are shown as System and User.
 */
using System.Collections.Generic;

using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.Loading;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.PlSqlPackage
{
  public sealed class PlSqlPackagePropertyTrl : DB2BasePropertyListTrl
  {
    public PlSqlPackagePropertyTrl(string trl, IConnection conn) : base(trl, conn)
    {
    }

    protected internal override Sql GenerateSql()
    {
      // The selected columns are the same as in PlSqlPackageListTrl's query, so the list and the
      // property sheet show the same fields.
      return NewSql("PlSqlPackage Properties",
@"SELECT
    MODULENAME, MODULESCHEMA, DIALECT, OWNER, OWNERTYPE, CREATE_TIME, REMARKS
FROM syscat.modules 
WHERE MODULETYPE = 'P' AND MODULENAME = ? AND MODULESCHEMA = ?
ORDER BY MODULENAME
FOR FETCH ONLY WITH UR", "DB2", "9.7");
    }

    protected override IDictionary<string, string> GenerateColumnCaptions()
    {
      return new Dictionary<string, string>
      {
        {"MODULENAME", DB2Captions.Name},
        {"MODULESCHEMA", DB2Captions.Schema},
        {"DIALECT", Global.GetString("Dialect")}
      };
    }

    protected override IDictionary<string, IDictionary<string, string>> GenerateCellValues()
    {
      return new Dictionary<string, IDictionary<string, string>>
      {
        {
          "OWNERTYPE", new Dictionary<string, string>
          {
            {"S", Global.GetString("System")},
            {"U", Global.GetString("User")}
          }
        }
      };
    }
  }
}
