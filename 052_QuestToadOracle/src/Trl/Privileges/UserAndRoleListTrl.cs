/*
 * Lists every user and role name with its type, User or Role, as a filtered list whose rows become
 * UserAndRoleTrl children. Both texts take the union of all_users, a role source and a literal
 * PUBLIC row typed as User. The DBA text reads roles from dba_roles, while the NONDBA text reads
 * session_roles, which holds only the roles enabled in the current session. PrivilegesListTrl
 * reads this list to fill in each grantee's type.
 */
namespace Quest.Toad.Oracle.Trl.Privileges
{
	using Quest.FastData;
	using Quest.Toad.Db;
	using Quest.Toad.Filter;
	using Quest.Toad.Oracle.Filter;
	using Quest.Toad.Trl;
	using Quest.Toad.Util;
	using System;

	/// <summary>
	/// Show the users and roles in a database instance.
	/// </summary>
	public sealed class UserAndRoleListTrl : FilteredSqlTrl
	{
		private static readonly Sql listUserOrRole = new Sql(typeof(UserAndRoleListTrl), "listUserOrRole", "Get the type of privilege (User or Role)");
		private static string userOrRoleDbaSql = 
			"SELECT {{Count(Start)}} " +
			"NAME, TYPE " +
			"{{Count(End)}} " +
			"FROM (SELECT username \"NAME\", 'User' \"TYPE\" " +
			"FROM all_users " +
			"UNION " +
			"SELECT ROLE \"NAME\", 'Role' \"TYPE\" " +
			"FROM dba_roles " +
			"UNION " +
			"SELECT 'PUBLIC' \"NAME\", 'User' \"TYPE\" " +
			"FROM DUAL " +
			"ORDER BY 1) " +
			"WHERE 1=1 {{Filter}}";

		private static string userOrRoleNonDbaSql = 
			"SELECT {{Count(Start)}} " +
			"NAME, TYPE " +
			"{{Count(End)}} " +
			"FROM (SELECT username \"NAME\", 'User' \"TYPE\" " +
			"FROM all_users " +
			"UNION " +
			"SELECT ROLE \"NAME\", 'Role' \"TYPE\" " +
			"FROM session_roles " +
			"UNION " +
			"SELECT 'PUBLIC' \"NAME\", 'User' \"TYPE\" " +
			"FROM DUAL " +
			"ORDER BY 1) " +
			"WHERE 1=1 {{Filter}}";

		public override Type FilterInfoType
		{
			get
			{
				return typeof(UserAndRoleFilterInfo);
			}
		}

		public UserAndRoleListTrl(string location, IConnection conn): base(location, conn)
		{
			this.Sql = listUserOrRole;
			this.Name = this.Description = Global.GetString("Users And Roles");

			ITrl trl = this;
			ITrlFilter filter = trl as ITrlFilter;

			// Makes sure the shared filter settings hold a FilterInfo for this node; the first
			// time none is stored, an empty instance of FilterInfoType, UserAndRoleFilterInfo, is
			// created and saved.
			if (filter != null)
			{
				FilterInfo info = Global.Settings.FilterContext[trl];
				if (info == null)
				{
					info = (FilterInfo)Activator.CreateInstance(filter.FilterInfoType);
					Global.Settings.FilterContext[trl] = info;
				}
			}
		}

		/// <summary>
		/// Hides the base Init and registers the DBA and NONDBA texts on the shared Sql object.
		/// </summary>
		public static new void Init()
		{
			listUserOrRole.Add(userOrRoleDbaSql, "Oracle", "7.3", "DBA");
			listUserOrRole.Add(userOrRoleNonDbaSql, "Oracle", "7.3", "NONDBA");
		}

		/// <summary>
		/// Creates a node for a single user or role.
		/// </summary>
		/// <param name="row"></param>
		/// <returns></returns>
		protected override ITrl CreateTrl(FastRow row)
		{
			// The child location appends the encoded NAME and then the encoded TYPE.
			return new UserAndRoleTrl(this.Location + "/" + TrlParser.Encode(row[0]) + "/" + TrlParser.Encode(row[1]), this.Connection);
		}
	}
}
