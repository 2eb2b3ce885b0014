/*
 * Builds a DB2 catalog query that lists the indexes whose tables sit in a given database and
 * tablespace. Init stores the query in a static field that each constructor copies, so Init must
 * run before any instance is created.
 */
using System.Data;
using Quest.Toad;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.FastData;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Tablespace {
	public sealed class TablespaceIndexesTrl : SqlTrl {

		private static Sql m_sqlIndexes;

		public TablespaceIndexesTrl (string trl, TrlParser parser, IConnection conn) : base(trl, conn) {
			Sql = m_sqlIndexes;
			// The order matches the placeholders: Schema binds to t.dbname and DatabaseObject
			// binds to t.tsname.
			Parameters = new object[] { parser.Schema, parser.DatabaseObject};
		}

		public TablespaceIndexesTrl (string trl, IConnection conn) : this (trl, new TrlParser (trl), conn) {
		}

		public static void Init () {
			// The query reads with uncommitted-read isolation, so its rows may reflect catalog
			// changes that are not yet committed.
			m_sqlIndexes = new Sql(typeof(TablespaceIndexesTrl), "TablespaceIndexes", "List of indexes in the provided tablespace",
				@"select
sysibm.rtrim(name) as NAME, sysibm.rtrim(creator) as CREATOR, sysibm.rtrim(tbname) as TABNAME, sysibm.rtrim(tbcreator) as TABCREATOR
from sysibm.sysindexes i where exists (select 1 from sysibm.systables t where t.creator = i.tbcreator and t.name = i.tbname and t.dbname = ? and t.tsname = ?) for fetch only with ur",
				"DB2ZOS", "8.1");

		}

		public override string Name { get { return Global.GetString ("Tablespace Indexes"); } }

		protected override ITrl CreateTrl  (FastRow row) {
			return base.CreateTrl (row);
		}
	}
}
