using System;
using System.Collections.Generic;
using Quest.FastData;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.Trl.LUWDatabase
{
    /// <summary>
    /// Reads the database monitor through SQL (the administrative views and monitor table
    /// functions of DB2 LUW), for when the snapshot API of the administrative libraries is not
    /// used.
    /// </summary>
    public class MonitorSQL
    {
        private const string sqlMonitorSwitches = @"select NAME, VALUE
  from SYSIBMADM.DBMCFG
 where NAME in ('dft_mon_bufpool', 'dft_mon_lock', 'dft_mon_sort', 'dft_mon_stmt', 'dft_mon_timestamp', 'dft_mon_uow')
   for fetch only with UR";

        private const string sqlBufferPoolHitRatio = @"select
       case when SUM(POOL_DATA_L_READS + POOL_INDEX_L_READS) > 0
            then DEC(100.0 * (SUM(POOL_DATA_L_READS + POOL_INDEX_L_READS) - SUM(POOL_DATA_P_READS + POOL_INDEX_P_READS)) / SUM(POOL_DATA_L_READS + POOL_INDEX_L_READS), 5, 2) end as BP_HIT_RATIO,
       case when SUM(POOL_INDEX_L_READS) > 0
            then DEC(100.0 * (SUM(POOL_INDEX_L_READS) - SUM(POOL_INDEX_P_READS)) / SUM(POOL_INDEX_L_READS), 5, 2) end as INDEX_HIT_RATIO,
       case when SUM(POOL_DATA_L_READS) > 0
            then DEC(100.0 * (SUM(POOL_DATA_L_READS) - SUM(POOL_DATA_P_READS)) / SUM(POOL_DATA_L_READS), 5, 2) end as ROW_DATA_HIT_RATIO,
       {0} as COL_DATA_HIT_RATIO
  from TABLE(MON_GET_BUFFERPOOL(NULL, -2)) as B
   for fetch only with UR";

        /// <summary>Column-organized data is read from version 10.5 on.</summary>
        private const string colDataHitRatio = @"case when SUM(POOL_COL_L_READS) > 0
            then DEC(100.0 * (SUM(POOL_COL_L_READS) - SUM(POOL_COL_P_READS)) / SUM(POOL_COL_L_READS), 5, 2) end";

        private const string sqlApplicationWidget = @"select SUM(APPLS_CUR_CONS) as APPLS_CUR_CONS, SUM(APPLS_IN_DB2) as ACTIVE_IN_DB2
  from SYSIBMADM.SNAPDB
   for fetch only with UR";

        private const string sqlLockingCharts = @"select SUM(DEADLOCKS) as DEADLOCKS, SUM(INT_ROLLBACKS) as INT_ROLLBACKS,
       SUM(LOCK_TIMEOUTS) as LOCK_TIMEOUTS, SUM(LOCKS_HELD) as NUM_LOCKS_HELD,
       SUM(STATIC_SQL_STMTS) as STATIC_SQL_STMTS, SUM(DYNAMIC_SQL_STMTS) as DYNAMIC_SQL_STMTS,
       SUM(COMMIT_SQL_STMTS + ROLLBACK_SQL_STMTS) as TRANSACTIONS
  from SYSIBMADM.SNAPDB
   for fetch only with UR";

        private const string sqlApplications = @"select C.APPLICATION_NAME, C.APPLICATION_HANDLE as AGENT_ID, C.APPLICATION_ID,
       A.AGENT_STATE, A.EVENT_TYPE, A.EVENT_OBJECT, A.EVENT_STATE,
       C.SESSION_AUTH_ID as DATABASE_USER, C.CLIENT_USERID, C.CLIENT_PID as CLIENT_PROCESS_ID,
       C.CLIENT_PRDID as CLIENT_PRODUCT_VERSION, C.CLIENT_HOSTNAME, C.LAST_REQUEST_TYPE, C.CLIENT_IPADDR,
       C.NUM_LOG_BUFFER_FULL, C.ROWS_READ, C.ROWS_INSERTED, C.DIRECT_READS, C.DIRECT_WRITES,
       C.TOTAL_SORTS, C.TOTAL_SECTION_SORT_TIME,
       C.LOCK_WAITS, C.LOCK_WAIT_TIME, C.LOCK_ESCALS, C.LOCK_ESCALS_MAXLOCKS, C.DEADLOCKS,
       C.TOTAL_APP_COMMITS, C.TOTAL_APP_ROLLBACKS, S.DYNAMIC_SQL_STMTS, S.STATIC_SQL_STMTS,
       C.FAILED_SQL_STMTS, C.SELECT_SQL_STMTS, C.DDL_SQL_STMTS, C.UID_SQL_STMTS,
       S.UOW_COMP_STATUS, S.UOW_START_TIME, S.UOW_STOP_TIME, S.PREV_UOW_STOP_TIME,
       O.OPERATION,
       (select T.STMT_TEXT from SYSIBMADM.SNAPSTMT as T
         where T.AGENT_ID = C.APPLICATION_HANDLE and T.DBPARTITIONNUM = C.MEMBER
         order by T.STMT_OPERATION desc fetch first 1 row only) as STMT_TEXT
  from TABLE(MON_GET_CONNECTION(NULL, -2)) as C
  left outer join SYSIBMADM.SNAPAPPL as S
    on S.AGENT_ID = C.APPLICATION_HANDLE and S.DBPARTITIONNUM = C.MEMBER
  left outer join (select APPLICATION_HANDLE, MEMBER, MIN(AGENT_STATE) as AGENT_STATE, MIN(EVENT_TYPE) as EVENT_TYPE,
                          MIN(EVENT_OBJECT) as EVENT_OBJECT, MIN(EVENT_STATE) as EVENT_STATE
                     from TABLE(MON_GET_AGENT(NULL, NULL, NULL, -2)) as G
                    group by APPLICATION_HANDLE, MEMBER) as A
    on A.APPLICATION_HANDLE = C.APPLICATION_HANDLE and A.MEMBER = C.MEMBER
  left outer join (select AGENT_ID, DBPARTITIONNUM, MAX(STMT_OPERATION) as OPERATION
                     from SYSIBMADM.SNAPSTMT
                    group by AGENT_ID, DBPARTITIONNUM) as O
    on O.AGENT_ID = C.APPLICATION_HANDLE and O.DBPARTITIONNUM = C.MEMBER
 order by C.APPLICATION_HANDLE
   for fetch only with UR";

        /// <summary>
        /// The default monitor switches of the instance (DBM CFG parameters dft_mon_*), keyed by
        /// parameter name: true when the switch is on.
        /// </summary>
        public Dictionary<string, bool> GetMonitorSwitchesValues(IConnection connection)
        {
            Dictionary<string, bool> switches = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
            FastTable result = connection.ExecuteQuery(sqlMonitorSwitches);
            foreach (FastRow row in result.Rows)
            {
                string name = row["NAME"].ToString().Trim();
                string value = row["VALUE"] == null ? string.Empty : row["VALUE"].ToString().Trim();
                switches[name] = string.Equals(value, "ON", StringComparison.OrdinalIgnoreCase);
            }
            return switches;
        }

        /// <summary>The hit ratios (percent) of all buffer pools together: overall, index, row data and column data.</summary>
        public FastTable GetBufferPoolHitRatioData(IConnection connection)
        {
            bool columnData = connection.Version.Major > 10 || (connection.Version.Major == 10 && connection.Version.Minor >= 5);
            return connection.ExecuteQuery(string.Format(sqlBufferPoolHitRatio, columnData ? colDataHitRatio : "CAST(NULL AS DECIMAL(5, 2))"));
        }

        /// <summary>The applications connected to the database and those executing in it.</summary>
        public FastTable GetMonitorApplicationWidgetData(IConnection connection)
        {
            return connection.ExecuteQuery(sqlApplicationWidget);
        }

        /// <summary>Locking and statement counters of the database: deadlocks, rollbacks, lock timeouts, locks held, statements and transactions.</summary>
        public FastTable GetMonitorSQLLockingChartsData(IConnection connection)
        {
            return connection.ExecuteQuery(sqlLockingCharts);
        }

        /// <summary>One row per connected application: who it is, what its agent does, and its activity counters.</summary>
        public FastTable GetMonitorApplicationData(IConnection connection)
        {
            return connection.ExecuteQuery(sqlApplications);
        }
    }
}
