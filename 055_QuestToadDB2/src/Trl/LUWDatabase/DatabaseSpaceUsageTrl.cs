/*
 * Reports tablespace space usage for a DB2 database. Init builds one shared Sql holding three
 * statement variants tagged 8.1, 9.7 and 10.5. Each variant is shaped through the snapresults
 * expression into the same ten columns in the same order. Each instance uses that Sql, wraps the
 * query result in a DatabaseSpaceUsageCache, and shows it in a SpaceUsageViewControl set up for
 * the database object type.
 */
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.LUWDatabase
{
    public sealed class DatabaseSpaceUsageTrl : DB2BaseSqlTrl, ITrlHelpTopic
    {
        private static Sql m_DBsnapshotsql;

        public static void Init()
        {
            // A second call returns at once, so the variants are added only once and never
            // duplicated.
            if (m_DBsnapshotsql != null)
                return;

            // The 8.1 variant reads only snapshot_tbs_cfg. TYPE is 'DMS' for tablespace_type 0 and
            // 'SMS' for anything else, and TBSP_CONTENT_TYPE is always null.
            m_DBsnapshotsql = new Sql(
                typeof(DatabaseSpaceUsageTrl),
                "GetDatabaseSpaceUsageSnapshot",
                "Call the stored procedure to get the tablespace info",
                "with result (TAG) as (select 1 from sysibm.sysdummy1), snapresults ( TSNAME, TSID, TYPE, PAGE_SIZE, EXTENT_SIZE, TOTAL_PAGES, USED_PAGES, FREE_PAGES, USABLE_PAGES, TBSP_CONTENT_TYPE) as( SELECT snapdb.tablespace_name as TSNAME, TABLESPACE_ID as TSID, case snapdb.tablespace_type when 0 then 'DMS' else 'SMS' end as TYPE, snapdb.page_size, snapdb.extent_size, snapdb.total_pages as TOTAL_PAGES, snapdb.used_pages as USED_PAGES, snapdb.free_pages as FREE_PAGES, snapdb.usable_pages as USABLE_PAGES, null as TBSP_CONTENT_TYPE from table(snapshot_tbs_cfg('', -2)) as snapdb order by snapdb.tablespace_name) SELECT TSNAME, TSID, TYPE, PAGE_SIZE, EXTENT_SIZE, TOTAL_PAGES, USED_PAGES, FREE_PAGES, USABLE_PAGES, TBSP_CONTENT_TYPE FROM snapresults for fetch only with ur",
                "DB2",
                "8.1");
            // The 9.7 variant right outer joins snapshot_tbs_cfg to mon_get_tablespace on the
            // tablespace id, so a monitored tablespace with no snapshot row still appears, with
            // null snapshot columns. TYPE is 'AUTO' when tbsp_using_auto_storage is 1 and
            // otherwise falls back to the DMS/SMS rule. Content type comes from the monitor side.
            m_DBsnapshotsql.Add("with result (TAG) as (select 1 from sysibm.sysdummy1), snapresults ( TSNAME, TSID, TYPE, PAGE_SIZE, EXTENT_SIZE, TOTAL_PAGES, USED_PAGES, FREE_PAGES, USABLE_PAGES, TBSP_CONTENT_TYPE) as( SELECT snapdb.tablespace_name as TSNAME, TABLESPACE_ID as TSID, case s.tbsp_using_auto_storage when 1 then 'AUTO' else "
                                + "     case snapdb.tablespace_type when 0 then 'DMS' else 'SMS' end end as TYPE, snapdb.page_size, snapdb.extent_size, snapdb.total_pages as TOTAL_PAGES, snapdb.used_pages as USED_PAGES, snapdb.free_pages as FREE_PAGES, snapdb.usable_pages as USABLE_PAGES, s.TBSP_CONTENT_TYPE from table(snapshot_tbs_cfg('', -2)) as snapdb right outer join table(sysproc.mon_get_tablespace('', -2)) as s on snapdb.tablespace_id = s.tbsp_id  order by snapdb.tablespace_name) SELECT TSNAME, TSID, TYPE, PAGE_SIZE, EXTENT_SIZE, TOTAL_PAGES, USED_PAGES, FREE_PAGES, USABLE_PAGES, TBSP_CONTENT_TYPE FROM snapresults for fetch only with ur",
                "DB2",
                "9.7"
            );

            // The 10.5 variant reads mon_get_tablespace alone, giving 'AUTO' for auto-storage
            // tablespaces and otherwise the reported tbsp_type unchanged.
            m_DBsnapshotsql.Add(
                "with result (TAG) as (select 1 from sysibm.sysdummy1), snapresults ( TSNAME, TSID, TYPE, PAGE_SIZE, EXTENT_SIZE, TOTAL_PAGES, USED_PAGES, FREE_PAGES, USABLE_PAGES, TBSP_CONTENT_TYPE) as( SELECT snapdb.tbsp_name as TSNAME, snapdb.tbsp_id as TSID, case snapdb.tbsp_using_auto_storage when 1 then 'AUTO' else snapdb.tbsp_type end as TYPE, snapdb.TBSP_PAGE_SIZE as page_size, snapdb.TBSP_EXTENT_SIZE as extent_size, snapdb.TBSP_TOTAL_PAGES as TOTAL_PAGES, snapdb.TBSP_used_pages as USED_PAGES, snapdb.TBSP_FREE_PAGES as FREE_PAGES, snapdb.TBSP_USABLE_PAGES as USABLE_PAGES, snapdb.TBSP_CONTENT_TYPE from table(sysproc.MON_GET_TABLESPACE('', -2)) as snapdb  order by snapdb.tbsp_name) SELECT TSNAME, TSID, TYPE, PAGE_SIZE, EXTENT_SIZE, TOTAL_PAGES, USED_PAGES, FREE_PAGES, USABLE_PAGES, TBSP_CONTENT_TYPE FROM snapresults for fetch only with ur",
                "DB2",
                "10.5");
        }

        public DatabaseSpaceUsageTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            // This points at the shared Sql, which is still null if Init has not run.
            Sql = m_DBsnapshotsql;

            Name = DB2Captions.SpaceUsage;
        }

        protected override Control GetControl(Control previous)
        {
            SpaceUsageViewControl ctrl;

            if (previous is SpaceUsageViewControl)
                ctrl = (SpaceUsageViewControl)previous;
            else
                ctrl = new SpaceUsageViewControl(ToadObjectType.Database);

            ctrl.Trl = this;

            return ctrl;
        }

        /// <summary>
        /// The query result is returned wrapped together with this translator rather than as raw
        /// data.
        /// </summary>
        protected override object EncapsulateData(object data)
        {
            return new DatabaseSpaceUsageCache(this, data);
        }

        /// <summary>
        /// The getter always returns the localized text, and the setter discards any value assigned
        /// to it.
        /// </summary>
        public override string Description
        {
            get
            {
                return Global.GetString("LUW Database Space Usage");
            }
            set
            {
            }
        }

        public string HelpTopic
        {
            get { return @"Databases\View_Space_Usage.htm"; }
        }

        public string HelpFile
        {
            get { return "TS90.chm"; }
        }
    }
}
