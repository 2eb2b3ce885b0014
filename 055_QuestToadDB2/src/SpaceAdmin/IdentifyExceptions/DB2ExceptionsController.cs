/*
 * Collects DB2 space exceptions for tablespaces, tables and indexes and hands them to the form
 * given to the constructor. PreprocessObjects records the input trls and picks an object type, and
 * ProcessObjects starts the matching background load. Further Process methods start the loads for
 * other tabs, each creating one worker thread held in m_tThread. A worker runs reorg checks,
 * catalog queries and tablespace usage trls, finding or adding entries in the shared
 * DB2SpaceExceptions lists. It then normally posts a ThreadDone handler to the UI thread, which
 * joins and clears the thread, ends the progress display and assigns the lists to the form. Loaded
 * flags stop repeat loads until ResetData clears them, and the Request methods run follow-up loads
 * on the calling thread.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using IBM.Data.DB2;
using Quest.Toad.DB2.Settings.LUW;
using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2.Trl.Index;
using Quest.Toad.DB2.Trl.Schema;
using Quest.Toad.DB2.Trl.Table;
using Quest.Toad.DB2.Trl.Tablespace;
using Quest.Toad.Db;
using Quest.Toad.Notification;
using Quest.Toad.Plugin;
using Quest.Toad.Processing;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.FastData;

namespace Quest.Toad.DB2.SpaceAdmin.IdentifyExceptions
{
    /// <summary>
    /// Holds all exception data for one window in m_Exceptions. The form passed to the constructor
    /// receives progress calls through ActivateThread and result lists through its list properties,
    /// and its Connection is used for every query.
    /// </summary>
    internal class DB2ExceptionsController
    {
        /// <summary>
        /// The three object-list collections are filled only when PreprocessObjects receives an
        /// OBJECTLIST entry. Otherwise they stay empty and the load methods read m_llTrls instead.
        /// </summary>
        public Quest.Toad.Trl.TrlCollection TableTrls
        {
            get { return m_OLtabletrls; }
        }

        public Quest.Toad.Trl.TrlCollection IndexTrls
        {
            get { return m_OLindextrls; }
        }

        public Quest.Toad.Trl.TrlCollection TSTrls
        {
            get { return m_OLtablespacetrls; }
        }

        /// <summary>
        /// True once PreprocessObjects has split an object list; the Load methods then read the
        /// m_OL collections instead of m_llTrls.
        /// </summary>
        public bool InputObjectList { get; set; }

        /// <summary>
        /// Chooses which Process method ProcessObjects runs and how LoadIndexExceptionObjects
        /// treats each trl. It is set from the first input trl, and later switched to Table by
        /// LoadTableExceptionsObjects and SchemaExceptionsThreadDone.
        /// </summary>
        public ToadObjectType InputObjectType { get; set; }

        #region Variables

        private Quest.Toad.Trl.SqlTrl m_tstablesTrl;
        /// <summary>
        /// The Sql definitions are static, so the first constructor call builds them and every
        /// later instance shares them. The per-instance SqlTrl fields are created or rebound around
        /// them.
        /// </summary>
        private static Quest.Toad.Db.Sql m_tstablesSQL;
        private Quest.Toad.Trl.SqlTrl m_ixtablecountTrl;
        private static Quest.Toad.Db.Sql m_ixtablecountSQL;
        private static Quest.Toad.Db.Sql m_tblaststatsSQL;
        private Quest.Toad.Trl.SqlTrl m_ixextrainfoTrl;
        private static Quest.Toad.Db.Sql m_ixextrainfoSQL;
        /// <summary>
        /// These SQL texts run directly through IDbCommand. m_ixcardsql and m_ixunusedsql contain a
        /// {{filter}} token that is replaced by a batch built in GetIndexFilter.
        /// </summary>
        private readonly string m_ixcardsql;
        private readonly string m_ixtssql;
        private readonly string m_ixunusedsql;
        /// <summary>
        /// The single worker thread. Most Process methods treat a non-null value as a load in
        /// progress, and each ThreadDone handler joins the thread and clears the field.
        /// </summary>
        private Thread m_tThread;
        /// <summary>
        /// Input trls handed to PreprocessObjects. This is the caller's collection itself, which
        /// SchemaExceptionsThreadDone clears and refills.
        /// </summary>
        private Quest.Toad.Trl.TrlCollection m_llTrls;
        /// <summary>
        /// Schemas whose reorg check failed with an SQL2306N message. The list is created on first
        /// use, and a schema can be added more than once.
        /// </summary>
        private List<string> m_schemanotablelist;
        private readonly IDB2ExceptionsForm m_form;

        /// <summary>
        /// Holds the tablespace, table and index lists plus the three loaded flags. Every load
        /// method finds or adds into these lists, so repeated loads update existing entries instead
        /// of duplicating them.
        /// </summary>
        private readonly DB2SpaceExceptions m_Exceptions = new DB2SpaceExceptions();

        /// <summary>
        /// Caches the last-stats SqlTrls by location key, so a repeated table load reuses a trl and
        /// only invalidates its cache.
        /// </summary>
        private readonly Quest.Toad.Trl.TrlCollection m_llTableStatsTrls = new Quest.Toad.Trl.TrlCollection();
        /// <summary>
        /// Threshold settings read by the row indicator and report methods; the settings object is
        /// fetched once, at construction.
        /// </summary>
        private readonly SpaceExceptionsSettingsLUW m_excsettings = DB2Settings.Instance.LUWSettings.SpaceExceptionsSettings;
        private readonly Quest.Toad.Trl.TrlCollection m_OLtabletrls = new Quest.Toad.Trl.TrlCollection();
        private readonly Quest.Toad.Trl.TrlCollection m_OLindextrls = new Quest.Toad.Trl.TrlCollection();
        private readonly Quest.Toad.Trl.TrlCollection m_OLtablespacetrls = new Quest.Toad.Trl.TrlCollection();
        /// <summary>
        /// Caches tablespace space usage trls by key for LoadTablespaceExceptionObjects.
        /// </summary>
        private readonly Quest.Toad.Trl.TrlCollection m_llTablespaceTrls = new Quest.Toad.Trl.TrlCollection();

        #endregion Variables

        #region Constructors

        /// <summary>
        /// Rejects a null form with ArgumentNullException and builds any static Sql definition
        /// still missing. It then sets the three per-instance SQL texts.
        /// </summary>
        public DB2ExceptionsController(IDB2ExceptionsForm form)
        {
            if (form == null)
            {
                throw new ArgumentNullException("form");
            }
            m_form = form;

            // The 8.1 statement binds one parameter, the tablespace name, and returns schema,
            // table name and STATS_TIME. Callers read schema and name by position 0 and 1, so both
            // variants must keep that column order.
            if (m_tstablesSQL == null)
            {
                m_tstablesSQL = new Sql(typeof(SqlTrl), "DB2ExceptionsTablespaceTables", "DB2ExceptionsTablespaceTables",
                "SELECT SYSIBM.RTRIM(TABSCHEMA) AS TABSCHEMA, SYSIBM.RTRIM(TABNAME) AS TABNAME, STATS_TIME " +
                "FROM SYSCAT.TABLES " +
                "WHERE TBSPACE = ? AND TYPE IN ('T', 'S', 'U') " +
                "ORDER BY TABSCHEMA, TABNAME " +
                "FOR FETCH ONLY WITH UR", "DB2", "8.1");

                // A second text registered under 9.0 finds tables through their data partitions in
                // the tablespace, plus tables whose long tablespace is this one. It has three
                // placeholders, which is why callers bind the tablespace name three times.
                m_tstablesSQL.Add(
                "WITH t (tbspaceid) as (select tbspaceid from syscat.tablespaces where tbspace = ?) " +
                "select distinct dp.tabschema as schema, dp.tabname as name, tb.stats_time from syscat.datapartitions dp, syscat.tables tb " +
                "where dp.tbspaceid in (select * from t) and dp.tabschema = tb.tabschema and dp.tabname = tb.tabname and tb.type in ('T', 'S', 'U') and (tb.long_tbspace is null or tb.long_tbspace <> ?) " +
                "UNION ALL " +
                "select tb.tabschema as schema, tb.tabname as name, tb.stats_time from syscat.tables tb " +
                "where type in ('T', 'S', 'U') and tb.long_tbspace is not null and tb.long_tbspace = ? " +
                "FOR FETCH ONLY WITH UR", "DB2", "9.0");
            }

            // A count query returns one IXCOUNT row even for a table with no indexes, so
            // LoadIndexExceptions can read Rows[0] without a check.
            if (m_ixtablecountSQL == null)
            {
                m_ixtablecountSQL = new Sql(typeof(SqlTrl), "DB2ExceptionsIXTableCount", "DB2ExceptionsIXTableCount",
                "select count(1) as IXCOUNT from syscat.indexes where tabschema = ? and tabname = ? for fetch only with ur", "DB2", "8.1");
            }

            // The outer join keeps the table row when no tablespace matches, leaving PAGESIZE
            // null. GetTableExceptions then fails TryParse on the empty string and leaves
            // TSPageSize unchanged.
            if (m_tblaststatsSQL == null)
            {
                m_tblaststatsSQL = new Sql(typeof(SqlTrl), "DB2ExceptionsTBLastStatsTime", "DB2ExceptionsTBLastStatsTime",
                "select sysibm.rtrim(tb.tbspace) as tbspace, tb.stats_time, ts.pagesize as pagesize " +
                "from syscat.tables tb left outer join syscat.tablespaces ts " +
                "on tb.tbspaceid = ts.tbspaceid " +
                "where tabschema = ? and tabname = ? for fetch only with ur", "DB2", "8.1");
            }

            // Returns every index of a table; GetIndexExceptions scans these rows for the one
            // index it is updating.
            if (m_ixextrainfoSQL == null)
            {
                m_ixextrainfoSQL = new Sql(typeof(SqlTrl), "DB2ExceptionsIXLastStatsTime", "DB2ExceptionsIXLastStatsTime",
                "select indname, indschema, indextype, stats_time from syscat.indexes where tabschema = ? and tabname = ? for fetch only with ur", "DB2", "8.1");
            }

            // Joins each index to its key columns and their column definitions, so an index yields
            // one row per key column. LoadIXCardObjects reads fields by ordinal: 0 to 3 are names,
            // 5 colcount, 6 unique_colcount, 11 to 14 the first key cards and 15 fullkeycard.
            // Reordering this list shifts those ordinals.
            m_ixcardsql = "SELECT sysibm.rtrim(i.indschema) as ixschema, sysibm.rtrim(i.indname) as ixname, sysibm.rtrim(i.tabschema) as tabschema, sysibm.rtrim(i.tabname) as tabname, sysibm.rtrim(i.uniquerule) as unique, i.colcount, i.unique_colcount, sysibm.rtrim(i.indextype) as ixtype, " +
                "i.pctfree, i.nleaf, i.nlevels, i.firstkeycard, i.first2keycard, i.first3keycard, i.first4keycard, i.fullkeycard, i.clusterratio, i.clusterfactor, i.user_defined, i.system_required, i.stats_time, " +
                "ic.colseq, ic.colorder, sysibm.rtrim(c.typename) as typename, c.length, c.scale, c.avgcollen, c.nulls " +
                ", i.SEQUENTIAL_PAGES, i.DENSITY, i.NUMRIDS, i.NUMRIDS_DELETED, i.NUM_EMPTY_LEAFS  " +
                "FROM syscat.indexes i, syscat.indexcoluse ic, sysibm.syscolumns c " +
                "where i.indname = ic.indname AND i.indschema = ic.indschema AND i.tabschema = c.tbcreator AND i.tabname = c.tbname AND ic.colname = c.name {{filter}} " +
                "for fetch only with ur";

            // Two placeholders are bound to index schema and index name. LoadTBIXObjects uses only
            // the first row's tablespace name.
            m_ixtssql = "select sysibm.rtrim(ts.tbspace) as tbspace from syscat.tablespaces ts left outer " +
                "join syscat.indexes i on ts.tbspaceid = i.tbspaceid where i.indschema = ? and i.indname = ? for fetch only with ur";

            // The filter replaces {{filter}} directly after where, so it must be a complete
            // condition on its own. GetIndexFilter wraps every batch in parentheses.
            m_ixunusedsql = @"select
sysibm.rtrim(i.indschema) as ixschema,
sysibm.rtrim(i.indname) as ixname,
sysibm.rtrim(i.tabschema) as tabschema,
sysibm.rtrim(i.tabname) as tabname,
i.lastused
from syscat.indexes i
where {{filter}}
for fetch only with ur";
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Read through the form on every access, so each query uses whatever connection the form
        /// holds at that moment.
        /// </summary>
        private IConnection Connection
        {
            get { return m_form.Connection; }
        }

        #endregion Properties

        #region PublicMethods
        /// <summary>
        /// Recomputes the severity of every loaded entry from the current thresholds without
        /// querying the database. Tablespaces use this class's rules; tables and indexes use the
        /// reader classes.
        /// </summary>
        public void SetRowIndicators()
        {
            foreach (var ts in m_Exceptions.TSExceptionList)
            {
                this.SetTablespaceRowIndicators(ts);
            }

            foreach (var tbex in m_Exceptions.TbExceptionsList)
            {
                ReorgCheckTableExceptionsReader.SetTableRowIndicators(tbex);
            }

            foreach (var ixex in m_Exceptions.IxExceptionsList)
            {
                ReorgCheckIndexExceptionsReader.SetIndexRowIndicators(ixex);
            }
        }

        //clear data in prepor to refresh
        public void ResetData()
        {
            // Only the loaded flags are cleared. The lists and cached trls stay, so the next load
            // updates existing entries through find-or-add, and entries that no longer appear
            // remain in the lists.
            if (m_Exceptions != null)
            {
                m_Exceptions.TablespaceLoaded = false;
                m_Exceptions.TablesLoaded = false;
                m_Exceptions.IndexesLoaded = false;
            }
        }

        //stop current process, kill thread if still active
        public void AbortCurrentProcessing()
        {
            // Nothing happens when no worker is alive. After the field is cleared, the workers
            // that test m_tThread before BeginInvoke skip their ThreadDone callback.
            if (m_tThread != null && m_tThread.IsAlive)
            {
                FireActivateThread(false, "");
                m_tThread.Abort();
                m_tThread = null;
            }
        }


        //after being preprocessed for index, put the result in the Table list
        public void RequestIndexExceptions()
        {
            // Runs on the calling thread. When indexes are loaded but tables are not, it
            // reorg-checks the table of each index once, skipping tables already listed. The
            // condition is tested once before the loop, although GetTableExceptions sets
            // TablesLoaded during the first call. The table list is pushed to the form in every
            // case.
            if (m_Exceptions.IndexesLoaded && !m_Exceptions.TablesLoaded)
            {
                for (int i = 0; i < m_Exceptions.IxExceptionsList.Count; i++)
                {
                    var ixex = m_Exceptions.IxExceptionsList[i];
                    if (m_Exceptions.TbExceptionsList.Exists(obj => (obj.TableSchema == ixex.TableSchema) && (obj.TableName == ixex.TableName)))
                    {
                        continue;
                    }
                    // The TableTrl is built from the index trl's base path plus the encoded schema
                    // and table name, and is disposed after use. GetTableExceptions stores its own
                    // new TableTrl on each entry.
                    var trl = new TableTrl(ixex.Trl.Parser.BaseTrl + "/TABLE/" + TrlParser.Encode(ixex.TableSchema) + "/" + TrlParser.Encode(ixex.TableName), this.Connection);
                    using (trl)
                    {
                        this.GetTableExceptions(ixex.TableSchema, ixex.TableName, trl);
                    }
                }
            }
            this.SetTBReorgDataSource();
        }

        public void RequestTableExceptions()
        {
            // Runs synchronously. It loads index exceptions for the tables already listed when
            // indexes are not loaded, then pushes the index list to the form either way.
            if (!m_Exceptions.IndexesLoaded)
            {
                this.LoadIndexExceptions();
            }
            this.SetIXReorgDataSource();
        }
        #endregion PublicMethods

        #region Preprocess
        internal void ProcessTablespaces()
        {
            // Only the loaded flag guards this start; m_tThread is not tested here.
            if (!m_Exceptions.TablespaceLoaded) //already loaded
            {
                m_tThread = Plugin.Plugin.CreateThread(this.StartTablespaceExceptionsThread);
                FireActivateThread(true, Global.GetString("Gathering tablespace information..."));
                m_tThread.Start();
            }
        }

        /// <summary>
        /// Runs on the worker thread. The completion callback is posted only when this thread is
        /// still the current worker and the main form exists. After an abort or with the main form
        /// closed, TablespaceExceptionsThreadDone is skipped and TablespaceLoaded stays false.
        /// </summary>
        private void StartTablespaceExceptionsThread()
        {
            // get the exception objects
            this.LoadTablespaceExceptionObjects();

            if (m_tThread != null && m_tThread.IsAlive && Global.MainForm.Created)
            {
                Global.BeginInvoke(new EventHandler(this.TablespaceExceptionsThreadDone), new object[]
                {
                    this,
                    new EventArgs()
                });
            }
        }

        /// <summary>
        /// Takes the tablespace trls from the object list or m_llTrls, and uses the database object
        /// name of each one as the tablespace. It merges each tablespace's usage rows into
        /// TSExceptionList. A DB2 error for one tablespace is reported and the loop continues with
        /// the next.
        /// </summary>
        private void LoadTablespaceExceptionObjects()
        {
            var llTemp = new TrlCollection();
            if (this.InputObjectList)
            {
                llTemp.AddRange(m_OLtablespacetrls);
            }
            else
            {
                llTemp.AddRange(m_llTrls);
            }
            foreach (ITrl trl2 in llTemp)
            {
                string trlkey = Connection.TypeTrl.Location + "DB2SPACEEXCEPTIONS/TSTRL/QUEST_SCHEMA_PLACE_HOLDER/" + trl2.Parser.DatabaseObject;
                TablespaceSpaceUsageTrl ttsu;
                // A cached trl is reused with its cache invalidated, so reading FastTable below
                // queries the usage again.
                if (m_llTablespaceTrls.Contains(trlkey))
                {
                    ttsu = (TablespaceSpaceUsageTrl)m_llTablespaceTrls[trlkey];
                    ttsu.InvalidateCache();
                }
                else
                {
                    ttsu = new TablespaceSpaceUsageTrl(trlkey, trl2.Connection);
                    ttsu.Parameters = new object[] { trl2.Parser.DatabaseObject };
                    m_llTablespaceTrls.Add(ttsu);
                }
                try
                {
                    this.PopulateTablespaceExceptionList(ttsu.FastTable);
                }
                catch (DB2Exception e)
                {
                    NotificationManager.Exception(this, e);
                }
            }
        }

        /// <summary>
        /// Only the first row of each run of rows with the same TSNAME is used, because later rows
        /// of that run match prevts and are skipped. This relies on rows for one tablespace being
        /// adjacent. Matching on both name and ID reuses the entry from an earlier load.
        /// </summary>
        private void PopulateTablespaceExceptionList(FastTable table)
        {
            string prevts = string.Empty;
            SpaceAdminTablespace ts = null;
            foreach (FastRow row in table)
            {
                short tsid;
                // The list is created on the first row, sized to this table's row count; later
                // calls add to the same list.
                if (m_Exceptions.TSExceptionList == null)
                    m_Exceptions.TSExceptionList = new List<SpaceAdminTablespace>(table.Rows.Count);

                var tsname = row["TSNAME"].ToString();
                if (prevts != tsname)
                {
                    tsid = Convert.ToInt16(row["TSID"]);
                    ts = m_Exceptions.TSExceptionList.Find(obj => (obj.Name == tsname && obj.ID == tsid));
                    if (ts == null)
                    {
                        ts = new SpaceAdminTablespace();
                        ts.Name = tsname;
                        ts.ID = tsid;
                        ts.TSContentType = row["TBSP_CONTENT_TYPE"].ToString();
                        ts.Datatype = row["DATATYPE"].ToString().Trim();
                        ts.ExtentSize = Convert.ToInt64(row["EXTENT_SIZE"]);
                        ts.Status = ObjectStatusEnum.Existing;
                        ts.Schema = row["TSNAME"].ToString();
                        ts.PageSize += Convert.ToInt64(row["PAGE_SIZE"]);
                        ts.TSType = row["TYPE"].ToString().Trim();
                        m_Exceptions.TSExceptionList.Add(ts);
                    }
                    else
                    {
                        // An existing entry is zeroed before the additions below, so a refresh
                        // replaces the old counts: TotalPages of 500 from the last load and
                        // TOTAL_PAGES of 600 now gives 600, not 1100. FreePages is zeroed too,
                        // which makes the SMS branch fetch free space again.
                        ts.TotalPages = 0;
                        ts.UsedPages = 0;
                        ts.UsablePages = 0;
                        ts.FreePages = 0;
                    }
                    ts.TotalPages += Convert.ToInt64(row["TOTAL_PAGES"]);
                    ts.UsedPages += Convert.ToInt64(row["USED_PAGES"]);
                    ts.UsablePages += Convert.ToInt64(row["USABLE_PAGES"]);
                    // The reclaimable-space and file-system columns are read only when the result
                    // contains them; otherwise those fields keep their previous or default values.
                    if (table.Columns.Contains("RECLAIMABLE_SPACE_ENABLED"))
                    {
                        ts.ReclaimableSpace = row["RECLAIMABLE_SPACE_ENABLED"].ToString();
                        ts.AutoResize = row["TBSP_AUTO_RESIZE_ENABLED"].ToString();
                        if (ts.ReclaimableSpace == "Enabled")
                        {
                            ts.MonFreePages = Convert.ToInt64(row["MON_FREE_PAGES"]);
                            ts.MonUsablePages = Convert.ToInt64(row["MON_USABLE_PAGES"]);
                            ts.MonPageTop = Convert.ToInt64(row["MON_PAGE_TOP"]);
                        }
                        if (ts.SMS || ts.TSType == "AUTO" || ts.AutoResize == "Enabled")
                        {
                            ts.FsTotalSize = Convert.ToInt64(row["FS_TOTAL_SIZE"]);
                            ts.FsUsedSize = Convert.ToInt64(row["FS_USED_SIZE"]);
                        }
                    }

                    //free space for SMS comes from traversing the directory where the container resides
                    if (ts.SMS)
                    {
                        // Free pages are fetched only when not yet known. GetSMSFreeSpace returns
                        // FSALLOC minus FSUSED from the first container row, or 0 on any error.
                        // Integer division by PageSize turns that into pages, for example
                        // 4,000,000 / 4096 = 976.
                        if (ts.FreePages <= 0)
                        {
                            ts.FreePages = this.GetSMSFreeSpace(ts.Name);
                            ts.FreePages = ts.FreePages / ts.PageSize;
                        }
                    }
                    else
                        ts.FreePages += Convert.ToInt64(row["FREE_PAGES"]);

                    // Recording the name here is what makes the following rows of the same
                    // tablespace get skipped.
                    prevts = tsname;
                    SetTablespaceRowIndicators(ts);
                }
            }
        }

        /// <summary>
        /// Each of the three checks overwrites the status when its own condition holds, so the last
        /// matching check decides. With TSFreePagePct 10 and TSFreePagePctWarn 20, a FreePagePct of
        /// 15 gives Warning. If reclaimable space is also enabled and its percentage exceeds
        /// TSReclaimablePagePct, the result becomes Severe. A FreePagePct of -1 or below skips the
        /// first check.
        /// </summary>
        private void SetTablespaceRowIndicators(SpaceAdminTablespace ts)
        {
            var ts_idexstatus = DB2ExceptionSeverity.None;
            if (ts.FreePagePct > -1)
            {
                if (ts.FreePagePct < m_excsettings.TSFreePagePct)
                {
                    ts_idexstatus = DB2ExceptionSeverity.Severe;
                }
                else if (ts.FreePagePct < m_excsettings.TSFreePagePctWarn)
                {
                    ts_idexstatus = DB2ExceptionSeverity.Warning;
                }
            }

            // The file-system check uses the same condition under which
            // PopulateTablespaceExceptionList reads the FS sizes.
            if (ts.SMS || ts.TSType == "AUTO" || ts.AutoResize == "Enabled")
            {
                if (ts.FsFreePct < m_excsettings.TSFSFreeSizePct)
                {
                    ts_idexstatus = DB2ExceptionSeverity.Severe;
                }
                else if (ts.FsFreePct < m_excsettings.TSFSFreeSizePctWarn)
                {
                    ts_idexstatus = DB2ExceptionSeverity.Warning;
                }
            }

            // For reclaimable space a higher percentage is worse, so these comparisons use
            // greater-than where the others use less-than.
            if (ts.ReclaimableSpace == "Enabled")
            {
                if (ts.ReclaimablePagePct > m_excsettings.TSReclaimablePagePct)
                {
                    ts_idexstatus = DB2ExceptionSeverity.Severe;
                }
                else if (ts.ReclaimablePagePct > m_excsettings.TSReclaimablePagePctWarn)
                {
                    ts_idexstatus = DB2ExceptionSeverity.Warning;
                }
            }
            ts.IDExStatus = ts_idexstatus;
        }


        /// <summary>
        /// Runs on the UI thread through BeginInvoke. Join waits for the worker, which has posted
        /// this call and is returning. The field is then cleared so a later Process call can start.
        /// The loaded flag is set here rather than in the worker.
        /// </summary>
        private void TablespaceExceptionsThreadDone(object sender, EventArgs e)
        {
            if (m_tThread != null)
            {
                m_tThread.Join();
                m_tThread = null;
            }
            FireActivateThread(false, "");
            m_Exceptions.TablespaceLoaded = true;
            this.SetTSFreeDataSource(); //activate TS panel
        }

        /// <summary>
        /// Reads the first SNAPCONTAINER row for the tablespace and returns FSALLOC minus FSUSED.
        /// It returns 0 when no row comes back or the query fails. The connection is taken without
        /// a transaction, rolled back first, and released in finally.
        /// </summary>
        private long GetSMSFreeSpace(string tsname)
        {
            long freesz = 0;
            var conn = Connection.DbWithoutTransaction();
            Connection.RollbackConnection(conn);

            try
            {
                string ssql = "SELECT tc.fs_total_size as FSALLOC, tc.fs_used_size as FSUSED, tc.fs_id as FS_ID FROM SYSIBMADM.SNAPCONTAINER tc where TBSP_NAME = ? for fetch only with ur";

                using (IDbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = ssql;
                    IDbDataParameter tsparam = cmd.CreateParameter();
                    tsparam.Value = tsname;
                    cmd.Parameters.Add(tsparam);
                    using (IDataReader dr = cmd.ExecuteReader())
                    {
                        if (dr.Read())
                        {
                            long fsalloc = dr.GetInt64(0);
                            long fsused = dr.GetInt64(1);
                            freesz = fsalloc - fsused;
                        }
                    }
                }
            }
            catch // permission to access snapshots, etc
            { }
            finally
            {
                Connection.Release(conn);
            }
            return freesz;
        }

        //preprocess for tables
        internal void ProcessTables()
        {
            // Starts only when tables are not loaded and no worker is set.
            if (!m_Exceptions.TablesLoaded && this.m_tThread == null)
            {
                m_tThread = Plugin.Plugin.CreateThread(this.StartTableExceptionsThread);
                FireActivateThread(true, Global.GetString("Gathering table information..."));
                m_tThread.Start();
            }
        }

        /// <summary>
        /// Posts TableExceptionsThreadDone only while this is still the current worker;
        /// TablesLoaded is set by GetTableExceptions itself.
        /// </summary>
        private void StartTableExceptionsThread()
        {
            this.LoadTableExceptionsObjects();

            if (m_tThread != null && m_tThread.IsAlive && Global.MainForm.Created)
            {
                Global.BeginInvoke(new EventHandler(this.TableExceptionsThreadDone), new object[]
                {
                    this,
                    new EventArgs()
                });
            }
        }

        /// <summary>
        /// Table trls are reorg-checked directly. For an index trl, only the table of an index
        /// already in IxExceptionsList is loaded, and a table already listed is skipped; index trls
        /// with no loaded entry are passed over. Any exception ends the loop for the remaining trls
        /// and is not reported.
        /// </summary>
        private void LoadTableExceptionsObjects()
        {
            var llTemp = new TrlCollection();
            if (this.InputObjectList)
            {
                llTemp.AddRange(m_OLtabletrls);
            }
            else
            {
                llTemp.AddRange(m_llTrls);
            }

            try
            {
                foreach (ITrl trl in llTemp)
                {
                    // Trailing blanks are trimmed so the names match the trimmed names stored by
                    // GetTableExceptions.
                    string objschema = trl.Parser.Schema.TrimEnd();
                    string objname = string.Empty;
                    if (trl.Parser.DatabaseObject != null)
                    {
                        objname = trl.Parser.DatabaseObject.TrimEnd();
                    }

                    if (trl is TableTrl)
                    {
                        // Setting the type here makes a later LoadIndexExceptionObjects treat the
                        // input trls as tables.
                        InputObjectType = ToadObjectType.Table;
                        this.GetTableExceptions(objschema, objname, trl);
                    }
                    else if (trl is IndexTrl)
                    {
                        //first check whether we have the index exceptions
                        IndexExceptions ixex = m_Exceptions.IxExceptionsList.Find(obj => (obj.IndexSchema == objschema) && (obj.IndexName == objname));
                        if (ixex != null) //retrieve and load table as well
                        {
                            if (m_Exceptions.TbExceptionsList.Exists(obj => (obj.TableSchema == ixex.TableSchema) && (obj.TableName == ixex.TableName)))
                                continue;
                            var ixtrl = new TableTrl(ixex.Trl.Parser.BaseTrl + "/TABLE/" + TrlParser.Encode(ixex.TableSchema) + "/" + TrlParser.Encode(ixex.TableName), this.Connection);
                            this.GetTableExceptions(ixex.TableSchema, ixex.TableName, ixtrl);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs the table reorg check for one table; StartSchemaExceptionsThread passes an empty
        /// objname. It finds or adds one entry per schema, table and data partition name. Each
        /// entry gets a new TableTrl, and its tablespace, page size and stats time come from a
        /// cached last-stats query. An SQL2306N error records the schema, and other DB2 errors are
        /// reported. TablesLoaded is set in finally, so it becomes true even when the check fails.
        /// </summary>
        private void GetTableExceptions(string objschema, string objname, ITrl trl)
        {
            using (var busy = new Busy())
            {
                try
                {
                    FastTable dt = new ReorgCheckService(trl.Connection).ExecReorgChkCommand(objschema, objname, true);
                    using (dt)
                    {
                        // Rows are read from last to first, so entries that are new to the list
                        // are appended in reverse row order.
                        for (int i = dt.Rows.Count - 1; i >= 0; i--)
                        {
                            FastRow row = dt.Rows[i];

                            var tableSchema = row["TABLE_SCHEMA"].ToString().TrimEnd();
                            var tableName = row["TABLE_NAME"].ToString().TrimEnd();
                            string datapartname = row["DATAPARTITIONNAME"].ToString().TrimEnd();
                            var texc = m_Exceptions.TbExceptionsList.Find(obj => { return obj.TableSchema == tableSchema && obj.TableName == tableName && obj.DataPartitionName == datapartname; });
                            if (texc == null)
                            {
                                texc = new TableExceptions();
                                texc.TableSchema = tableSchema;
                                texc.TableName = tableName;
                                m_Exceptions.TbExceptionsList.Add(texc);
                            }
                            ReorgCheckTableExceptionsReader.AssingValuesFromReorgCheckCommand(texc, row);

                            // The trl is replaced on every load. It is built from the base path of
                            // the trl passed in plus the encoded table schema and name.
                            texc.Trl = new TableTrl(trl.Parser.BaseTrl + "/TABLE/" + TrlParser.Encode(texc.TableSchema) + "/" + TrlParser.Encode(texc.TableName), Connection);

                            //get last stats time
                            SqlTrl ststrl; //table last stats trl
                            string stsloc = Connection.TypeTrl.Location + "DB2EXCEPTIONS/TBSTATSTIME/" + texc.TableSchema + "/" + texc.TableName;
                            // A cached trl is invalidated before use so that its FastTable queries
                            // again instead of returning the previous load's stats.
                            if (m_llTableStatsTrls.Contains(stsloc))
                            {
                                (m_llTableStatsTrls[stsloc] as SqlTrl).InvalidateCache();
                                ststrl = (SqlTrl)m_llTableStatsTrls[stsloc];
                            }
                            else
                            {
                                ststrl = new SqlTrl(stsloc, Connection);
                                ststrl.Parameters = new object[] { texc.TableSchema, texc.TableName };
                                ststrl.Sql = m_tblaststatsSQL;
                                ststrl.Description = Global.GetString("ExceptionsTBLastStatsTime {0}.{1}", texc.TableSchema, texc.TableName);
                                m_llTableStatsTrls.Add(ststrl);
                            }

                            DateTime dtstatstime = DateTime.MinValue;
                            if (ststrl.FastTable.Rows.Count > 0
                            )
                            {
                                long pgsz;
                                if (long.TryParse(ststrl.FastTable.Rows[0]["PAGESIZE"].ToString(), out pgsz))
                                {
                                    texc.TSPageSize = pgsz;
                                }

                                object objstatstime = ststrl.FastTable.Rows[0]["STATS_TIME"];
                                // A null stats time becomes DateTime.MinValue. Otherwise the value
                                // is a DB2ToadTimeStamp, and its DTValue is stored.
                                if (objstatstime is DBNull)
                                {
                                    texc.StatsTime = DateTime.MinValue;
                                }
                                else
                                {
                                    var tuststime = (Quest.Toad.DB2.Types.DB2ToadTimeStamp)objstatstime;
                                    texc.StatsTime = tuststime.DTValue;
                                }
                                texc.Tablespace = ststrl.FastTable.Rows[0]["TBSPACE"].ToString();
                            }
                        }
                    }
                }
                catch (DB2Exception dbEx)
                {
                    // The error is recognised by its code in the message text. The schema is added
                    // each time, so repeats are possible.
                    if (dbEx.Message.Contains("SQL2306N"))
                    {
                        if (m_schemanotablelist == null)
                            m_schemanotablelist = new List<string>();

                        m_schemanotablelist.Add(objschema);
                    }
                    else
                    {
                        NotificationManager.Exception(this, dbEx);
                    }
                }
                finally
                {
                    m_Exceptions.TablesLoaded = true;
                }
            }
        }

        /// <summary>
        /// Variant for tables found in a tablespace. It matches entries on schema and name only,
        /// sets Tablespace only on new entries, and takes the stats time from the caller instead of
        /// querying it. It copies the page size from the loaded tablespace entry named by the trl,
        /// when one exists. Error handling and TablesLoaded follow GetTableExceptions.
        /// </summary>
        private void GetTableExceptionsForTs(string objschema, string objname, DateTime dtstatstime, ITrl trl)
        {
            using (var busy = new Busy())
            {
                try
                {
                    FastTable dt = new ReorgCheckService(trl.Connection).ExecReorgChkCommand(objschema, objname, true);
                    using (dt)
                    {
                        for (int i = dt.Rows.Count - 1; i >= 0; i--)
                        {
                            FastRow row = dt.Rows[i];

                            var tableSchema = row["TABLE_SCHEMA"].ToString().TrimEnd();
                            var tableName = row["TABLE_NAME"].ToString().TrimEnd();
                            var texc = m_Exceptions.TbExceptionsList.Find(obj => { return obj.TableSchema == tableSchema && obj.TableName == tableName; });
                            if (texc == null)
                            {
                                texc = new TableExceptions();
                                texc.TableSchema = tableSchema;
                                texc.TableName = tableName;
                                texc.Tablespace = trl.Parser.DatabaseObject;
                                m_Exceptions.TbExceptionsList.Add(texc);
                            }

                            ReorgCheckTableExceptionsReader.AssingValuesFromReorgCheckCommand(texc, row);
                            texc.Trl = new TableTrl(trl.Parser.BaseTrl + "/TABLE/" + TrlParser.Encode(texc.TableSchema) + "/" + TrlParser.Encode(texc.TableName), Connection);
                            texc.StatsTime = dtstatstime;

                            //get page size
                            SpaceAdminTablespace tsspacereader = m_Exceptions.TSExceptionList.Find(obj => (obj.Name == trl.Parser.DatabaseObject));
                            if (tsspacereader != null)
                                texc.TSPageSize = tsspacereader.PageSize;
                        }
                    }
                }
                catch (DB2Exception dbEx)
                {
                    if (dbEx.Message.Contains("SQL2306N"))
                    {
                        if (m_schemanotablelist == null)
                            m_schemanotablelist = new List<string>();

                        m_schemanotablelist.Add(objschema);
                    }
                    else
                    {
                        NotificationManager.Exception(this, dbEx);
                    }
                }
                finally
                {
                    m_Exceptions.TablesLoaded = true;
                }
            }
        }

        /// <summary>
        /// Clears the worker and pushes the table list; TablesLoaded was already set by
        /// GetTableExceptions.
        /// </summary>
        private void TableExceptionsThreadDone(object sender, EventArgs e)
        {
            if (this.m_tThread != null)
            {
                m_tThread.Join();
                m_tThread = null;
            }
            FireActivateThread(false, "");
            this.SetTBReorgDataSource();
        }

        //perprocess for schemas
        internal void ProcessSchemas()
        {
            // Guarded only by m_tThread. Schemas have no loaded flag, so each call reruns the
            // checks and updates the existing entries.
            if (m_tThread == null)
            {
                m_tThread = Plugin.Plugin.CreateThread(this.StartSchemaExceptionsThread);
                FireActivateThread(true, Global.GetString("Gathering table information..."));
                m_tThread.Start();
            }
        }

        private void StartSchemaExceptionsThread()
        {
            foreach (ITrl trl in m_llTrls)
            {
                // Schemas whose names start with SYS are left out. Names shorter than three
                // characters are always checked, so SYSCAT is skipped while SY and APP are
                // processed.
                if (trl.Parser.DatabaseObject.Length < 3 || trl.Parser.DatabaseObject.Substring(0, 3) != "SYS") //not included
                {
                    this.GetTableExceptions(trl.Parser.DatabaseObject, "", trl);
                }
            }

            // Posts completion whenever the main form exists, without testing m_tThread, so the
            // callback also runs after an abort.
            if (Global.MainForm.Created)
            {
                Global.BeginInvoke(new EventHandler(this.SchemaExceptionsThreadDone), new object[]
                {
                    this,
                    new EventArgs()
                });
            }
        }

        /// <summary>
        /// After the table list is pushed, the input trls are replaced by one TableTrl per table
        /// exception and the type becomes Table. Later index and tablespace loads then work on
        /// those tables. Because m_llTrls is the collection passed to PreprocessObjects, the
        /// caller's collection changes as well.
        /// </summary>
        private void SchemaExceptionsThreadDone(object sender, EventArgs e)
        {
            if (m_tThread != null)
            {
                m_tThread.Join();
                m_tThread = null;
            }
            FireActivateThread(false, "");
            this.SetTBReorgDataSource(); //activate TB panel
            m_llTrls.Clear();
            if (m_Exceptions.TbExceptionsList != null)
            {
                foreach (TableExceptions texc in m_Exceptions.TbExceptionsList)
                {
                    m_llTrls.Add(texc.Trl);
                }
                InputObjectType = ToadObjectType.Table;
            }
        }

        internal void ProcessIndexes()
        {
            // Returns without work when indexes are loaded or a worker is alive. A finished thread
            // that is not yet cleared is replaced.
            if (m_Exceptions.IndexesLoaded)
                return;

            if (m_tThread != null && m_tThread.IsAlive) return;

            m_tThread = Plugin.Plugin.CreateThread(this.StartIndexExceptionsThread);
            FireActivateThread(true, Global.GetString("Gathering index information..."));
            m_tThread.Start();
        }

        /// <summary>
        /// Posts IndexExceptionsThreadDone only while this is still the current worker and the main
        /// form exists.
        /// </summary>
        private void StartIndexExceptionsThread()
        {
            this.LoadIndexExceptionObjects();
            if (m_tThread != null && m_tThread.IsAlive && Global.MainForm.Created)
            {
                Global.BeginInvoke(new EventHandler(this.IndexExceptionsThreadDone), new object[]
                {
                    this,
                    new EventArgs()
                });
            }
        }
        /// <summary>
        /// Gathers index entries for each input trl according to objtype. Index trls resolve their
        /// table first, Table trls use the trl's own schema and name, and Tablespace trls list the
        /// tables stored there. Any other type runs with the last schema and name seen. A DB2 error
        /// shows a message box and stops the loop, and IndexesLoaded is set even then.
        /// </summary>
        private void LoadIndexExceptionObjects()
        {
            var llTemp = new TrlCollection();

            // An object list is always handled as indexes here, whatever InputObjectType holds.
            ToadObjectType objtype = this.InputObjectType;
            if (InputObjectList)
            {
                llTemp.AddRange(m_OLindextrls);
                objtype = ToadObjectType.Index;
            }
            else
            {
                llTemp.AddRange(m_llTrls);
            }
            try
            {
                // Declared outside the loop, so an index trl whose two table lookups both return
                // no rows reuses the previous trl's table. For the first trl, empty strings are
                // used.
                string objschema = string.Empty;
                string objname = string.Empty;
                foreach (ITrl trl in llTemp)
                {
                    switch (objtype)
                    {
                        case ToadObjectType.Index:
                            // Tried first with the trl's full string; the properties trl is only a
                            // fallback when this returns no rows.
                            var tindexmultipleprop = new IndexTableTrl(trl.ToString(), Connection);

                            if (tindexmultipleprop.FastTable.Rows.Count > 0)
                            {
                                objschema = tindexmultipleprop.FastTable.Rows[0]["TABSCHEMA"].ToString().TrimEnd();
                                objname = tindexmultipleprop.FastTable.Rows[0]["TABNAME"].ToString().TrimEnd();
                            }
                            else
                            {
                                var tindexprop = new IndexPropertiesTrl(trl.Location + "/PROPERTIES/SPACEEXCEPTIONS", trl.Connection);

                                if (tindexprop.FastTable.Rows.Count > 0)
                                {
                                    objname = tindexprop.FastTable.Rows[0]["TABLE_NAME"].ToString().TrimEnd();
                                    objschema = tindexprop.FastTable.Rows[0]["TABLE_SCHEMA"].ToString().TrimEnd();

                                    //dummy index exception; used to exclude the indexes that are not in the table exceptions list
                                    var dmyixex = new IndexExceptions();
                                    dmyixex.Trl = trl;
                                    dmyixex.IndexSchema = trl.Parser.Schema;
                                    dmyixex.IndexName = trl.Parser.DatabaseObject;
                                    dmyixex.TableSchema = objschema;
                                    dmyixex.TableName = objname;
                                    // All measurements are -1 and StatsTime is now. Severities are
                                    // computed from these values, and the entry is added before
                                    // GetIndexExceptions runs. That method finds or adds by
                                    // schema, name and data partition name.
                                    dmyixex.Card = -1;
                                    dmyixex.NLeaf = -1; //nleaf check
                                    dmyixex.NumberEmptyLeafs = -1;
                                    dmyixex.NLevels = -1; //nlevels check
                                    dmyixex.NumberDeletedRids = -1;
                                    dmyixex.FullKeyCard = -1; //full key card
                                    dmyixex.F4 = -1;
                                    dmyixex.F5 = -1;
                                    dmyixex.F6 = -1;
                                    dmyixex.F7 = -1;
                                    dmyixex.F8 = -1;
                                    dmyixex.StatsTime = DateTime.Now;
                                    ReorgCheckIndexExceptionsReader.SetIndexRowIndicators(dmyixex);
                                    m_Exceptions.IxExceptionsList.Add(dmyixex);
                                }

                            }
                            this.GetIndexExceptions(objschema, objname, trl);
                            break;
                        case ToadObjectType.Table:
                            objschema = trl.Parser.Schema;
                            objname = trl.Parser.DatabaseObject;
                            this.GetIndexExceptions(objschema, objname, trl);
                            break;
                        case ToadObjectType.Tablespace:
                            // Each tablespace trl gets a new SqlTrl keyed by its name, and the
                            // static definition is assigned when the trl has no Sql.
                            string ixtablekey = Connection.TypeTrl.Location + "DB2EXCEPTIONS/TSTABLES/" + trl.Parser.DatabaseObject;
                            m_tstablesTrl = new SqlTrl(ixtablekey, Connection);
                            m_tstablesTrl.Parameters = new object[] { trl.Parser.DatabaseObject, trl.Parser.DatabaseObject, trl.Parser.DatabaseObject };
                            if (m_tstablesTrl.Sql == null)
                            {
                                m_tstablesTrl.Sql = m_tstablesSQL;
                            }
                            m_tstablesTrl.Description = Global.GetString("ExceptionsTSTablesTrl {0}", trl.Parser.DatabaseObject);
                            var tstables = m_tstablesTrl.FastTable;
                            foreach (FastRow row in tstables.Rows)
                            {
                                // Columns are read by position, schema first and table name
                                // second, which both statement variants return.
                                var tsschema = row[0].ToString().TrimEnd();
                                var tsname = row[1].ToString().TrimEnd();
                                this.GetIndexExceptions(tsschema, tsname, trl);
                            }
                            break;
                        default:
                            this.GetIndexExceptions(objschema, objname, trl);
                            break;
                    }
                }
            }
            catch (DB2Exception e)

            {
                MessageBox.Show(e.Message);
            }

            // Set even after a DB2 error, so a later call does not retry until ResetData clears
            // the flag.
            m_Exceptions.IndexesLoaded = true;
        }

        /// <summary>
        /// Clears the worker and pushes the index list; IndexesLoaded was set by
        /// LoadIndexExceptionObjects.
        /// </summary>
        private void IndexExceptionsThreadDone(object sender, EventArgs e)
        {
            if (m_tThread != null)
            {
                m_tThread.Join();
                m_tThread = null;
            }
            FireActivateThread(false, "");
            this.SetIXReorgDataSource(); //activate IX panel
        }

        /// <summary>
        /// Runs on the caller's thread over the current table list. For schema input it checks the
        /// indexes of every table. Otherwise it first counts a table's indexes and skips the reorg
        /// check when the count is 0; a new SqlTrl per table is stored in m_ixtablecountTrl.
        /// </summary>
        private void LoadIndexExceptions()
        {
            foreach (TableExceptions texc in m_Exceptions.TbExceptionsList)
            {
                string objschema = texc.TableSchema;
                string objname = texc.TableName;
                if (InputObjectType == ToadObjectType.Schema)
                {
                    this.GetIndexExceptions(objschema, objname, texc.Trl);
                }
                else
                {
                    string ixtblkey = Connection.TypeTrl.Location + "DB2EXCEPTIONS/IXTABLECOUNT/" + objschema + "/" + objname;
                    m_ixtablecountTrl = new SqlTrl(ixtblkey, Connection);
                    m_ixtablecountTrl.Parameters = new object[] { objschema, objname };
                    if (m_ixtablecountTrl.Sql == null)
                    {
                        m_ixtablecountTrl.Sql = m_ixtablecountSQL;
                    }
                    m_ixtablecountTrl.Description = Global.GetString("ExceptionsIXTableCount {0}", texc.Trl.Parser.DatabaseObject);
                    var ixcountrow = m_ixtablecountTrl.FastTable.Rows[0];
                    var ixcnt = Convert.ToInt16(ixcountrow["IXCOUNT"].ToString());
                    if (ixcnt > 0)
                    {
                        this.GetIndexExceptions(objschema, objname, texc.Trl);
                    }
                }
            }
            m_Exceptions.IndexesLoaded = true;
            return;
        }

        /// <summary>
        /// Runs the index reorg check for one table and finds or adds one entry per index schema,
        /// name and data partition name. It then takes the index type and stats time from
        /// syscat.indexes. An SQL2306N error returns without changes, and other DB2 errors
        /// propagate to the caller.
        /// </summary>
        private void GetIndexExceptions(string objschema, string objname, ITrl trl)
        {
            using (var busy = new Busy())
            {
                FastTable dt = null;
                bool bIndCardSupported;
                try
                {
                    dt = new ReorgCheckService(trl.Connection).ExecReorgChkCommand(objschema, objname, false);
                }
                catch (DB2Exception dbex)
                {
                    if (dbex.Message.Contains("SQL2306N"))
                    {
                        return;
                    }
                    else throw;
                }

                bIndCardSupported = dt.Columns.IndexOf("INDCARD") >= 0;
                for (int i = dt.Rows.Count - 1; i >= 0; i--)
                {
                    FastRow row = dt.Rows[i];
                    var ixschema = row["INDEX_SCHEMA"].ToString().TrimEnd();
                    var ixname = row["INDEX_NAME"].ToString().TrimEnd();
                    string datapartname = row["DATAPARTITIONNAME"].ToString().TrimEnd();

                    var ixex = m_Exceptions.IxExceptionsList.Find(obj => { return obj.IndexSchema == ixschema && obj.IndexName == ixname && obj.DataPartitionName == datapartname; });
                    if (ixex == null)
                    {
                        ixex = new IndexExceptions();
                        ixex.IndexSchema = ixschema;
                        ixex.IndexName = ixname;
                        ixex.TableSchema = row["TABLE_SCHEMA"].ToString().TrimEnd();
                        ixex.TableName = row["TABLE_NAME"].ToString().TrimEnd();
                        m_Exceptions.IxExceptionsList.Add(ixex);
                    }

                    // The trl passed in replaces any earlier trl, so an index reached through a
                    // table or a tablespace holds that table or tablespace trl.
                    ixex.Trl = trl;

                    ReorgCheckIndexExceptionsReader.AssingValuesFromReorgCheckCommand(ixex, row);

                    //get extra data from syscat.index
                    if (m_ixextrainfoTrl == null)
                    {
                        string ixilkey = string.Format("{0}DB2EXCEPTIONS/IXSTATSTIME", Connection.TypeTrl.Location);
                        m_ixextrainfoTrl = new SqlTrl(ixilkey, Connection);
                        m_ixextrainfoTrl.Parameters = new object[] { ixex.TableSchema, ixex.TableName };
                        if (m_ixextrainfoTrl.Sql == null)
                        {
                            m_ixextrainfoTrl.Sql = m_ixextrainfoSQL;
                        }
                        m_ixextrainfoTrl.Description = Global.GetString("ExceptionsIXExtraInfo {0}.{1}", ixex.TableSchema, ixex.TableName);
                    }
                    else
                    {
                        m_ixextrainfoTrl.Parameters[0] = ixex.TableSchema;
                        m_ixextrainfoTrl.Parameters[1] = ixex.TableName;
                        m_ixextrainfoTrl.InvalidateCache();
                    }

                    // Reset first, so an index with no matching catalog row or with a null stats
                    // time ends with DateTime.MinValue.
                    ixex.StatsTime = DateTime.MinValue;
                    if (m_ixextrainfoTrl.FastTable.Rows.Count > 0)
                    {
                        for (int j = 0; j < m_ixextrainfoTrl.FastTable.Rows.Count; j++)
                        {
                            // Rows for other indexes of the same table are skipped; the schema is
                            // trimmed before comparing.
                            if (m_ixextrainfoTrl.FastTable.Rows[j]["INDNAME"].ToString() != ixname || m_ixextrainfoTrl.FastTable.Rows[j]["INDSCHEMA"].ToString().Trim() != ixschema)
                                continue;

                            // Clustered is true only for index type CLUS.
                            ixex.Clustered = (m_ixextrainfoTrl.FastTable.Rows[j]["INDEXTYPE"].ToString() == "CLUS");
                            object statstime = m_ixextrainfoTrl.FastTable.Rows[j]["STATS_TIME"];
                            if (!(statstime is DBNull))
                            {
                                var ststime = (Quest.Toad.DB2.Types.DB2ToadTimeStamp)statstime;
                                ixex.StatsTime = ststime.DTValue;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts only when no worker is set and tables are not loaded; m_llTrls is read as
        /// tablespace trls.
        /// </summary>
        internal void ProcessTablesForTablespaces()
        {
            if (this.m_tThread == null && !m_Exceptions.TablesLoaded)
            {
                m_tThread = Plugin.Plugin.CreateThread(this.StartTablesForTablespaceExceptionsThread);
                FireActivateThread(true, Global.GetString("Gathering table information..."));
                m_tThread.Start();
            }
        }

        /// <summary>
        /// Posts completion whenever the main form exists, without testing m_tThread.
        /// </summary>
        private void StartTablesForTablespaceExceptionsThread()
        {
            this.LoadTablesForTSObjects();
            if (Global.MainForm.Created)
            {
                Global.BeginInvoke(new EventHandler(this.TablesForTablespacesThreadDone), new object[]
                {
                    this,
                    new EventArgs()
                });
            }
        }

        /// <summary>
        /// For each tablespace trl, lists the tables stored there and reorg-checks each one through
        /// GetTableExceptionsForTs. The stats time read from the tablespace query is passed along.
        /// </summary>
        private void LoadTablesForTSObjects()
        {
            foreach (ITrl trl in m_llTrls)
            {
                string ixtablekey = Connection.TypeTrl.Location + "DB2EXCEPTIONS/TSTABLES/" + trl.Parser.DatabaseObject;
                m_tstablesTrl = new SqlTrl(ixtablekey, Connection);
                m_tstablesTrl.Parameters = new object[] { trl.Parser.DatabaseObject, trl.Parser.DatabaseObject, trl.Parser.DatabaseObject };
                if (m_tstablesTrl.Sql == null)
                {
                    m_tstablesTrl.Sql = m_tstablesSQL;
                }
                m_tstablesTrl.Description = Global.GetString("ExceptionsTSTablesTrl {0}", trl.Parser.DatabaseObject);
                var fasttstables = m_tstablesTrl.FastTable;
                foreach (FastRow row in fasttstables.Rows)
                {
                    var tsschema = row[0].ToString().TrimEnd();
                    var tsname = row[1].ToString().TrimEnd();
                    System.DateTime dtstatstime = DateTime.MinValue;
                    // STATS_TIME is parsed from its string form. When TryParse fails, including a
                    // null value whose string is empty, dtstatstime stays DateTime.MinValue.
                    string tss = row["STATS_TIME"].ToString();
                    try
                    {
                        DateTime.TryParse(tss, out dtstatstime);
                    }
                    catch { }

                    this.GetTableExceptionsForTs(tsschema, tsname, dtstatstime, trl);
                }
            }
        }

        private void TablesForTablespacesThreadDone(object sender, EventArgs e)
        {
            if (m_tThread != null)
            {
                m_tThread.Join();
                m_tThread = null;
            }
            FireActivateThread(false, "");
            this.SetTBReorgDataSource();
        }

        //TB/IX tabs from TS
        internal void ProcessTablespacesForTBIX()
        {
            // Guarded by m_tThread and the tablespace loaded flag. The worker loads tables and
            // indexes as needed before it loads the tablespaces.
            if (this.m_tThread == null && !m_Exceptions.TablespaceLoaded)
            {
                m_tThread = Plugin.Plugin.CreateThread(this.StartTablespaceTBIXThread);
                FireActivateThread(true, Global.GetString("Gathering tablespace information..."));
                m_tThread.Start();
            }
        }

        private void StartTablespaceTBIXThread()
        {
            this.LoadTBIXObjects();
            if (Global.MainForm.Created)
            {
                Global.BeginInvoke(new EventHandler(this.TablespaceTBIXThreadDone), new object[]
                {
                    this,
                    new EventArgs()
                });
            }
        }

        /// <summary>
        /// Builds a distinct list of tablespace names used by the loaded tables and indexes,
        /// loading either list first if its flag is false. It then merges each tablespace's space
        /// usage into TSExceptionList. Unlike LoadTablespaceExceptionObjects, it builds a new usage
        /// trl for each name instead of caching one.
        /// </summary>
        private void LoadTBIXObjects()
        {
            var tblist = new List<string>();
            if (!m_Exceptions.TablesLoaded)
            {
                this.LoadTableExceptionsObjects();
            }

            foreach (TableExceptions tbex in m_Exceptions.TbExceptionsList)
            {
                // Tables without a known tablespace are looked up through TableTablespacesTrl,
                // which may add several names. Contains keeps the list distinct.
                if (string.IsNullOrEmpty(tbex.Tablespace))
                    this.GetTableTablespaces(tbex.TableSchema, tbex.TableName, tblist);
                else
                {
                    if (!tblist.Contains(tbex.Tablespace))
                        tblist.Add(tbex.Tablespace);
                }
            }

            if (!m_Exceptions.IndexesLoaded)
            {
                this.LoadIndexExceptionObjects();
            }

            foreach (IndexExceptions ixex in m_Exceptions.IxExceptionsList)
            {
                // A connection is acquired and released for each index, and any error for one
                // index is ignored before the loop moves on.
                IDbConnection conn = Connection.DbWithoutTransaction();
                Connection.RollbackConnection(conn);
                try
                {
                    using (IDbCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = m_ixtssql;
                        IDbDataParameter schemaparam = cmd.CreateParameter();
                        schemaparam.Value = ixex.IndexSchema;
                        cmd.Parameters.Add(schemaparam);
                        IDbDataParameter nameparam = cmd.CreateParameter();
                        nameparam.Value = ixex.IndexName;
                        cmd.Parameters.Add(nameparam);
                        using (IDataReader dr = cmd.ExecuteReader())
                        {
                            if (dr.Read())
                            {
                                var ixtsname = dr.GetString(0);
                                if (!tblist.Contains(ixtsname))
                                {
                                    tblist.Add(ixtsname);
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    Connection.Release(conn);
                }
            }

            foreach (string tsname in tblist)
            {
                string trlkey = Connection.TypeTrl.Location + "DB2SPACEEXCEPTIONS/TSTRL/QUEST_SCHEMA_PLACE_HOLDER/" + tsname;
                TablespaceSpaceUsageTrl ttsu = new TablespaceSpaceUsageTrl(trlkey, Connection);
                ttsu.Parameters = new object[] { tsname };
                try
                {
                    this.PopulateTablespaceExceptionList(ttsu.FastTable);
                }
                catch (DB2Exception e)
                {
                    NotificationManager.Exception(this, e);
                }
            }
        }

        /// <summary>
        /// Adds each TSNAME of the table's tablespaces to tsnamelist when not already present. A
        /// DB2 error is reported, and names added before it stay in the list.
        /// </summary>
        private void GetTableTablespaces(string TbSchema, string TbName, List<string> tsnamelist)
        {
            string trlloc = Connection.TypeTrl.Location + "TABLETABLESPACES/TBTSTRL/" + TbSchema + "/" + TbName;
            TableTablespacesTrl ttrl = new TableTablespacesTrl(trlloc, Connection);
            ttrl.Parameters = new object[] { TbSchema, TbName };
            try
            {
                foreach (FastRow row in ttrl.FastTable)
                {
                    var tsname = row["TSNAME"].ToString();
                    if (!tsnamelist.Contains(tsname))
                        tsnamelist.Add(tsname);
                }
            }
            catch (DB2Exception e)
            {
                NotificationManager.Exception(this, e);
            }
        }

        /// <summary>
        /// Sets TablespaceLoaded, pushes all three lists to the form and asks it to refresh the
        /// selected tab. TablesLoaded and IndexesLoaded were set during the worker's loads.
        /// </summary>
        private void TablespaceTBIXThreadDone(object sender, EventArgs e)
        {
            if (m_tThread != null)
            {
                m_tThread.Join();
                m_tThread = null;
            }
            FireActivateThread(false, "");

            m_Exceptions.TablespaceLoaded = true;

            this.SetTSFreeDataSource(); //activate TS panel
            this.SetTBReorgDataSource(); //activate TB panel
            this.SetIXReorgDataSource(); //activate IX panel
            m_form.RefreshSelectedTabPage();
        }

        /// <summary>
        /// The Set methods only assign m_Exceptions lists to form properties. The card and unused
        /// reports hand over the same index list under other properties.
        /// </summary>
        private void SetTSFreeDataSource()
        {
            m_form.TablespaceExceptionList = m_Exceptions.TSExceptionList;
        }

        private void SetTBReorgDataSource() //TableExceptionsReader
        {
            m_form.TableExceptionsList = m_Exceptions.TbExceptionsList;
        }

        private void SetIXReorgDataSource() //IndexExceptionsReader
        {
            m_form.IndexExceptionsList = m_Exceptions.IxExceptionsList;
        }

        private void SetIXCardDataSource()
        {
            m_form.IndexCardList = m_Exceptions.IxExceptionsList;
        }

        private void SetIXUnusedDataSource()
        {
            m_form.IndexUnusedList = m_Exceptions.IxExceptionsList;
        }

        /// <summary>
        /// Guarded only by m_tThread, so the report reruns its queries on every call.
        /// </summary>
        internal void ProcessIXCardReport()
        {
            if (this.m_tThread == null)
            {
                m_tThread = Plugin.Plugin.CreateThread(this.StartIXCardReportThread);
                FireActivateThread(true, Global.GetString("Creating Index Cardinality Report..."));
                m_tThread.Start();
            }
        }

        private void StartIXCardReportThread()
        {
            this.LoadIXCardObjects();
            if (Global.MainForm.Created)
            {
                Global.BeginInvoke(new EventHandler(this.IXCardReportThreadDone), new object[]
                {
                    this,
                    new EventArgs()
                });
            }

        }

        /// <summary>
        /// Loads index entries if needed, then queries cardinality figures for all listed indexes
        /// in batches built by GetIndexFilter and finds or adds by schema and name. The query
        /// yields one row per key column, so an index is updated once per column with the same
        /// values. A DB2 error stops the remaining batches and is reported, and the connection is
        /// released in finally.
        /// </summary>
        private void LoadIXCardObjects()
        {
            IDbConnection conn = Connection.DbWithoutTransaction();
            Connection.RollbackConnection(conn);

            try
            {
                if (!m_Exceptions.IndexesLoaded)
                {
                    this.LoadIndexExceptionObjects();
                }

                var indfilterlist = this.GetIndexFilter(m_ixcardsql.Length);
                foreach (string indfilter in indfilterlist)
                {
                    // The batch becomes an extra AND condition after the join conditions.
                    string cmdtxt = m_ixcardsql.Replace("{{filter}}", string.Format(" AND {0}", indfilter));
                    using (IDbCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = cmdtxt;
                        using (IDataReader dr = cmd.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                var ixschema = dr.GetString(0);
                                var ixname = dr.GetString(1);

                                IndexExceptions ixex = m_Exceptions.IxExceptionsList.Find(obj => (obj.IndexSchema == ixschema) && (obj.IndexName == ixname));
                                if (ixex == null)
                                {
                                    ixex = new IndexExceptions();
                                    ixex.IndexSchema = ixschema;
                                    ixex.IndexName = ixname;
                                    ixex.TableSchema = dr.GetString(2);
                                    ixex.TableName = dr.GetString(3);
                                    ixex.IXCardStatus = DB2ExceptionSeverity.None; //status
                                    m_Exceptions.IxExceptionsList.Add(ixex);
                                }

                                ixex.FullKeyCard = Convert.ToInt64(dr.GetValue(15)); //full key
                                // A FullKeyUniquePct of 0 or less leaves the status unchanged.
                                // With IXCardFullKeyPct 50 and IXCardFullKeyPctWarn 80, a value of
                                // 60 gives Warning and 30 gives Severe.
                                if (ixex.FullKeyUniquePct > 0) //status
                                {
                                    if (ixex.FullKeyUniquePct < m_excsettings.IXCardFullKeyPct)
                                    {
                                        ixex.IXCardStatus = DB2ExceptionSeverity.Severe;
                                    }
                                    else if (ixex.FullKeyUniquePct < m_excsettings.IXCardFullKeyPctWarn)
                                    {
                                        ixex.IXCardStatus = DB2ExceptionSeverity.Warning;
                                    }
                                }
                                ixex.KeyColumns = dr.GetInt16(5);
                                ixex.UniqueKeyColumns = dr.GetInt16(6);
                                ixex.FirstKeyUnique = dr.GetInt64(11);
                                ixex.SecondKeyUnique = dr.GetInt64(12);
                                ixex.ThirdKeyUnique = dr.GetInt64(13);
                                ixex.FourthKeyUnique = dr.GetInt64(14);
                            }
                        }
                    }
                }

            }
            catch (DB2Exception e)
            {
                NotificationManager.Exception(this, e);
            }
            finally
            {
                Connection.Release(conn);
            }
        }

        /// <summary>
        /// Splits the listed indexes into OR-joined batches, each wrapped in parentheses. A batch
        /// closes before the next index is added once it holds 126 conditions (cnt above 125) or
        /// its length exceeds 32765 minus sqllen. When the length limit is not reached, 300 indexes
        /// give batches of 126, 126 and 48. An empty index list gives no batches, so the callers
        /// run no query.
        /// </summary>
        private IEnumerable<string> GetIndexFilter( int sqllen)
        {
            int cnt = 0;
            List<string> filterlist = new List<string>();

            string indfilter = string.Empty;
            foreach (IndexExceptions ixex in m_Exceptions.IxExceptionsList)
            {
                if (cnt > 125 || indfilter.Length > (32765 - sqllen))
                {
                    cnt = 0;

                    if (!string.IsNullOrEmpty(indfilter))
                        indfilter = string.Format("({0})", indfilter);
                    filterlist.Add(indfilter);

                    indfilter = string.Empty;
                }

                if (!string.IsNullOrEmpty(indfilter))
                    indfilter += " OR ";

                // Single quotes are doubled, so a name such as O'X becomes 'O''X' inside the
                // literal; a null name becomes an empty string.
                indfilter += string.Format("( i.indschema = '{0}' AND i.indname = '{1}')",
                    (ixex.IndexSchema ?? string.Empty).Replace("'", "''"),
                    (ixex.IndexName ?? string.Empty).Replace("'", "''"));

                cnt++;
            }
            if (!string.IsNullOrEmpty(indfilter))
            {
                indfilter = string.Format("({0})", indfilter);
                filterlist.Add(indfilter);
            }
            return filterlist;
        }

        private void IXCardReportThreadDone(object sender, EventArgs e)
        {
            if (m_tThread != null)
            {
                m_tThread.Join();
                m_tThread = null;
            }
            FireActivateThread(false, "");

            this.SetIXCardDataSource(); //activate IX Card panel

            this.SetIXReorgDataSource();
        }

        /// <summary>
        /// Guarded only by m_tThread, so the report reruns its query on every call.
        /// </summary>
        internal void ProcessIXUnusedReport()
        {
            if (this.m_tThread == null)
            {
                m_tThread = Plugin.Plugin.CreateThread(this.StartIXUnusedReportThread);
                FireActivateThread(true, Global.GetString("Creating Index Cardinality Report..."));
                m_tThread.Start();
            }
        }

        private void StartIXUnusedReportThread()
        {
            this.LoadIXUnusedObjects();
            if (Global.MainForm.Created)
            {
                Global.BeginInvoke(new EventHandler(IXUnusedReportThreadDone), new object[]
                {
                    this,
                    new EventArgs()
                });
            }
        }

        /// <summary>
        /// Uses the same batching as LoadIXCardObjects over lastused, with one row per index. The
        /// status follows age: with DaysSinceIndexLastUse 90 and DaysSinceIndexLastUseWarn 30, an
        /// index last used 45 days ago gets Warning and one last used 120 days ago gets Severe.
        /// More recent indexes keep their earlier status.
        /// </summary>
        private void LoadIXUnusedObjects()
        {
            IDbConnection conn = Connection.DbWithoutTransaction();
            Connection.RollbackConnection(conn);

            try
            {
                if (!m_Exceptions.IndexesLoaded)
                {
                    this.LoadIndexExceptionObjects();
                }

                var indfilterlist = this.GetIndexFilter(m_ixunusedsql.Length);
                foreach (string indfilter in indfilterlist)
                {
                    // Here the batch is the entire WHERE condition.
                    string cmdtxt = m_ixunusedsql.Replace("{{filter}}", string.Format("{0}", indfilter));
                    using (IDbCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = cmdtxt;
                        using (IDataReader dr = cmd.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                var ixschema = dr.GetString(0);
                                var ixname = dr.GetString(1);
                                IndexExceptions ixex = m_Exceptions.IxExceptionsList.Find(obj => (obj.IndexSchema == ixschema) && (obj.IndexName == ixname));
                                if (ixex == null)
                                {
                                    ixex = new IndexExceptions();
                                    ixex.IndexSchema = ixschema;
                                    ixex.IndexName = ixname;
                                    ixex.TableSchema = dr.GetString(2);
                                    ixex.TableName = dr.GetString(3);
                                    ixex.IXUnusedStatus = DB2ExceptionSeverity.None; //status
                                    m_Exceptions.IxExceptionsList.Add(ixex);
                                }

                                ixex.LastUsed = dr.GetDateTime(4);
                                if (ixex.LastUsed < DateTime.Now.AddDays(-1 * m_excsettings.DaysSinceIndexLastUse)) //status
                                {
                                    ixex.IXUnusedStatus = DB2ExceptionSeverity.Severe;
                                }
                                else if (ixex.LastUsed < DateTime.Now.AddDays(-1 * m_excsettings.DaysSinceIndexLastUseWarn))
                                {
                                    ixex.IXUnusedStatus = DB2ExceptionSeverity.Warning;
                                }
                            }
                        }
                    }
                }

            }
            catch (DB2Exception e)
            {
                NotificationManager.Exception(this, e);
            }
            finally
            {
                Connection.Release(conn);
            }
        }

        private void IXUnusedReportThreadDone(object sender, EventArgs e)
        {
            if (m_tThread != null)
            {
                m_tThread.Join();
                m_tThread = null;
            }
            FireActivateThread(false, "");

            this.SetIXUnusedDataSource(); //activate IX Unused panel

            this.SetIXReorgDataSource();
        }
        #endregion Preprocess

        #region ObjectPrep

        /// <summary>
        /// Stores the input and sets InputObjectType from the class of the first trl alone, so a
        /// mixed collection is typed by its first element. A null collection only clears the
        /// progress display. An OBJECTLIST trl switches to object-list mode and splits its
        /// contents.
        /// </summary>
        public void PreprocessObjects(TrlCollection trls)
        {
            FireActivateThread(false, "");

            if (trls != null)
            {
                m_llTrls = trls;
                if (m_llTrls[0] is TableTrl)
                {
                    this.InputObjectType = ToadObjectType.Table;
                }
                else if (m_llTrls[0] is IndexTrl)
                {
                    this.InputObjectType = ToadObjectType.Index;
                }
                else if (m_llTrls[0] is SchemaTrl)
                {
                    this.InputObjectType = ToadObjectType.Schema;
                }
                else if (m_llTrls[0] is TablespaceTrl)
                {
                    this.InputObjectType = ToadObjectType.Tablespace;
                }
                else if (m_llTrls[0].Parser.Type == "OBJECTLIST") //Get a list of objects
                {
                    this.InputObjectList = true;
                    this.PreprocessObjects();
                }
            }
        }

        //save tables, indexes and tablespaces from the list of objects
        private void PreprocessObjects()
        {
            // Sorts the list's trls by class into the three m_OL collections, dropping other
            // classes. Tablespaces take priority over tables and tables over indexes, so a list
            // with both tables and a tablespace starts with tablespaces. An empty list leaves
            // InputObjectType unchanged.
            var lltr = Toad.Plugin.Plugin.GetObjectListTrls(m_llTrls[0]);
            foreach (var trlx in lltr)
            {
                if (trlx is TableTrl)
                {
                    m_OLtabletrls.Add(trlx);
                }
                else if (trlx is IndexTrl)
                {
                    m_OLindextrls.Add(trlx);
                }
                else if (trlx is TablespaceTrl)
                {
                    m_OLtablespacetrls.Add(trlx);
                }

            }
            if (m_OLtablespacetrls.Count > 0)
            {
                this.InputObjectType = ToadObjectType.Tablespace;
            }
            else if (m_OLtabletrls.Count > 0)
            {
                this.InputObjectType = ToadObjectType.Table;
            }
            else if (m_OLindextrls.Count > 0)
            {
                this.InputObjectType = ToadObjectType.Index;
            }
        }

        /// <summary>
        /// Starts the worker that matches InputObjectType; any other type, including an unset one,
        /// does nothing. PreprocessObjects sets the type, so it runs first.
        /// </summary>
        public void ProcessObjects()
        {
            switch (this.InputObjectType)
            {
                case ToadObjectType.Tablespace:
                    this.ProcessTablespaces();
                    break;
                case ToadObjectType.Schema:
                    this.ProcessSchemas();
                    break;
                case ToadObjectType.Table:
                    this.ProcessTables();
                    break;
                case ToadObjectType.Index:
                    this.ProcessIndexes();
                    break;
                default:
                    break;
            }
        }
        #endregion ObjectPrep

        #region ThreadPassFunctions

        /// <summary>
        /// All progress changes go through the form's ActivateThread: true with a caption shows
        /// progress, and false with an empty caption ends it.
        /// </summary>
        private void FireActivateThread(bool start, string caption)
        {
            m_form.ActivateThread(start, caption);
        }
        #endregion ThreadFunctions
    }
}
