namespace Quest.Toad.Oracle.Trl.Privileges
{
	using Quest.Toad.Db;
	using Quest.Toad.Trl;
	using Quest.Toad.Util;

	/// <summary>
	/// Show the Grant SQL for privileges granted to Users or Roles.
	/// </summary>
	public sealed class GrantsTrl : ObjectTrl
	{
		public GrantsTrl(string trl, IConnection conn) : base(trl, conn)
		{
			TrlParser parser = new TrlParser(trl);
			// Expects the path built by GrantsListTrl.CreateChildTrl, giving text like "SELECT on
			// SCOTT.EMP to PUBLIC".
			this.Name = this.Description = Global.GetString("{0} on {1}.{2} to {3}", parser.Extra[2], parser.Schema, parser.DatabaseObject, parser.Extra[1]);
		}

		/// <summary>
		/// This object stores no other type of objects.
		/// </summary>
		/// <returns></returns>
		public override TrlCollection GetTrls()
		{
			return null;
		}
	}
}
