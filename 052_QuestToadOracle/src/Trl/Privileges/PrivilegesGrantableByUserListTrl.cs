/*
 * Lists the distinct privileges on one table or view that the connected user holds with grant
 * option, and makes one child node per privilege. The login user name, object name and schema are
 * bound in that order to :f1, :f2 and :f3, which fit both the DBA and the ALL_ query.
 */
namespace Quest.Toad.Oracle.Trl.Privileges
{
	using Quest.FastData;
	using Quest.Toad.Db;
	using Quest.Toad.Trl;
	using Quest.Toad.Util;

	/// <summary>
	/// Show the Grantable Privileges on a table or view granted to a user.
	/// </summary>
	public sealed class PrivilegesGrantableByUserListTrl : SqlTrl
	{
		private static readonly Sql listGrantablePrivileges = new Sql(typeof(PrivilegesGrantableByUserListTrl), "listGrantablePrivileges", "Get the type of privilege (User or Role)");
		private static string grantablePrivilegesDbaSql = "select distinct privilege from DBA_TAB_PRIVS where grantee=:f1 and grantable='YES' and "
		   + "table_name=:f2 and owner=:f3";
		private static string grantablePrivilegesNonDbaSql = "select distinct privilege from ALL_TAB_PRIVS where grantee=:f1 and grantable='YES' and "
		   + "table_name=:f2 and table_schema=:f3";

		public PrivilegesGrantableByUserListTrl(string location, IConnection conn) : base(location, conn)
		{
			this.Sql = listGrantablePrivileges;
			TrlParser parser = new TrlParser(location);
			this.Parameters = new object[] { conn.ConnectOptions.UserName, parser.DatabaseObject, parser.Schema };

			this.Name = this.Description = Global.GetString("Privileges grantable by user {0}", conn.ConnectOptions.UserName);
		}

		/// <summary>
		/// Hides the base Init and registers the two texts; until it runs, the Sql object holds
		/// none.
		/// </summary>
		public static new void Init()
		{
			listGrantablePrivileges.Add(grantablePrivilegesDbaSql, "Oracle", "7.3", "DBA");
			listGrantablePrivileges.Add(grantablePrivilegesNonDbaSql, "Oracle", "7.3", "NONDBA");
		}

		/// <summary>
		/// Creates a node for a single grantable privilege.
		/// </summary>
		/// <param name="row"></param>
		/// <returns></returns>
		protected override ITrl CreateTrl(FastRow row)
		{
			// The child location adds the encoded privilege name as its last path segment.
			return new PrivilegesGrantableByUserTrl(this.Location + "/" + TrlParser.Encode(row[0]), this.Connection);
		}
	}
}
