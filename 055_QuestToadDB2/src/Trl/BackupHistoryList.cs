/*
 * Lists backup operations from the database history as a SQL-backed tree node. The static Init
 * must run before any construction, because the constructor assigns the shared Sql object that
 * Init builds; before Init, Sql would be set to null.
 */
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.Floating;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl
{
    public sealed class BackupHistoryList : SqlTrl
    {
        public BackupHistoryList(string trl, TrlParser parser, IConnection conn) : base(trl, conn)
        {
            Sql = sqlBackupHistoryList;
        }


        public BackupHistoryList(string trl, IConnection conn)
            : this(trl, new TrlParser(trl), conn)
        {
        }
        public static void Init()
        {
            sqlBackupHistoryList = new Sql(typeof(BackupHistoryList), "BackupHistory", "Gets backup history");
            // Two variants are registered, tagged 9.1 and 8.1: one reads the SYSIBMADM.DB_HISTORY
            // view, the other the ADMIN_LIST_HIST table function. Both return START_TIME,
            // tbspnames and LOCATION for OPERATION 'B' rows, newest first, with uncommitted read.
            sqlBackupHistoryList.Add(@"
                SELECT START_TIME, tbspnames, LOCATION  
                FROM SYSIBMADM.DB_HISTORY 
                WHERE OPERATION = 'B' 
                --  AND LOCATION IS NOT NULL 
                ORDER BY START_TIME DESC 
                FOR FETCH ONLY WITH UR", "DB2", "9.1");

            sqlBackupHistoryList.Add(@"
                SELECT START_TIME, tbspnames, LOCATION  
                FROM TABLE(SYSPROC.ADMIN_LIST_HIST()) T
                WHERE T.OPERATION = 'B' 
                --  AND LOCATION IS NOT NULL 
                ORDER BY START_TIME DESC 
                FOR FETCH ONLY WITH UR", "DB2", "8.1");

        }

        private static Sql sqlBackupHistoryList;

        public override string Name
        {
            get
            {
                return "BackupHistoryList";
            }
        }

        protected override object EncapsulateData(object data)
        {
            // Fetched rows are wrapped in a DBObjectLiveCache bound to this node.
            return new DBObjectLiveCache(this, data);
        }
    }
}
