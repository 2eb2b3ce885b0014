/*
 * Shows the space usage of one DB2 tablespace. Init builds two shared query sets, and each
 * instance binds the tablespace name from its TRL string into whichever set suits the connection.
 * Init must run before any constructor, because the constructor copies the static Sql reference as
 * it stands at that moment. The PureScale and non-PureScale sets differ in the member argument
 * passed to the snapshot and monitor table functions (-1 against -2), and the 9.7 PureScale text
 * also drops DISTINCT. Results are shown in a SpaceUsageViewControl, which is reused when the
 * previous view is already one.
 */
using System;
using System.Windows.Forms;

using Quest.Toad.DB2.Dov;
using Quest.Toad.DB2.DB;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Tablespace {
    public sealed class TablespaceSpaceUsageTrl : DB2BaseSqlTrl, ITrlHelpTopic {
        /// <summary>
        /// The null check on m_snapshotSql makes repeated calls harmless. Both fields are assigned
        /// together inside this one block, so after the first call neither is rebuilt.
        /// </summary>
        public static void Init() {
           if (m_snapshotSql == null) {
               // The 8.1 text selects TBSP_CONTENT_TYPE as a literal null so its result carries
               // the same column as the 9.7 text. DATATYPE has no ELSE branch, so a catalog code
               // other than A, L, T or U comes back null. The single placeholder takes the
               // tablespace name.
               m_snapshotSql = new Sql(
                   typeof(TablespaceSpaceUsageTrl), 
                   "GetSpaceUsageSnapshot",     "Call the stored procedure to get the tablespace info",
                   @"select ts.tablespace_name as TSNAME, TABLESPACE_ID as TSID, case ts.tablespace_type when 0 then 'DMS' else 'SMS' end as TYPE,
                                    ts.page_size, ts.extent_size, ts.total_pages as TOTAL_PAGES, ts.usable_pages as USABLE_PAGES, ts.used_pages as USED_PAGES, ts.free_pages, 
                                    null as TBSP_CONTENT_TYPE, 
                                    case tsx.datatype when 'A' then 'All'
                                                    when 'L' then 'Long'
                                                    when 'T' then 'System Temp'
                                                    when 'U' then 'Declared Temp' end as DATATYPE 
                                    from syscat.tablespaces tsx right outer join table(snapshot_tbs_cfg('', -2)) as ts on tsx.tbspaceid = ts.tablespace_id
                                    where ts.tablespace_name = ? and ts.tablespace_name = tsx.tbspace
                                    order by ts.tablespace_name
                                    for fetch only with ur", "DB2", "8.1");

               // Registers a second text under the DB2 9.7 tag on the same Sql object. TYPE reads
               // AUTO for automatic-storage tablespaces and otherwise the raw type.
               // TBSP_AUTO_RESIZE_ENABLED shows Enabled only for a DMS tablespace that is not on
               // automatic storage and has auto-resize set: auto storage 0, DMS, resize 1 gives
               // Enabled, while auto storage 1 gives an empty string. The two container subqueries
               // first group rows by FS_ID and size, so a file system holding several containers
               // of the tablespace is summed once, not once per container.
               m_snapshotSql.Add(
                      @"select distinct ts.tbsp_name as TSNAME, 
                                ts.TBSP_ID as TSID, 
                                case ts.tbsp_using_auto_storage 
                                when 1 then 'AUTO' 
                                else ts.tbsp_type end as TYPE, 
                                ts.TBSP_PAGE_SIZE as page_size, 
                                ts.TBSP_EXTENT_SIZE as extent_size, 
                                ts.TBSP_TOTAL_PAGES as TOTAL_PAGES, 
                                ts.TBSP_USABLE_PAGES as USABLE_PAGES, 
                                ts.TBSP_USED_PAGES as USED_PAGES, 
                                ts.TBSP_FREE_PAGES as free_pages, 
                                case tsx.datatype 
                                when 'A' then 'All'
                                when 'L' then 'Long'
                                when 'T' then 'System Temp'
                                when 'U' then 'Declared Temp' 
                                end as DATATYPE, 
                                case ts.RECLAIMABLE_SPACE_ENABLED  
                                when 1 then 'Enabled'
                                else '' end as RECLAIMABLE_SPACE_ENABLED,  
                                case when ts.tbsp_using_auto_storage = 0 
                                     and ts.tbsp_type = 'DMS'
                                     and ts.TBSP_AUTO_RESIZE_ENABLED = 1 
                                     then 'Enabled' else '' end as TBSP_AUTO_RESIZE_ENABLED, 
                                ts.TBSP_FREE_PAGES as MON_FREE_PAGES, 
                                ts.TBSP_USABLE_PAGES as MON_USABLE_PAGES, 
                                ts.TBSP_PAGE_TOP as MON_PAGE_TOP,
                      (SELECT SUM(gts.FS_TOTAL_SIZE)
                       FROM TABLE (
                       SELECT fs1.FS_ID, fs1.FS_TOTAL_SIZE
                       FROM TABLE(sysproc.mon_get_container('', -1)) AS fs1
                       WHERE fs1.TBSP_NAME = ts.tbsp_name
                       GROUP BY fs1.FS_ID, fs1.FS_TOTAL_SIZE
                       ) AS gts) AS FS_TOTAL_SIZE,
                      (SELECT SUM(gts2.FS_USED_SIZE)
                       FROM TABLE (
                       SELECT fs2.FS_ID, fs2.FS_USED_SIZE AS FS_USED_SIZE
                       FROM TABLE(sysproc.mon_get_container('', -1)) AS fs2
                       WHERE fs2.TBSP_NAME = ts.tbsp_name
                       GROUP BY fs2.FS_ID, fs2.FS_USED_SIZE
                       ) AS gts2) AS FS_USED_SIZE,
                      ts.TBSP_CONTENT_TYPE from syscat.tablespaces tsx right outer join table(sysproc.mon_get_tablespace('', -2)) as ts on tsx.tbspaceid = ts.TBSP_ID
                      where ts.tbsp_name = ? and ts.tbsp_name = tsx.tbspace
                      order by ts.tbsp_name
                      for fetch only with ur", "DB2", "9.7");

               // This has the same shape as the 8.1 text above, except that snapshot_tbs_cfg gets
               // -1 as its member argument.
               m_snapshotSqlPureScale = new Sql(
                typeof(TablespaceSpaceUsageTrl),
                "GetSpaceUsageSnapshotPureScale",     "Call the stored procedure to get the tablespace info PureScale",
                @"select ts.tablespace_name as TSNAME, TABLESPACE_ID as TSID, case ts.tablespace_type when 0 then 'DMS' else 'SMS' end as TYPE,
                                    ts.page_size, ts.extent_size, ts.total_pages as TOTAL_PAGES, ts.usable_pages as USABLE_PAGES, ts.used_pages as USED_PAGES, ts.free_pages, 
                                    null as TBSP_CONTENT_TYPE, 
                                    case tsx.datatype when 'A' then 'All'
                                                    when 'L' then 'Long'
                                                    when 'T' then 'System Temp'
                                                    when 'U' then 'Declared Temp' end as DATATYPE 
                                    from syscat.tablespaces tsx right outer join table(snapshot_tbs_cfg('', -1)) as ts on tsx.tbspaceid = ts.tablespace_id
                                    where ts.tablespace_name = ? and ts.tablespace_name = tsx.tbspace
                                    order by ts.tablespace_name
                                    for fetch only with ur", "DB2", "8.1");

               // Here too the container subqueries group by FS_ID first, so each file system of a
               // tablespace is summed once.
               m_snapshotSqlPureScale.Add(
@"select ts.tbsp_name as TSNAME, 
ts.TBSP_ID as TSID, 
case ts.tbsp_using_auto_storage 
when 1 then 'AUTO' 
else ts.tbsp_type end as TYPE, 
ts.TBSP_PAGE_SIZE as page_size, 
ts.TBSP_EXTENT_SIZE as extent_size, 
ts.TBSP_TOTAL_PAGES as TOTAL_PAGES, 
ts.TBSP_USABLE_PAGES as USABLE_PAGES, 
ts.TBSP_USED_PAGES as USED_PAGES, 
ts.TBSP_FREE_PAGES as free_pages, 
case tsx.datatype 
when 'A' then 'All'
when 'L' then 'Long'
when 'T' then 'System Temp'
when 'U' then 'Declared Temp' 
end as DATATYPE, 
case ts.RECLAIMABLE_SPACE_ENABLED  
when 1 then 'Enabled'
else '' end as RECLAIMABLE_SPACE_ENABLED,  
case when ts.tbsp_using_auto_storage = 0 
     and ts.tbsp_type = 'DMS'
     and ts.TBSP_AUTO_RESIZE_ENABLED = 1 
     then 'Enabled' else '' end as TBSP_AUTO_RESIZE_ENABLED, 
ts.TBSP_FREE_PAGES as MON_FREE_PAGES, 
ts.TBSP_USABLE_PAGES as MON_USABLE_PAGES, 
ts.TBSP_PAGE_TOP as MON_PAGE_TOP,
(SELECT SUM(gts.FS_TOTAL_SIZE)
 FROM TABLE (
 SELECT fs1.FS_ID, fs1.FS_TOTAL_SIZE
 FROM TABLE(sysproc.mon_get_container('', -1)) AS fs1
 WHERE fs1.TBSP_NAME = ts.tbsp_name
 GROUP BY fs1.FS_ID, fs1.FS_TOTAL_SIZE
 ) AS gts) AS FS_TOTAL_SIZE,
(SELECT SUM(gts2.FS_USED_SIZE)
 FROM TABLE (
 SELECT fs2.FS_ID, fs2.FS_USED_SIZE AS FS_USED_SIZE
 FROM TABLE(sysproc.mon_get_container('', -1)) AS fs2
 WHERE fs2.TBSP_NAME = ts.tbsp_name
 GROUP BY fs2.FS_ID, fs2.FS_USED_SIZE
 ) AS gts2) AS FS_USED_SIZE,
ts.TBSP_CONTENT_TYPE from syscat.tablespaces tsx right outer join table(sysproc.mon_get_tablespace('', -1)) as ts on tsx.tbspaceid = ts.TBSP_ID
where ts.tbsp_name = ? and ts.tbsp_name = tsx.tbspace
order by ts.tbsp_name
for fetch only with ur", "DB2", "9.7");
           }
        }
                                                                            
        /// <summary>
        /// Only Init fills these, and every instance shares them; until Init runs both are null.
        /// </summary>
        private static Sql m_snapshotSql, m_snapshotSqlPureScale;

        /// <summary>
        /// Only one parameter is bound, matching the single placeholder in every registered text.
        /// </summary>
        public TablespaceSpaceUsageTrl(string trl, IConnection conn) : base(trl, conn) {
            TrlParser parser = new TrlParser(trl);
            // The cast assumes the connection is a DB2ToadConnection; any other IConnection throws
            // InvalidCastException here, before a query set is chosen.
            if(((DB2ToadConnection)conn).IsPureScale()) {
                Sql = m_snapshotSqlPureScale;
            } else {
                Sql = m_snapshotSql;
            }
            Name = DB2Captions.SpaceUsage;
            // parser.DatabaseObject is the tablespace name compared against the tablespace name
            // column in the where clause.
            Parameters = new object[] { parser.DatabaseObject };
        }

        /// <summary>
        /// Reuses the previous control when it is already a SpaceUsageViewControl; otherwise a new
        /// one is created. Either way Trl is then set to this instance.
        /// </summary>
        protected override Control GetControl(Control previous) {
            SpaceUsageViewControl control;
            if (previous is SpaceUsageViewControl) {
                control = (SpaceUsageViewControl)previous;
            } else {
                control = new SpaceUsageViewControl();
            }
            control.Trl = this;
            return control;
        }

        #region Overriding

        /// <summary>
        /// The description is always the localized Space Usage text, and anything assigned through
        /// the setter is discarded.
        /// </summary>
        public override String Description {
            get {
                return Global.GetString("Space Usage");
            }
            set {
                // Left empty. Do nothing.
            }
        }
        #endregion

        #region ITrlHelpTopic Members
        /// <summary>
        /// Together with HelpFile, this fixed pair names the help entry for this view.
        /// </summary>
        public string HelpTopic {
            get {
                return "128";
            }
        }

        public string HelpFile {
            get {
                return "TS90.chm";
            }
        }
        #endregion
    }
}
