/*
 * Lists the materialized views registered against a log's master table, with owner, name, site,
 * log use, updatability, refresh method, version and query text. The 9.0 texts join registered
 * views to base-table views on MVIEW_ID. The 8.1 texts join registered snapshots to snapshot logs
 * on SNAPSHOT_ID and alias SNAPSHOT_SITE as MVIEW_SITE, so both give the same column names.
 * Results appear in a property view control and are wrapped in a live cache.
 */
using System.Windows.Forms;

using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Cache;
using Quest.Toad.Dov;

using Quest.FastData;

using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Trl.MaterializedViewLogs {
	internal sealed class MaterializedViewLogUsedTrl : SqlTrl, ITrlShowExtended, ITrlShow
	{
		public MaterializedViewLogUsedTrl(string uri, IConnection conn) : base(uri, conn) {
			Sql = MaterializedViewLogUsed;

			TrlParser trlParser = new TrlParser(uri);
			// :f1 is the owner of the master table and :f2 is the master table name.
			this.Parameters = new object[] { trlParser.Schema, trlParser.DatabaseObject };

			this.Name = Global.GetString("Used by Materialized View");
		}
		
		private static Sql MaterializedViewLogUsed = new Sql(typeof(MaterializedViewLogUsedTrl), "MaterializedViewLogUsed",
			"Get information for a Materialized View Log Used by Materialized View");

		/// <summary>
		/// A master table used by several materialized views gives one row per view, and one with
		/// none gives an empty result.
		/// </summary>
		private static string GetMViewLogUsedDBA9i =
#region GetMViewLogUsedDBA9i
@"SELECT
    R.OWNER
    ,R.NAME
    ,R.MVIEW_SITE
    ,R.CAN_USE_LOG
    ,R.UPDATABLE
    ,R.REFRESH_METHOD
    ,R.VERSION
    ,R.QUERY_TXT
FROM
    SYS.DBA_REGISTERED_MVIEWS R
    ,SYS.DBA_BASE_TABLE_MVIEWS B
WHERE B.MVIEW_ID = R.MVIEW_ID AND B.OWNER = :f1 AND B.MASTER = :f2";
#endregion

		private static string GetMViewLogUsedUser9i =
#region GetMViewLogUsedUser9i
@"SELECT
    R.OWNER
    ,R.NAME
    ,R.MVIEW_SITE
    ,R.CAN_USE_LOG
    ,R.UPDATABLE
    ,R.REFRESH_METHOD
    ,R.VERSION
    ,R.QUERY_TXT
FROM
    SYS.ALL_REGISTERED_MVIEWS R
    ,SYS.ALL_BASE_TABLE_MVIEWS B
WHERE B.MVIEW_ID = R.MVIEW_ID AND B.OWNER = :f1 AND B.MASTER = :f2";
#endregion

		/// <summary>
		/// Only SNAPSHOT_SITE is renamed. The other 8.1 columns already have the names used by the
		/// 9i text.
		/// </summary>
		private static string GetMViewLogUsedDBA8i =
#region GetMViewLogUsedDBA8i
@"SELECT
        RS.OWNER
        ,RS.NAME
        ,RS.SNAPSHOT_SITE MVIEW_SITE
        ,RS.CAN_USE_LOG
        ,RS.UPDATABLE
        ,RS.REFRESH_METHOD
        ,RS.VERSION
        ,RS.QUERY_TXT
FROM
    SYS.DBA_REGISTERED_SNAPSHOTS RS
    ,SYS.DBA_SNAPSHOT_LOGS SL
WHERE SL.SNAPSHOT_ID = RS.SNAPSHOT_ID AND SL.LOG_OWNER = :f1 AND SL.MASTER = :f2 ";
#endregion
		
		private static string GetMViewLogUsedUser8i =
#region GetMViewLogUsedUser8i
@"SELECT
        RS.OWNER
        ,RS.NAME
        ,RS.SNAPSHOT_SITE MVIEW_SITE
        ,RS.CAN_USE_LOG
        ,RS.UPDATABLE
        ,RS.REFRESH_METHOD
        ,RS.VERSION
        ,RS.QUERY_TXT
FROM
    SYS.ALL_REGISTERED_SNAPSHOTS RS
    ,SYS.ALL_SNAPSHOT_LOGS SL
WHERE SL.SNAPSHOT_ID = RS.SNAPSHOT_ID AND SL.LOG_OWNER = :f1 AND SL.MASTER = :f2 ";
#endregion		

		/// <summary>
		/// Each text is paired with a minimum Oracle version and with DBA or non-DBA access.
		/// </summary>
		public static void Init() {
			MaterializedViewLogUsed.Add(GetMViewLogUsedUser9i, "Oracle", "9.0", "NONDBA");
			MaterializedViewLogUsed.Add(GetMViewLogUsedDBA9i,  "Oracle", "9.0", "DBA");
			MaterializedViewLogUsed.Add(GetMViewLogUsedUser8i, "Oracle", "8.1", "NONDBA");
			MaterializedViewLogUsed.Add(GetMViewLogUsedDBA8i,  "Oracle", "8.1", "DBA");	
		}

		public Control Show(Control previous)
		{
			// The previous control is handed to CheckControl so it can be reused, and Trl then
			// points it at this node.
			BasePropertyViewControl control = BasePropertyViewControl.CheckControl(this, previous);
			control.Trl = this;			
			return control;
		}


		Control ITrlShow.Show()
		{
			// The plain ITrlShow call passes no previous control.
			return Show(null);
		}

		protected override object EncapsulateData(object data) {
			// Query data is wrapped in a DBObjectLiveCache tied to this node.
			return new DBObjectLiveCache(this, data);
		}
	}
}
