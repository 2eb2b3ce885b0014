/*
 * Loads space-history snapshots for DB2 tablespaces, tables and indexes, binds them to the
 * control's grids, tablespace list and chart, and turns grid context-menu picks into DB2 actions.
 * Process takes a set of TRLs (or reuses the last set), checks that the history objects exist,
 * fills the tablespace list, loads snapshots, then restores the selection and draws the chart.
 * Snapshot loading runs three queries in a fixed order (tablespaces, tables, indexes) that share
 * one IN list of tablespace names and the m_tablespaces, m_tables and m_indexes lists. Tables and
 * indexes copy partition count and page size from tablespace objects, so the tablespace query has
 * to run first. The load can be started on a worker thread but marshals itself to the UI thread,
 * and the abort button and FormClosing stop that thread.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using DevExpress.XtraCharts;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

using Quest.Toad.ActionManagement;
using Quest.Toad.Attributes;
using Quest.Toad.Controls;
using Quest.Toad.Doe;
using Quest.Toad.DB2.Doe;
using Quest.Toad.DB2.OptionControllers;
using Quest.Toad.DB2.Trl.Index;
using Quest.Toad.DB2.Trl.Schema;
using Quest.Toad.DB2.Trl.Table;
using Quest.Toad.DB2.Trl.Tablespace;
using Quest.Toad.DB2.Utilities;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.Db;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Interfaces;
using Quest.Toad.Notification;
using Quest.Toad.Processing;
using Quest.Toad.Trl;

using IBM.Data.DB2;
using IBM.Data.DB2Types;

using Quest.Toad.Util;
using System.Threading;
using Quest.Toad.Plugin;

namespace Quest.Toad.DB2.SpaceAdmin.ViewGrowth
{
    public partial class ViewSpaceHistoryControl : BaseUserControl, ISettingsEventSink
    {
        /// <summary>
        /// Drops the notification subscription before the base class disposes the control and its
        /// children.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            //
            // Unsubscribe from the notification manager
            //
            NotificationManager.RemoveSubscriber(this);

            base.Dispose(disposing);
        }

        /// <summary>
        /// Exposes the tablespace grid itself, not a copy, so callers act on the same control the
        /// user sees.
        /// </summary>
        public DevExpress.XtraGrid.GridControl Grid { get { return gridTablespaces; } }

        /// <summary>
        /// Read by Process to choose how nodes are selected; Process sets it back to false at its
        /// end, so a true value affects one call only.
        /// </summary>
        public bool IsMainMenu { get; set; }

        /// <summary>
        /// Rebuilds the whole view from a TRL set. A null argument means "refresh": the TRLs from
        /// the previous call are reused, the snapshot flag is reset and the earlier selection text
        /// is restored from the popup editor.
        /// </summary>
        public void Process(TrlCollection Trls)
        {
            bool changeMenu = false;
            if (Trls == null)
            {
                changeMenu = true;
                if (m_inputtrls != null)
                {
                    Trls = m_inputtrls;
                    m_snapshotsLoaded = false;
                }
            }
            else
            {
                // Kept so a later refresh (null argument) can process the same objects again.
                m_inputtrls = Trls;
            }

            // Goes through the Tablespaces property, which creates the list on first use, so this
            // never clears a null list.
            Tablespaces.Clear();
            // All work in this call uses the connection of the first TRL, so the set is expected
            // to share one connection.
            m_conn = Trls[0].Connection;

            // Check objects before continuing. When the Space History objects are created
            // the refresh button will be activated for the user to initiate the processing.
            SpaceHistoryObjectCheck spacehistobjects = new SpaceHistoryObjectCheck(Connection);
            // When the history objects are missing the user is warned but processing continues;
            // only the snapshot load below is skipped.
            bool spaceHistObjectsExist = spacehistobjects.CheckObjects(this);
            if (!spaceHistObjectsExist)
            {
                ConfirmationForm.Show(Confirmations.Ok, ConfirmationButtons.OK, SystemIcons.Warning, Global.ApplicationTitle, Global.GetString("When Space History objects have been created refresh to populate the charts."));
            }

            // Busy is disposed at the end of the block, so the busy state covers object processing
            // and the snapshot load.
            using (new Busy())
            {
                if (Trls.Count > 0)
                {
                    SpaceHistoryProcessTrls shp = new SpaceHistoryProcessTrls(Connection);
                    // Fills m_tablespaces from the TRLs; the count check below depends on this
                    // call having added entries.
                    shp.Process(Trls, m_tablespaces, IsMainMenu);
                    if (Tablespaces.Count > 0)
                    {
                        if (spaceHistObjectsExist)
                        {
                            // Called directly on the UI thread here, so the load finishes before
                            // the selection code below runs.
                            StartLoadSnapshotThread();
                        }
                    }
                }
            }
            
            // Selection and chart set-up only run when at least one tablespace was found;
            // otherwise the user gets a warning and the tab control keeps its visibility.
            if (Tablespaces.Count > 0)
            {
                // Marking snapshots as loaded makes a later LoadSnapshotData call do nothing until
                // a refresh resets the flag.
                m_snapshotsLoaded = true;
                if (tablespacesList1.DataSource != null && tablespacesList1.DataSource.Count > 0)
                {
                    tablespacesList1.SelectNodes(changeMenu, IsMainMenu);

                    string[] strArray = null;
                    if (changeMenu)
                    {
                        // On refresh the previous selection is read back from the editor text.
                        // Splitting "TS1, TS2" on both ',' and ' ' gives "TS1", "" and "TS2", so
                        // the array can hold empty entries.
                        strArray = ((string)popupContainerEdit1.EditValue).Split(new char[]{',', ' '});
                    }

                    // The editor shows the selection string built from the list, given the
                    // previous names on refresh or null on a first call.
                    popupContainerEdit1.EditValue = tablespacesList1.GetSelectionString(strArray);

                    // Table and index selection must follow the tablespace selection, and the
                    // chart is drawn from that selection afterwards.
                    SelectTablesIndexForTS();
                    SetTsChart();
                    SetInitialLookByTrlType(Trls);
                }
                tabcontrolMain.Visible = true;
            }
            else
            {
                ConfirmationForm.Show(Confirmations.Ok, ConfirmationButtons.OK, SystemIcons.Warning, Global.ApplicationTitle, Global.GetString("Unable to obtain Tablespace information"));
            }

            // Resets the one-shot flag so the next call behaves as a normal (non-main-menu)
            // request unless a caller sets it again.
            IsMainMenu = false;

        }

        //---------------------------------------------
        // Background thread methods (start and done)
        //---------------------------------------------
        internal void LoadSnapshotData()
        {
            //
            // Create the background thread that loads the snapshots.
            // Update the UI with the 'Busy' indicator.
            //
            if (!m_snapshotsLoaded)
            {
                // The worker thread only runs StartLoadSnapshotThread, which hands the real work
                // back to the UI thread through Invoke.
                m_thread = Plugin.Plugin.CreateThread(new ThreadStart(StartLoadSnapshotThread));

                // The status label, progress bar and abort button are shown before Start so they
                // are visible for the whole load.
                ActivateThread(true, Global.GetString("Loading snapshots ..."));

                m_thread.Start();
            }
        }

        /// <summary>
        /// Activate or deactivate the UI elements associated with the background thread.
        /// </summary>
        /// <param name="start">T=starting, F=completing</param>
        /// <param name="caption">T=here, F="" (nothing)</param>
        private void ActivateThread(bool start, string caption)
        {
            //
            // Format the display based the thread startup and completion
            //
            if (start)
            {
                // Stopped is set to false so the progress bar animates while the thread runs, and
                // set back to true when the UI is hidden.
                lblStatus.Visible = true;
                progbarMain.Visible = true;
                progbarMain.Properties.Stopped = false;
                btnAbortThread.Visible = true;
                
                // Lays the controls out left to right with 5-pixel gaps: with lblStatus.Right at
                // 120 and a 100-pixel bar, the bar starts at 125 and the button at 230.
                progbarMain.Left = lblStatus.Right + 5;
                btnAbortThread.Left = progbarMain.Left + progbarMain.Width + 5;
            }
            else
            {
                lblStatus.Visible = false;
                progbarMain.Visible = false;
                progbarMain.Properties.Stopped = true;
                btnAbortThread.Visible = false;
            }

            // The caption is set in both modes; callers pass an empty string when finishing, which
            // clears the label.
            lblStatus.Text = caption;
        }

        /// <summary>
        /// Load the tablespace, table and index snapshots
        /// and bind them to the grids.
        /// </summary>
        private void StartLoadSnapshotThread()
        {
            // The grids and lists are owned by the UI thread, so a call from the background
            // thread runs the load there.
            if (InvokeRequired)
            {
                // Invoke blocks the calling worker thread until this method has finished on the UI
                // thread, then the worker returns.
                Invoke(new MethodInvoker(StartLoadSnapshotThread));
                return;
            }
            // Selection handlers are detached so that clearing and rebinding the data sources does
            // not fire them on half-loaded data; they are attached again at the end.
            gridviewTablespaces.SelectionChanged -= gridviewTablespaces_SelectionChanged;
            gridviewTables.SelectionChanged -= gridviewTables_SelectionChanged;
            gridviewIndexes.SelectionChanged -= gridviewIndexes_SelectionChanged;

            // Unbinding first keeps the grids from reading the lists while their snapshots are
            // cleared and refilled.
            gridTablespaces.DataSource = null;
            gridTables.DataSource = null;
            gridIndexes.DataSource = null;

            // Objects stay in their lists and only their snapshot collections are emptied, so each
            // load replaces the history instead of adding to it.
            foreach (CaptureSpaceTsObject ts in m_tablespaces)
            {
                ts.Snapshots.Clear();
            }

            foreach (CaptureSpaceTableObject tb in m_tables)
            {
                tb.Snapshots.Clear();
            }

            foreach (CaptureSpaceIndexObject ix in m_indexes)
            {
                ix.Snapshots.Clear();
            }

            // Builds the quoted, comma-separated name list used by all three queries. With
            // tablespaces USERSPACE1 and TS'A the result is 'USERSPACE1', 'TS''A'; with no
            // tablespaces it stays empty.
            string inClause = string.Empty;
            bool bFirst = true;
            foreach (CaptureSpaceTsObject ts in m_tablespaces)
            {
                // Single quotes are doubled so a name that contains one stays inside its SQL
                // string literal; a null name becomes ''.
                string tsLiteral = (ts.TablespaceName ?? string.Empty).Replace("'", "''");
                if (bFirst) 
                { 
                    bFirst = false;
                    inClause = inClause + "'" + tsLiteral + "'";
                }
                else
                    inClause = inClause + ", '" + tsLiteral + "'";
            }

            // Table and index loads only run when the tablespace load succeeded, because they take
            // page size and partition count from the tablespace objects.
            bool bContinue = LoadTablespaceSnapshots(inClause);
            if (bContinue)
            {
                LoadTableSnapshots(inClause);
            }
            // bContinue is only set by the tablespace load, so a failing table load does not stop
            // the index load.
            if (bContinue)
            {
                LoadIndexSnapshots(inClause);
            }

            // Set even when a query failed, so the grids are bound to whatever was read before the
            // error.
            m_snapshotsLoaded = true;

            // The tablespace list shares the same list instance as the grid, so both show the same
            // objects and selections.
            gridTablespaces.DataSource = m_tablespaces;
            tablespacesList1.DataSource = m_tablespaces;
            gridTables.DataSource = m_tables;
            gridIndexes.DataSource = m_indexes;
            // RefreshDataSource makes the grids re-read lists whose contents changed while they
            // were bound.
            gridTablespaces.RefreshDataSource();
            gridTables.RefreshDataSource();
            gridIndexes.RefreshDataSource();

            gridviewTablespaces.SelectionChanged += gridviewTablespaces_SelectionChanged;
            gridviewTables.SelectionChanged += gridviewTables_SelectionChanged;
            gridviewIndexes.SelectionChanged += gridviewIndexes_SelectionChanged;
        }

        /// <summary>
        /// Completion handler for the worker thread: waits for it, hides the status controls,
        /// refreshes the grids and reapplies the tablespace selection.
        /// </summary>
        private void LoadSnapshotThreadDone(object sender, EventArgs e)
        {
            if (m_thread != null)
            {
                // Join waits until the thread has exited before its reference is dropped.
                m_thread.Join();
                m_thread = null;
            }

            // The empty caption clears the status text together with hiding the controls.
            ActivateThread(false, "");

            m_snapshotsLoaded = true;
            gridTablespaces.RefreshDataSource();
            gridTables.RefreshDataSource();
            gridIndexes.RefreshDataSource();

            // Handlers are attached here after the refresh so that restoring the selection below
            // reaches the table and index grids.
            gridviewTablespaces.SelectionChanged += gridviewTablespaces_SelectionChanged;
            gridviewTables.SelectionChanged += gridviewTables_SelectionChanged;
            gridviewIndexes.SelectionChanged += gridviewIndexes_SelectionChanged;

            // Selection is restored only when the list has at least one tablespace; nodes are
            // selected with both flags false, as in a normal, non-refresh call.
            if (tablespacesList1.DataSource.Count > 0)
            {
                tablespacesList1.SelectNodes(false, false);
                SelectTablesIndexForTS();
            }
        }

        /// <summary>
        /// The abort button and FormClosing both go through KillTheThread, which does nothing when
        /// no thread is running.
        /// </summary>
        private void btnAbortThread_Click(object sender, EventArgs e)
        {
            KillTheThread();
        }

        public void FormClosing()
        {
            KillTheThread();
        }

        /// <summary>
        /// Kill the thread and do some cleanup in the event the
        /// thread method is hung.
        /// </summary>
        private void KillTheThread()
        {
            //
            // Kill the thread in the event the process has not completed
            // its execution cleanly.
            //
            if (m_thread != null)
            {
                // Only a running thread is stopped; a finished thread keeps its reference until
                // the completion handler clears it.
                if (m_thread.IsAlive)
                {
                    //
                    // Abort the thread
                    //
                    ActivateThread(false, "");
                    // The UI is reset before Abort, and the reference is cleared so a later load
                    // creates a new thread.
                    m_thread.Abort();
                    m_thread = null;
                }
            }
        }

        /// <summary>
        /// Reads tablespace snapshot rows, adds each to its matching tablespace object (creating
        /// objects as needed) and sets partition counts. Returns false when DB2 reports an error,
        /// which stops the table and index loads.
        /// </summary>
        private bool LoadTablespaceSnapshots(string InClause)
        {
            bool bContinue = true;
            // The query template receives the IN list as format argument 0, so it must contain no
            // other unescaped braces.
            string sql = string.Format(m_TsSnapshotsSQL, InClause);
            // A connection is taken from the shared connection object and rolled back before use;
            // the finally block always releases it, even after an error.
            IDbConnection cn = m_conn.DbWithoutTransaction();
            m_conn.RollbackConnection(cn);

            try
            {
                using (IDbCommand cmd = cn.CreateCommand())
                {
                    cmd.CommandText = sql;

                    using (IDataReader sqldr = cmd.ExecuteReader())
                    {
                        string tableName = string.Empty;
                        // tableName holds the name of the previous row's tablespace and numParts
                        // counts partition objects created for it; the count only holds when rows
                        // of one name arrive together, because it resets whenever the name
                        // changes.
                        short numParts = 1;
                        while (sqldr.Read())
                        {
                            //SNP_DATE
                            DB2TimeStamp snap_date = (DB2TimeStamp)sqldr.GetDateTime(0);
                            //TABLESPACE_NAME
                            string _tsname = sqldr.GetString(1);

                            //DBPARTITIONNUM
                            short _dbPartitionNum = sqldr.GetInt16(2);

                            CaptureSpaceTsSnapshot tssnapshot = new CaptureSpaceTsSnapshot(snap_date, _tsname, _dbPartitionNum);

                            //TBSP_ID
                            tssnapshot.TBSP_ID = sqldr.GetInt64(3);

                            //TBSP_TYPE
                            string t_Type = sqldr.GetString(4);
                            tssnapshot.TBSP_TYPE = t_Type;

                            //TBSP_USING_AUTO_STORAGE
                            tssnapshot.TBSP_USING_AUTO_STORAGE = sqldr.GetInt16(5);

                            //TBSP_AUTO_RESIZE_ENABLED
                            tssnapshot.TBSP_AUTO_RESIZE_ENABLED = sqldr.GetInt16(6);

                            //RECLAIMABLE_SPACE_ENABLED
                            tssnapshot.RECLAIMABLE_SPACE_ENABLED = sqldr.GetInt16(7);

                            //AUTO_STORAGE_HYBRID
                            tssnapshot.AUTO_STORAGE_HYBRID = sqldr.GetInt16(8);

                            //TBSP_CONTENT_TYPE
                            tssnapshot.TBSP_CONTENT_TYPE = sqldr.GetString(9);

                            //TBSP_PAGE_SIZE
                            long t_PageSize = sqldr.GetInt64(10);
                            tssnapshot.TBSP_PAGE_SIZE = t_PageSize;

                            //TBSP_STATE
                            tssnapshot.TBSP_STATE = sqldr.GetString(11);

                            //TBSP_USED_PAGES
                            tssnapshot.TBSP_USED_PAGES = sqldr.GetInt64(12);

                            //TBSP_FREE_PAGES
                            tssnapshot.TBSP_FREE_PAGES = sqldr.GetInt64(13);

                            //TBSP_USABLE_PAGES
                            tssnapshot.TBSP_USABLE_PAGES = sqldr.GetInt64(14);

                            //TBSP_TOTAL_PAGES
                            tssnapshot.TBSP_TOTAL_PAGES = sqldr.GetInt64(15);

                            //TBSP_PENDING_FREE_PAGES
                            tssnapshot.TBSP_PENDING_FREE_PAGES = sqldr.GetInt64(16);

                            //TBSP_PAGE_TOP
                            tssnapshot.TBSP_PAGE_TOP = sqldr.GetInt64(17);

                            //TBSP_MAX_PAGE_TOP
                            tssnapshot.TBSP_MAX_PAGE_TOP = sqldr.GetInt64(18);

                            // Objects are keyed by name plus database partition, so one tablespace
                            // on three partitions gives three objects.
                            CaptureSpaceTsObject ts = m_tablespaces.Find(
                                _obj => _obj.TablespaceName == _tsname && _obj.TablespacePartition == _dbPartitionNum
                            );
                            // A snapshot row for an unknown tablespace creates a new selected
                            // object, so such rows are shown too.
                            if (ts == null)
                            {
                                ts = new CaptureSpaceTsObject();
                                ts.Name = _tsname;
                                ts.TablespaceName = _tsname;
                                ts.Selected = true;

                                m_tablespaces.Add(ts);

                                // Trace for new objects TS1 on partitions 0, 1 and 2 after a
                                // different name: the counter becomes 2, resets to 1, then becomes
                                // 2 and 3, so every TS1 object ends with NumParts 3.
                                AddNumParts((short)(++numParts), _tsname);
                            }

                            // Partition, page size and type are overwritten from every row, so the
                            // last row read for an object decides them.
                            ts.TablespacePartition = _dbPartitionNum;
                            ts.PageSize = t_PageSize;
                            ts.Type = t_Type;

                            ts.Snapshots.Add(tssnapshot);

                            // The reset happens after the count is applied, so it affects only
                            // rows of the following name.
                            if (tableName != ts.TablespaceName)
                            {
                                tableName = ts.TablespaceName;
                                numParts = 1;
                            }
                        }
                    }
                }
            }
            catch (DB2Exception ex)
            {
                // Only DB2Exception is caught and reported; any other exception reaches the caller
                // after the connection is released.
                NotificationManager.Exception(this, ex);
                bContinue = false;
            }
            finally
            {
                m_conn.Release(cn);
            }

            return bContinue;
        }

        /// <summary>
        /// Reads table snapshot rows, keyed by schema, name, database partition and data partition,
        /// and links each table to its tablespace. Returns false on a DB2 error.
        /// </summary>
        private bool LoadTableSnapshots(string InClause)
        {
            bool bContinue = true;
            // Uses the same IN list as the tablespace query, so only tables in the listed
            // tablespaces are returned.
            string sql = string.Format(m_TbSnapshotsSQL, InClause);
            IDbConnection cn = m_conn.DbWithoutTransaction();
            m_conn.RollbackConnection(cn);

            try
            {
                using (IDbCommand cmd = cn.CreateCommand())
                {
                    cmd.CommandText = sql;

                    using (IDataReader sqldr = cmd.ExecuteReader())
                    {
                        while (sqldr.Read())
                        {
                            //SNP_DATE
                            DB2TimeStamp snap_date = (DB2TimeStamp)sqldr.GetDateTime(0);
                            //TABLESPACE_NAME
                            string _tsname = sqldr.GetString(1);

                            //TABLESPACE_TYPE
                            short tstype = sqldr.GetInt16(2);

                            //TABSCHEMA
                            string _tbSchema = sqldr.GetString(3).Trim();
                            //TABNAME
                            string _tbName = sqldr.GetString(4);
                            //DBPARTITIONNUM
                            short _dbPartitionNum = sqldr.GetInt16(5);
                            //DATA_PARTITION_ID
                            int _dataPartitionId = sqldr.GetInt32(6);

                            CaptureSpaceTableSnapshot tbsnapshot = new CaptureSpaceTableSnapshot(snap_date, _tsname, tstype, _tbSchema, _tbName, _dbPartitionNum, _dataPartitionId);

                            //DATA_OBJECT_L_SIZE
                            tbsnapshot.DATA_OBJECT_L_SIZE = sqldr.GetInt64(7);
                            //DATA_OBJECT_P_SIZE
                            tbsnapshot.DATA_OBJECT_P_SIZE = sqldr.GetInt64(8);
                            //INDEX_OBJECT_L_SIZE
                            tbsnapshot.INDEX_OBJECT_L_SIZE = sqldr.GetInt64(9);
                            //INDEX_OBJECT_P_SIZE
                            tbsnapshot.INDEX_OBJECT_P_SIZE = sqldr.GetInt64(10);
                            //LONG_OBJECT_L_SIZE
                            tbsnapshot.LONG_OBJECT_L_SIZE = sqldr.GetInt64(11);
                            //LONG_OBJECT_P_SIZE
                            tbsnapshot.LONG_OBJECT_P_SIZE = sqldr.GetInt64(12);
                            //LOB_OBJECT_L_SIZE
                            tbsnapshot.LOB_OBJECT_L_SIZE = sqldr.GetInt64(13);
                            //LOB_OBJECT_P_SIZE
                            tbsnapshot.LOB_OBJECT_P_SIZE = sqldr.GetInt64(14);
                            //XML_OBJECT_L_SIZE
                            tbsnapshot.XML_OBJECT_L_SIZE = sqldr.GetInt64(15);
                            //XML_OBJECT_P_SIZE
                            tbsnapshot.XML_OBJECT_P_SIZE = sqldr.GetInt64(16);
                            //DICTIONARY_SIZE
                            tbsnapshot.DICTIONARY_SIZE = sqldr.GetInt64(17);
                            //RECLAIMABLE_SPACE
                            tbsnapshot.RECLAIMABLE_SPACE = sqldr.GetInt64(18);
                            //XML_DICTIONARY_SIZE
                            tbsnapshot.XML_DICTIONARY_SIZE = sqldr.GetInt64(19);

                            // A range-partitioned table gets one object per database partition and
                            // data partition pair, each with its own snapshots.
                            CaptureSpaceTableObject tb = m_tables.Find(
                                _obj => (_obj.Schema == _tbSchema) && (_obj.Name == _tbName) && (_obj.DbPartitionNum == _dbPartitionNum) && (_obj.DataPartitionId == _dataPartitionId)
                            );

                            if (tb == null)
                            {
                                tb = new CaptureSpaceTableObject(_tsname, tstype, _tbSchema, _tbName, _dbPartitionNum, _dataPartitionId);
                                m_tables.Add(tb);
                            }
                            // Existing objects keep accumulating snapshots; their collections were
                            // emptied by StartLoadSnapshotThread before this load.
                            tb.AddSnapshot(tbsnapshot);
                            tb.AddRelatedTablespace(_tsname, _dbPartitionNum);

                            // Looks up the tablespace by name only, so the first matching object,
                            // whatever its partition, supplies NumParts and page size.
                            CaptureSpaceTsObject ts = m_tablespaces.Find(
                                _obj => _obj.TablespaceName == _tsname
                            );
                            // When no tablespace matches, NumParts and the snapshot page size keep
                            // their previous values.
                            if (ts != null)
                            {
                                tb.NumParts = ts.NumParts;
                                tbsnapshot.PageSize = ts.PageSize;
                            }
                        }
                    }
                }
            }
            catch (DB2Exception ex)
            {
                // Reported like the tablespace load; the false result is not checked by
                // StartLoadSnapshotThread.
                NotificationManager.Exception(this, ex);
                bContinue = false;
            }
            finally
            {
                m_conn.Release(cn);
            }

            return bContinue;
        }

        /// <summary>
        /// Reads index snapshot rows, keyed by index schema, index name, database partition and
        /// data partition, and links each index to its tablespace. Returns false on a DB2 error.
        /// </summary>
        private bool LoadIndexSnapshots(string InClause)
        {
            bool bContinue = true;
            string sql = string.Format(m_IxSnapshotsSQL, InClause);
            IDbConnection cn = m_conn.DbWithoutTransaction();
            m_conn.RollbackConnection(cn);

            try
            {
                using (IDbCommand cmd = cn.CreateCommand())
                {
                    cmd.CommandText = sql;

                    using (IDataReader sqldr = cmd.ExecuteReader())
                    {
                        while (sqldr.Read())
                        {
                            //SNP_DATE
                            DB2TimeStamp snap_date =  (DB2TimeStamp)sqldr.GetDateTime(0);
                            //TABLESPACE_NAME
                            string _tsname = sqldr.GetString(1);

                            //INDEX_TYPE
                            short ixtype = sqldr.GetInt16(2);

                            // Parent Data
                            //TABSCHEMA
                            string _tbSchema        = sqldr.GetString(3).Trim();
                            //TABNAME
                            string _tbName          = sqldr.GetString(4);
                            //DBPARTITIONNUM
                            short _dbPartitionNum   = sqldr.GetInt16(5);
                            //DATA_PARTITION_ID
                            int _dataPartitionId    = sqldr.GetInt32(6);

                            //IXSCHEMA
                            string _ixSchema        = sqldr.GetString(7).Trim();
                            //IXNAME
                            string _ixName          = sqldr.GetString(8);

                            // Index Data
                            CaptureSpaceIndexSnapshot ixsnapshot = new CaptureSpaceIndexSnapshot(
                                snap_date, _tsname, ixtype, _tbSchema, _tbName, _dbPartitionNum, _dataPartitionId, _ixSchema, _ixName);

                            //COMPRESS_ATTR
                            ixsnapshot.COMPRESS_ATTR = sqldr.GetString(9);
                            //INDEX_COMPRESSED
                            ixsnapshot.INDEX_COMPRESSED = sqldr.GetString(10);
                            //INDEX_PARTITIONING
                            ixsnapshot.INDEX_PARTITIONING = sqldr.GetString(11);
                            //INDEX_REQUIRES_REBUILD
                            ixsnapshot.INDEX_REQUIRES_REBUILD = sqldr.GetString(12);
                            //INDEX_OBJECT_L_SIZE
                            ixsnapshot.INDEX_OBJECT_L_SIZE = sqldr.GetInt64(13);
                            //INDEX_OBJECT_P_SIZE
                            ixsnapshot.INDEX_OBJECT_P_SIZE = sqldr.GetInt64(14);
                            //RECLAIMABLE_SPACE
                            ixsnapshot.RECLAIMABLE_SPACE = sqldr.GetInt64(15);

                            // Indexes with the same name on different partitions become separate
                            // objects.
                            CaptureSpaceIndexObject ix = m_indexes.Find(
                                _obj => _obj.Schema == _ixSchema && _obj.Name == _ixName && _obj.DbPartitionNum == _dbPartitionNum && _obj.DataPartitionId == _dataPartitionId
                            );

                            if (ix == null)
                            {
                                ix = new CaptureSpaceIndexObject(_tsname, ixtype, _tbSchema, _tbName, _dbPartitionNum, _dataPartitionId, _ixSchema, _ixName);
                                m_indexes.Add(ix);
                            }
                            ix.AddSnapshot(ixsnapshot);
                            ix.AddRelatedTablespace(_tsname, _dbPartitionNum);

                            // As for tables, the first tablespace object with the name gives
                            // NumParts and page size; no match leaves them unchanged.
                            CaptureSpaceTsObject ts = m_tablespaces.Find(
                                _obj => _obj.TablespaceName == _tsname
                            );
                            if (ts != null)
                            {
                                ix.NumParts = ts.NumParts;
                                ixsnapshot.PageSize = ts.PageSize;
                            }
                        }
                    }
                }
            }
            catch (DB2Exception ex)
            {
                NotificationManager.Exception(this, ex);
                bContinue = false;
            }
            finally
            {
                m_conn.Release(cn);
            }

            return bContinue;
        }

        /// <summary>
        /// Writes the same partition count to every tablespace object with the given name; when
        /// none match nothing changes.
        /// </summary>
        private void AddNumParts(short NumParts, string TsName)
        {
            List<CaptureSpaceTsObject> tslist = m_tablespaces.FindAll(
                _obj => _obj.TablespaceName == TsName
            );

            if (tslist.Count > 0)
            {
                foreach(CaptureSpaceTsObject t in tslist)
                {
                    t.NumParts = (short)NumParts;
                }
            }
        }

        /// <summary>
        /// Clear the tablespaces chart and the table and index lists
        /// </summary>
        /// <param name="processing">set to true when processing, false when clearing selection</param>
        public void ClearDisplay(bool processing)
        {
            // Clears all chart series and replaces the titles with one status title; the table and
            // index grids are unbound, the tablespace grid keeps its data.
            if (TSChart != null)
            {
                TSChart.Series.Clear();

                if (TSChart.Titles[0] != null)
                {
                    // All titles are removed and exactly one new title is added, so repeated calls
                    // never stack titles.
                    TSChart.Titles.Clear();

                    ChartTitle chartTitle = new ChartTitle();
                    if (processing)
                    {
                        chartTitle.Text = "(Retrieving information...)";
                    }
                    else
                    {
                        chartTitle.Text = "Unable to retrieve information";
                    }
                    TSChart.Titles.Add(chartTitle);
                }
            }

            // Unbinding leaves the grids empty until StartLoadSnapshotThread binds the lists
            // again.
            if (gridTables != null) gridTables.DataSource = null;
            if (gridIndexes != null) gridIndexes.DataSource = null;
        }

        /// <summary>
        /// Created on first access, so callers can read or clear it before any load has run.
        /// </summary>
        public List<CaptureSpaceTsObject> Tablespaces
        {
            get
            {
                if (m_tablespaces == null)
                {
                    m_tablespaces = new List<CaptureSpaceTsObject>();
                }

                return m_tablespaces;
            }
        }

        /// <summary>
        /// Process overwrites this from the first TRL, so a value set here lasts only until the
        /// next Process call.
        /// </summary>
        public IConnection Connection
        {
            get { return m_conn; }
            set { m_conn = value; }
        }

        /// <summary>
        /// Finds GridView instances through reflection over the holder's instance fields, public
        /// and non-public, and applies the shared grid settings to each.
        /// </summary>
        private static void AdjustAllGrids(object gridHolder)
        {
            // collect all GridView instances stored as fields of the grid holder
            Type gridViewType = typeof(GridView);
            foreach (var field in gridHolder.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                // Accepts fields declared as GridView or as one of its base types; the cast below
                // then keeps only values that really are GridView instances and skips nulls.
                if (field.FieldType.IsAssignableFrom(gridViewType))
                {
                    GridView view = field.GetValue(gridHolder) as GridView;

                    if (view != null)
                    {
                        AdjustGridSettings(view);
                    }

                    continue;
                }
            }
        }

        /// <summary>
        /// Gives even rows a diagonal gradient from ControlLight to ControlLightLight and turns off
        /// the column menu; a null view throws ArgumentNullException.
        /// </summary>
        private static void AdjustGridSettings(GridView view)
        {
            if (view == null)
            {
                throw new ArgumentNullException("view");
            }

            // gridview code for the even row shading
            view.Appearance.EvenRow.BackColor = SystemColors.ControlLight;
            view.Appearance.EvenRow.BackColor2 = SystemColors.ControlLightLight;
            view.Appearance.EvenRow.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            // UseBackColor is required, otherwise the even-row colours set above are not applied.
            view.Appearance.EvenRow.Options.UseBackColor = true;

            // Disable column chooser
            view.OptionsMenu.EnableColumnMenu = false;
        }

        //---------------------------------------------
        // Context menu item click event handling
        //---------------------------------------------
        private void TableMenuItemClickEvent(object sender, System.EventArgs e)
        {

            // Works on the focused view of the table grid and on all its selected rows, building
            // one TRL per table.
            GridView gridview = (GridView)gridTables.FocusedView;
            TrlCollection trls = new TrlCollection();
            string actionEntryPoint = string.Empty;
            bool bActionNeeded = false;

            // Get all selected rows
            int[] rows = gridview.GetSelectedRows();
            // bActionNeeded turns true as soon as any row is selected, even when a row is not a
            // table object and adds no TRL.
            foreach (int loop in rows)
            {
                // Each row has numerous pieces of information.  We really only need the table schema and object name to find a row
                bActionNeeded = true;

                CaptureSpaceTableObject tb = gridview.GetRow(loop) as CaptureSpaceTableObject;
                string TableSchema;
                string TableName;

                if (tb != null)
                {
                    TableSchema = tb.Schema;
                    TableName = tb.Name;

                    // Add the trl to the trlcollection
                    trls.Add(new TableTrl(this.Connection.TypeTrlPath + "TABLE" + "/" + TrlParser.Encode(TableSchema) + "/" + TrlParser.Encode(TableName), this.Connection));
                }
            }

            // Determine which action to execute
            if (bActionNeeded)
            {
                // The menu item is matched by Name; m_menuaction is a field, so a sender that is
                // not a ToolStripMenuItem leaves the previous value in place.
                if (sender is ToolStripMenuItem)
                {
                    if (((ToolStripMenuItem)sender).Name == mitmAlter.Name)
                    {
                        m_menuaction = MenuAction.Alter;
                        actionEntryPoint = (string)"DB2.AlterTableLUW";
                    }
                    else if (((ToolStripMenuItem)sender).Name == mitmRunstats.Name)
                    {
                        m_menuaction = MenuAction.Runstats;
                        actionEntryPoint = (string)"DB2.RunstatsTableLUW";
                    }
                    else if (((ToolStripMenuItem)sender).Name == mitmReorg.Name)
                    {
                        m_menuaction = MenuAction.Reorg;
                        actionEntryPoint = (string)"DB2.ReorgTable82LUW";
                    }
                    else if (((ToolStripMenuItem)sender).Name == mitmCaptureHistoryTB.Name)
                    {
                        m_menuaction = MenuAction.CaptureHistory;
                        actionEntryPoint = (string)"DB2.CaptureSpaceHistoryLUW";
                    }
                    else
                    {
                        // An unknown item sets None and leaves the action name empty, so the
                        // switch below does nothing.
                        m_menuaction = MenuAction.None;
                    }
                }

                // Nothing runs when the action manager has no entry with this name.
                ActionEntry entry = ActionManager.GetActionByName(actionEntryPoint);
                if (entry != null)
                {
                    // Alter opens an editor form for the TRLs; Runstats, Reorg and CaptureHistory
                    // all run through the utility form with the same TRL array.
                    switch (m_menuaction)
                    {
                        case MenuAction.Alter:
                            DB2DoeFormWithControllerSupport.Alter(entry, trls.ToArray());
                            break;
                        case MenuAction.Runstats:
                            BaseUtilForm.Execute(entry, trls.ToArray());
                            break;
                        case MenuAction.Reorg:
                            BaseUtilForm.Execute(entry, trls.ToArray());
                            break;
                        case MenuAction.CaptureHistory:
                            // Force the capture of snapshot information
                            BaseUtilForm.Execute(entry, trls.ToArray());
                            break;
                        default:
                            // Do nothing
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Index counterpart of the table menu handler: one IndexTrl per selected index row, then
        /// the action picked from the menu item name.
        /// </summary>
        private void IndexMenuItemClickEvent(object sender, System.EventArgs e)
        {
            GridView gridview = (GridView)gridIndexes.FocusedView;
            TrlCollection trls = new TrlCollection();
            string actionEntryPoint = string.Empty;
            bool bActionNeeded = false;

            // As in the table handler, any selected row sets bActionNeeded, even when it adds no
            // TRL.
            int[] rows = gridview.GetSelectedRows();
            foreach (int loop in rows)
            {
                bActionNeeded = true;
                CaptureSpaceIndexObject ix = gridview.GetRow(loop) as CaptureSpaceIndexObject;
                string IndexSchema;
                string IndexName;

                if (ix != null)
                {
                    IndexSchema = ix.Schema;
                    IndexName = ix.Name;

                    // Add the trl to the trlcollection
                    trls.Add(new IndexTrl(this.Connection.TypeTrlPath + "INDEX" + "/" + TrlParser.Encode(IndexSchema) + "/" + TrlParser.Encode(IndexName), this.Connection));
                }
            }

            // Determine which action to execute
            if (bActionNeeded)
            {
                if (sender is ToolStripMenuItem)
                {
                    if (((ToolStripMenuItem)sender).Name == mitmAlterIndex.Name)
                    {
                        m_menuaction = MenuAction.Alter;
                        actionEntryPoint = (string)"DB2.AlterIndexLUW";
                    }
                    else if (((ToolStripMenuItem)sender).Name == mitmRunstatsIndex.Name)
                    {
                        m_menuaction = MenuAction.Runstats;
                        // Index runstats uses the same table runstats action name as the table
                        // menu, with index TRLs.
                        actionEntryPoint = (string)"DB2.RunstatsTableLUW";
                    }
                    else if (((ToolStripMenuItem)sender).Name == mitmReorgIndex.Name)
                    {
                        m_menuaction = MenuAction.Reorg;
                        actionEntryPoint = (string)"DB2.ReorgIndexLUW";
                    }
                    else if (((ToolStripMenuItem)sender).Name == mitmCaptureSpaceIX.Name)
                    {
                        m_menuaction = MenuAction.CaptureHistory;
                        actionEntryPoint = (string)"DB2.CaptureSpaceHistoryLUW";
                    }
                    else
                    {
                        m_menuaction = MenuAction.None;
                    }
                }

                // A missing action entry or an unknown menu item leaves the click without effect.
                ActionEntry entry = ActionManager.GetActionByName(actionEntryPoint);
                if (entry != null)
                {
                    switch (m_menuaction)
                    {
                        case MenuAction.Alter:
                            DB2DoeFormWithControllerSupport.Alter(entry, trls.ToArray());
                            break;
                        case MenuAction.Runstats:
                            BaseUtilForm.Execute(entry, trls.ToArray());
                            break;
                        case MenuAction.Reorg:
                            BaseUtilForm.Execute(entry, trls.ToArray());
                            break;
                        case MenuAction.CaptureHistory:
                            // Force the capture of snapshot information
                            BaseUtilForm.Execute(entry, trls.ToArray());
                            break;
                        default:
                            // Do nothing
                            break;
                    }
                }
            }
        }
    }
}
