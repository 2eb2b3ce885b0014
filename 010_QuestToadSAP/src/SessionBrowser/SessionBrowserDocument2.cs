/*
 * Runs a Sybase session monitor with Sessions, SQL, Waits and Locks tabs, each showing a grid, and
 * all but Locks also showing charts. Each ExecuteMonitoring pass switches the connection to master
 * and reloads all four grids in turn. The Sessions, Waits and Locks tables are cleared and
 * refilled on every pass. The SQL statement and SQL text tables are kept between passes and only
 * trimmed, so they build up a rolling history. Focusing an SQL row rebuilds that statement's text
 * from the kept text rows. The _settings object is shared with the options slider, and
 * PerformChecks records this connection's own SPID so it can be left out of the SQL queries.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.ExplainPlan;
using Quest.Toad.Formatting;
using Quest.Toad.Gui;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.SAP.Controls;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.SessionBrowser
{
    public partial class SessionBrowserDocument2 : SybaseMonitoringDocument
    {
        /// <summary>
        /// Options panel built in the constructor from this document and _settings, so changes made
        /// in it are visible to the queries through the same settings object.
        /// </summary>
        private readonly Slider _slider = null;
        /// <summary>
        /// The four first-run flags make each tab expand its groups and best-fit its columns once,
        /// after its first load, and never again, so later column sizing by the user is kept.
        /// </summary>
        private bool _sessionFirstRun = true;
        private bool _sqlFirstRun = true;
        private bool _waitFirstRun = true;
        private bool _locksFirstRun = true;
        /// <summary>
        /// Null or empty means no filter. Only the session and SQL queries use it; the wait and
        /// lock queries ignore it.
        /// </summary>
        private string _databaseFilter = null;
        /// <summary>
        /// This connection's server process ID, read by PerformChecks. It stays 0 until that runs,
        /// and UpdateSQLData uses it to leave out the monitor's own process.
        /// </summary>
        private int _spid = 0;
        /// <summary>
        /// Kept across passes, unlike the session, wait and lock tables, so statement rows from
        /// earlier polls remain until trimmed to TopN.
        /// </summary>
        private readonly DataTable _sqlTable = new DataTable();
        /// <summary>
        /// Holds the SQL text rows that MainView_FocusedRowChanged searches by SPID, KPID and
        /// BatchID to rebuild a statement. It is trimmed with 500 rows of slack above TopN.
        /// </summary>
        private readonly DataTable _sqlTextTable = new DataTable();
        private readonly SessionBrowserSettings _settings = new SessionBrowserSettings();

        public SessionBrowserDocument2()
        {
            InitializeComponent();

            // Layout and options buttons are supplied by the base document class; here they are
            // only made visible and given hints.
            CustomLayoutButton.Visibility = BarItemVisibility.Always;
            CustomLayoutButton.Hint = Global.GetString("Change Session Browser Layout");
            SettingToolButton.Hint = Global.GetString("Session Browser Options");
            Caption = Global.GetString("Session Browser");
            // A fixed Guid, so every instance of this document reports the same identity.
            Guid = new Guid("4474716F-DD00-437f-98B1-CF4BCB8507FF");

            MonitoringEnabled = true;

            DatabaseFilterButton.ItemClick += new ItemClickEventHandler(DatabaseFilterButton_ItemClick);

            _slider = new Slider(this, _settings);
            _slider.Text = Global.GetString("Session Browser Options");
            _slider.Closed += new EventHandler(_slider_Closed);

            // Each ChartData item goes to the control whose section matches it. No section is
            // routed to the locks control, so the Locks tab has no charts.
            ArrayList chartItems = SessionBrowserStorage.SessionItems;

            foreach (ChartData item in chartItems)
            {
                if (item.Section.Equals(ChartData.ChartDataType.Session))
                {
                    sessionControl.AddChartData(item);
                }
                if (item.Section.Equals(ChartData.ChartDataType.SQL))
                {
                    sqlBrowserControl.AddChartData(item);
                }
                if (item.Section.Equals(ChartData.ChartDataType.Waits))
                {
                    waitBrowserControl.AddChartData(item);
                }
            }

            // The four combos start on the first four chart items of their control, so each
            // control needs at least four matching items for these calls to select distinct
            // charts.
            sessionControl.ChartCombo1.SelectByIndex(0);
            sessionControl.ChartCombo2.SelectByIndex(1);
            sessionControl.ChartCombo3.SelectByIndex(2);
            sessionControl.ChartCombo4.SelectByIndex(3);

            // Multi-select lets the Kill Process menu act on several sessions at once.
            sessionControl.MainView.OptionsSelection.MultiSelect = true;
            sessionControl.MainView.PopupMenuShowing += new PopupMenuShowingEventHandler(MainView_PopupMenuShowing);

            sqlBrowserControl.ChartCombo1.SelectByIndex(0);
            sqlBrowserControl.ChartCombo2.SelectByIndex(1);
            sqlBrowserControl.ChartCombo3.SelectByIndex(2);
            sqlBrowserControl.ChartCombo4.SelectByIndex(3);
            // Only the SQL grid reacts to focus changes, by loading the focused statement's text
            // into the editor below it.
            sqlBrowserControl.MainView.FocusedRowChanged += new FocusedRowChangedEventHandler(MainView_FocusedRowChanged);

            waitBrowserControl.ChartCombo1.SelectByIndex(0);
            waitBrowserControl.ChartCombo2.SelectByIndex(1);
            // Waits shows only its first chart. The other three combos are still set before being
            // hidden, so they hold a valid selection if shown again.
            waitBrowserControl.HideChart2();
            waitBrowserControl.ChartCombo3.SelectByIndex(2);
            waitBrowserControl.HideChart3();
            waitBrowserControl.ChartCombo4.SelectByIndex(3);
            waitBrowserControl.HideChart4();
        }

        /// <summary>
        /// Options in the slider can change what the charts display, so closing it redraws the
        /// charts of the three charted tabs. Locks has no charts.
        /// </summary>
        private void _slider_Closed(object sender, EventArgs e)
        {
            sessionControl.RefreshCharts();
            sqlBrowserControl.RefreshCharts();
            waitBrowserControl.RefreshCharts();
        }

        /// <summary>
        /// Opens the layout customization form of the control on the selected tab. The Locks tab
        /// has no branch here, so the button does nothing while it is selected.
        /// </summary>
        public override void CustomLayoutButtonClick()
        {
            if (sessionMonitorTabs.SelectedTabPage == sessionTab)
            {
                sessionControl.LayoutControl.ShowCustomizationForm();
            }

            if (sessionMonitorTabs.SelectedTabPage == sqlTab)
            {
                sqlBrowserControl.LayoutControl.ShowCustomizationForm();
            }

            if (sessionMonitorTabs.SelectedTabPage == waitsTab)
            {
                waitBrowserControl.LayoutControl.ShowCustomizationForm();
            }
        }

        /// <summary>
        /// Clicking the filter button clears the filter through the property, which also hides the
        /// button. The change applies from the next monitoring pass.
        /// </summary>
        private void DatabaseFilterButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            DatabaseFilter = string.Empty;
        }

        /// <summary>
        /// Gives the options slider the tables currently bound to the four grids before opening it.
        /// A grid that has not been loaded yet passes null.
        /// </summary>
        public override void SetupButtonClick()
        {
            _settings.SessionData = (System.Data.DataTable)sessionControl.MainGrid.DataSource;
            _settings.SQLData = (System.Data.DataTable)sqlBrowserControl.MainGrid.DataSource;
            _settings.WaitData = (System.Data.DataTable)waitBrowserControl.MainGrid.DataSource;
            _settings.LockData = (System.Data.DataTable)locksBrowserControl.MainGrid.DataSource;
            _slider.Open();
        }

        /// <summary>
        /// Accepts only connections whose Type is "Sybase", compared without regard to case. A null
        /// connection is refused.
        /// </summary>
        public override bool CanHandle(IConnection connection)
        {
            return (connection != null && connection.Type.Equals("Sybase", StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Setting a non-empty name shows the filter button with a caption such as "Database =
        /// pubs2". Null or empty hides the button.
        /// </summary>
        public string DatabaseFilter
        {
            get => _databaseFilter;
            set
            {
                _databaseFilter = value;

                if (!string.IsNullOrEmpty(_databaseFilter))
                {
                    DatabaseFilterButton.Caption = Global.GetString("Database = {0}", _databaseFilter);
                    DatabaseFilterButton.Visibility = BarItemVisibility.Always;
                }
                else
                {
                    DatabaseFilterButton.Visibility = BarItemVisibility.Never;
                }
            }
        }

        /// <summary>
        /// Replaces the whole row context menu of the sessions grid with a single Kill Process
        /// item. Its Tag holds the grid view that raised the menu, so KillProcess can read that
        /// view's selection.
        /// </summary>
        private void MainView_PopupMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
            if (e.MenuType == DevExpress.XtraGrid.Views.Grid.GridMenuType.Row)
            {
                e.Menu.Items.Clear();

                DevExpress.Utils.Menu.DXMenuItem kill = new DevExpress.Utils.Menu.DXMenuItem("Kill Process", new EventHandler(KillProcess), Global.ImageList.Images[152]);
                kill.Tag = sender;

                e.Menu.Items.Add(kill);
            }
        }

        /// <summary>
        /// Turns monitoring off while the confirmation dialog is open and the kills run, so a
        /// monitoring pass does not reload the grid in the middle of the work.
        /// </summary>
        private void KillProcess(object sender, EventArgs e)
        {
            bool wasEnabled = this.MonitoringEnabled;
            this.MonitoringEnabled = false;

            if (sender is DevExpress.Utils.Menu.DXMenuItem && ((DevExpress.Utils.Menu.DXMenuItem)sender).Tag is GridView)
            {
                GridView view = (GridView)((DevExpress.Utils.Menu.DXMenuItem)sender).Tag;

                // SelectedRowsCount and the length of rows describe the same selection, so
                // indexing rows by i stays within bounds.
                int[] rows = view.GetSelectedRows();

                string[] spids = new string[view.SelectedRowsCount];
                for (int i = 0; i < view.SelectedRowsCount; i++)
                {
                    // GetDataRow returns null for a group row handle, so selected group rows
                    // are left out.
                    DataRow dataRow = view.GetDataRow(rows[i]);
                    spids[i] = dataRow != null ? dataRow["SPID"].ToString() : null;
                }
                // Drops the null entries left by group rows. With two data rows, SPIDs 12 and 15,
                // plus one group row selected, {"12", null, "15"} becomes {"12", "15"}.
                spids = Array.FindAll(spids, s => s != null);

                // The message lists the SPIDs joined with commas, such as "12,15". The
                // confirmation form can be set to stop showing, and kills run only when it returns
                // Yes.
                if (ConfirmationForm.Show(Quest.Toad.Gui.Confirmations.Confirmations.ReallyKillSession, ConfirmationButtons.YesNo, Global.ApplicationTitle, Global.GetString("Are you sure you would like to kill process ({0})?", string.Join(",", spids)), Global.GetString("Don't show dialog in future")).Equals(DialogResult.Yes))
                {                    
                    foreach (string spid in spids)
                    {
                        // Each SPID is parsed back to an int before being formatted into "kill
                        // 12", run against master. A non-numeric SPID value throws here.
                        ExecuteNonQueryOnConnection(string.Format("kill {0}", Int32.Parse(spid)), "master");
                    }
                }

                // If monitoring was on, one pass runs at once so the killed sessions drop out of
                // the grids before monitoring is switched back on.
                if (wasEnabled)
                {
                    this.ExecuteMonitoring();
                    this.MonitoringEnabled = true;
                }
                else
                {
                    this.MonitoringEnabled = false;
                }
            }
        }

        /// <summary>
        /// Rebuilds the SQL text of the focused statement. The statement row's SPID, KPID and
        /// BatchID pick the matching rows of _sqlTextTable.
        /// </summary>
        private void MainView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            DataRow sqlRow = sqlBrowserControl.MainView.GetDataRow(e.FocusedRowHandle);
            if (sqlRow != null)
            {
                sqlBrowserControl.MainView.BeginDataUpdate();
                try
                {
                    // A value that fails to parse leaves 0, so a blank column still yields a valid
                    // filter that simply matches no text rows.
                    int.TryParse(sqlRow["SPID"].ToString(), out int spid);
                    int.TryParse(sqlRow["KPID"].ToString(), out int kpid);
                    int.TryParse(sqlRow["BatchID"].ToString(), out int batchID);
                    string database = sqlRow["DBName"].ToString();

                    // For SPID 12, KPID 345 and BatchID 3 the filter reads "SPID = 12 and KPID =
                    // 345 and BatchID = 3". The text pieces are joined in the order Select returns
                    // them.
                    DataRow[] rows = _sqlTextTable.Select(string.Format("SPID = {0} and KPID = {1} and BatchID = {2}", spid, kpid, batchID));
                    string sql = string.Empty;
                    foreach (DataRow row in rows)
                    {
                        sql += row["SQLText"].ToString();
                    }

                    sqlBrowserControl.SelectedDatabase = database;
                    // The joined text is formatted with the connection's parser and trimmed.
                    // Setting Connection and SelectedDatabase tells the SQL control which server
                    // and database the statement belongs to.
                    sqlBrowserControl.EditControl.Editor.Text = SqlFormatter.FormatText(((Connection)Connection).Parser, sql).Trim();
                    sqlBrowserControl.Connection = (Connection)Connection;

                }
                finally
                {
                    sqlBrowserControl.MainView.EndDataUpdate();
                    sqlBrowserControl.MainView.RefreshData();
                }
            }
        }

        public override bool CanRefresh
        {
            get { return true; }
        }

        public override void DoRefresh()
        {
        }

        public override void PerformChecks()
        {
            IDbCommand command = DBConnection.CreateCommand();
            command.CommandText = "select @@spid";
            using (IDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    _spid = reader.GetInt32(0);
                }
            }
        }

        /// <summary>
        /// Each update switches to master on its own and leaves the grid unchanged if the
        /// connection is closed, so the four calls do not depend on one another's order.
        /// </summary>
        public override void ExecuteMonitoring()
        {
            UpdateSessionData();
            UpdateSQLData();
            UpdateWaitData();
            UpdateLocksData();
        }

        public override void ClearData()
        {
        }

        /// <summary>
        /// Focus is recorded inside the BeginDataUpdate/EndDataUpdate bracket and restored as a row
        /// handle, so after a reload focus lands on the same position, not on the same session.
        /// </summary>
        private void UpdateSessionData()
        {
            sessionControl.MainView.BeginDataUpdate();
            int rowHandle = sessionControl.MainView.FocusedRowHandle;

            try
            {
                if (DBConnection != null)
                {
                    if (DBConnection.State.Equals(ConnectionState.Open))
                    {
                        // The monitoring tables are queried by bare name, which depends on master
                        // being the current database.
                        DBConnection.ChangeDatabase("master");

                        IDbCommand command = DBConnection.CreateCommand();
                        // Joins monProcess to monProcessActivity on both SPID and KPID, and keeps
                        // only processes that have a login.
                        string sql = "select mp.*, " +
                                        "mpa.CPUTime, " +
                                        "mpa.WaitTime, " +
                                        "mpa.PhysicalReads, " +
                                        "mpa.LogicalReads, " +
                                        "mpa.PagesRead, " +
                                        "mpa.PhysicalWrites, " +
                                        "mpa.PagesWritten, " +
                                        "mpa.MemUsageKB, " +
                                        "mpa.LocksHeld, " +
                                        "mpa.TableAccesses, " +
                                        "mpa.IndexAccesses, " +
                                        "mpa.TempDbObjects, " +
                                        "mpa.WorkTables, " +
                                        "mpa.ULCBytesWritten, " +
                                        "mpa.ULCFlushes, " +
                                        "mpa.ULCFlushFull, " +
                                        "mpa.ULCMaxUsage, " +
                                        "mpa.ULCCurrentUsage, " +
                                        "mpa.Transactions, " +
                                        "mpa.Commits, " +
                                        "mpa.Rollbacks " +
                                     "from monProcess mp, monProcessActivity mpa " +
                                     "where mp.SPID = mpa.SPID " +
                                     "and mp.KPID = mpa.KPID " +
                                     "and mp.Login is not null ";

                        if (!string.IsNullOrEmpty(_databaseFilter))
                        {
                            // Single quotes in the database name are doubled so the value stays
                            // inside the string literal, so O'Hare becomes 'O''Hare'.
                            sql += string.Format(" and DBName = '{0}'", _databaseFilter.Replace("'", "''"));
                        }

                        command.CommandText = sql;                        
                        IDataReader reader = command.ExecuteReader();

                        DataTable _sessionTable;
                        // After the first pass the table already bound to the grid is reused and
                        // cleared, so the grid and the four charts keep pointing at the same
                        // DataTable object.
                        if (sessionControl.MainGrid.DataSource == null)
                        {
                            _sessionTable = new DataTable();
                        }
                        else
                        {
                            _sessionTable = (DataTable)sessionControl.MainGrid.DataSource;
                        }

                        // Clear followed by Load replaces every row, so this tab shows only the
                        // latest snapshot.
                        _sessionTable.Clear();
                        _sessionTable.Load((IDataReader)reader);
                        reader.Close();

                        sessionControl.ChartCombo1.SetChartDataSource(_sessionTable);
                        sessionControl.ChartCombo2.SetChartDataSource(_sessionTable);
                        sessionControl.ChartCombo3.SetChartDataSource(_sessionTable);
                        sessionControl.ChartCombo4.SetChartDataSource(_sessionTable);
                        sessionControl.MainGrid.DataSource = _sessionTable;
                    }
                }
                sessionControl.MainView.RefreshData();
                sessionControl.MainView.FocusedRowHandle = rowHandle;
            }
            finally
            {
                sessionControl.MainView.EndDataUpdate();
            }

            // Runs after EndDataUpdate, because expanding groups and best-fitting columns need the
            // loaded rows to be visible to the view.
            if (_sessionFirstRun)
            {
                sessionControl.MainView.ExpandAllGroups();
                sessionControl.MainView.BestFitColumns();
                _sessionFirstRun = false;
            }
        }

        /// <summary>
        /// Unlike the other tabs, statement and text rows from earlier passes are kept, and only
        /// the oldest are removed to cap the table size.
        /// </summary>
        private void UpdateSQLData()
        {
            sqlBrowserControl.MainView.BeginDataUpdate();
            int rowHandle = sqlBrowserControl.MainView.FocusedRowHandle;

            try
            {
                if (DBConnection != null)
                {
                    if (DBConnection.State.Equals(ConnectionState.Open))
                    {
                        DBConnection.ChangeDatabase("master");

                        IDbCommand command = DBConnection.CreateCommand();
                        // Joins monProcessLookup to monSysStatement on SPID and KPID, adding
                        // login, client and database name to every statement row.
                        string sql = "select l.Login, l.Application, l.ClientHost, l.ClientIP,db_name(DBID) as DBName, s.* from monProcessLookup l, monSysStatement s where l.SPID = s.SPID and l.KPID = s.KPID ";
                        if (!string.IsNullOrEmpty(_databaseFilter))
                        {
                            sql += string.Format(" and DBName = '{0}'", _databaseFilter.Replace("'", "''"));
                        }

                        if (_settings.ExcludeMonitorProcess)
                        {
                            // Leaves out the monitor's own SPID. If PerformChecks has not run yet,
                            // this excludes SPID 0 instead.
                            sql += string.Format(" and l.SPID not in ({0})", _spid);
                        }

                        command.CommandText = sql;
                        IDataReader primaryQueryReader = command.ExecuteReader();

                        // Removes the oldest rows so TopN remain before new ones are added. With
                        // TopN 100 and 150 rows, the first 50 are deleted, leaving 100, and the
                        // new rows are then loaded on top.
                        if (_sqlTable.Rows.Count > _settings.TopN)
                        {
                            decimal rowCount = _sqlTable.Rows.Count - _settings.TopN;

                            for (int i = 0; i < rowCount; i++)
                            {
                                // The rows are Unchanged after the previous AcceptChanges, so
                                // Delete only marks them. Indexes do not shift during the loop,
                                // and AcceptChanges then removes the marked rows.
                                _sqlTable.Rows[i].Delete();
                            }
                        }
                                                
                        _sqlTable.AcceptChanges();
                        // The table is never cleared, so the reader's rows are loaded alongside
                        // the rows kept from earlier passes.
                        _sqlTable.Load(primaryQueryReader);
                        primaryQueryReader.Close();

                        DBConnection.ChangeDatabase("master");

                        IDbCommand secondartCommand = DBConnection.CreateCommand();
                        string secondarySQL = "select s.* from monProcessLookup l, monSysSQLText s where l.SPID = s.SPID and l.KPID = s.KPID ";

                        if (_settings.ExcludeMonitorProcess)
                        {
                            secondarySQL += string.Format(" and l.SPID not in ({0})", _spid);
                        }

                        secondartCommand.CommandText = secondarySQL;
                        IDataReader secondaryQueryReader = secondartCommand.ExecuteReader();

                        // The text table may hold 500 more rows than TopN. With TopN 100 and 700
                        // rows, 200 exceeds 100, so the first 100 are deleted, leaving 600.
                        if ((_sqlTextTable.Rows.Count - 500) > _settings.TopN)
                        {
                            decimal rowCount = (_sqlTextTable.Rows.Count - 500) - _settings.TopN;

                            for (int i = 0; i < rowCount; i++)
                            {
                                _sqlTextTable.Rows[i].Delete();
                            }
                        }

                        _sqlTextTable.AcceptChanges();
                        _sqlTextTable.Load(secondaryQueryReader);
                        secondaryQueryReader.Close();

                        // The grid and charts are rebound on every pass. The bound object is
                        // always the same _sqlTable, so this only matters on the first pass.
                        sqlBrowserControl.MainGrid.DataSource = _sqlTable;
                        sqlBrowserControl.ChartCombo1.SetChartDataSource(_sqlTable);
                        sqlBrowserControl.ChartCombo2.SetChartDataSource(_sqlTable);
                        sqlBrowserControl.ChartCombo3.SetChartDataSource(_sqlTable);
                        sqlBrowserControl.ChartCombo4.SetChartDataSource(_sqlTable);
                    }
                }
                sqlBrowserControl.MainView.RefreshData();
                sqlBrowserControl.MainView.FocusedRowHandle = rowHandle;
            }
            finally
            {
                sqlBrowserControl.MainView.EndDataUpdate();
            }

            if (_sqlFirstRun)
            {
                sqlBrowserControl.MainView.ExpandAllGroups();
                sqlBrowserControl.MainView.BestFitColumns();
                _sqlFirstRun = false;
            }
        }

        private void UpdateWaitData()
        {
            waitBrowserControl.MainView.BeginDataUpdate();
            int rowHandle = waitBrowserControl.MainView.FocusedRowHandle;

            try
            {
                if (DBConnection != null)
                {
                    if (DBConnection.State.Equals(ConnectionState.Open))
                    {
                        DBConnection.ChangeDatabase("master");

                        IDbCommand command = DBConnection.CreateCommand();
                        // The wait query text comes from the shared InitSql catalogue, chosen by
                        // version for this connection, and is not built here.
                        command.CommandText = InitSql.SessionBrowserSQLRetrieveProcessWaits.Version(Connection, false).Sql;
                        IDataReader reader = command.ExecuteReader();

                        DataTable _waitTable;
                        if (waitBrowserControl.MainGrid.DataSource == null)
                        {
                            _waitTable = new DataTable();
                        }
                        else
                        {
                            _waitTable = (DataTable)waitBrowserControl.MainGrid.DataSource;
                        }

                        _waitTable.Clear();
                        _waitTable.Load((IDataReader)reader);

                        reader.Close();

                        // Binds the table here, after loading, so on the first pass the grid sees
                        // the newly created table.
                        waitBrowserControl.MainGrid.DataSource = _waitTable;

                        waitBrowserControl.ChartCombo1.SetChartDataSource(_waitTable);
                        waitBrowserControl.ChartCombo2.SetChartDataSource(_waitTable);
                        waitBrowserControl.ChartCombo3.SetChartDataSource(_waitTable);
                        waitBrowserControl.ChartCombo4.SetChartDataSource(_waitTable);
                    }
                }
                waitBrowserControl.MainView.RefreshData();
                waitBrowserControl.MainView.FocusedRowHandle = rowHandle;
            }
            finally
            {
                waitBrowserControl.MainView.EndDataUpdate();
            }

            if (_waitFirstRun)
            {
                waitBrowserControl.MainView.ExpandAllGroups();
                waitBrowserControl.MainView.BestFitColumns();
                _waitFirstRun = false;
            }
        }

        /// <summary>
        /// Follows the same clear-and-reload pattern as the sessions tab, but sets no chart sources
        /// because the Locks tab has no charts.
        /// </summary>
        private void UpdateLocksData()
        {
            locksBrowserControl.MainView.BeginDataUpdate();
            int rowHandle = locksBrowserControl.MainView.FocusedRowHandle;

            try
            {
                if (DBConnection != null)
                {
                    if (DBConnection.State.Equals(ConnectionState.Open))
                    {
                        DBConnection.ChangeDatabase("master");

                        IDbCommand command = DBConnection.CreateCommand();

                        // Reads locks from the master system tables. The lock type name comes from
                        // spt_values rows of type 'L', and the *= outer join keeps locks whose
                        // process has no matching syslogins row, leaving Login null.
                        string sql = @"SELECT l.id as 'Table ID',
                                          object_name(l.id,l.dbid) as 'Table Name',
                                          db_name (l.dbid) as DBName, 
                                          x.name as Login,
                                          l.page as Page,
                                          l.row as Row,
                                          v1.name as Type,
                                          l.class as Class,
                                          l.spid as SPID,
                                          l.fid as FID
                                          FROM master.dbo.syslocks l,
                                          master.dbo.spt_values v1,
                                          master.dbo.spt_values v2,
                                          master.dbo.syslogins x,
                                          master.dbo.sysprocesses p
                                          WHERE     l.type = v1.number
                                          AND v1.type = 'L'
                                          AND (l.context + 2049) = v2.number
                                          AND v2.type = 'L2'
                                          AND p.spid = l.spid
                                          AND p.suid *= x.suid
                                          ORDER BY l.fid,
                                           l.spid,
                                           l.dbid,
                                           l.id,
                                           v1.name,
                                           l.page,
                                           l.row";

                        command.CommandText = sql;

                        IDataReader reader = command.ExecuteReader();

                        DataTable _lockTable;
                        if (locksBrowserControl.MainGrid.DataSource == null)
                        {
                            _lockTable = new DataTable();
                        }
                        else
                        {
                            _lockTable = (DataTable)locksBrowserControl.MainGrid.DataSource;
                        }

                        _lockTable.Clear();
                        _lockTable.Load((IDataReader)reader);
                        reader.Close();

                        locksBrowserControl.MainGrid.DataSource = _lockTable;
                    }
                }
                locksBrowserControl.MainView.FocusedRowHandle = rowHandle;
            }
            finally
            {
                locksBrowserControl.MainView.EndDataUpdate();
            }

            // Expands groups and best-fits columns once, after the first load, as the other three
            // tabs do.
            if (_locksFirstRun)
            {
                locksBrowserControl.MainView.ExpandAllGroups();
                locksBrowserControl.MainView.BestFitColumns();
                _locksFirstRun = false;
            }
        }

    }
}
