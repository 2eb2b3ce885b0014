/*
 * Lists EXECUTE holders on one PL/SQL package from SYSCAT.MODULEAUTH, DB2 LUW 9.7 onward, with the
 * statement built in GenerateSql.
 */
namespace Quest.Toad.DB2.Trl.Security.ObjectPrivileges
{
	using Quest.Toad.DB2.Common;
	using Quest.Toad.DB2.DB;
	using Quest.Toad.Db;
	using Quest.Toad.Util;

	public sealed class PlSqlPackageGrantsTrl : BaseGrantsTrl
	{
		protected internal override Sql GenerateSql()
		{
			return NewSql("PlSqlPackage Grants",
			@"
SELECT GRANTEE, GRANTOR, EXECUTEAUTH
FROM SYSCAT.MODULEAUTH
WHERE MODULENAME = ? AND MODULESCHEMA = ? AND GRANTEETYPE = COALESCE(?, GRANTEETYPE)
ORDER BY GRANTEE, GRANTOR
FOR FETCH ONLY WITH UR
", DB2TypeNames.DB2, "9.7");
		}

		public PlSqlPackageGrantsTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			Name = GlobalString.PlSqlPackages;
			// Name comes before schema to match MODULENAME = ? AND MODULESCHEMA = ?. A null
			// grantee type makes COALESCE match every grantee type.
			Parameters = new object[] { Parser.DatabaseObject, Parser.Schema, GranteeTypeChar() };
		}
	}
}
