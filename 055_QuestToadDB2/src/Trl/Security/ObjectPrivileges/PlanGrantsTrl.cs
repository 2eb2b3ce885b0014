/*
 * Lists BIND and EXECUTE privileges on one z/OS plan from sysibm.sysplanauth. Init registers the
 * statement for DB2ZOS from 8.1. Each instance copies it and binds plan name and grantee type, and
 * Done condenses rows, captions the columns and converts BIND and EXECUTE.
 */
namespace Quest.Toad.DB2.Trl.Security.ObjectPrivileges
{
	using System;
	using System.Collections.Generic;
	using Quest.Toad.DB2.Common;
	using Quest.Toad.DB2.DB;
	using Quest.Toad.Db;

	public sealed class PlanGrantsTrl : BaseGrantsTrl
	{
		public static void Init()
		{
			_sqlPlanAuth = new Sql(typeof(PlanGrantsTrl), "EditPlanPrivileges", "Edit Plan Privileges", StrPlanGrantsZos, DB2TypeNames.DB2ZOS, "8.1");
		}

		public PlanGrantsTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			Sql = _sqlPlanAuth;

			Name = GlobalString.Plans;
			// Plans are matched by Name alone, so no schema is bound.
			Parameters = new object[] { Parser.DatabaseObject, GranteeTypeChar() };
		}

		/// <summary>
		/// Handle the done event by renaming headers.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="args">The event args.</param>
		protected override void Done(object sender, EventArgs args)
		{
			DBUtil.CondenseGrants(FastTable, true);

			SetColumnCaptions(
				new Dictionary<string, string>
				{
					{ "GRANTEE", DB2Captions.Grantee },
					{ "GRANTOR", DB2Captions.Grantor },
					{ "BIND", DB2Captions.Bind },
					{ "EXECUTE", DB2Captions.Execute }
				});

			string[] columns = { "BIND", "EXECUTE" };
			DBUtil.ReplaceGrant(FastTable, columns);

			base.Done(sender, args);
		}

		/// <summary>
		/// Distinct removes identical rows. The aliases Bind and Execute come back in upper case,
		/// matching the caption and column names.
		/// </summary>
		private const string StrPlanGrantsZos =
		@"
SELECT Distinct 
    SYSIBM.RTRIM(Grantee) AS Grantee, SYSIBM.RTRIM(Grantor) as Grantor, BindAuth as Bind, ExecuteAuth as Execute 
from sysibm.sysplanauth 
where Name = ? and GranteeType = ?
order by Grantee, Grantor 
for fetch only with UR";

		private static Sql _sqlPlanAuth;
	}
}
