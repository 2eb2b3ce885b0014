/*
 * Looks up the attribute names of one type, in ATTR_NO order, for the owner and name taken from
 * the location. The constructor binds schema and object to :f1 and :f2. Init registers the
 * DBA_TYPE_ATTRS form for DBA access and the ALL_TYPE_ATTRS form otherwise, and the rows are
 * wrapped in a live object cache.
 */
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.Oracle.Trl.Views
{
	public sealed class SelectViewAttributesTrl : SqlTrl
	{
		public SelectViewAttributesTrl(string uri, IConnection conn)
			: base(uri, conn)
		{
			this.Sql = sqlStatement;
			TrlParser parser = new TrlParser(uri);
			this.Parameters = new object[] { parser.Schema, parser.DatabaseObject };
		}

		private static readonly Sql sqlStatement = new Sql(typeof(SelectViewAttributesTrl), "SelectViewAttributesTrl", "Select view attributes - column aliases");

		private static string queryTextDba =
			@"SELECT ATTR_NAME FROM DBA_TYPE_ATTRS WHERE OWNER = :f1 AND TYPE_NAME = :f2 ORDER BY ATTR_NO";

		private static string queryTextUser =
			@"SELECT ATTR_NAME FROM ALL_TYPE_ATTRS WHERE OWNER = :f1 AND TYPE_NAME = :f2 ORDER BY ATTR_NO";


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
