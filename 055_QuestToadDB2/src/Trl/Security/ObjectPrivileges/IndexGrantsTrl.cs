/*
 * Lists CONTROL privilege holders on one DB2 LUW index from SYSCAT.INDEXAUTH, building its
 * statement in GenerateSql instead of a static field filled by Init.
 */
namespace Quest.Toad.DB2.Trl.Security.ObjectPrivileges
{
	using Quest.Toad.DB2.Common;
	using Quest.Toad.DB2.DB;
	using Quest.Toad.Db;
	using Quest.Toad.Util;

	public sealed class IndexGrantsTrl : BaseGrantsTrl
	{

		protected internal override Sql GenerateSql()
		{
			return NewSql("PlSqlPackage Grants",
			@"
SELECT 
    GRANTEE, GRANTOR, CONTROLAUTH
FROM SYSCAT.INDEXAUTH   
WHERE INDSCHEMA = ? AND INDNAME = ? AND GRANTEETYPE = ?  
ORDER BY GRANTEE, GRANTOR 
FOR FETCH ONLY with UR", DB2TypeNames.DB2, "9.7");
		}

		public IndexGrantsTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			Name = GlobalString.Indexes;
			// Schema, index name and grantee type, matching INDSCHEMA, INDNAME and GRANTEETYPE.
			Parameters = new object[] { Parser.Schema, Parser.DatabaseObject, GranteeTypeChar() };
		}
	}
}
