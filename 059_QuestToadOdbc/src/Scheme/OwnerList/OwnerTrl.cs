/*
 * Shows one owner below OwnerListTrl. It takes its name from the parsed path and uses the same
 * image index as the owner list.
 */
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme.OwnerList
{
	/// <summary>An owner (user) of an ODBC source.</summary>
	public sealed class OwnerTrl : ObjectTrl, ITrlImages
	{
		public OwnerTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			Name = Parser.DatabaseObject;
			Description = Global.GetString("User {0}", Parser.DatabaseObject);
		}

		public override int ImageIndex
		{
			get { return 41; }
		}
	}
}
