using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Trl.Privileges
{
	/// <summary>
	/// Show the Grantable Privileges on a table or view granted to a user as a node.
	/// </summary>
	public sealed class PrivilegesGrantableByUserTrl : ObjectTrl
	{
		private string privilege;

		public PrivilegesGrantableByUserTrl(string trl, IConnection conn) : base(trl, conn)
		{
			TrlParser parser = new TrlParser(trl);
			// Extra[1] is the privilege segment appended by PrivilegesGrantableByUserListTrl.
			this.privilege = parser.Extra[1];

			this.Name = this.Description = Global.GetString("Privilege grantable by user {0}", conn.ConnectOptions.UserName);
		}

		/// <summary>
		/// This object holds no other type of objects.
		/// </summary>
		/// <returns></returns>
		public override TrlCollection GetTrls()
		{
			return null;
		}

		public string Privilege
		{
			get
			{
				return this.privilege;
			}
		}
	}
}
