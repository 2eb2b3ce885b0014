/*
 * Lists EXECUTE privilege holders on one DB2 module from SYSCAT.MODULEAUTH, with the statement
 * registered by Init for DB2 from 9.7. Each instance binds schema, module name and grantee type.
 * Done captions the columns and converts EXECUTE.
 */
namespace Quest.Toad.DB2.Trl.Security.ObjectPrivileges
{
	using System;
	using System.Collections.Generic;
	using Quest.Toad.DB2.Common;
	using Quest.Toad.DB2.DB;
	using Quest.Toad.Db;
	using Quest.Toad.Util;

	public sealed class ModuleGrantsTrl : BaseGrantsTrl
	{
		public static void Init()
		{
			_sqlModuleAuth = new Sql(typeof(ModuleGrantsTrl), "EditModulePrivileges", "Edit Module Privileges", StrModuleGrants, DB2TypeNames.DB2, "9.7");
		}

		public ModuleGrantsTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			Sql = _sqlModuleAuth;

			Name = GlobalString.Modules;
			// Order matches the row-value predicate (ModuleSchema, ModuleName, GranteeType).
			Parameters = new object[] { Parser.Schema, Parser.DatabaseObject, GranteeTypeChar() };
		}

		/// <summary>
		/// Handle the done event by renaming headers.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="args">The event args.</param>
		protected override void Done(object sender, EventArgs args)
		{
			SetColumnCaptions(
				new Dictionary<string, string>
				{
					{ "GRANTEE", DB2Captions.Grantee },
					{ "GRANTOR", DB2Captions.Grantor },
					{ "EXECUTE", DB2Captions.Execute }
				});

			// DB2 returns the unquoted alias Execute in upper case, which is the name used here.
			string[] columns = { "EXECUTE" };
			DBUtil.ReplaceGrant(FastTable, columns);

			base.Done(sender, args);
		}

		private const string StrModuleGrants =
		@"SELECT Grantee, Grantor, EXECUTEAUTH  as Execute 
FROM SYSCAT.MODULEAUTH 
WHERE (ModuleSchema, ModuleName, GranteeType) = (?, ?, ?) 
ORDER BY Grantee, Grantor 
FOR FETCH ONLY with UR";
		private static Sql _sqlModuleAuth;
	}
}
