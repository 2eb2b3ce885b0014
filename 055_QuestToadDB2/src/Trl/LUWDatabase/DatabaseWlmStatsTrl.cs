/*
 * Reports DB2 workload management statistics for each service subclass of a database. Init builds
 * one shared Sql with a 9.5 statement and a 9.7 variant, and a guard makes repeated calls do
 * nothing. Each instance points its Sql at that object, so Init must run before construction.
 * Results are shown in a WlmStatsViewControl, which is reused when the previous control has that
 * type.
 */
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Dov.WLM;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.LUWDatabase
{
    public sealed class DatabaseWlmStatsTrl : DB2BaseSqlTrl, ITrlHelpTopic
    {
        private static Sql m_WlmSuperClassSql;

        public static void Init()
        {
            if (m_WlmSuperClassSql != null)
                return;

            // Statistics come from WLM_GET_SERVICE_SUBCLASS_STATS, left outer joined to
            // SYSCAT.SERVICECLASSES on both the superclass and subclass names. A subclass with no
            // catalog match keeps its statistics with a null SERVICE_CLASS_ID. Rows sort by
            // superclass, then subclass, then partition.
            m_WlmSuperClassSql = new Sql(
                typeof(DatabaseWlmStatsTrl),
                "GetWlmServiceClasses",
                "Call the stored procedure to get the tablespace info",
                "SELECT SERVICE_SUPERCLASS_NAME, SERVICE_SUBCLASS_NAME, DBPARTITIONNUM, CLASS.SERVICECLASSID AS SERVICE_CLASS_ID, LAST_RESET, COORD_ACT_COMPLETED_TOTAL, COORD_ACT_ABORTED_TOTAL, COORD_ACT_REJECTED_TOTAL, CONCURRENT_ACT_TOP, COORD_ACT_LIFETIME_TOP, COORD_ACT_LIFETIME_AVG, COORD_ACT_LIFETIME_STDDEV, COORD_ACT_EXEC_TIME_AVG, COORD_ACT_EXEC_TIME_STDDEV, COORD_ACT_QUEUE_TIME_AVG, COORD_ACT_QUEUE_TIME_STDDEV, NUM_REQUESTS_ACTIVE, NUM_REQUESTS_TOTAL, REQUEST_EXEC_TIME_AVG, REQUEST_EXEC_TIME_STDDEV, REQUEST_EXEC_TIME_TOTAL FROM SYSIBM.SYSDUMMY1 AS FOR_NON_UNICODE_DATABASES, TABLE(WLM_GET_SERVICE_SUBCLASS_STATS(CAST(NULL AS VARCHAR(128)), CAST(NULL AS VARCHAR(128)), -2)) LEFT OUTER JOIN SYSCAT.SERVICECLASSES AS CLASS ON SERVICE_SUPERCLASS_NAME = CLASS.PARENTSERVICECLASSNAME AND SERVICE_SUBCLASS_NAME = CLASS.SERVICECLASSNAME ORDER BY SERVICE_SUPERCLASS_NAME, SERVICE_SUBCLASS_NAME, DBPARTITIONNUM FOR FETCH ONLY WITH UR",
                "DB2",
                "9.5"
            );

            // The 9.7 variant calls the _V97 function and appends four columns: ACT_REMAPPED_IN,
            // ACT_REMAPPED_OUT, CONCURRENT_WLO_TOP and UOW_TOTAL_TIME_TOP. Its first 21 columns,
            // the join and the ordering match the 9.5 statement.
            m_WlmSuperClassSql.Add(
                "SELECT SERVICE_SUPERCLASS_NAME, SERVICE_SUBCLASS_NAME, DBPARTITIONNUM, CLASS.SERVICECLASSID AS SERVICE_CLASS_ID, LAST_RESET, COORD_ACT_COMPLETED_TOTAL, COORD_ACT_ABORTED_TOTAL, COORD_ACT_REJECTED_TOTAL, CONCURRENT_ACT_TOP, COORD_ACT_LIFETIME_TOP, COORD_ACT_LIFETIME_AVG, COORD_ACT_LIFETIME_STDDEV, COORD_ACT_EXEC_TIME_AVG, COORD_ACT_EXEC_TIME_STDDEV, COORD_ACT_QUEUE_TIME_AVG, COORD_ACT_QUEUE_TIME_STDDEV, NUM_REQUESTS_ACTIVE, NUM_REQUESTS_TOTAL, REQUEST_EXEC_TIME_AVG, REQUEST_EXEC_TIME_STDDEV, REQUEST_EXEC_TIME_TOTAL, ACT_REMAPPED_IN, ACT_REMAPPED_OUT, CONCURRENT_WLO_TOP, UOW_TOTAL_TIME_TOP FROM SYSIBM.SYSDUMMY1 AS FOR_NON_UNICODE_DATABASES, TABLE(WLM_GET_SERVICE_SUBCLASS_STATS_V97(CAST(NULL AS VARCHAR(128)), CAST(NULL AS VARCHAR(128)), -2)) LEFT OUTER JOIN SYSCAT.SERVICECLASSES AS CLASS ON SERVICE_SUPERCLASS_NAME = CLASS.PARENTSERVICECLASSNAME AND SERVICE_SUBCLASS_NAME = CLASS.SERVICECLASSNAME ORDER BY SERVICE_SUPERCLASS_NAME, SERVICE_SUBCLASS_NAME, DBPARTITIONNUM FOR FETCH ONLY WITH UR",
                "DB2",
                "9.7"
            );
        }

        public DatabaseWlmStatsTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            Sql = m_WlmSuperClassSql;

            Name = DB2Captions.WlmStatistics;
        }


        protected override Control GetControl(Control previous)
        {
            WlmStatsViewControl ctrl;

            // A new control for the database object type is created only when the previous one
            // cannot be reused; either way Trl is set to this translator.
            if (previous is WlmStatsViewControl)
                ctrl = (WlmStatsViewControl)previous;
            else
                ctrl = new WlmStatsViewControl(ToadObjectType.Database);

            ctrl.Trl = this;

            return ctrl;
        }

        /// <summary>
        /// The getter always returns the localized text, and assignments are ignored.
        /// </summary>
        public override string Description
        {
            get
            {
                return Global.GetString("LUW Database WLM Statistics");
            }
            set
            {
            }
        }

        public string HelpTopic
        {
            get { return @"169"; }
        }

        public string HelpFile
        {
            get { return "TS90.chm"; }
        }
    }
}
