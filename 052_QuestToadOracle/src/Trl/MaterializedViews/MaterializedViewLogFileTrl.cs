/*
 * Shows the materialized view log details for the master tables behind one materialized view. It
 * finds them by joining the registered-view dictionary views to the log views on the view's owner
 * and name. Init registers 9.0 and 8.1 variants for DBA and non-DBA roles, and the constructor
 * binds the schema and object name from the location. Show hosts the result in a property view
 * control, and fetched data is wrapped in a DBObjectLiveCache.
 */
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Windows.Forms;

namespace Quest.Toad.Oracle.Trl.MaterializedViews
{
    internal sealed class MaterializedViewLogFileTrl : SqlTrl, ITrlShowExtended
    {
        private static Sql MViewLogInfo = new Sql(typeof(MaterializedViewLogFileTrl), "MViewLogInfo", "Get information for a materialized view");
        private static string GetMViewLogInfoDBA9i =
            "SELECT L.LOG_OWNER \"Log Owner\", L.MASTER \"Name\",  L.ROWIDS \"With RowID\", L.PRIMARY_KEY \"With Primary Key\",  L.OBJECT_ID \"With Object ID\", L.SEQUENCE \"With Sequence\", L.FILTER_COLUMNS \"Filter Columns\" FROM ALL_MVIEW_LOGS L, ALL_REGISTERED_MVIEWS RM, ALL_BASE_TABLE_MVIEWS BT WHERE RM.OWNER = :f1 AND RM.NAME = :f2 AND L.MASTER = BT.MASTER AND RM.MVIEW_ID = BT.MVIEW_ID";

        private static string GetMViewLogInfoUser9i =
            "SELECT L.LOG_OWNER \"Log Owner\", L.MASTER \"Name\",  L.ROWIDS \"With RowID\", L.PRIMARY_KEY \"With Primary Key\",  L.OBJECT_ID \"With Object ID\", L.SEQUENCE \"With Sequence\", L.FILTER_COLUMNS \"Filter Columns\" FROM ALL_MVIEW_LOGS L, ALL_REGISTERED_MVIEWS RM, ALL_BASE_TABLE_MVIEWS BT WHERE RM.OWNER = :f1 AND RM.NAME = :f2 AND L.MASTER = BT.MASTER AND RM.MVIEW_ID = BT.MVIEW_ID";

        /// <summary>
        /// The 8.1 queries select NULL for object ID and sequence. This way every variant returns
        /// the same seven aliased columns, whatever the version.
        /// </summary>
        private static string GetMViewLogInfoDBA8i =
            "SELECT S.LOG_OWNER \"Log Owner\", S.MASTER \"Name\",  S.ROWIDS \"With RowID\", S.PRIMARY_KEY \"With Primary Key\",  NULL \"With Object ID\", NULL \"With Sequence\", S.FILTER_COLUMNS \"Filter Columns\" FROM SYS.DBA_REGISTERED_SNAPSHOTS RS, SYS.DBA_SNAPSHOT_LOGS S WHERE RS.OWNER = :f1 AND RS.NAME = :f2 AND RS.SNAPSHOT_ID = S.SNAPSHOT_ID";

        private static string GetMViewLogInfoUser8i =
            "SELECT S.LOG_OWNER \"Log Owner\", S.MASTER \"Name\",  S.ROWIDS \"With RowID\", S.PRIMARY_KEY \"With Primary Key\",  NULL \"With Object ID\", NULL \"With Sequence\", S.FILTER_COLUMNS \"Filter Columns\" FROM ALL_REGISTERED_SNAPSHOTS RS, ALL_SNAPSHOT_LOGS S WHERE RS.OWNER = :f1 AND RS.NAME = :f2 AND RS.SNAPSHOT_ID = S.SNAPSHOT_ID";
        public MaterializedViewLogFileTrl(string uri, IConnection conn)
            : base(uri, conn)
        {
            Sql = MViewLogInfo;
            var trlParser = new TrlParser(uri);
            Parameters = new object[] { trlParser.Schema, trlParser.DatabaseObject };
            Name = Global.GetString("Uses Materialized View Log");
        }

        public static void Init()
        {
            MViewLogInfo.Add(GetMViewLogInfoDBA9i, "Oracle", "9.0", "DBA");
            MViewLogInfo.Add(GetMViewLogInfoUser9i, "Oracle", "9.0", "NONDBA");
            MViewLogInfo.Add(GetMViewLogInfoDBA8i, "Oracle", "8.1", "DBA");
            MViewLogInfo.Add(GetMViewLogInfoUser8i, "Oracle", "8.1", "NONDBA");
        }

        public Control Show(Control previous)
        {
            // The previous control goes to CheckControl. The direct cast throws
            // InvalidCastException if what comes back is not a DovUserControl, and assigning Trl
            // then binds the control to this node.
            var ctrl = (DovUserControl)BasePropertyViewControl.CheckControl(this, previous);
            ctrl.Trl = this;
            return ctrl;
        }

        /// <summary>
        /// The parameterless interface form passes null, so CheckControl gets no earlier control.
        /// </summary>
        Control ITrlShow.Show()
        {
            return Show(null);
        }

        protected override object EncapsulateData(object data)
        {
            return new Toad.Cache.DBObjectLiveCache(this, data);
        }
    }
}
