/*
 * Lists members of one DB2 role from Syscat.RoleAuth, for grantees of one type. Init registers the
 * statement for DB2 from 9.5. Each instance binds role name and grantee type, and Done captions
 * the columns and converts MEMBERAUTH.
 */
namespace Quest.Toad.DB2.Trl.Security.ObjectPrivileges
{
	using System;
	using System.Collections.Generic;
	using Quest.Toad.DB2.Common;
	using Quest.Toad.DB2.DB;
	using Quest.Toad.Db;

	public sealed class RoleGrantsTrl : BaseGrantsTrl
	{
		public static void Init()
		{
			sqlRoleAuth = new Sql(typeof(RoleGrantsTrl), "EditRolePrivileges", "Edit Role Privileges", strRoleGrants, DB2TypeNames.DB2, "9.5");
		}

		public RoleGrantsTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			Sql = sqlRoleAuth;

			Name = GlobalString.Roles;
			Parameters = new object[] { Parser.DatabaseObject, GranteeTypeChar() };
		}

		protected override void Done(object sender, EventArgs args)
		{
			if (Connection.Type == DB2TypeNames.DB2ZOS)
				DBUtil.CondenseGrants(FastTable, true);

			SetColumnCaptions(
				new Dictionary<string, string>
				{
					{ "GRANTEE", DB2Captions.Grantee },
					{ "GRANTOR", DB2Captions.Grantor },
					{ "MEMBERAUTH", GlobalString.Member }
				});

			string[] columns = { "MEMBERAUTH" };
			DBUtil.ReplaceGrant(FastTable, columns);

			base.Done(sender, args);
		}

		/// <summary>
		/// Every row is a membership, so MemberAuth is never N. Admin 'N' gives Y and Admin 'Y'
		/// gives G.
		/// </summary>
		private static string strRoleGrants =
		@"
SELECT 
Grantee, Grantor,  
Case Admin 
   When 'Y' Then 'G' 
   Else 'Y' 
 End AS MemberAuth 
From Syscat.RoleAuth where RoleName = ? AND GranteeType = ?   
Order by Grantee, Grantor 
For fetch only with UR";
		private static Sql sqlRoleAuth;
	}
}
