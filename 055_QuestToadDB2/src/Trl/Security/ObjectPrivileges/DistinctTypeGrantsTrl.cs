/*
 * Lists usage privileges on one z/OS distinct type, read from SYSIBM.SysResAuth for grantees of a
 * given type. Init registers the statement for DB2ZOS. Each instance copies it and binds schema,
 * type name and grantee type, and Done condenses rows, sets captions and converts USEAUTH.
 */
namespace Quest.Toad.DB2.Trl.Security.ObjectPrivileges
{
	using System;
	using System.Collections.Generic;
	using Quest.Toad.DB2.Common;
	using Quest.Toad.DB2.DB;
	using Quest.Toad.Db;

	public sealed class DistinctTypeGrantsTrl : BaseGrantsTrl
	{
		public static void Init()
		{
			_sqlDistinctTypeAuth = new Sql(typeof(DistinctTypeGrantsTrl), "EditTypePrivileges", "Edit Type Privileges", StrDistinctTypesGrantsZos, DB2TypeNames.DB2ZOS, "8.1");
		}

		public DistinctTypeGrantsTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			Sql = _sqlDistinctTypeAuth;

			Name = GlobalString.Type;
			// Matches the qualifier, name and granteetype placeholders in that order.
			Parameters = new object[] { Parser.Schema, Parser.DatabaseObject, GranteeTypeChar() };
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
					{ "USEAUTH", DB2Captions.Usage }
				});

			string[] columns = { "USEAUTH" };
			DBUtil.ReplaceGrant(FastTable, columns);

			base.Done(sender, args);
		}

		/// <summary>
		/// obtype = 'D' keeps only distinct-type rows, and DISTINCT drops exact duplicate rows
		/// before ordering.
		/// </summary>
		private const string StrDistinctTypesGrantsZos =
		@"
SELECT DISTINCT SYSIBM.RTRIM(Grantee) as GRANTEE, SYSIBM.RTRIM(Grantor) as GRANTOR, UseAuth 
from SYSIBM.SysResAuth 
where obtype = 'D' 
    and qualifier = ? 
    and name = ? 
    and granteetype = ?
order by grantee, grantor 
for fetch only with UR";
		private static Sql _sqlDistinctTypeAuth;

	}
}
