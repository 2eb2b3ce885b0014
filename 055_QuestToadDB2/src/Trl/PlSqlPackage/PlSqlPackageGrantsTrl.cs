/*
 * Lists the grants on one PL/SQL package from SYSCAT.MODULEAUTH, showing each grantee and grantor
 * with their types and execute authority, ordered by grantee.
 */
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.Loading;

namespace Quest.Toad.DB2.Trl.PlSqlPackage
{
  public sealed class PlSqlPackageGrantsTrl : DB2BaseObjectGrantsGridViewTrl
  {
    public PlSqlPackageGrantsTrl(string trl, IConnection conn) : base(trl, conn)
    {}

    protected internal override Sql GenerateSql()
    {
      // The two placeholders filter on module name and module schema, and the statement is
      // registered for DB2 9.7.
      return NewSql("PlSqlPackage Grants", @"
SELECT GRANTEE, GRANTEETYPE, GRANTOR, GRANTORTYPE, EXECUTEAUTH
FROM SYSCAT.MODULEAUTH
WHERE MODULENAME = ? AND MODULESCHEMA = ? 
ORDER BY GRANTEE FOR FETCH ONLY WITH UR
", "DB2", "9.7");
    }
  }
}
