/*
 * Init only registers SQL text and runs none of it. Each TOADSECURITY row pairs one user or role,
 * identified by USERTYPE and USERNAME, with one restricted TYPE and NAME.
 */
using Quest.Toad.Db;
using Quest.Toad.Security;
using Quest.Toad.Security.SecurityProviders;

namespace Quest.Toad.Oracle
{
	/// <summary>
	/// Registers the Oracle statements that create, read and rewrite the LORLEFEN.TOADSECURITY
	/// restriction table. Every statement is keyed to "Oracle" and "8.1".
	/// </summary>
	public sealed class OracleSecuritySql
	{
		public static void Init()
		{
            // Create user and granting access to SELECT
            CommonSql.CreateToadDatabaseSql.Add("CREATE USER LORLEFEN IDENTIFIED BY LORLEFEN DEFAULT TABLESPACE USERS QUOTA UNLIMITED ON USERS ACCOUNT LOCK", "Oracle", "8.1");
            CommonSql.GrantToadDatabaseAccess.Add("GRANT SELECT ON LORLEFEN.TOADSECURITY TO ?", "Oracle", "8.1");
			
			// The primary key spans all four columns, so an identical restriction row cannot be
			// stored twice.
			SecurityProviders.CreateSecurityTableSql.Add(@"CREATE TABLE LORLEFEN.""TOADSECURITY""     
( 
			USERTYPE CHAR(1) NOT NULL, 
		  USERNAME VARCHAR2(255) NOT NULL, 
		  TYPE VARCHAR2(30) NOT NULL, 
		  NAME VARCHAR2(255) NOT NULL, 
CONSTRAINT TOADSECURITY_PK PRIMARY KEY (USERTYPE, 
		USERNAME, 
		TYPE, 
		NAME)   
USING INDEX);
GRANT SELECT ON LORLEFEN.""TOADSECURITY"" TO PUBLIC", "Oracle", "8.1");
			
			SecurityProviders.FetchSecurityTableSql.Add(@"SELECT type, name FROM lorlefen.toadsecurity WHERE usertype = ? AND username = ?", "Oracle", "8.1");

            // A role is found through a marker row whose NAME equals its USERNAME and whose TYPE
            // is Role.
            RoleSecurityClasses.FetchRoleSql.Add("SELECT username FROM lorlefen.toadsecurity WHERE usertype = 'R' AND username = name AND type = 'Role'", "Oracle", "8.1");

			// This deletes every row of one principal, so a set can be rewritten as this delete
			// followed by one insert per row.
			SecurityProviders.DeleteSecurityTableSql.Add("DELETE FROM lorlefen.toadsecurity WHERE usertype = ? AND username = ?",  "Oracle", "8.1");

			SecurityProviders.InsertSecurityTableSql.Add("INSERT INTO lorlefen.toadsecurity (usertype, username, type, name) VALUES (?,?,?,?)",  "Oracle", "8.1");
			
		}
	}
}
