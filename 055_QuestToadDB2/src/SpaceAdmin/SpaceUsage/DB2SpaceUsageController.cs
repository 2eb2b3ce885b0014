/*
 * Loads DB2 tablespace space usage for a form: containers, tables with their columns, and indexes,
 * read from catalog views and monitoring table functions. The form supplies the tablespace list,
 * the selected index and the connection, and the controller fills each SpaceAdminTablespace in
 * place. Container loading runs on a worker thread registered in m_containerThreads; that entry
 * carries the load type and current tablespace index and also feeds the IBackgroundTask progress
 * members. When the worker finishes, completion is posted back through Global.BeginInvoke and ends
 * in the form's ContainerLoadComplete. Tables, columns and indexes load synchronously under a Busy
 * scope, and their page counts are then derived from catalog statistics and the tablespace's page
 * and extent sizes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using IBM.Data.DB2;
using DorleRia.Schema.Common.Pl;
using Quest.FastData;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Trl.Table;
using Quest.Toad.Db;
using Quest.Toad.Notification;
using Quest.Toad.Plugin;
using Quest.Toad.Processing;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.SpaceAdmin.SpaceUsage
{
    /// <summary>
    /// Controllers object for main space usage form.
    /// </summary>
    public class DB2SpaceUsageController : IBackgroundTask, IHasConnection
    {
        /// <summary>
        /// Ascending LOB length thresholds, each mapped to a byte count that is added to the
        /// estimated average row size on servers older than major version 9.
        /// </summary>
        private static readonly SortedList<int, int> LobDescriptors;
        /// <summary>
        /// Lists the containers of every tablespace in one query; LoadContainersThread then filters
        /// the rows by tablespace name. The single parameter is the partition argument bound in
        /// LoadContainersThread. Texts from 9.1 on also return partition number and file system
        /// size, use and ID, which SetContainerInformation reads only for major version 9 and
        /// later.
        /// </summary>
        private static readonly Sql m_containersSql;
        /// <summary>
        /// Same columns as m_containersSql without the tablespace name, narrowed to one tablespace
        /// name and container ID. Parameters are the partition argument, the tablespace name and
        /// the container ID, in that order, matching the arrays built in ReloadContainer.
        /// </summary>
        private static readonly Sql m_reloadcontainersSql;
        /// <summary>
        /// Per-partition total, used and free page counts for all tablespaces, with no parameters;
        /// LoadAndCalculateContainersSpaces reads TBSP_NAME, DBPARTITIONNUM and TBSP_USED_PAGES
        /// from it.
        /// </summary>
        private static readonly Sql m_tablespaceNodeInfoSql;
        /// <summary>
        /// Table statistics for one tablespace, bound by LoadTables to the tablespace name and then
        /// its ID. Only the 9.1 text selects AVGROWSIZE, which SetTableInformation reads only on
        /// major version 9 and later.
        /// </summary>
        private static readonly Sql m_tablesSql;
        /// <summary>
        /// Single-table form of m_tablesSql keyed by schema and name, with the same column set, so
        /// SetTableInformation can read rows from either query.
        /// </summary>
        private static readonly Sql m_reloadtableSql;
        /// <summary>
        /// Column catalog query whose {0} slot receives a grouped schema and table predicate from
        /// LoadColumns, so one statement covers a whole batch of tables.
        /// </summary>
        private static readonly Sql m_columnsSql;
        /// <summary>
        /// Returns one row per index key column, joined to that column's length, average length and
        /// nullability, and ordered by index schema and name so LoadIndexes can fold consecutive
        /// rows into one index. {0} receives the tablespace filter.
        /// </summary>
        private static readonly Sql m_indexesSql;
        /// <summary>
        /// Version 9.7 and later form that unions rows from index partitions; {0} takes the index
        /// tablespace filter and {1} the partition tablespace filter. The ORDER BY still groups
        /// rows by index schema and name.
        /// </summary>
        private static readonly Sql m_indexesSql_v97;

        /// <summary>
        /// Page and extent size of the tablespace that holds a table's data, found by schema and
        /// name placed inside quoted literals. Used when an index's table is not in the current
        /// tablespace.
        /// </summary>
        private static readonly Sql m_tsFromIndexesTable;

        /// <summary>
        /// Fallback to m_tsFromIndexesTable that joins on the table's index tablespace name instead
        /// of its data tablespace ID.
        /// </summary>
        private static readonly Sql m_tsFromIndexesTable_IndexTbspace;

        /// <summary>
        /// Holds column ordinals for the index reader; LoadIndexes calls Init on each row before it
        /// reads fields through these ordinals.
        /// </summary>
        private readonly IndexesIndexHolder m_indexes = new IndexesIndexHolder();
        /// <summary>
        /// Supplies the tablespaces, the selected index and the connection, and receives the
        /// suppress and resume drawing calls and the load-complete notice.
        /// </summary>
        private readonly IDB2SpaceUsageControl m_form;

        /// <summary>
        /// Maps each running container thread to its load arguments. The worker finds its own entry
        /// through Thread.CurrentThread, so the entry must be added before Start. LoadContainers,
        /// the worker and the completion handler all touch it under a lock on this dictionary.
        /// </summary>
        private readonly Dictionary<Thread, ContainerInformationLoadedEventArgs> m_containerThreads =
            new Dictionary<Thread, ContainerInformationLoadedEventArgs>();

        /// <summary>
        /// Container query objects keyed by location string; created on first load and reused while
        /// their connection stays connected.
        /// </summary>
        private TrlCollection m_containerTrls;

        /// <summary>
        /// Builds the LOB lookup table and every shared Sql statement once per type; each Add call
        /// on an Sql registers a further text tagged with a platform and version string.
        /// </summary>
        static DB2SpaceUsageController()
        {
            // SortedList keeps the keys ascending, which CalculateSpaceUsageTable relies on when
            // it walks Keys[i] and Values[i] as pairs; Add throws on a duplicate key.
            LobDescriptors = new SortedList<int, int>();

            LobDescriptors.Add(1024, 72);
            LobDescriptors.Add(8192, 96);
            LobDescriptors.Add(65536, 120);
            LobDescriptors.Add(524000, 144);
            LobDescriptors.Add(4190000, 168);
            LobDescriptors.Add(134000000, 200);
            LobDescriptors.Add(536000000, 224);
            LobDescriptors.Add(1070000000, 256);
            LobDescriptors.Add(1470000000, 280);
            LobDescriptors.Add(int.MaxValue, 316);    //2G - 1

            if (m_containersSql == null)
            {
                // The 8.1 text is the base; the Add calls supply 9.1, 9.7 and 9.8 texts that also
                // return partition number and file system columns.
                m_containersSql = new Sql(typeof(SqlTrl),
                                          "SpaceUsageContainers",
                                          "Space info for tablespace containers",
                                          @"SELECT
                            tc.tablespace_name as tbsp_name, 
                            tc.container_name, tc.container_id, tc.total_pages as TOTAL_PAGES, tc.usable_pages as USABLE_PAGES, tc.stripe_set
                        FROM SYSIBM.SYSDUMMY1 AS FOR_NON_UNICODE_DATABASES, table(snapshot_container('', ?)) as tc order by tc.container_id for fetch only with UR",
                                          "DB2", "8.1");
                m_containersSql.Add(@"SELECT
                                tc.tbsp_name, 
                                tc.container_name, tc.container_id, tc.total_pages as TOTAL_PAGES, tc.usable_pages as USABLE_PAGES, tc.stripe_set, tc.dbpartitionnum,
                                tc.fs_total_size as fsalloc, tc.fs_used_size as fsused, tc.fs_id as FS_ID
                            FROM SYSIBM.SYSDUMMY1 AS FOR_NON_UNICODE_DATABASES, table(snap_get_container_v91('', CAST(? AS INTEGER))) as tc order by tc.dbpartitionnum, tc.container_id for fetch only with UR",
                                    "DB2", "9.1");
                // Aliases member as dbpartitionnum so every text from 9.1 on exposes the
                // DBPARTITIONNUM column that SetContainerInformation reads.
                m_containersSql.Add(@"SELECT tc.tbsp_name, tc.container_name, tc.container_id, tc.total_pages as TOTAL_PAGES, tc.usable_pages as USABLE_PAGES, tc.stripe_set,
                                    tc.member as dbpartitionnum, tc.fs_total_size as fsalloc, tc.fs_used_size as fsused, tc.fs_id as FS_ID
                                FROM SYSIBM.SYSDUMMY1 AS FOR_NON_UNICODE_DATABASES, table(mon_get_container('', ?)) as tc
                                order by tc.member, tc.container_id for fetch only with UR",
                                    "DB2", "9.7");
                m_containersSql.Add(@"SELECT tc.tbsp_name, tc.container_name, tc.container_id, tc.total_pages as TOTAL_PAGES,
                                        tc.usable_pages as USABLE_PAGES, tc.stripe_set, tc.dbpartitionnum,
                                        tc.fs_total_size as fsalloc, tc.fs_used_size as fsused, tc.fs_id as FS_ID
                                        FROM SYSIBM.SYSDUMMY1 AS FOR_NON_UNICODE_DATABASES, table(mon_get_container('', ?)) as tc order by tc.dbpartitionnum, tc.container_id for fetch only with UR",
                                    "DB2", "9.8");
            }

            if (m_reloadcontainersSql == null)
            {
                m_reloadcontainersSql = new Sql(typeof(SqlTrl),
                                                "SpaceUsageReloadContainer",
                                                "Reload individual container information",
                                                @"SELECT
                            tc.container_name, tc.container_id, tc.total_pages as TOTAL_PAGES, tc.usable_pages as USABLE_PAGES, tc.stripe_set
                                 FROM SYSIBM.SYSDUMMY1 AS FOR_NON_UNICODE_DATABASES, table(snapshot_container('', ?)) as tc WHERE tc.tablespace_name = ?  and tc.container_id = ? order by tc.container_id for fetch only with UR",
                                                "DB2", "8.1");
                m_reloadcontainersSql.Add(@"SELECT 
                                tc.container_name, tc.container_id, tc.total_pages as TOTAL_PAGES, tc.usable_pages as USABLE_PAGES, tc.stripe_set, tc.dbpartitionnum,
                                tc.fs_total_size as fsalloc, tc.fs_used_size as fsused, tc.fs_id as FS_ID
                            FROM SYSIBM.SYSDUMMY1 AS FOR_NON_UNICODE_DATABASES, table(snap_get_container_v91('', CAST(? AS INTEGER))) as tc WHERE tc.tbsp_name = ? and  tc.container_id = ? order by tc.container_id for fetch only with UR",
                                        "DB2", "9.1");
                m_reloadcontainersSql.Add(@"SELECT
                                tc.container_name, tc.container_id, tc.total_pages as TOTAL_PAGES, tc.usable_pages as USABLE_PAGES, tc.stripe_set,
                                tc.member as dbpartitionnum, tc.fs_total_size as fsalloc, tc.fs_used_size as fsused, tc.fs_id as FS_ID
                            FROM SYSIBM.SYSDUMMY1 AS FOR_NON_UNICODE_DATABASES, table(mon_get_container('', ?)) as tc WHERE tc.tbsp_name = ? and  tc.container_id = ? order by tc.container_id for fetch only with UR",
                                        "DB2", "9.7");
                m_reloadcontainersSql.Add(@"SELECT tc.container_name, tc.container_id, tc.total_pages as TOTAL_PAGES, tc.usable_pages as USABLE_PAGES, tc.stripe_set, tc.dbpartitionnum,
                                    tc.fs_total_size as fsalloc, tc.fs_used_size as fsused, tc.fs_id as FS_ID
                            FROM SYSIBM.SYSDUMMY1 AS FOR_NON_UNICODE_DATABASES, table(mon_get_container('', ?)) as tc WHERE tc.tbsp_name = ? and  tc.container_id = ? order by tc.container_id for fetch only with UR",
                                        "DB2", "9.8");
            }

            if (m_tablespaceNodeInfoSql == null)
            {
                // All three texts expose the same column names, so
                // LoadAndCalculateContainersSpaces reads them without any version check.
                m_tablespaceNodeInfoSql = new Sql(typeof(SqlTrl),
                                                  "SpaceUsageNodeInfo",
                                                  "Retrieves tablespace_nodeinfo logical data group snapshot information",
                                                  @"SELECT T.TBSP_NAME, T.DBPARTITIONNUM, T.TBSP_TOTAL_PAGES, T.TBSP_USED_PAGES, T.TBSP_FREE_PAGES, T.TBSP_NUM_CONTAINERS
                               FROM TABLE(SYSPROC.SNAP_GET_TBSP_PART('', -2)) AS T",
                                                  "DB2", "8.1");
                m_tablespaceNodeInfoSql.Add(@"SELECT TBSP_NAME, DBPARTITIONNUM, TBSP_TOTAL_PAGES, TBSP_USED_PAGES, TBSP_FREE_PAGES, TBSP_NUM_CONTAINERS
                               FROM SYSIBMADM.SNAPTBSP_PART",
                                          "DB2", "9.1");
                m_tablespaceNodeInfoSql.Add(@"SELECT TBSP_NAME, DBPARTITIONNUM, TBSP_TOTAL_PAGES, TBSP_USED_PAGES,
                                    TBSP_FREE_PAGES, TBSP_NUM_CONTAINERS
                                    FROM TABLE(MON_GET_TABLESPACE('',-2))",
                                          "DB2", "10.5");
            }

            if (m_tablesSql == null)
            {
                // The 9.1 text is the base and the 8.1 text is added after it; the two differ only
                // in whether avgrowsize is selected and in the WHERE clause.
                m_tablesSql = new Sql(typeof(SqlTrl),
                                      "SpaceUsageTables",
                                      "Space info for tables in a tablespace",
                                      @"SELECT sysibm.rtrim(tabschema) as SCHEMA, sysibm.rtrim(tabname) as NAME, 
                            avgrowsize, card, pctfree, npages, fpages, overflow, create_time, stats_time, clustered, active_blocks
                        FROM syscat.tables
                        WHERE type in ('T', 'S', 'U') AND npages > -2
                            and tbspace = ? or (tbspace is null and ((tabschema,tabname) = ANY (select dp.tabschema , dp.tabname from syscat.datapartitions dp where dp.tbspaceid = ?))) for fetch only with ur",
                                      "DB2", "9.1"
                                );
                m_tablesSql.Add(@"
SELECT sysibm.rtrim(tabschema) as SCHEMA, sysibm.rtrim(tabname) as NAME, 
    card, pctfree, npages, fpages, overflow, create_time, stats_time, clustered, active_blocks
FROM syscat.tables
WHERE type in ('T', 'S', 'U') AND npages > -2
    and tbspace = ?
for fetch only with ur",
                                "DB2", "8.1"
                    );
            }

            if (m_reloadtableSql == null)
            {
                m_reloadtableSql = new Sql(typeof(SqlTrl),
                                           "SpaceUsageReloadTables",
                                           "Space info for single table",
                                           @"SELECT sysibm.rtrim(tabschema) as SCHEMA, sysibm.rtrim(tabname) as NAME, 
                                avgrowsize, card, pctfree, npages, fpages, overflow, create_time, stats_time, clustered, active_blocks
                            FROM syscat.tables WHERE tabschema = ? and tabname = ? for fetch only with ur",
                                           "DB2", "9.1");
                m_reloadtableSql.Add(
                                     "SELECT sysibm.rtrim(tabschema) as SCHEMA, sysibm.rtrim(tabname) as NAME, card, pctfree, npages, fpages, overflow, create_time, stats_time, clustered, active_blocks FROM syscat.tables WHERE tabschema = ? and tabname = ? for fetch only with ur", "DB2", "8.1");
            }

            if (m_columnsSql == null)
            {
                // Names are right-trimmed so the keys built from these rows in LoadColumns match
                // the table keys built from the tables query, which is trimmed the same way.
                m_columnsSql = new Sql(typeof(SqlTrl),
                                       "SpaceUsageColumn",
                                       "Table column loader",
                                       @"
SELECT
    sysibm.rtrim(tabschema) AS TABSCHEMA, sysibm.rtrim(tabname) as TABNAME,
    sysibm.rtrim(colname) as COLNAME,
    sysibm.rtrim(typeschema) as TYPESCHEMA, sysibm.rtrim(typename) as TYPENAME,
    length, nulls, compress, avgcollen

FROM syscat.columns
WHERE {0}
FOR FETCH ONLY WITH UR",
                                       "DB2", "8.1");
            }

            // The join to sysibm.syscolumns yields one row per key column; COLLEN, COLAVGLEN and
            // COLNULLS feed KeySize and AvgRowSize in LoadIndexes.
            m_indexesSql = new Sql(typeof (SqlTrl),
                                   "SpaceUsageIndexes",
                                   "Indexes loader",
                                   @"
SELECT
    SYSIBM.RTRIM(i.indschema) AS INDSCHEMA, SYSIBM.RTRIM(i.indname) AS INDNAME,
    SYSIBM.RTRIM(i.tabschema) AS TABSCHEMA, SYSIBM.RTRIM(i.tabname) AS TABNAME,
    i.pctfree, i.nleaf, i.fullkeycard, i.NUMRIDS,
    c.length AS COLLEN, c.avgcollen AS COLAVGLEN, c.nulls AS COLNULLS
FROM syscat.indexes i, syscat.indexcoluse ic, sysibm.syscolumns c
WHERE i.indname = ic.indname AND i.indschema = ic.indschema AND
    i.tabschema = c.tbcreator AND i.tabname = c.tbname AND ic.colname = c.name
    {0}
ORDER BY INDSCHEMA, INDNAME 
FOR FETCH ONLY WITH UR",
                                   "DB2", "8.1");

            m_indexesSql_v97 = new Sql(typeof (SqlTrl),
                                       "SpaceUsageIndexesV97",
                                       "Indexes loader",
                                       @"
SELECT
    SYSIBM.RTRIM(i.indschema) AS INDSCHEMA, SYSIBM.RTRIM(i.indname) AS INDNAME,
    SYSIBM.RTRIM(i.tabschema) AS TABSCHEMA, SYSIBM.RTRIM(i.tabname) AS TABNAME,
    i.pctfree, i.nleaf, i.fullkeycard, i.NUMRIDS,
    c.length AS COLLEN, c.avgcollen AS COLAVGLEN, c.nulls AS COLNULLS
FROM syscat.indexes i, syscat.indexcoluse ic, sysibm.syscolumns c
WHERE i.indname = ic.indname AND i.indschema = ic.indschema AND
    i.tabschema = c.tbcreator AND i.tabname = c.tbname AND ic.colname = c.name
    {0}
UNION
SELECT DISTINCT
    SYSIBM.RTRIM(ip.indschema) AS INDSCHEMA, SYSIBM.RTRIM(ip.indname) AS INDNAME,
    SYSIBM.RTRIM(ip.tabschema) AS TABSCHEMA, SYSIBM.RTRIM(ip.tabname) AS TABNAME,
    ip.pctfree, ip.nleaf, ip.fullkeycard, ip.NUMRIDS,
    c.length AS COLLEN, c.avgcollen AS COLAVGLEN, c.nulls AS COLNULLS
FROM syscat.indexpartitions ip, syscat.indexcoluse ic, sysibm.syscolumns c
WHERE ip.indname = ic.indname AND ip.indschema = ic.indschema AND
    ip.tabschema = c.tbcreator AND ip.tabname = c.tbname AND ic.colname = c.name
    {1}
ORDER BY INDSCHEMA, INDNAME",
                                       "DB2", "9.7");

            // Schema and name are inserted with string.Format inside quotes, so callers pass them
            // through EscapeLiteral first. The LEFT OUTER JOIN returns a row with null sizes when
            // no tablespace matches the table.
            m_tsFromIndexesTable = new Sql(typeof (SqlTrl),
                                           "TsFromIndexesTable",
                                           "Tablespace From Indexes Table",
                                           @"SELECT TS.PAGESIZE AS PAGESIZE, TS.EXTENTSIZE AS EXTENTSIZE FROM SYSCAT.TABLES TB LEFT OUTER JOIN SYSCAT.TABLESPACES TS ON TB.TBSPACEID = TS.TBSPACEID WHERE TB.TABSCHEMA = '{0}' AND TB.TABNAME = '{1}'", "DB2", "8.1");


            // Same column shape as m_tsFromIndexesTable, so FetchBaseTSPageExtentSize reads column
            // 0 as page size and column 1 as extent size from either query.
            m_tsFromIndexesTable_IndexTbspace = new Sql(typeof (SqlTrl),
                                                        "TsFromIndexesTable_IndexTbspace",
                                                        "Tablespace From Indexes Table IndexTbspace",
                                                        @"SELECT TS.PAGESIZE AS PAGESIZE, TS.EXTENTSIZE AS EXTENTSIZE FROM SYSCAT.TABLES TB LEFT OUTER JOIN SYSCAT.TABLESPACES TS ON TS.TBSPACE = TB.INDEX_TBSPACE WHERE TB.TABSCHEMA = '{0}' AND TB.TABNAME = '{1}'",
                                                        "DB2", "8.1");

        }

        /// <summary>
        /// List owned by the form. Positions in it come from TS_IDX and are captured before a
        /// thread starts, so they are not affected by later selection changes.
        /// </summary>
        private IList<SpaceAdminTablespace> Tablespaces
        {
            get { return m_form.Tablespaces; }
        }

        /// <summary>
        /// Currently selected position in Tablespaces, read from the form on every access, so its
        /// value can change between calls.
        /// </summary>
        private int TS_IDX
        {
            get { return m_form.TS_IDX; }
        }

        #region IHasConnection Members
        public IConnection Connection
        {
            get { return m_form.Connection; }
        }
        #endregion





        /// <summary>
        /// Initializes a new instance of the <see cref="DB2SpaceUsageController"/> class.
        /// </summary>
        /// <param name="form">Form to be controlled.</param>
        public DB2SpaceUsageController(IDB2SpaceUsageControl form)
        {
            m_form = form;
        }

        /// <summary>
        /// Starts an asynchronous container load for the selected tablespace, or, for a Database
        /// load, for it and every later tablespace in the list. If the list is empty or that
        /// tablespace already has containers, completion is reported at once instead. Otherwise the
        /// form hears of completion later, on the UI thread, through OnContainerLoadThreadComplete.
        /// </summary>
        public void LoadContainers(ContainerLoadType type)
        {
            int tsIndex = TS_IDX; //Store the tsIndex so that the correct containers are always loaded, even if the user selectes another tablespace in the tree
            // Only the selected tablespace's flag is checked, even for a Database load. An empty
            // list goes straight to completion with the captured index.
            if (Tablespaces.Count > 0 && !Tablespaces[tsIndex].ContainersLoaded)
            {
                // Row indicator drawing stays suppressed until OnContainerLoadThreadComplete
                // resumes it.
                m_form.SuppressCustomDrawRowIndicatorContainers();

                // create new thread from pool
                if (m_containerTrls == null)
                {
                    m_containerTrls = new TrlCollection();
                }
                // The thread is created but not yet started, so its arguments can be registered
                // first.
                Thread thread = Plugin.Plugin.CreateThread(LoadContainersThread);

                lock (m_containerThreads) // pevent modification while the thread is iterating through the collection
                {
                    // The entry must exist before Start because LoadContainersThread finds its
                    // arguments through Thread.CurrentThread; without the entry the worker does
                    // nothing.
                    m_containerThreads.Add(thread, new ContainerInformationLoadedEventArgs(thread, type, tsIndex));
                }
                thread.Start();
            }
            else
            {
                // With nothing to load, the form is notified synchronously on the caller's thread.
                OnContainerLoadComplete(tsIndex, type);
            }
        }

        /// <summary>
        /// Loads the container.
        /// </summary>
        /// <param name="type">Database or single tablespace.</param>
        public void LoadContainersSync(ContainerLoadType type)
        {
            int tsIndex = TS_IDX; //Store the tsIndex so that the correct containers are always loaded, even if the user selectes another tablespace in the tree
            if (Tablespaces.Count > 0 && !Tablespaces[tsIndex].ContainersLoaded)
            {
                m_form.SuppressCustomDrawRowIndicatorContainers();

                // create new thread from pool
                if (m_containerTrls == null)
                {
                    m_containerTrls = new TrlCollection();
                }
                // Same registration order as LoadContainers: the dictionary entry is added before
                // the thread starts.
                Thread thread = Plugin.Plugin.CreateThread(LoadContainersThread);

                lock (m_containerThreads) // pevent modification while the thread is iterating through the collection
                {
                    m_containerThreads.Add(thread, new ContainerInformationLoadedEventArgs(thread, type, tsIndex));
                }
                thread.Start();
                // Join blocks the caller until the worker has loaded everything. The completion
                // callback is still posted through Global.BeginInvoke rather than run here.
                thread.Join();
            }
            else
            {
                OnContainerLoadComplete(tsIndex, type);
            }
        }

        // container load thread entry point
        private void LoadContainersThread()
        {
            // Reads this thread's arguments under the lock. If no entry is found, args stays null
            // and the method returns without posting any completion.
            ContainerInformationLoadedEventArgs args = null;
            lock (m_containerThreads)
            {
                if (m_containerThreads.ContainsKey(Thread.CurrentThread))
                {
                    args = m_containerThreads[Thread.CurrentThread];
                }
            }
            if (args != null)
            {
                int tablespaceIndex = args.TablespaceIndex;
                BackgroundProcess busy = null;
                try
                {

                    // Created for this controller as the background task and disposed in the outer
                    // finally block.
                    busy = new BackgroundProcess(this);


                    // Returning here still runs the finally blocks, so completion is posted with
                    // the arguments unchanged.
                    if (m_form.Connection == null)
                    {
                        return;
                    }
                    
                    ITrl cTrl = m_form.Connection.TypeTrl;
                    // This location string also serves as the cache key in m_containerTrls.
                    string cMainFolder = cTrl.Location + "SPACEUSAGE/CONTAINERS/";
                    SqlTrl contrl = null;
                    // A cached query is reused only while its connection is connected, and
                    // InvalidateCache is called on it before its FastTable is read.
                    if (m_containerTrls.Contains(cMainFolder) && m_containerTrls[cMainFolder].Connection.Connected)
                    {
                        contrl = ((SqlTrl) m_containerTrls[cMainFolder]);
                        contrl.InvalidateCache();
                    }
                    else
                    {
                        contrl = new SqlTrl(cMainFolder, m_form.Connection);
                        contrl.Sql = m_containersSql;
                        // Connections that report IsPureScale bind "-1" to the query's single
                        // parameter; all other connections bind "-2".
                        if (((DB2ToadConnection)m_form.Connection).IsPureScale())
                        {
                            contrl.Parameters = new object[] {"-1"};
                        }
                        else
                        {
                            contrl.Parameters = new object[] {"-2"};
                        }
                        contrl.Description = Global.GetString("SpaceUsageContainerInfo");
                        // Cached so later loads on a connected session reuse this query object.
                        m_containerTrls.Add(contrl);
                    }

                    // ok, lets get all of the nodes.
                    string stmt = m_tablespaceNodeInfoSql.String(Connection, false);
                    // Node information is read once per run and shared by every tablespace handled
                    // in the loop below.
                    IFastDataAdapter nodeAdapter = Connection.Adapter(ConnectionType.Read, stmt);
                    // Fill returns a list of tables; only the first one holds the node rows.
                    IFastTable tableDetails = nodeAdapter.Fill()[0];

                    // Runs once for a single-tablespace load and walks on through the list for a
                    // Database load. Writing args.TablespaceIndex on each pass is what
                    // FinishedSteps reports. Example: with 5 tablespaces and a start index of 2,
                    // the passes cover 2, 3 and 4, and progress reads 2, 3, then 4.
                    do
                    {
                        args.TablespaceIndex = tablespaceIndex;
                        SpaceAdminTablespace tablespace = Tablespaces[tablespaceIndex];
                        // Clearing first makes a reload replace the container list instead of
                        // appending to it.
                        tablespace.Containers.Clear();
                        try
                        {
                            // Added the where condition here to accommodate the executing of this process for a single tablespace.
                            var tablespaceRows = contrl.FastTable.Rows.Where(x => x["tbsp_name"].ToString() == tablespace.Name).ToList();

                            foreach (FastRow containerRow in tablespaceRows)
                            {
                                // Each container receives a reference to its tablespace before its
                                // fields are copied from the row.
                                SpaceAdminContainer newContainer = new SpaceAdminContainer(tablespace);
                                SetContainerInformation(newContainer, containerRow);
                                tablespace.Containers.Add(newContainer);
                            }
                            // Per-partition used pages come from the node rows, not from the
                            // container rows.
                            LoadAndCalculateContainersSpaces(tablespace, tableDetails);
                        }
                        finally
                        {
                            // Runs even when the pass fails. A tablespace is marked loaded only if
                            // at least one container was added, so an empty result is queried
                            // again on the next load.
                            if (tablespace.Containers.Count > 0)
                            {
                                tablespace.ContainersLoaded = true;
                            }

                            // SMS tablespaces derive free pages from the first container's file
                            // system. If total and used pages are still both zero, they are
                            // rebuilt from the containers; for example, containers with 100/80 and
                            // 50/30 total/used pages give 150 total and 110 used.
                            if (tablespace.SMS)
                            {
                                SetSmsFreeSpaceInfo(tablespaceIndex);

                                if (tablespace.TotalPages == 0 && tablespace.UsedPages == 0)
                                {
                                    foreach (SpaceAdminContainer container in tablespace.Containers)
                                    {
                                        tablespace.TotalPages += container.TotalPages;
                                        tablespace.UsedPages += container.UsedPages;
                                    }
                                }
                            }
                        }
                    } while (args.ContainerLoadType == ContainerLoadType.Database && ++tablespaceIndex < Tablespaces.Count);
                }
                catch (Exception ex)
                {
                    // Any failure, including one thrown from the inner finally block, is reported
                    // here and ends the loop, so later tablespaces in a Database load are not
                    // processed.
                    NotificationManager.Exception(this, ex);
                }
                finally
                {
                    if (busy != null)
                    {
                        busy.Dispose();
                    }
                    // Completion is posted only while the main form exists.
                    if (Global.MainForm.Created)
                    {
                        // BeginInvoke moves completion onto the UI thread, where the handler
                        // removes the dictionary entry, resumes drawing and notifies the form.
                        Global.BeginInvoke(new ContainerInformationLoadedDelegate(OnContainerLoadThreadComplete),
                                           this, args);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the tablespace's used-pages-per-partition map from the node rows that carry its
        /// name, then asks the tablespace to recalculate its containers' used space. Example: rows
        /// (partition 0, 500 pages) and (partition 1, 300 pages) give the map {0: 500, 1: 300}.
        /// </summary>
        public void LoadAndCalculateContainersSpaces(SpaceAdminTablespace tablespace, IFastTable table)
        {
            if (tablespace == null)
            {
                throw new ArgumentNullException("tablespace");
            }

            var tablespaceRows = table.Rows.Where(x => x["tbsp_name"].ToString() == tablespace.Name).ToList();

            // ToDictionary throws if a partition number repeats for the same tablespace name; no
            // matching rows give an empty map.
            tablespace.UsedPagesByDbPartition = tablespaceRows.ToDictionary(
                row => Convert.ToInt32(row["DBPARTITIONNUM"]),
                row => Convert.ToInt64(row["TBSP_USED_PAGES"]));

            tablespace.RecalculateContainersUsedSpace();
        }

        /// <summary>
        /// Sets FreePages to the first container's file system free space divided by the page size,
        /// using integer division. Example: 409600000 free with a page size of 4096 gives 100000.
        /// Nothing changes when there are no containers or the quotient is small.
        /// </summary>
        private void SetSmsFreeSpaceInfo(int tsIndex)
        {
            if (Tablespaces[tsIndex].Containers.Count > 0 &&
                (Tablespaces[tsIndex].Containers[0].FileSystemFree/Tablespaces[tsIndex].PageSize > Tablespaces[tsIndex].PageSize))
            {
                Tablespaces[tsIndex].FreePages = Tablespaces[tsIndex].Containers[0].FileSystemFree/
                                                 Tablespaces[tsIndex].PageSize;
            }
        }

        // called after container load thread has finished it's work.
        private void OnContainerLoadThreadComplete(object sender, ContainerInformationLoadedEventArgs e)
        {
            // The lock keeps the removal and the notification from interleaving with a new load
            // that registers its thread or with a worker that reads its entry.
            lock (m_containerThreads) // protect agains container thread issue
            {
                if (m_containerThreads.ContainsKey(e.ContainerLoadThread))
                {
                    m_containerThreads.Remove(e.ContainerLoadThread);
                }
                // The worker posts this call from its last finally block, so Join waits at most
                // for that thread to exit.
                e.ContainerLoadThread.Join();
                m_form.ResumeCustomDrawRowIndicatorContainers();
                // Reports the index where the worker stopped; for a Database load this is the last
                // tablespace processed, not the one first selected.
                OnContainerLoadComplete(e.TablespaceIndex, e.ContainerLoadType);
            }
        }

        // fires off ContainerLoadComplete event
        private void OnContainerLoadComplete(int tsIndex, ContainerLoadType type)
        {
            // Single point where the form learns containers are ready, used by both the immediate
            // path and the threaded path.
            m_form.ContainerLoadComplete(tsIndex, type);
        }


        /// <summary>
        /// Clears the selected tablespace's containers and its loaded flag, so the LoadContainers
        /// check lets a fresh asynchronous load through.
        /// </summary>
        internal void ReloadContainers()
        {
            // Reload all container information from database
            Tablespaces[TS_IDX].Containers.Clear();
            Tablespaces[TS_IDX].ContainersLoaded = false;
            // Refresh is not Database, so only the selected tablespace is reloaded.
            LoadContainers(ContainerLoadType.Refresh);
        }

        /// <summary>
        /// Refreshes a single container.
        /// </summary>
        /// <param name="container">Container to be refreshed.</param>
        internal void ReloadContainer(SpaceAdminContainer container)
        {
            if (container == null)
            {
                return;
            }
            // The Busy scope wraps a synchronous query; drawing is suppressed and resumed by the
            // try and finally inside it.
            using (new Busy())
            {
                try
                {
                    m_form.SuppressCustomDrawRowIndicatorContainers();

                    SqlTrl sqtl;
                    // The first reload builds a query bound to this tablespace and container ID
                    // and stores it on the container; later reloads reuse it after
                    // InvalidateCache.
                    if (container.Trl == null)
                    {
                        ITrl cTrl = Connection.TypeTrl;
                        // Both the tablespace name and the container ID are passed through
                        // TrlParser.Encode, giving each container its own location.
                        string containerLocale = cTrl.Location + "SPACEUSAGE/CONTAINER/" + TrlParser.Encode(Tablespaces[TS_IDX].Name) + "/" + TrlParser.Encode(container.ID.ToString());
                        sqtl = new SqlTrl(containerLocale, Connection);
                        sqtl.Sql = m_reloadcontainersSql;
                        if (((DB2ToadConnection)m_form.Connection).IsPureScale())
                        {
                            sqtl.Parameters = new object[] {"-1",
                                                                    Tablespaces[TS_IDX].Name,
                                                                    container.ID};
                        }
                        else
                        {
                            sqtl.Parameters = new object[] {"-2",
                                                                    Tablespaces[TS_IDX].Name,
                                                                    container.ID};
                        }
                        container.Trl = sqtl;
                    }
                    else
                    {
                        sqtl = (SqlTrl)container.Trl;
                        sqtl.InvalidateCache();
                    }

                    // An empty result leaves the container's earlier values as they were.
                    if (sqtl.FastTable.Rows.Count > 0)
                    {
                        SetContainerInformation(container, sqtl.FastTable.Rows[0]);
                    }
                }
                catch (DB2Exception ex)
                {
                    // Only DB2Exception is caught; other failures propagate once the finally block
                    // has resumed drawing.
                    NotificationManager.Exception(this, ex);
                }
                finally
                {
                    m_form.ResumeCustomDrawRowIndicatorContainers();
                }
            }
        }

        /// <summary>
        /// Sets the information for a RECENTLY CREATED container.
        /// </summary>
        /// <param name="container">Container information.</param>
        /// <param name="row">Query result.</param>
        private void SetContainerInformation(SpaceAdminContainer container, FastRow row)
        {
            // Marks the container as existing and unaltered before its values are copied from the
            // row.
            container.Status = ObjectStatusEnum.Existing;
            container.Altered = false;
            container.ID = Convert.ToInt64(row["CONTAINER_ID"]);
            container.Path = row["CONTAINER_NAME"].ToString();
            container.StripeSet = Convert.ToInt64(row["STRIPE_SET"]);
            container.TotalPages = Convert.ToInt64(row["TOTAL_PAGES"]);
            container.UsablePages = Convert.ToInt64(row["USABLE_PAGES"]);
            // The file system columns are selected only by the texts from 9.1 on; on earlier
            // servers these properties keep their current values.
            if (m_form.Connection.Version.Major >= 9)
            {
                container.FileSystemID = row["FS_ID"].ToString();
                container.Partition = Convert.ToInt32(row["DBPARTITIONNUM"]);
                long fileSystemSize;
                // TryParse yields 0 when the value is DBNull (which converts to an empty string)
                // or not numeric, so a missing size reads as 0 instead of throwing.
                Int64.TryParse(row["FSALLOC"].ToString(), out fileSystemSize);
                container.FileSystemTotal = fileSystemSize;
                // The same variable is reused, and a failed parse of FSUSED also yields 0, not the
                // allocated size.
                Int64.TryParse(row["FSUSED"].ToString(), out fileSystemSize);
                container.FileSystemUsed = fileSystemSize;
            }
        }

        /// <summary>
        /// Loads the tables.
        /// </summary>
        /// <param name="tablespace">The tablespace.</param>
        public void LoadTables(SpaceAdminTablespace tablespace)
        {
            if (tablespace == null)
            {
                throw new ArgumentNullException("tablespace");
            }

            // A tablespace whose tables are already loaded is not queried again; ReloadTable
            // refreshes single tables instead.
            if (tablespace.TablesLoaded)
            {
                return;
            }

            using (new Busy())
            {
                try
                {

                    ITrl cTrl = Connection.TypeTrl;
                    string tableLocale = cTrl.Location + "SPACEUSAGE/TABLES/" +
                                         TrlParser.Encode(tablespace.Name);

                    // A new query object is built on every load; the Sql property is set only when
                    // the new object does not already carry one.
                    SqlTrl sqtl = new SqlTrl(tableLocale, Connection);

                    if (sqtl.Sql == null)
                    {
                        sqtl.Sql = m_tablesSql;
                    }

                    // Binds the name and then the ID, in the placeholder order of the 9.1 text.
                    sqtl.Parameters = new object[] {tablespace.Name, tablespace.ID};

                    // need to clear the cached data - - it may have been preloaded...
                    sqtl.InvalidateCache();

                    // Each row becomes a new table with Existing status, appended to the
                    // tablespace's list.
                    foreach (FastRow row in sqtl.FastTable)
                    {
                        SpaceAdminTable newTable = new SpaceAdminTable();
                        newTable.Status = ObjectStatusEnum.Existing;
                        SetTableInformation(newTable, row);
                        tablespace.Tables.Add(newTable);
                    }
                    // Set only after every row is added. If the query throws, the flag stays false
                    // and the finally block skips the column load and the space calculation.
                    tablespace.TablesLoaded = true;

                }
                catch (DB2Exception ex)
                {
                    NotificationManager.Exception(this, ex);
                }
                finally
                {
                    // LoadColumns must run before CalculateSpaceUsageTable, because the pre-9 row
                    // size estimate is built from the loaded columns. LoadColumns catches its own
                    // DB2 errors.
                    if (tablespace.TablesLoaded && tablespace.Tables.Count > 0)
                    {
                        LoadColumns(tablespace.Tables);
                        CalculateSpaceUsageTable(tablespace);
                    }
                }
            }
        }






        /// <summary>
        /// Loads the columns.
        /// </summary>
        /// <param name="tables">The tables.</param>
        private void LoadColumns(IList<SpaceAdminTable> tables)
        {
            using (new Busy())
            {
                try
                {
                    // Keys tables by schema and name. ToDictionary throws on a duplicate pair, and
                    // the lookup below throws KeyNotFoundException for a column row whose table is
                    // not in the list.
                    Dictionary<Key<string, string>, SpaceAdminTable> dict =
                        tables.ToDictionary(table => new Key<string, string>(table.Schema, table.Name));
                    // Splits the tables into grouped schema and name predicates, with 500 passed
                    // as the group limit, so a large tablespace runs several column queries
                    // instead of one very large statement.
                    IList<string> schemaTableClauses = CNSTextHelper.GenerateGroupedSchemaNameClause(tables,
                                                                                                     table =>
                                                                                                     table.Schema, table =>table.Name, 500);
                    foreach (string schemaTableClause in schemaTableClauses)
                    {
                        // Replace table schema- TABSCHEMA, table name - TABNAME with the CNS text
                        string instSchemaTableClause = string.Format(schemaTableClause, "TABSCHEMA", "TABNAME");
                        // Each clause has {0} and {1} slots that first take the column names
                        // TABSCHEMA and TABNAME; the finished predicate then fills {0} of the
                        // column query.
                        string columnStr = string.Format(m_columnsSql.String(Connection, false), instSchemaTableClause);

                        IFastDataAdapter ad = Connection.Adapter(ConnectionType.Read, columnStr, null);
                        FastTable ft = new FastTable();
                        ad.Fill(ft);

                        foreach (FastRow row in ft)
                        {
                            SpaceAdminColumn column = new SpaceAdminColumn();
                            Key<string, string> key = new Key<string, string>(row["TABSCHEMA"].ToString(), row["TABNAME"].ToString());
                            
                            SpaceAdminTable table = dict[key];

                            column.Name = row["COLNAME"].ToString();
                            column.TypeSchema = row["TYPESCHEMA"].ToString();
                            column.TypeName = row["TYPENAME"].ToString();
                            column.Length = Convert.ToInt32(row["LENGTH"]);
                            // NULLS 'Y' sets Nulls; COMPRESS 'S' sets Compress, and any other
                            // value clears it.
                            char ch = Convert.ToChar(row["NULLS"]);
                            column.Nulls = (ch == 'Y');
                            ch = Convert.ToChar(row["COMPRESS"]);
                            column.Compress = (ch == 'S');
                            // AVGCOLLEN can be negative; CalculateSpaceUsageTable adds only
                            // positive averages.
                            column.AvgColLength = Convert.ToInt32(row["AVGCOLLEN"]);

                            table.Columns.Add(column);

                            // MaximumRowSize grows by each column's byte count as computed by
                            // ColumnByteCountLUW, starting from whatever value the table already
                            // holds.
                            table.MaximumRowSize += ColumnByteCountLUW.CalculateCount(Connection, column.TypeSchema,
                                                                                      column.TypeName, column.Length,
                                                                                      column.Compress, column.Nulls);
                        }
                    }
                }
                catch (DB2Exception ex)
                {
                    NotificationManager.Exception(this, ex);
                }
            }
        }

        /// <summary>
        /// Refreshes a single table.
        /// </summary>
        /// <param name="table">Table to be refreshed.</param>
        public void ReloadTable(SpaceAdminTable table)
        {
            if (table == null)
            {
                return;
            }

            using (new Busy())
            {
                try
                {
                    // The first reload builds and stores a query for this table; later reloads
                    // invalidate and reuse it.
                    if (table.Trl == null)
                    {
                        ITrl cTrl = Connection.TypeTrl;
                        string tableLocale = cTrl.Location + "SPACEUSAGE/TABLE/" + TrlParser.Encode(table.Schema) + "/" + TrlParser.Encode(table.Name);

                        table.Trl = new SqlTrl(tableLocale, Connection);

                        ((SqlTrl)table.Trl).Sql = m_reloadtableSql;
                        ((SqlTrl)table.Trl).Parameters = new object[] { table.Schema, table.Name };
                    }
                    else
                    {
                        ((SqlTrl)table.Trl).InvalidateCache();
                    }

                    // Only the first row is copied, and an empty result leaves the table
                    // unchanged. Page totals set by CalculateSpaceUsageTable are not recomputed
                    // here.
                    if (((SqlTrl)table.Trl).FastTable.Rows.Count > 0)
                    {
                        SetTableInformation(table, ((SqlTrl)table.Trl).FastTable.Rows[0]);
                    }
                }
                catch (DB2Exception ex)
                {
                    NotificationManager.Exception(this, ex);
                }
            }
        }










        /// <summary>
        /// Copies catalog statistics from a row of either tables query; unparsable timestamps
        /// become DateTime.MinValue.
        /// </summary>
        private void SetTableInformation(SpaceAdminTable table, FastRow row)
        {
            table.Schema = row["SCHEMA"].ToString();
            table.Name = row["NAME"].ToString();
            table.Cardinality = Convert.ToInt64(row["CARD"]);
            table.PercentFree = Convert.ToInt16(row["PCTFREE"]);
            table.FPages = Convert.ToInt64(row["FPAGES"]);
            table.NPages = Convert.ToInt64(row["NPAGES"]);
            table.Overflow = Convert.ToInt64(row["OVERFLOW"]);
            table.ActiveBlocks = Convert.ToInt64(row["ACTIVE_BLOCKS"]);
            table.StatsTime = GetDb2TimeStamp(row["STATS_TIME"]);
            table.CreateTime = GetDb2TimeStamp(row["CREATE_TIME"]);
            // AVGROWSIZE is selected only by the texts tagged 9.1; older servers get an estimate
            // in CalculateSpaceUsageTable.
            if (Connection.Version.Major >= 9)
            {
                table.AverageRowSize = Convert.ToInt64(row["AVGROWSIZE"]);
            }
        }

        /// <summary>
        /// Parses the value's string form with the current culture. A DBNull value becomes an empty
        /// string, TryParse fails, and DateTime.MinValue is returned.
        /// </summary>
        private DateTime GetDb2TimeStamp(object StatsTime)
        {
            DateTime date = DateTime.MinValue;
            string statsTimeText = StatsTime.ToString();
            try
            {
                DateTime.TryParse(statsTimeText, out date);
            }
            catch
            {
            }
            return date;
        }

        /// <summary>
        /// Calculates the Space for a given table.
        /// </summary>
        /// <param name="tablespace">The table to be calculated.</param>
        public void CalculateSpaceUsageTable(SpaceAdminTablespace tablespace)
        {
            // Tables with New status are skipped and keep whatever sizes they already have.
            foreach (SpaceAdminTable table in tablespace.Tables)
            {
                if (table.Status != ObjectStatusEnum.New)
                {
                    // SMS totals are the catalog page counts taken as they are.
                    if (tablespace.SMS)
                    {
                        table.TotalPages = table.FPages;
                        table.UsedPages = table.NPages;
                    }
                    else
                    {
                        // For DMS, FPages is rounded up to whole extents and one extent is added,
                        // and used pages also gain one extent. Example: FPages 100, NPages 90,
                        // extent 32 gives ((99/32)+1)*32+32 = 4*32+32 = 160 total and 90+32 = 122
                        // used.
                        table.TotalPages = (((table.FPages - 1)/tablespace.ExtentSize) + 1) *tablespace.ExtentSize + tablespace.ExtentSize;
                        table.UsedPages = table.NPages + tablespace.ExtentSize;
                    }

                    // values of fpages and npages can be -1 when statiscs are not updated.
                    if (table.TotalPages < 0)
                    {
                        // With SMS and FPages -1, TotalPages is -1 here, so both counts are reset
                        // to 0.
                        table.UsedPages = 0;
                        table.TotalPages = 0;
                    }

                    // Servers before major version 9 have no AVGROWSIZE, so the value is rebuilt
                    // from the table's loaded columns; an empty column list gives 0.
                    if (Connection.Version.Major < 9)
                    {
                        // make an estimation on AverageRowSize
                        table.AverageRowSize = 0;
                        foreach (SpaceAdminColumn col in table.Columns)
                        {
                            // A positive catalog average is used directly.
                            if (col.AvgColLength > 0)
                            {
                                table.AverageRowSize += col.AvgColLength;
                            }
                            else if (col.TypeName == "BLOB" || col.TypeName == "CLOB" || col.TypeName == "DBCLOB")
                            {
                                // this is based on a calculation for average row size documented on web site.
                                for (int i = 0; i < LobDescriptors.Count - 1; i++)
                                {
                                    // Picks the first threshold at or above the declared length.
                                    // Example: a CLOB of length 5000 passes 1024, stops at 8192
                                    // and adds 96; if the column is nullable, one more byte brings
                                    // it to 97.
                                    if (col.Length <= LobDescriptors.Keys[i])
                                    {
                                        table.AverageRowSize += LobDescriptors.Values[i];
                                        break;
                                    }
                                }
                                if (col.Nulls)
                                {
                                    table.AverageRowSize += 1;
                                }
                            }
                            else
                            {
                                // we don't know the type so assume it is like an int
                                table.AverageRowSize += 4;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads index statistics for the tablespace on a connection without a transaction and
        /// folds the key-column rows into one SpaceAdminIndex per index. Page counts are then
        /// computed, but only after a load that finished and produced at least one index.
        /// </summary>
        public void LoadIndexes(SpaceAdminTablespace tablespace)
        {
            if (tablespace == null)
            {
                throw new ArgumentNullException("tablespace");
            }
            if (tablespace.IndexesLoaded)
            {
                return;
            }
            using (new Busy())
            {
                // The connection is borrowed here and must be returned by Release in the finally
                // block, on every path.
                IDbConnection con = Connection.DbWithoutTransaction();

                Connection.RollbackConnection(con);
                try
                {
                    string indexStr, indexPartitionStr, stmt;
                    // From 9.7 on, index partitions are also read, so a second filter on
                    // IP.INDPARTITIONTBSPACEID fills the {1} slot.
                    if (m_form.Connection.Version >= Constants.Versions.V97)
                    {
                        indexStr = string.Format(" AND (TBSPACEID = {0})", tablespace.ID);
                        indexPartitionStr = string.Format(" AND (IP.INDPARTITIONTBSPACEID = {0})", tablespace.ID);
                        stmt = string.Format(m_indexesSql_v97.String(Connection, false), indexStr, indexPartitionStr);
                    }
                    else
                    {
                        indexStr = string.Format(" AND (TBSPACEID = {0})", tablespace.ID);
                        stmt = string.Format(m_indexesSql.String(Connection, false), indexStr);
                    }

                    using (IDbCommand cmd = con.CreateCommand())
                    {
                        cmd.CommandText = stmt;

                        using (IDataReader dr = cmd.ExecuteReader())
                        {
                            // The current index and the previous names track one group; because
                            // rows arrive ordered by index schema and name, a change in either
                            // name starts a new index.
                            SpaceAdminIndex index = null;
                            string prevIndSchema = string.Empty, prevIndName = string.Empty;
                            while (dr.Read())
                            {
                                // Init resolves the column ordinals from this reader before any
                                // field is read.
                                m_indexes.Init(dr);
                                string indSchema = dr.GetString(m_indexes.INDSCHEMA);
                                string indName = dr.GetString(m_indexes.INDNAME);
                                // Example: rows (S, IX1, colA), (S, IX1, colB), (S, IX2, colC)
                                // create IX1 with two key columns and IX2 with one.
                                if (index == null || string.Compare(indName, prevIndName) != 0 || string.Compare(indSchema, prevIndSchema) != 0)
                                {
                                    index = new SpaceAdminIndex
                                    {
                                        Status = ObjectStatusEnum.Existing,
                                        Schema = indSchema,
                                        Name = indName,
                                        TableSchema = dr.GetString(m_indexes.TABSCHEMA),
                                        TableName = dr.GetString(m_indexes.TABNAME),
                                        FullKeyCard = dr.GetInt64(m_indexes.FULLKEYCARD),
                                        Rids = dr.GetInt64(m_indexes.NUMRIDS),
                                        PercentFree = dr.GetInt16(m_indexes.PCTFREE),
                                        NLeaf = Convert.ToInt64(dr.GetValue(m_indexes.NLEAF))
                                    };
                                    prevIndSchema = indSchema;
                                    prevIndName = indName;
                                    tablespace.Indexes.Add(index);

                                }
                                // KeySize is the sum of the declared lengths of the index's key
                                // columns.
                                index.KeySize += Convert.ToInt32(dr.GetValue(m_indexes.COLLEN));
                                long colAvgLen = dr.GetInt32(m_indexes.COLAVGLEN);
                                char nulls = dr.GetChar(m_indexes.COLNULLS);
                                bool isNullible = nulls == 'Y';

                                long curColAvgLen;
                                // A negative average counts as 4 bytes with no null byte;
                                // otherwise a nullable column adds 1. Example: averages 10
                                // (nullable) and -1 give 11 + 4 = 15.
                                if (colAvgLen < 0)
                                {
                                    curColAvgLen = 4;
                                }
                                else
                                {
                                    curColAvgLen = colAvgLen;
                                    if (isNullible)
                                    {
                                        curColAvgLen++;
                                    }
                                }
                                index.AvgRowSize += curColAvgLen;
                            }
                            // Set only after the reader is exhausted. An exception leaves it
                            // false, so no space is computed and the next call queries again.
                            tablespace.IndexesLoaded = true;
                        }
                    }
                }
                catch (DB2Exception ex)
                {
                    NotificationManager.Exception(this, ex);
                }
                finally
                {
                    // Release runs before the space calculation, which may borrow connections of
                    // its own through FetchBaseTSPageExtentSize.
                    Connection.Release(con);
                    if (tablespace.IndexesLoaded && tablespace.Indexes.Count > 0)
                    {
                        CalculateSpaceUsageIndex(tablespace);
                    }
                }
            }
        }

        /// <summary>
        /// Computes used and total pages for each non-new index. It uses the tablespace's page and
        /// extent size, or those of the base table's tablespace when the table is not in this
        /// tablespace's list.
        /// </summary>
        internal void CalculateSpaceUsageIndex(SpaceAdminTablespace tablespace)
        {
            foreach (SpaceAdminIndex index in tablespace.Indexes)
            {
                if (index.Status != ObjectStatusEnum.New)
                {
                    string tabSchema = index.TableSchema;
                    string tabName = index.TableName;
                    // Matching depends on Tables being loaded; if LoadTables has not run, every
                    // index goes through the lookup branch below.
                    SpaceAdminTable parentTable =
                        tablespace.Tables.FirstOrDefault(
                            ind => ind.Schema == tabSchema && ind.Name == tabName);
                    long pageSize = tablespace.PageSize;
                    long extentSize = tablespace.ExtentSize;

                    // If parent table is not in the tablespace we need to determine it's owning tablespace
                    if (parentTable == null)
                    {
                        // Sizes are fetched once and kept on the index, with both being 0 meaning
                        // not yet found. The data tablespace is tried first, then the table's
                        // index tablespace.
                        if (index.BaseTableTablespacePageSize == 0 && index.BaseTableTablespaceExtentSize == 0)
                        {
                            FetchBaseTSPageExtentSize(index, m_tsFromIndexesTable);
                        }
                        if (index.BaseTableTablespacePageSize == 0 && index.BaseTableTablespaceExtentSize == 0)
                        {
                            FetchBaseTSPageExtentSize(index, m_tsFromIndexesTable_IndexTbspace);
                        }

                        pageSize = index.BaseTableTablespacePageSize;
                        extentSize = index.BaseTableTablespaceExtentSize;
                    }

                    long totalPages = 0;
                    long usedPages = 0;

                    // If neither lookup found sizes, the index's page counts are left as they
                    // were.
                    if (pageSize != 0 && extentSize != 0)
                    {
                        // A negative NLeaf leaves both counts at 0 before the minimums below are
                        // applied.
                        if (index.NLeaf >= 0)
                        {
                            // Each distinct key costs its average length plus 9 bytes and each
                            // extra RID costs 5 bytes, divided by the page size. Example:
                            // FullKeyCard 1000, AvgRowSize 15, Rids 1500, page 4096: (1000*24 +
                            // 500*5)/4096 = 26500/4096 = 6.
                            usedPages = ((index.FullKeyCard * (index.AvgRowSize + 9) + (index.Rids - index.FullKeyCard) * 5) / pageSize);


                            if (tablespace.SMS)
                            {
                                // SMS uses the leaf page count plus one.
                                totalPages = index.NLeaf + 1;
                            }
                            else
                            {
                                // DMS rounds leaf pages up to whole extents. Example: NLeaf 40
                                // with extent 32 gives ((39/32)+1)*32 = 64.
                                totalPages = (((index.NLeaf - 1) / extentSize) + 1) * extentSize;
                            }
                        }
                        index.UsedPages = usedPages;
                        // Used pages are at least 1; with no statistics, both used and total end
                        // up as 1.
                        if (index.UsedPages < 1)
                        {
                            index.UsedPages = 1;
                        }
                        index.TotalPages = totalPages;
                        // Total is raised to used whenever the estimate exceeds the allocated
                        // figure.
                        if (index.TotalPages < index.UsedPages)
                        {
                            index.TotalPages = index.UsedPages;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs the given size query for the index's table and stores column 0 as page size and
        /// column 1 as extent size. Either value keeps its old setting when it is null or when no
        /// row comes back.
        /// </summary>
        private void FetchBaseTSPageExtentSize(SpaceAdminIndex index, Sql query)
        {
            using (new Busy())
            {
                IDbConnection con = Connection.DbWithoutTransaction();
                Connection.RollbackConnection(con);
                try
                    {
                        // Schema and name are escaped before they go between the quotes in the
                        // query text.
                        string stmtStr = string.Format(query.String(Connection, false), EscapeLiteral(index.TableSchema), EscapeLiteral(index.TableName));

                        using (IDbCommand cmd = con.CreateCommand())
                        {
                            cmd.CommandText = stmtStr;

                            using (IDataReader dr = cmd.ExecuteReader())
                            {
                                // A table whose tablespace does not match still returns one row of
                                // nulls from the outer join, so both sizes stay 0 and the caller
                                // tries the next query.
                                if (dr.Read())
                                {
                                    object columnValue = dr.GetValue(0);
                                    if (columnValue != DBNull.Value)
                                    {
                                        index.BaseTableTablespacePageSize = Convert.ToInt32(columnValue);
                                    }
                                    columnValue = dr.GetValue(1);
                                    if (columnValue != DBNull.Value)
                                    {
                                        index.BaseTableTablespaceExtentSize = Convert.ToInt32(columnValue);
                                    }
                                }
                            }
                        }
                    }
                    catch (DB2Exception ex)
                    {
                        // DB2 errors are reported and the sizes stay as they were; the connection
                        // is still released.
                        NotificationManager.Exception(this, ex);
                    }
                    finally
                    {
                        Connection.Release(con);
                    }
            }
        }

        /// <summary>
        /// Doubles single quotes so the value stays inside a SQL string literal, so a'b becomes
        /// a''b. Null passes through, and string.Format renders it as empty.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #region IBackgroundTask implementation.
        /// <summary>
        /// Reports false, so cancellation is not supported.
        /// </summary>
        public virtual bool CanCancel
        {
            get { return false; }
        }

        /// <summary>
        /// Database loads report one step per tablespace, single loads report one step, and -1 is
        /// returned when no container thread is registered. Only the first key's load type is used.
        /// </summary>
        public int TotalSteps
        {
            get
            {
                if (m_containerThreads.Count > 0)
                {
                    Thread t = ContainerThread();
                    if (m_containerThreads[t].ContainerLoadType == ContainerLoadType.Database)
                        return Tablespaces.Count;

                    return 1;
                }
                return -1;
            }
        }

        /// <summary>
        /// True while any container thread is registered; entries are removed on the UI thread
        /// after completion.
        /// </summary>
        bool IBackgroundTask.Processing
        {
            get { return m_containerThreads.Count > 0; }
        }

        /// <summary>
        /// Describes the first registered load, either database-wide or naming the tablespace at
        /// its current index.
        /// </summary>
        string IBackgroundTask.Description
        {
            get
            {
                if (Connection != null && m_containerThreads.Count > 0)
                {
                    Thread t = ContainerThread();
                    if (m_containerThreads[t].ContainerLoadType == ContainerLoadType.Database)
                        return string.Format(Global.GetString("Accessing container information for all tablespaces in database {0}."), ((DB2ToadConnection)Connection).Database);
                    return string.Format(Global.GetString("Accessing container information for tablespace {0}."),
                        Tablespaces[m_containerThreads[t].TablespaceIndex].Name);
                }
                return GlobalString.Unknown;
            }
        }

        /// <summary>
        /// Database loads report the worker's current tablespace index; for example, with the loop
        /// at index 3 of 10, progress reads 3 of 10. Single loads report 0.
        /// </summary>
        public virtual int FinishedSteps
        {
            get
            {
                if (Connection != null && m_containerThreads.Count > 0)
                {
                    Thread t = ContainerThread();
                    if (m_containerThreads[t].ContainerLoadType == ContainerLoadType.Database)
                        return m_containerThreads[t].TablespaceIndex;
                }
                return 0;
            }
        }

        /// <summary>
        /// Waits for every registered container thread to end instead of stopping it.
        /// </summary>
        public void Cancel()
        {
            foreach (Thread thread in m_containerThreads.Keys)
            {
                thread.Join();
            }
        }

        /// <summary>
        /// Copies the keys to an array and returns the first in the dictionary's key order. Callers
        /// check Count &gt; 0 first, since keys[0] would throw on an empty dictionary.
        /// </summary>
        private Thread ContainerThread()
        {
            Thread[] keys = new Thread[m_containerThreads.Count];
            m_containerThreads.Keys.CopyTo(keys, 0);
            return keys[0];
        }
        #endregion


        /// <summary>
        /// Signature used to post OnContainerLoadThreadComplete through Global.BeginInvoke.
        /// </summary>
        private delegate void ContainerInformationLoadedDelegate(object sender, ContainerInformationLoadedEventArgs e);

        /// <summary>
        /// Column ordinals for the index query, each field named after a column alias in the index
        /// statements and resolved by Init from the reader.
        /// </summary>
        internal class IndexesIndexHolder : AbstractIndexHolder
        {
            public int INDSCHEMA;
            public int INDNAME;
            public int TABSCHEMA;
            public int TABNAME;
            public int PCTFREE;
            public int NLEAF;
            public int FULLKEYCARD;
            public int NUMRIDS;
            public int COLLEN;
            public int COLAVGLEN;
            public int COLNULLS;
        }

        /// <summary>
        /// Per-thread load arguments. TablespaceIndex is settable because the worker advances it
        /// during Database loads, and the completion and progress members read it.
        /// </summary>
        private sealed class ContainerInformationLoadedEventArgs : EventArgs
        {
            public Thread ContainerLoadThread { get; private set; }
            public ContainerLoadType ContainerLoadType { get; private set; }

            public int TablespaceIndex { get; set; }

            internal ContainerInformationLoadedEventArgs(Thread loadThread, ContainerLoadType loadType, int tsIndex)
            {
                ContainerLoadThread = loadThread;
                ContainerLoadType = loadType;
                TablespaceIndex = tsIndex;
            }
        }
    }
}
