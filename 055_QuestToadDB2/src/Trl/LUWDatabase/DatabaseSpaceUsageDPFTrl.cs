/*
 * Lists container space usage for each partition and tablespace by joining SYSCAT.TABLESPACES with
 * container snapshot data. Init builds one shared query set: a version 10.5 form that uses the
 * SNAP_GET_CONTAINER table function, and a version 8.1 form that reads SYSIBMADM.SNAPCONTAINER and
 * returns zero for the file-system and container id columns. The constructor uses that shared set
 * and chooses the member argument according to whether the system is pureScale.
 */
using Quest.Toad.DB2.DB;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.LUWDatabase
{
    public sealed class DatabaseSpaceUsageDPFTrl : SqlTrl
    {
        public static void Init()
        {
            // The Sql object is created only on the first call; later calls reuse the existing
            // one.
            if (m_DBsnapshotsql == null)
            {
                // The single ? in this query is bound to the member number that the constructor
                // puts in Parameters.
                m_DBsnapshotsql = new Sql(typeof(DatabaseSpaceUsageDPFTrl)
                ,"GetDatabaseSpaceUsageDPFInfo"
                , "Call the sydtem view to get partition/ts/container info"
                , "SELECT SN.DBPARTITIONNUM AS PARTITION, SN.TBSP_NAME AS TABLESPACE, " +
                "SN.CONTAINER_NAME AS CONTAINER, SN.CONTAINER_TYPE, TOTAL_PAGES, " +
                "SN.USABLE_PAGES, SN.FS_TOTAL_SIZE, SN.FS_USED_SIZE, SN.ACCESSIBLE, " +
                "SN.CONTAINER_ID, SN.FS_ID, SN.TBSP_ID, SN.SNAPSHOT_TIMESTAMP, TS.PAGESIZE " +
                "FROM SYSCAT.TABLESPACES TS, TABLE(SNAP_GET_CONTAINER('', ?)) AS SN " +
                "WHERE SN.TBSP_ID = TS.TBSPACEID " +
                "ORDER BY DBPARTITIONNUM, TBSP_NAME, CONTAINER_ID for fetch only with ur", "DB2", "10.5");
            }

            //This query is provided for v8.1 and v9.1 which doesn't start supporting table function SYSFUN.SNAP_GET_CONTAINER
            m_DBsnapshotsql.Add("SELECT SN.DBPARTITIONNUM AS PARTITION, SN.TBSP_NAME AS TABLESPACE, " +
                "SN.CONTAINER_NAME AS CONTAINER, SN.CONTAINER_TYPE, TOTAL_PAGES, " +
                "SN.USABLE_PAGES, 0 AS FS_TOTAL_SIZE, 0 AS FS_USED_SIZE, SN.ACCESSIBLE, " +
                "0 AS CONTAINER_ID, 0 AS FS_ID, SN.TBSP_ID, SN.SNAPSHOT_TIMESTAMP, TS.PAGESIZE " +
                "FROM SYSCAT.TABLESPACES TS, SYSIBMADM.SNAPCONTAINER AS SN " +
                "WHERE SN.TBSP_ID = TS.TBSPACEID " +
                "ORDER BY DBPARTITIONNUM, TBSP_NAME, CONTAINER_ID for fetch only with ur", "DB2", "8.1");
        }

        /// <summary>
        /// Init must have run first, because Sql is taken from the static m_DBsnapshotsql.
        /// </summary>
        public DatabaseSpaceUsageDPFTrl(string trl, IConnection conn, bool isPureScale)
            : base(trl, conn)
        {
            TrlParser location = new TrlParser(trl);

            Sql = m_DBsnapshotsql;
            // Runs the query through background processing.
            BackgroundProcessing = true;
            if (isPureScale)
            {
                //-1 means we're querying all of the members in pureScale environment
                Parameters = new object[] { "-1" };
            }
            else
            {
                //-2 means we're querying all of the members in the current db connection
                Parameters = new object[] { "-2" };
            }

            Name = "DatabaseSpaceUsageDPFTrl";
        }

        private static Sql m_DBsnapshotsql;
    }
}
