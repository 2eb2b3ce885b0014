/*
 * Lists the column names and data types of one table, with owner and table name taken from the
 * location. Both variants are registered under version 8.1, reading DBA_TAB_COLUMNS for DBA access
 * and ALL_TAB_COLUMNS otherwise.
 */
using System.Windows.Forms;

using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Cache;

using Quest.FastData;

using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Trl.MaterializedViewLogs {
	/// <summary>
	/// Description of MaterializedViewLogTableColumnsTrl.
	/// </summary>
	internal sealed class MaterializedViewLogTableColumnsTrl : SqlTrl
	{
		public MaterializedViewLogTableColumnsTrl(string uri, IConnection conn) : base(uri, conn) {
			Sql = MaterializedViewLogTableColumns;

			TrlParser trlParser = new TrlParser(uri);
			// :f1 is the owner and :f2 is the table name.
			this.Parameters = new object[] { trlParser.Schema, trlParser.DatabaseObject };

			this.Name = Global.GetString("Materialized View Log Table Columns");
		}

		
		/// <summary>
		/// The registration name given here is "MaterializedViewLogTableColumnsTrl", which is not
		/// the field name.
		/// </summary>
		private static Sql MaterializedViewLogTableColumns = new Sql(typeof(MaterializedViewLogTableColumnsTrl), "MaterializedViewLogTableColumnsTrl",
			"Get information for a Materialized View Log Table Columns");

		/// <summary>
		/// No ORDER BY is used, so the column order is whatever the data dictionary returns.
		/// </summary>
		private static string GetMViewLogTableColumnsDBA =
#region GetMViewLogTableColumnsDBA
@"SELECT COLUMN_NAME, DATA_TYPE
FROM DBA_TAB_COLUMNS
WHERE owner = :f1 AND table_name = :f2";
#endregion

		private static string GetMViewLogTableColumnsUser =
#region GetMViewLogTableColumnsUser
@"SELECT COLUMN_NAME, DATA_TYPE
FROM ALL_TAB_COLUMNS
WHERE owner = :f1 AND table_name = :f2";
#endregion

		public static void Init() {
			MaterializedViewLogTableColumns.Add(GetMViewLogTableColumnsUser, "Oracle", "8.1", "NONDBA");
			MaterializedViewLogTableColumns.Add(GetMViewLogTableColumnsDBA, "Oracle", "8.1", "DBA");
		}
	}
}
