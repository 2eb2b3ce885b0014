/*
 * Fetches the stored query text of one view, with owner and view name from the location bound to
 * :f1 and :f2. Init registers the DBA_VIEWS form for DBA access and the ALL_VIEWS form otherwise,
 * and the results are wrapped in a live object cache.
 */
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.Oracle.Trl.Views
{
	public sealed class ViewQueryTextTrl : SqlTrl
	{
		public ViewQueryTextTrl(string uri, IConnection conn)
			: base(uri, conn)
		{
			this.Sql = sqlStatement;
			TrlParser parser = new TrlParser(uri);
			this.Parameters = new object[] { parser.Schema, parser.DatabaseObject };
		}

		private static readonly Sql sqlStatement = new Sql(typeof(ViewQueryTextTrl), "ViewQueryTextTrl", "Select view query text");

		private static string queryTextDba =
			@"SELECT TEXT FROM SYS.DBA_VIEWS WHERE OWNER = :f1 AND VIEW_NAME = :f2";

		private static string queryTextUser =
			@"SELECT TEXT FROM SYS.ALL_VIEWS WHERE OWNER = :f1 AND VIEW_NAME = :f2";


		public static void Init()
		{
			sqlStatement.Add(queryTextDba, "Oracle", "8.1", "DBA");
			sqlStatement.Add(queryTextUser, "Oracle", "8.1", "NONDBA");
		}
		protected override object EncapsulateData(object data)
		{
			return new Quest.Toad.Cache.DBObjectLiveCache(this, data);
		}
	}
}
