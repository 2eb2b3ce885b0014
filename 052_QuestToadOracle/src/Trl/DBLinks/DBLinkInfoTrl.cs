/*
 * Builds the Properties node for one database link. The constructor takes the link's schema and
 * name from the URI and uses them as bind values for a shared query. Init registers two forms of
 * that query, one for DBA access and one for other users, both for Oracle 8.1. Show passes this
 * node to a property view control, and query results are wrapped in a live cache object.
 */
using System.Windows.Forms;

using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Cache;

namespace Quest.Toad.Oracle.Trl.DBLinks
{

	public sealed class DBLinkInfoTrl : SqlTrl, ITrlShowExtended
	{
		private static Sql DBLinkInfo = new Sql(typeof(DBLinkInfoTrl), "DBLinkInfo", "Get information for a DBLink");

		public DBLinkInfoTrl(string uri, IConnection conn)
			: base(uri, conn)
		{
			Sql = DBLinkInfo;
			TrlParser trl = new TrlParser(uri);
			// Both URI parts arrive encoded and are decoded before binding, to :f1 (owner) and :f2
			// (link name) in that order.
			Parameters = new object[] { TrlParser.Decode(trl.Schema), TrlParser.Decode(trl.DatabaseObject) };
			Name = Global.GetString("Properties");
		}

		private static string GetDBLinkInfoDBA = "SELECT OWNER \"Link Owner\", DB_LINK \"Link Name\", HOST \"Host\", USERNAME \"User Name\","
				 + "  CREATED \"Date Created\"   FROM SYS.DBA_DB_LINKS WHERE OWNER = :f1 AND DB_LINK = :f2";

		private static string GetDBLinkInfoUser = "SELECT OWNER \"Link Owner\", DB_LINK \"Link Name\", HOST  \"Host\" , USERNAME \"User Name\" "
				+ ", CREATED  \"Date Created\"  FROM SYS.ALL_DB_LINKS WHERE OWNER = :f1 AND DB_LINK = :f2";

		public static void Init()
		{
			// The constructor only points Sql at this shared object, so the two query forms must
			// be registered before any instance runs its query.
			DBLinkInfo.Add(GetDBLinkInfoUser, "Oracle", "8.1", "NONDBA");
			DBLinkInfo.Add(GetDBLinkInfoDBA, "Oracle", "8.1", "DBA");
		}

		public Control Show(Control previous)
		{
			BasePropertyViewControl control = BasePropertyViewControl.CheckControl(this, previous);
			control.Trl = this;
			return control;
		}

		Control ITrlShow.Show()
		{
			return Show(null);
		}

		protected override object EncapsulateData(object data)
		{
			return new DBObjectLiveCache(this, data);
		}

	}
}
