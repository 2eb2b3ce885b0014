/*
 * Builds the query node that lists the columns of the indexes on one table, with each column's
 * position and sort order. The constructor binds the schema and object from the location as the
 * table owner and table name. Init registers four SQL variants, chosen by Oracle version and by
 * DBA or non-DBA access. Results are wrapped in a live cache.
 */
using System;
using System.Windows.Forms;

using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Cache;

using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Trl.Indexes {
	
	/// <summary>
	/// Description of IndexColumnsTrl.
	/// </summary>
	public sealed class IndexColumnsTrl : SqlTrl
	{
		public IndexColumnsTrl(string uri, IConnection conn) : base(uri, conn) {
			// The location's schema binds to :f1 (table_owner) and its object name to :f2
			// (table_name), so the object here is a table, not an index.
			Sql = ListIndexColumns;

			TrlParser trlParser = new TrlParser(uri);
			this.Parameters = new object[] { trlParser.Schema, trlParser.DatabaseObject };
		}

		private static readonly Sql ListIndexColumns = new Sql(typeof(IndexColumnsTrl),
			"ListIndexColumns",
			"List Index Columns for a specific Index.");
		private static string indexColumns = @"Select INDEX_NAME , column_name ""Column Name"", column_position ""Position"", DESCEND ""Order"" from sys.{0}_IND_COLUMNS where table_owner = :f1 and table_name = :f2 order by column_position";
		/// <summary>
		/// For 10.0 and later, an index name found in the recycle bin is replaced by its
		/// original_name through NVL; an index not in the bin keeps its own name.
		/// </summary>
		private static string indexColumns10g = @"Select NVL((select original_name from {1}_RECYCLEBIN z where z.OBJECT_NAME = INDEX_NAME), INDEX_NAME) INDEX_NAME , column_name ""Column Name"", column_position ""Position"", DESCEND ""Order"" from sys.{0}_IND_COLUMNS where table_owner = :f1 and table_name = :f2 order by column_position";

		public static void Init() {
			ListIndexColumns.Add(string.Format(indexColumns, "DBA"), "Oracle", "8.1", "DBA");
			ListIndexColumns.Add(string.Format(indexColumns, "ALL"), "Oracle", "8.1", "NONDBA");
			ListIndexColumns.Add(string.Format(indexColumns10g, "DBA", "DBA"), "Oracle", "10.0", "DBA");
			// Non-DBA users read ALL_IND_COLUMNS but USER_RECYCLEBIN, because the second format
			// argument fills only the recycle-bin placeholder.
			ListIndexColumns.Add(string.Format(indexColumns10g, "ALL", "USER"), "Oracle", "10.0", "NONDBA");
		}

		protected override object EncapsulateData(object data) {
			return new DBObjectLiveCache(this, data);
		}

	}
}
