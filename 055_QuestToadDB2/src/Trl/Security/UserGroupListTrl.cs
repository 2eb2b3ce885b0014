/*
 * Base class for the user and group object lists. Its static Init registers the USER and GROUP
 * object types with their list and item factories. It also adds the grantee-listing SQL for z/OS
 * and LUW to CommonSql.ListGrantees. A row opens as a UserTrl at the current location plus the
 * row's first column, right-trimmed and encoded. ParentDescription hides the Security parent on
 * z/OS before V9.
 */
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.Trl;
using Constants = Quest.Toad.DB2.Constants;


namespace Quest.Toad.DB2.Trl.Security
{
	public abstract class UserGroupListTrl : DB2BaseObjectListTrl
	{
		#region   string constants 
		/// <summary>
		/// On z/OS, gathers grantees from the SYSIBM authorization tables, keeping only rows with a
		/// blank GRANTEETYPE except for SYSSCHEMAAUTH, which has no filter. UNION drops duplicates,
		/// and RTRIM strips padding.
		/// </summary>
		protected const string StrZosUser = @"with User(Grantee) as (SELECT SYSIBM.RTRIM(GRANTEE) AS GRANTEE FROM SYSIBM.SYSCOLAUTH 
WHERE GRANTEETYPE=' ' 
UNION 
SELECT SYSIBM.RTRIM(GRANTEE) AS GRANTEE FROM SYSIBM.SYSDBAUTH 
WHERE GRANTEETYPE=' ' 
UNION 
SELECT SYSIBM.RTRIM(GRANTEE) AS GRANTEE FROM SYSIBM.SYSPACKAUTH 
WHERE GRANTEETYPE=' '
UNION 
SELECT SYSIBM.RTRIM(GRANTEE) AS GRANTEE FROM SYSIBM.SYSPLANAUTH 
WHERE GRANTEETYPE=' ' 
UNION 
SELECT SYSIBM.RTRIM(GRANTEE) AS GRANTEE FROM SYSIBM.SYSRESAUTH 
WHERE GRANTEETYPE=' ' 
UNION 
SELECT SYSIBM.RTRIM(GRANTEE) AS GRANTEE FROM SYSIBM.SYSTABAUTH 
WHERE GRANTEETYPE=' ' 
UNION 
SELECT SYSIBM.RTRIM(GRANTEE) AS GRANTEE FROM SYSIBM.SYSUSERAUTH 
WHERE GRANTEETYPE=' ' 
UNION 
SELECT SYSIBM.RTRIM(GRANTEE) AS GRANTEE FROM SYSIBM.SYSSCHEMAAUTH 
UNION 
SELECT SYSIBM.RTRIM(GRANTEE) AS GRANTEE FROM SYSIBM.SYSROUTINEAUTH 
WHERE GRANTEETYPE=' ' )
select {{Count(Start)}} GRANTEE {{Count(End)}} from user
{{Filter}} 
{{Count(Start)}} GROUP BY GRANTEE ORDER BY GRANTEE{{Count(End)}}
FOR FETCH ONLY WITH UR";
        /// <summary>
        /// On LUW, gathers grantees from the SYSCAT authorization views without any grantee-type
        /// filter, so each name appears once whatever its kind.
        /// </summary>
        private const string StrAllGrantees = @"
with Group (Grantee) as (SELECT DISTINCT GRANTEE
FROM SYSCAT.TABAUTH
UNION
SELECT DISTINCT GRANTEE
FROM SYSCAT.INDEXAUTH
UNION
SELECT DISTINCT GRANTEE
FROM SYSCAT.SCHEMAAUTH
UNION
SELECT DISTINCT GRANTEE
FROM SYSCAT.TBSPACEAUTH
UNION SELECT DISTINCT GRANTEE
FROM SYSCAT.ROUTINEAUTH
UNION
SELECT DISTINCT GRANTEE
FROM SYSCAT.PACKAGEAUTH
UNION
SELECT DISTINCT GRANTEE
FROM SYSCAT.DBAUTH
) select {{Count(SurroundStart)}} distinct GRANTEE {{Count(SurroundEnd)}} from group {{Filter}}
{{Count(Start)}} ORDER BY GRANTEE {{Count(End)}}
FOR FETCH ONLY with UR";
        #endregion
        
		static public void Init()
        {
			// USER and GROUP get different list classes but both open single items as UserTrl, and
			// neither factory uses the schema argument.
			DB2ObjectTypeInfo.Register("USER", GlobalString.User, GlobalString.Users,
			                           delegate(IConnection conn, string schema) { return new UserListTrl(conn); },
			                           delegate(string trl, IConnection conn) { return new UserTrl(trl, conn); });
			DB2ObjectTypeInfo.Register("GROUP", GlobalString.Group, GlobalString.Groups,
			                           delegate(IConnection conn, string schema) { return new GroupListTrl(conn); },
			                           delegate(string trl, IConnection conn) { return new UserTrl(trl, conn); });

		    // Both texts are added at version 8.1, one tagged "DB2ZOS" and the other "DB2".
		    CommonSql.ListGrantees.Add(StrZosUser, "DB2ZOS", "8.1");
		    CommonSql.ListGrantees.Add(StrAllGrantees, "DB2", "8.1");
		}

		protected override ITrl CreateTrl(Quest.FastData.FastRow row)
		{
			// A first column of "USR1   " becomes Location + "/" + the encoded "USR1"; TrimEnd
			// removes only trailing padding.
			return new UserTrl(Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()), Connection);
		}

		protected UserGroupListTrl(string name, int imageIndex, string helpTopic, string trl, IConnection connection): base(name, imageIndex, helpTopic, trl, connection)
		{
		}

		public override string ParentDescription
        {
            get { 
                // z/OS below V9 gets no Security parent, and every other connection does.
                if(CoreExtensions.IsZos(Connection) && Connection.Version < Constants.Versions.V9)
                    return null;
			    return GlobalString.Security; }
        }
	}
}
