/*
 * Lists database-level authorities held by grantees of one type, from SYSCAT.DBAUTH on DB2 LUW.
 * Init registers three versions of the statement, keyed to 8.1, 9.1 and 9.7, which differ only in
 * which authority columns they return. Each instance copies that set and binds just the grantee
 * type. Done does nothing when no table was loaded; otherwise it captions the two name columns and
 * converts the authority columns.
 */
namespace Quest.Toad.DB2.Trl.Security.ObjectPrivileges
{
	using System;
	using Quest.Toad.DB2.Common;
	using Quest.Toad.DB2.DB;
	using Quest.Toad.Db;
	using System.Collections.Generic;

	public sealed class LUWDatabaseGrantsTrl : BaseGrantsTrl
	{
		public static void Init()
		{
			_sqlLuwDatabaseAuth = new Sql(typeof(LUWDatabaseGrantsTrl), "EditLUWDatabasePrivileges", "Edit LUW Database Privileges", StrLuwDatabaseGrantsV8, DB2TypeNames.DB2, "8.1");
			_sqlLuwDatabaseAuth.Add(StrLuwDatabaseGrantsV9, DB2TypeNames.DB2, "9.1");
			// Each newer text adds columns: 9.1 adds SECADM, and 9.7 adds DATAACCESS, ACCESSCTRL,
			// EXPLAIN, SQLADM and WLMADM.
			_sqlLuwDatabaseAuth.Add(StrLuwDatabaseGrantsV97, DB2TypeNames.DB2, "9.7");
		}

		public LUWDatabaseGrantsTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			Sql = _sqlLuwDatabaseAuth;

			Name = GlobalString.Database;
			// No object name is bound; every text filters on GRANTEETYPE alone.
			Parameters = new object[] { GranteeTypeChar() };
		}

		/// <summary>
		/// Handle the done event by renaming headers.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="args">The event args.</param>
		protected override void Done(object sender, EventArgs args)
		{
			var table = FastTable;
			// With no table, both the conversion and base.Done are skipped.
			if (null == table)
			{
				return;
			}

			SetColumnCaptions(
				new Dictionary<string, string>
				{
					{ "GRANTEE", DB2Captions.Grantee },
					{ "GRANTOR", DB2Captions.Grantor }
				});

			DBUtil.ReplaceGrant(table, ReplaceColumns);
			base.Done(sender, args);
		}

		/// <summary>
		/// Holds every alias the 9.7 text returns. The 8.1 text yields nine of these and the 9.1
		/// text ten.
		/// </summary>
		private static readonly string[] ReplaceColumns =
		{
			"DBADM", "DATAACCESS", "ACCESSCTRL", "CONNECT", "QUIESCE_CONNECT", "LOAD", "EXPLAIN", "CREATETAB", "IMPLICIT_SCHEMA",
			"BINDADD", "CREATE_NOT_FENCED_ROUTINE", "CREATE_EXTERNAL_ROUTINE", "SECADM", "SQLADM", "WLMADM"
		};

		/// <summary>
		/// Aliases rename each catalog column, for example DBADMAUTH to DBADM, so the grid names
		/// match ReplaceColumns.
		/// </summary>
		private const string StrLuwDatabaseGrantsV97 =
		@"
SELECT 
  SYSIBM.RTRIM(GRANTEE) AS GRANTEE, SYSIBM.RTRIM(GRANTOR) AS GRANTOR, DBADMAUTH AS DBADM, 
  DATAACCESSAUTH as DATAACCESS, ACCESSCTRLAUTH as ACCESSCTRL, CONNECTAUTH AS CONNECT, 
  QUIESCECONNECTAUTH AS QUIESCE_CONNECT, LOADAUTH AS LOAD, EXPLAINAUTH AS EXPLAIN, 
  CREATETABAUTH AS CREATETAB, IMPLSCHEMAAUTH AS IMPLICIT_SCHEMA, BINDADDAUTH AS BINDADD, 
  NOFENCEAUTH AS CREATE_NOT_FENCED_ROUTINE, EXTERNALROUTINEAUTH AS CREATE_EXTERNAL_ROUTINE, 
  SECURITYADMAUTH AS SECADM, SQLADMAUTH AS SQLADM, WLMADMAUTH AS WLMADM    
FROM SYSCAT.DBAUTH 
where GRANTEETYPE = ? 
ORDER BY GRANTEE, GRANTOR 
FOR FETCH ONLY with UR";

		private const string StrLuwDatabaseGrantsV9 =
		@"
SELECT 
  SYSIBM.RTRIM(GRANTEE) AS GRANTEE, SYSIBM.RTRIM(GRANTOR) AS GRANTOR, DBADMAUTH AS DBADM, 
  CONNECTAUTH AS CONNECT, QUIESCECONNECTAUTH AS QUIESCE_CONNECT, LOADAUTH AS LOAD, 
  CREATETABAUTH AS CREATETAB, IMPLSCHEMAAUTH AS IMPLICIT_SCHEMA, BINDADDAUTH AS BINDADD, 
  NOFENCEAUTH AS CREATE_NOT_FENCED_ROUTINE, EXTERNALROUTINEAUTH AS CREATE_EXTERNAL_ROUTINE,
  SECURITYADMAUTH AS SECADM 
FROM SYSCAT.DBAUTH 
where GRANTEETYPE = ? 
ORDER BY GRANTEE, GRANTOR 
FOR FETCH ONLY with UR";

		private const string StrLuwDatabaseGrantsV8 =
		@"
SELECT 
  SYSIBM.RTRIM(GRANTEE) AS GRANTEE, SYSIBM.RTRIM(GRANTOR) AS GRANTOR, DBADMAUTH AS DBADM, 
  CONNECTAUTH AS CONNECT, QUIESCECONNECTAUTH AS QUIESCE_CONNECT, LOADAUTH AS LOAD, 
  CREATETABAUTH AS CREATETAB, IMPLSCHEMAAUTH AS IMPLICIT_SCHEMA, BINDADDAUTH AS BINDADD, 
  NOFENCEAUTH AS CREATE_NOT_FENCED_ROUTINE, EXTERNALROUTINEAUTH AS CREATE_EXTERNAL_ROUTINE 
FROM SYSCAT.DBAUTH 
where GRANTEETYPE = ? 
ORDER BY GRANTEE, GRANTOR 
FOR FETCH ONLY with UR";
		private static Sql _sqlLuwDatabaseAuth;
	}
}
