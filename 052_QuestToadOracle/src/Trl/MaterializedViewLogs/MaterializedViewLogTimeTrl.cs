/*
 * Reads the last refresh time for materialized views built on a master table.
 * MaterializedViewLogInfoTrl opens this node at ".../TIME" and copies only the first field of the
 * first row. Init registers 9.0 and 8.1 variants for DBA and non-DBA access.
 */
using System.Windows.Forms;

using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Cache;
using Quest.Toad.Dov;

using Quest.FastData;

using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Trl.MaterializedViewLogs {
	internal sealed class MaterializedViewLogTimeTrl : SqlTrl
	{
		public MaterializedViewLogTimeTrl(string uri, IConnection conn) : base(uri, conn) {
			Sql = MaterializedViewLogTime;

			TrlParser trlParser = new TrlParser(uri);
			// :f1 is the owner and :f2 is the master table, both parsed from the location.
			this.Parameters = new object[] { trlParser.Schema, trlParser.DatabaseObject };

			this.Name = Global.GetString("Last Refresh Time");
		}
		
		private static Sql MaterializedViewLogTime = new Sql(typeof(MaterializedViewLogTimeTrl), "MaterializedViewLogTime",
			"Get information for a Materialized View Log last refresh time");

		/// <summary>
		/// A master table with several materialized views gives one row per view, and the caller
		/// keeps only the first.
		/// </summary>
		private static string GetMViewLogTimeDBA9i =
#region GetMViewLogTimeDBA9i
@"SELECT MVIEW_LAST_REFRESH_TIME
FROM SYS.DBA_BASE_TABLE_MVIEWS
WHERE OWNER = :f1 AND MASTER = :f2";
#endregion

		private static string GetMViewLogTimeUser9i =
#region GetMViewLogTimeUser9i
@"SELECT MVIEW_LAST_REFRESH_TIME
FROM SYS.ALL_BASE_TABLE_MVIEWS
WHERE OWNER = :f1 AND MASTER = :f2";
#endregion

		/// <summary>
		/// On 8.1 the value comes from CURRENT_SNAPSHOTS in the snapshot log. It is joined to
		/// registered snapshots by SNAPSHOT_ID, so a log with no registered snapshot gives no row.
		/// </summary>
		private static string GetMViewLogTimeDBA8i =
#region GetMViewLogTimeDBA8i
@"SELECT SL.CURRENT_SNAPSHOTS
FROM
	SYS.DBA_REGISTERED_SNAPSHOTS RS,
	SYS.DBA_SNAPSHOT_LOGS SL
WHERE SL.SNAPSHOT_ID = RS.SNAPSHOT_ID AND SL.LOG_OWNER = :f1 AND SL.MASTER = :f2 ";
#endregion
		
		private static string GetMViewLogTimeUser8i =
#region GetMViewLogTimeUser8i
@"SELECT SL.CURRENT_SNAPSHOTS
FROM
	SYS.ALL_REGISTERED_SNAPSHOTS RS,
	SYS.ALL_SNAPSHOT_LOGS SL
WHERE SL.SNAPSHOT_ID = RS.SNAPSHOT_ID AND SL.LOG_OWNER = :f1 AND SL.MASTER = :f2 ";
#endregion		

       		
		/// <summary>
		/// Each SQL text is paired with a minimum Oracle version and an access level.
		/// </summary>
		public static void Init() {
			MaterializedViewLogTime.Add(GetMViewLogTimeUser9i, "Oracle", "9.0", "NONDBA");
			MaterializedViewLogTime.Add(GetMViewLogTimeDBA9i,  "Oracle", "9.0", "DBA");
			MaterializedViewLogTime.Add(GetMViewLogTimeUser8i, "Oracle", "8.1", "NONDBA");
			MaterializedViewLogTime.Add(GetMViewLogTimeDBA8i,  "Oracle", "8.1", "DBA");	
		}

	}
}
