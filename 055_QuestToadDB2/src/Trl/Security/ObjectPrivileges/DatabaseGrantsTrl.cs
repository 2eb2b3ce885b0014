/*
 * Lists database privileges held by grantees of one type on a named z/OS database, from
 * SYSIBM.SYSDBAUTH. Init registers the only statement, for DB2ZOS from 8.1. Each instance copies
 * it and binds the database name and grantee type. When loading finishes, Done condenses the rows,
 * gives readable captions to the grantee, grantor and fifteen authority columns, converts those
 * fifteen with DBUtil.ReplaceGrant, then calls the base handler.
 */
namespace Quest.Toad.DB2.Trl.Security.ObjectPrivileges
{
	using System;
	using System.Collections.Generic;
	using Quest.Toad.DB2.Common;
	using Quest.Toad.DB2.DB;
	using Quest.Toad.Db;
	using Quest.Toad.Util;

	public sealed class DatabaseGrantsTrl : BaseGrantsTrl
	{
		public static void Init()
		{
			_sqlDatabaseAuth = new Sql(typeof(DatabaseGrantsTrl), "EditDatabasePrivileges", "Edit Database Privileges", StrDatabaseGrantsZos, DB2TypeNames.DB2ZOS, "8.1");
		}

		public DatabaseGrantsTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			// Copies the static statement, so Init has to have run first or this is null.
			Sql = _sqlDatabaseAuth;

			Name = GlobalString.Databases;
			// Two values for the two placeholders, NAME then GRANTEETYPE; no schema is bound.
			Parameters = new object[] { Parser.DatabaseObject, GranteeTypeChar() };
		}

		/// <summary>
		/// Handle the done event by renaming headers.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="args">The event args.</param>
		protected override void Done(object sender, EventArgs args)
		{
			// Condenses the fetched rows before any caption or value change.
			DBUtil.CondenseGrants(FastTable, true);

			SetColumnCaptions(
				new Dictionary<string, string>
				{
					{ "GRANTEE", DB2Captions.Grantee },
					{ "GRANTOR", DB2Captions.Grantor },
					{ "CREATETABAUTH", Util.Global.GetString("Create table") },
					{ "CREATETSAUTH", Util.Global.GetString("Create tablespace") },
					{ "DBADMAUTH", Util.Global.GetString("Database administration") },
					{ "DBCTRLAUTH", Util.Global.GetString("Database control") },
					{ "DBMAINTAUTH", Util.Global.GetString("Database maintenance") },
					{ "DISPLAYDBAUTH", Util.Global.GetString("Database display") },
					{ "DROPAUTH", Util.Global.GetString("Drop database") },
					{ "IMAGCOPYAUTH", Util.Global.GetString("Create database image copy") },
					{ "LOADAUTH", Util.Global.GetString("Load database") },
					{ "REORGAUTH", Util.Global.GetString("Reorg database") },
					{ "RECOVERDBAUTH", Util.Global.GetString("Recover database") },
					{ "REPAIRAUTH", Util.Global.GetString("Repair database") },
					{ "STARTDBAUTH", Util.Global.GetString("Start database") },
					{ "STATSAUTH", Util.Global.GetString("Run stats on database") },
					{ "STOPAUTH", Util.Global.GetString("Stop database") }
				});

			// The same fifteen authority names as the query's select list and the caption map,
			// without GRANTEE and GRANTOR.
			string[] columns = 
				{
					"CREATETABAUTH", "CREATETSAUTH", "DBADMAUTH", "DBCTRLAUTH", "DBMAINTAUTH", "DISPLAYDBAUTH", "DROPAUTH", "IMAGCOPYAUTH",
					"LOADAUTH", "REORGAUTH", "RECOVERDBAUTH", "REPAIRAUTH", "STARTDBAUTH", "STATSAUTH", "STOPAUTH"
				};
			DBUtil.ReplaceGrant(FastTable, columns);

			base.Done(sender, args);
		}

		/// <summary>
		/// Ordering by grantee then grantor keeps rows for the same pair adjacent, and RTRIM drops
		/// trailing blanks from both names.
		/// </summary>
		private const string StrDatabaseGrantsZos =
		@"
SELECT  
  SYSIBM.RTRIM(GRANTEE) as GRANTEE,  
  SYSIBM.RTRIM(GRANTOR) as GRANTOR,
  CREATETABAUTH, 
  CREATETSAUTH, 
  DBADMAUTH, 
  DBCTRLAUTH, 
  DBMAINTAUTH, 
  DISPLAYDBAUTH, 
  DROPAUTH, 
  IMAGCOPYAUTH, 
  LOADAUTH, 
  REORGAUTH, 
  RECOVERDBAUTH, 
  REPAIRAUTH, 
  STARTDBAUTH, 
  STATSAUTH, 
  STOPAUTH 
FROM SYSIBM.SYSDBAUTH  
WHERE NAME = ? AND GRANTEETYPE = ?
ORDER BY GRANTEE, GRANTOR
FOR FETCH ONLY with UR";
		private static Sql _sqlDatabaseAuth;
	}
}
