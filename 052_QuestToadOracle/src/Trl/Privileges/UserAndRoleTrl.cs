using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Trl.Privileges
{
	/// <summary>
	/// Show the a single user or role node.
	/// </summary>
	public sealed class UserAndRoleTrl : ObjectTrl
	{
		public UserAndRoleTrl(string trl, IConnection conn) : base(trl, conn)
		{
			TrlParser parser = new TrlParser(trl);

			// Describes the node by the parsed Schema segment of the path.
			this.Description = Global.GetString("User or Role {0}", parser.Schema);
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
