/*
 * Loads the property row of a materialized view log on a master table and shows it in a property
 * view. When the main query finishes, two more queries run on child locations. Their results are
 * added to the first row as the columns "Filter Columns" and "Last Refresh Time". Init registers
 * 9.0 and 8.1 variants for DBA and non-DBA access. Show hands this node to a property control,
 * reusing the previous control when one is passed.
 */
using System;
using System.Windows.Forms;

using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Cache;
using Quest.Toad.Dov;

using Quest.FastData;

using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Trl.MaterializedViewLogs {
	public sealed class MaterializedViewLogInfoTrl : SqlTrl, ITrlShowExtended, ITrlShow
	{
		public MaterializedViewLogInfoTrl(string uri, IConnection conn) : base(uri, conn) {
			Sql = MaterializedViewLogInfo;

			TrlParser trlParser = new TrlParser(uri);
			// :f1 is the log or table owner and :f2 is the master table name.
			this.Parameters = new object[] { trlParser.Schema, trlParser.DatabaseObject };

			this.Name = Global.GetString("Properties");

			// The extra columns can only be filled after the base query has produced FastTable, so
			// the work runs in the QueryDone handler.
			QueryDone += new EventHandler(MaterializedViewLogInfoTrl_QueryDone);
		}

		private void MaterializedViewLogInfoTrl_QueryDone(object sender, EventArgs e) {
			FastColumn col;

			// Child location example: ".../EMP" becomes ".../EMP/COLUMNS". Only the first field of
			// each row in that query's result is used.
			MaterializedViewLogColumnsTrl columnsTrl = new MaterializedViewLogColumnsTrl(this.Location + "/COLUMNS", this.Connection);

			FastTable.BeginLoadData();
				
			// An earlier run may already have added the column, so it is reused instead of being
			// added a second time.
			if (FastTable.Columns.Contains("Filter Columns")) {
				col = FastTable.Columns["Filter Columns"];
			} else {
				col = new FastColumn("Filter Columns");
				FastTable.Columns.Add(col);
			}
			// Joins the first field of every column row with ", ". For example, rows ID and NAME
			// give "ID, NAME", and no rows give an empty string.
			string[] columnArray = new string[columnsTrl.FastTable.Rows.Count];
			for(int c=0; c<columnArray.Length; c++) {
				columnArray[c] = columnsTrl.FastTable.Rows[c][0].ToString();
			}
			// A log that returned no property row has no row to write into, so the joined list is
			// dropped.
			if (FastTable.Rows.Count > 0) {
				FastTable.Rows[0][col] = string.Join(", ", columnArray);
			}

			FastTable.AcceptChanges();

			MaterializedViewLogTimeTrl timeTrl = new MaterializedViewLogTimeTrl(this.Location + "/TIME", this.Connection);

			if (FastTable.Columns.Contains("Last Refresh Time")) {
				col = FastTable.Columns["Last Refresh Time"];
			} else {
				col = new FastColumn("Last Refresh Time");
				FastTable.Columns.Add(col);
			}

			// Both tables need a row. Only the first refresh time is copied, even when several
			// materialized views use the log.
			if (timeTrl.FastTable.Rows.Count > 0 && FastTable.Rows.Count > 0) {
				FastTable.Rows[0][col] = timeTrl.FastTable.Rows[0][0];
			}
			FastTable.AcceptChanges();
			
			FastTable.EndLoadData();
		}
		
		
		private static Sql MaterializedViewLogInfo = new Sql(typeof(MaterializedViewLogInfoTrl), "MaterializedViewLogInfo",
			"Get information for a Materialized View Log");

		/// <summary>
		/// The 9i text joins the log view to the tables view on the log table name and owner. It
		/// takes storage settings from the log table and the logging options from the log view.
		/// </summary>
		private static string GetMViewLogDBA9i =
#region GetMViewLogDBA9i
@"SELECT
	M.LOG_OWNER ""Owner"",
	M.MASTER ""On Table"",
	M.LOG_TABLE ""Log Table"",
	T.TABLESPACE_NAME ""Tablespace"",
	T.DEGREE ""Parallel (Degree)"",
	T.INSTANCES ""Parallel (Instances)"",
	T.LOGGING ""Logging"",
	T.CACHE ""Cache"",
	T.ROW_MOVEMENT ""Row Movement"",
	M.ROWIDS ""With RowID"",
	M.PRIMARY_KEY ""With Primary Key"",
	M.OBJECT_ID ""With Object ID"",
	M.SEQUENCE ""With Sequence"",
	M.INCLUDE_NEW_VALUES ""New Values""
FROM SYS.DBA_MVIEW_LOGS M, SYS.DBA_TABLES T
WHERE T.OWNER = :f1 AND MASTER = :f2
	AND M.LOG_TABLE = T.TABLE_NAME AND T.OWNER = M.LOG_OWNER";
#endregion

		private static string GetMViewLogUser9i =
#region GetMViewLogUser9i
@"SELECT
	M.LOG_OWNER ""Owner"",
	M.MASTER ""On Table"",
	M.LOG_TABLE ""Log Table"",
	T.TABLESPACE_NAME ""Tablespace"",
	T.DEGREE ""Parallel (Degree)"",
	T.INSTANCES ""Parallel (Instances)"",
	T.LOGGING ""Logging"",
	T.CACHE ""Cache"",
	T.ROW_MOVEMENT ""Row Movement"",
	M.ROWIDS ""With RowID"",
	M.PRIMARY_KEY ""With Primary Key"",
	M.OBJECT_ID ""With Object ID"",
	M.SEQUENCE ""With Sequence"",
	M.INCLUDE_NEW_VALUES ""New Values""
FROM SYS.ALL_MVIEW_LOGS M, SYS.ALL_TABLES T
WHERE T.OWNER = :f1 AND MASTER = :f2
	AND M.LOG_TABLE = T.TABLE_NAME AND T.OWNER = M.LOG_OWNER";
#endregion

		/// <summary>
		/// The 8i text reads the older snapshot log views. It has no Log Table column, names its
		/// first column "Log Owner", and returns NULL for With Object ID, With Sequence and New
		/// Values.
		/// </summary>
		private static string GetMViewLogDBA8i =
#region GetMViewLogDBA8i
@"SELECT
	S.LOG_OWNER ""Log Owner"",
	S.MASTER  ""On Table"",
	T.TABLESPACE_NAME ""Tablespace"",
	T.DEGREE ""Parallel (Degree)"",
	T.INSTANCES ""Parallel (Instances)"",
	T.LOGGING ""Logging"",
	T.CACHE ""Cache"",
	T.ROW_MOVEMENT ""Row Movement"",
	S.ROWIDS ""With RowID"",
	S.PRIMARY_KEY ""With Primary Key"",
	NULL ""With Object ID"",
	NULL ""With Sequence"",
	NULL ""New Values""
FROM SYS.DBA_SNAPSHOT_LOGS S, SYS.DBA_TABLES T
WHERE S.LOG_OWNER = :f1 AND S.MASTER = :f2
	AND S.LOG_TABLE = T.TABLE_NAME AND T.OWNER = S.LOG_OWNER";
#endregion
		private static string GetMViewLogUser8i =
#region GetMViewLogUser8i
@"SELECT
	S.LOG_OWNER ""Log Owner"",
	S.MASTER  ""On Table"",
	T.TABLESPACE_NAME ""Tablespace"",
	T.DEGREE ""Parallel (Degree)"",
	T.INSTANCES ""Parallel (Instances)"",
	T.LOGGING ""Logging"",
	T.CACHE ""Cache"",
	T.ROW_MOVEMENT ""Row Movement"",
	S.ROWIDS ""With RowID"",
	S.PRIMARY_KEY ""With Primary Key"",
	NULL ""With Object ID"",
	NULL ""With Sequence"",
	NULL ""New Values""
FROM SYS.ALL_SNAPSHOT_LOGS S, SYS.ALL_TABLES T
WHERE S.LOG_OWNER = :f1 AND S.MASTER = :f2
	AND S.LOG_TABLE = T.TABLE_NAME AND T.OWNER = S.LOG_OWNER";
#endregion		


		/// <summary>
		/// Pairs each SQL text with a minimum Oracle version and an access level. :f1 means
		/// LOG_OWNER in the 8i texts and the table owner in the 9i texts.
		/// </summary>
		public static void Init() {
			MaterializedViewLogInfo.Add(GetMViewLogUser9i, "Oracle", "9.0", "NONDBA");
			MaterializedViewLogInfo.Add(GetMViewLogDBA9i,  "Oracle", "9.0", "DBA");
			MaterializedViewLogInfo.Add(GetMViewLogUser8i, "Oracle", "8.1", "NONDBA");
			MaterializedViewLogInfo.Add(GetMViewLogDBA8i,  "Oracle", "8.1", "DBA");	
		}

		public Control Show(Control previous)
		{
			// CheckControl receives the previous control so it can be reused. Setting Trl then
			// binds this node's data to the control.
			BasePropertyViewControl control = BasePropertyViewControl.CheckControl(this, previous);
			control.Trl = this;			
			return control;
		}


		Control ITrlShow.Show()
		{
			// The plain ITrlShow call passes no previous control.
			return Show(null);
		}

		/// <summary>
		/// Query data is wrapped in a DBObjectLiveCache tied to this node.
		/// </summary>
		protected override object EncapsulateData(object data) {
			return new DBObjectLiveCache(this, data);
		}
	}
}
