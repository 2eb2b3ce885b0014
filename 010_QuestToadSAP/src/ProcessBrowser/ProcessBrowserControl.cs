/*
 * Shows the server processes and locks of one or more open Sybase connections in two grids and
 * refreshes them on a timer. Checking a connection in the toolbar list opens a separate monitor
 * connection for it, stored in a dictionary that every query, kill and SQL-text request goes
 * through. Each tick runs the process query and sp_lock on every monitor connection, builds fresh
 * snapshot tables, and merges them into the bound grid so unchanged rows stay in place. Connection
 * events from the notification manager keep the list in step with the connections that are open,
 * and monitoring is switched off once no connection is checked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Selection;
using DevExpress.XtraSplashScreen;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.Editor;
using Quest.Toad.Exceptions;
using Quest.Toad.Grid;
using Quest.Toad.Gui;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Notification;
using Quest.Toad.Plugin;
using Quest.Toad.Util;
using Sybase.Data.AseClient;

namespace Quest.Toad.SAP.ProcessBrowser
{
	public class ProcessBrowserControl : BaseUserImageListControl, IConnectionEventSink
	{
		public ProcessBrowserControl()
		{
			// The designer setup must run first, because every line below writes to controls it
			// creates.
			this.InitializeComponent();
			NotificationManager.AddSubscriber(this);
			this.MonitoringEnabled = false;
			// This is the same "off" button state that bbEnable_ItemClick and
			// ConnectionClosingHandler restore when monitoring stops.
			this.bbEnable.ImageIndex = 0x15;
			this.bbRefresh.Enabled = false;
			this.seInterval.MinValue = 0m;
			this.seInterval.MaxValue = 500m;
			// The designer sets this value to the string "5". It is replaced with a decimal
			// because the tick handler and EnableMonitoring unbox it with a (decimal) cast, and
			// that cast throws on a boxed string.
			this.beInterval.EditValue = 5m;
			this._timer.Tick += this._timer_Tick;
			this.ccbeConnection.Items.ListChanged += this.Items_ListChanged;
			var connections = ConnectionHierarchy.Instance.Connections;
			// Only connected Sybase connections that use the Sybase provider are listed. Only the
			// application's current connection starts checked, so at most that one is monitored
			// when Load switches monitoring on.
			foreach (Quest.Toad.Db.Connection connection in from x in connections
			where x is SybaseConnection && x.Provider is SybaseProvider && x.Connected
			select x)
			{
				CheckedListBoxItem checkedListBoxItem = new CheckedListBoxItem(connection, connection.Name);
				if (Global.CurrentConnection.Equals(connection))
				{
					checkedListBoxItem.CheckState = CheckState.Checked;
				}
				this.ccbeConnection.Items.Add(checkedListBoxItem);
				// The displayed text is refreshed after each add, so it ends up as the
				// separator-joined names of the checked items. It stays empty when no current
				// connection was found.
				this.beConnection.EditValue = this.ccbeConnection.GetCheckedItems();
			}
		}

		public void ConnectionCreatedHandler(object sender, ConnectionEventArgs e)
		{
		}

		/// <summary>
		/// Adds a newly seen Sybase connection to the list unchecked, so nothing is monitored until
		/// the user checks it. The indexer lookup by connection returns null when the item is
		/// absent, which prevents duplicates.
		/// </summary>
		public void ConnectionChangedHandler(object sender, ConnectionEventArgs e)
		{
			if (e.Connection is SybaseConnection && e.Connection.Provider is SybaseProvider && this.ccbeConnection.Items[e.Connection] == null)
			{
				CheckedListBoxItem connectionItem = new CheckedListBoxItem(e.Connection, e.Connection.Name);
				this.ccbeConnection.Items.Add(connectionItem);
			}
		}

		public void ConnectionClosingHandler(object sender, ConnectionClosingEventArgs e)
		{
			// The monitor connection is closed before the list item is removed. If this ran after
			// the removal, the item could no longer be found by its connection.
			if (e.Connection is SybaseConnection && e.Connection.Provider is SybaseProvider && this.ccbeConnection.Items[e.Connection] != null)
			{
				this.RemoveConnectionFromMonitoring((SybaseConnection)e.Connection);
				this.ccbeConnection.Items.Remove(this.ccbeConnection.Items[e.Connection]);
				string checkedItems = (string)this.ccbeConnection.GetCheckedItems();
				this.beConnection.EditValue = checkedItems;
				// With no checked connection left, the toggle state is reset and the grid is
				// cleared, as if the user had pressed Disable.
				if (string.IsNullOrEmpty(checkedItems))
				{
					this.MonitoringEnabled = false;
					this.bbEnable.ImageIndex = 0x15;
					this.bbRefresh.Enabled = false;
					this.DisableMonitoring();
				}
			}
		}

		public void ConnectionClosedHandler(object sender, ConnectionEventArgs e)
		{
		}

		public void ReleaseConnectionLocksHandler(object sender, ConnectionEventArgs e)
		{
		}

		public bool MonitoringEnabled { get; set; }

		public virtual string CommandText(SybaseConnection connection)
		{
			if (connection.Version < new DatabaseVersion(12, 5, 0))
			{
				return "select {connectionname} as Connection, @@servername as \"Server name\", sp.spid as SPID, sl.name as Login, db_name(sp.dbid) as \"Database name\", sp.hostname as \"Host name\", sp.program_name as \"Program name\", sp.status as Status, sp.cmd as Command, (convert(float, sp.cpu)*(@@timeticks/convert(float,1000000))) as CPU, sp.physical_io as \"Physical IO\", sp.memusage as \"Memory usage\", sp.blocked as Blocked from master.dbo.sysprocesses sp, master.dbo.syslogins sl where sp.suid *= sl.suid";
			}
			return "select {connectionname} as Connection, @@servername as \"Server name\", sp.spid as SPID, sl.name as Login, db_name(sp.dbid) as \"Database name\", sp.loggedindatetime as \"Logged in datetime\", sp.hostname as \"Host name\", sp.ipaddr as \"IP address\", sp.program_name as \"Program name\", sp.status as Status, sp.cmd as Command, (convert(float, sp.cpu)*(@@timeticks/convert(float,1000000))) as CPU, sp.physical_io as \"Physical IO\", sp.memusage as \"Memory usage\", sp.blocked as Blocked from master.dbo.sysprocesses sp, master.dbo.syslogins sl where sp.suid *= sl.suid";
		}

		public string LockCommandText
		{
			get
			{
				return "exec sp_lock";
			}
		}

		/// <summary>
		/// This holds the latest process snapshot built by InternalExecute, keyed on Connection
		/// plus SPID. Execute merges it into the grid.
		/// </summary>
		public virtual DataTable Data { get; set; }

		public virtual DataTable LockData { get; set; }

		/// <summary>
		/// Monitoring can only be switched on when at least one connection is checked, but it can
		/// always be switched off. Load calls this with a null event argument, and that is fine
		/// because the argument is never read.
		/// </summary>
		private void bbEnable_ItemClick(object sender, ItemClickEventArgs e)
		{
			string checkedItems = (string)this.ccbeConnection.GetCheckedItems();
			if (!this.MonitoringEnabled && string.IsNullOrEmpty(checkedItems))
			{
				return;
			}
			this.MonitoringEnabled = !this.MonitoringEnabled;
			if (this.MonitoringEnabled)
			{
				this.bbEnable.ImageIndex = 0x13;
				this.bbEnable.Hint = Global.GetString("Disable Monitoring");
				this.bbRefresh.Enabled = true;
				this.EnableMonitoring();
                return;
			}
			this.bbEnable.ImageIndex = 0x15;
			this.bbEnable.Hint = Global.GetString("Enable Monitoring");
			this.bbRefresh.Enabled = false;
			this.DisableMonitoring();
		}

		private void barButtonItem1_ItemClick(object sender, ItemClickEventArgs e)
		{
			this.Clear();
		}

        private void _timer_Tick(object sender, EventArgs e)
        {
            // The timer is stopped while the queries run, so a slow round trip cannot queue
            // overlapping ticks. It is restarted only afterwards, with the interval as it is at
            // that moment; for example, 5 seconds becomes 5000 ms. An interval of 0 leaves the
            // timer stopped.
            _timer.Enabled = false;
            InternalExecute();
            int intervalMs = (int)((decimal)beInterval.EditValue * 1000m);
            if (MonitoringEnabled && intervalMs > 0)
            {
                _timer.Interval = intervalMs;
                _timer.Enabled = true;
            }
        }

        private void bbRefresh_ItemClick(object sender, ItemClickEventArgs e)
        {
            // A manual refresh goes through the same path as a tick, so it also restarts the timer
            // when monitoring is on and the interval is positive.
            _timer_Tick(sender, EventArgs.Empty);
        }

        private void Items_ListChanged(object sender, ListChangedEventArgs e)
        {
            // ItemChanged is raised when a check box in the list is toggled. Checking opens a
            // monitor connection and unchecking closes it, even while monitoring is off;
            // EnableMonitoring skips connections that are already present.
            if (e.ListChangedType.Equals(ListChangedType.ItemChanged))
            {
                CheckedListBoxItem item = ccbeConnection.Items[e.NewIndex];
                if (item.CheckState.Equals(CheckState.Checked))
                {
                    AddConnectionToMonitoring((SybaseConnection)item.Value);
                    return;
                }
                RemoveConnectionFromMonitoring((SybaseConnection)item.Value);
            }
        }

        private void SybaseConnectionToolWindow_Load(object sender, EventArgs e)
		{
			this.bbSettings.DropDownControl = this.SettingsControl;
			// When a checked connection already exists at load time, monitoring is switched on and
			// one query runs at once, instead of waiting a full interval.
			if (!string.IsNullOrEmpty(this.ccbeConnection.GetCheckedItems().ToString()))
			{
				this.bbEnable_ItemClick(this, null);
				this._timer_Tick(this, EventArgs.Empty);
			}
			// This restores the process grid layout that Dispose saved to the same file.
			if (File.Exists(this._layoutFile))
			{
				this.resultGridView.RestoreLayoutFromXml(this._layoutFile);
			}
		}

        private void ceHighlight_CheckedChanged(object sender, EventArgs e)
        {
            cpuPanel.Enabled = ceHighlight.Checked;
        }

        /// <summary>
        /// CPU values from Minimum to Maximum of the threshold range turn the row yellow, and
        /// values above Maximum turn it red. With the designer range of 50–80, a CPU of 65 is
        /// yellow, 90 is red and 30 keeps the default colour.
        /// </summary>
        private void resultGridView_RowStyle(object sender, RowStyleEventArgs e)
        {
            if (ceHighlight.Checked)
            {
                e.HighPriority = true;
                decimal cpu = Convert.ToDecimal(resultGridView.GetRowCellValue(e.RowHandle, "CPU"));
                if (cpu >= (decimal)cpuThreshold.Value.Minimum && cpu <= (decimal)cpuThreshold.Value.Maximum)
                {
                    e.Appearance.BackColor = Color.Yellow;
                }
                if (cpu > (decimal)cpuThreshold.Value.Maximum)
                {
                    e.Appearance.BackColor = Color.Red;
                }
            }
        }

        private void resultGridView_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            // The row menu is rebuilt for the focused row. The forced kill is offered unless that
            // row's server version is below 16.0. DatabaseVersionIsLower returns false when the
            // name is not monitored, so the item is shown in that case.
            if (e.MenuType == GridMenuType.Row)
            {
                string connectionName = (string)resultGridView.GetRowCellValue(resultGridView.FocusedRowHandle, "Connection");
                e.Menu.Items.Clear();
                DXMenuItem killItem = new DXMenuItem("Kill Process", KillProcess, Global.ImageList.Images[152]);
                e.Menu.Items.Add(killItem);
                if (!DatabaseVersionIsLower(connectionName, "16.0"))
                {
                    DXMenuItem killWithForceItem = new DXMenuItem("Kill Process with force", KillProcess, Global.ImageList.Images[152]);
                    e.Menu.Items.Add(killWithForceItem);
                }
                DXMenuItem openSqlItem = new DXMenuItem("Open SQL In Editor", SendSQLToEditor, Global.ImageList.Images[278]);
                e.Menu.Items.Add(openSqlItem);
            }
        }

        /// <summary>
        /// Both kill menu items share this handler, and the caption decides whether "with force" is
        /// used. The command runs on the monitor connection whose name matches the focused row's
        /// Connection cell, and only after the user confirms.
        /// </summary>
        private void KillProcess(object sender, EventArgs e)
        {
            int spid = Convert.ToInt32(resultGridView.GetRowCellValue(resultGridView.FocusedRowHandle, "SPID"));
            string connectionName = (string)resultGridView.GetRowCellValue(resultGridView.FocusedRowHandle, "Connection");
            string confirmMessage = Global.GetString("Are you sure you would like to kill process ({0})?");
            string killCommand = Global.GetString("kill {0}");
            DXMenuItem dXMenuItem = sender as DXMenuItem;
            if (dXMenuItem != null && dXMenuItem.Caption.Equals("Kill Process with force"))
            {
                confirmMessage = Global.GetString("Are you sure you would like to kill process ({0}) with force?");
                killCommand = Global.GetString("kill {0} with force");
            }
            if (ConfirmationForm.Show(Confirmations.ToadSAP225, ConfirmationButtons.YesNo, Global.ApplicationTitle, string.Format(confirmMessage, spid), Global.GetString("Don't show dialog in future")).Equals(DialogResult.Yes))
            {
                ExecuteNonQueryOnConnection(connectionName, string.Format(killCommand, spid));
            }
        }

        private void SendSQLToEditor(object sender, EventArgs e)
        {
            int spid = Convert.ToInt32(resultGridView.GetRowCellValue(resultGridView.FocusedRowHandle, "SPID"));
            string connectionName = (string)resultGridView.GetRowCellValue(resultGridView.FocusedRowHandle, "Connection");
            // The SQL text comes back as an info message rather than a result set, so
            // DBCCSQLToEditor is attached for just this call.
            ExecuteNonQueryOnConnection(connectionName, string.Format("dbcc sqltext({0})", spid), DBCCSQLToEditor);
        }

        /// <summary>
        /// Only messages that start with "SQL Text:" open an editor. The sender is the monitor
        /// connection, which is mapped back to its Sybase connection. The editor is given that
        /// connection only when it differs from the application's current one.
        /// </summary>
        private void DBCCSQLToEditor(object sender, AseInfoMessageEventArgs e)
		{
			if (e.Message.StartsWith("SQL Text:"))
			{
				EditorForm editorForm = new EditorForm();
				editorForm.ReceiveSql(e.Message.Replace("SQL Text:", ""));
				SybaseConnection connection = this.FindSybaseConnection((IDbConnection)sender);
				if (connection != null && !Global.CurrentConnection.Equals(connection))
				{
					editorForm.SetConnection(connection);
				}
				Global.MainForm.AddDocument(editorForm);
			}
		}

		protected virtual PopupControlContainer SettingsControl
		{
			get
			{
				return this.settingsPopup;
			}
		}

		/// <summary>
		/// Only the rows of the bound table are removed; its columns and key stay. The next Execute
		/// therefore still takes the merge path into this same table.
		/// </summary>
		protected virtual void Clear()
		{
			DataTable processTable = (DataTable)this.resultGrid.DataSource;
			if (processTable != null)
			{
				this.resultGridView.BeginUpdate();
				try
				{
					processTable.Clear();
				}
				finally
				{
					this.resultGridView.EndUpdate();
				}
			}
		}

		/// <summary>
		/// The first call binds the snapshot directly. Later calls merge it into the bound table by
		/// primary key, then delete rows missing from the snapshot. For example, if the grid holds
		/// SPIDs 10 and 11, a snapshot of 11 and 12 updates 11, adds 12 and drops 10. Both views
		/// are wrapped in Begin/EndUpdate so they repaint once.
		/// </summary>
		protected virtual void Execute()
		{
			this.resultGridView.BeginUpdate();
			this.locksGridView.BeginUpdate();
            try
            {
                if (resultGrid.DataSource != null)
                {
                    DataTable processTable = (DataTable)resultGrid.DataSource;
                    processTable.Merge(Data);
                    foreach (DataRow row in processTable.Rows)
                    {
                        if (row.RowState != DataRowState.Deleted && (!Data.PrimaryKey.Any() || Data.Rows.Find(new object[]
                        {
                row["Connection"],
                row["SPID"]
                        }) == null))
                        {
                            row.Delete();
                        }
                    }
                    // AcceptChanges removes the rows marked as deleted. Without it they would
                    // remain in the table in the Deleted state.
                    processTable.AcceptChanges();
                }
                else
                {
                    resultGrid.DataSource = Data;
                }
                resultGridView.RefreshData();
                locksGrid.DataSource = LockData;
                locksGridView.RefreshData();
                // This column only exists for servers of version 12.5 and later, so its presence
                // is checked before the format is applied.
                if (resultGridView.Columns != null && resultGridView.Columns["Logged in datetime"] != null)
                {
                    resultGridView.Columns["Logged in datetime"].DisplayFormat.FormatType = FormatType.DateTime;
                    resultGridView.Columns["Logged in datetime"].DisplayFormat.FormatString = GridSettings.Instance.DateTimeFormat; ;
                }
            }
            finally
			{
				this.resultGridView.EndUpdate();
				this.locksGridView.EndUpdate();
			}
			this.resultGridView.ExpandAllGroups();
			this.locksGridView.ExpandAllGroups();
			this.resultGridView.BestFitColumns();
			this.locksGridView.BestFitColumns();
		}

		/// <summary>
		/// Opens a monitor connection for each checked connection that does not have one yet. If
		/// the open fails, the connection object is still stored, and InternalExecute reopens
		/// closed ones on the next tick. The timer starts, and the interval editor locks, only when
		/// the interval is positive.
		/// </summary>
		private void EnableMonitoring()
		{
            foreach (CheckedListBoxItem checkedListBoxItem in ccbeConnection.Items)
            {
                if (checkedListBoxItem.CheckState.Equals(CheckState.Checked) && !_monitorConnections.ContainsKey((SybaseConnection)checkedListBoxItem.Value))
                {
                    SybaseConnection sybaseConnection = (SybaseConnection)checkedListBoxItem.Value;
                    IDbConnection dbConnection = sybaseConnection.CreateMonitorConnection();
                    try
                    {
                        dbConnection.Open();
                        try
                        {
                            using (IDbCommand dbCommand = dbConnection.CreateCommand())
                            {
                                // A failure of this dbcc command is ignored, so monitoring
                                // continues without it.
                                dbCommand.CommandText = "dbcc traceon(3604)";
                                dbCommand.ExecuteNonQuery();
                            }
                        }
                        catch
                        {
                        }
                    }
                    catch
                    {
                        if (dbConnection.State.Equals(ConnectionState.Open))
                        {
                            dbConnection.Close();
                        }
                    }
                    _monitorConnections.Add(sybaseConnection, dbConnection);
                }
            }
            int intervalMs = (int)((decimal)beInterval.EditValue * 1000m);
            if (intervalMs > 0)
            {
                _timer.Interval = intervalMs;
                _timer.Enabled = true;
                beInterval.Enabled = false;
                resultGrid.Enabled = true;
            }
        }

        /// <summary>
        /// Every monitor connection is closed and forgotten, the timer stops and the grid is
        /// emptied. This is also called from Dispose.
        /// </summary>
        private void DisableMonitoring()
        {
            foreach (KeyValuePair<SybaseConnection, IDbConnection> keyValuePair in _monitorConnections)
            {
                IDbConnection monitorConnection = keyValuePair.Value;
                if (monitorConnection.State.Equals(ConnectionState.Open))
                {
                    monitorConnection.Close();
                }
            }
            _monitorConnections.Clear();
            _timer.Enabled = false;
            beInterval.Enabled = true;
            resultGrid.Enabled = false;
            Clear();
        }

        private void RemoveConnectionFromMonitoring(SybaseConnection connection)
        {
            if (_monitorConnections.ContainsKey(connection))
            {
                IDbConnection dbConnection = _monitorConnections[connection];
                if (dbConnection.State.Equals(ConnectionState.Open))
                {
                    dbConnection.Close();
                }
                _monitorConnections.Remove(connection);
            }
        }

        /// <summary>
        /// Unlike EnableMonitoring, this stores the connection only when opening succeeds. A
        /// DatabaseException is reported through the plugin and the connection is closed; other
        /// exceptions propagate to the list event.
        /// </summary>
        private void AddConnectionToMonitoring(SybaseConnection connection)
        {
            if (!_monitorConnections.ContainsKey(connection) && connection.Provider is SybaseProvider)
            {
                IDbConnection dbConnection = null;
                try
                {
                    dbConnection = connection.CreateMonitorConnection();
                    dbConnection.Open();
                    try
                    {
                        using (IDbCommand dbCommand = dbConnection.CreateCommand())
                        {
                            dbCommand.CommandText = "dbcc traceon(3604)";
                            dbCommand.ExecuteNonQuery();
                        }
                    }
                    catch
                    {
                    }
                    _monitorConnections.Add(connection, dbConnection);
                }
                catch (DatabaseException t)
                {
                    Plugin.Plugin.Exception(this, t);
                    if (dbConnection != null && dbConnection.State.Equals(ConnectionState.Open))
                    {
                        dbConnection.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Builds new process and lock tables from every monitor connection, then hands them to
        /// Execute. Connections are deduplicated by name, so two entries with the same name are
        /// queried only once. The rows of all queried servers accumulate in the same two tables
        /// through successive Load calls.
        /// </summary>
        private void InternalExecute()
        {
            DataTable processTable = new DataTable();
            DataTable lockTable = new DataTable();
            List<string> visitedNames = new List<string>();
            foreach (KeyValuePair<SybaseConnection, IDbConnection> keyValuePair in _monitorConnections)
            {
                if (!visitedNames.Contains(keyValuePair.Key.Name))
                {
                    visitedNames.Add(keyValuePair.Key.Name);
                    if (!string.IsNullOrEmpty(CommandText(keyValuePair.Key)))
                    {
                        IDbConnection monitorConnection = keyValuePair.Value;
                        if (monitorConnection.State == ConnectionState.Closed)
                        {
                            monitorConnection.Open();
                        }
                        IDbCommand dbCommand = monitorConnection.CreateCommand();
                        // The connection name is inserted as a quoted SQL literal with its single
                        // quotes doubled; for example, dev's box becomes 'dev''s box'. A null name
                        // becomes an empty literal.
                        dbCommand.CommandText = CommandText(keyValuePair.Key).Replace("{connectionname}", "'" + (keyValuePair.Key.Name ?? string.Empty).Replace("'", "''") + "'");
                        IDataReader processReader = dbCommand.ExecuteReader();
                        processTable.BeginLoadData();
                        try
                        {
                            processTable.Load(processReader);
                            // Column 0 is the Connection literal. Its length is fixed at 250 so
                            // that names from other connections fit when later loads append rows.
                            processTable.Columns[0].MaxLength = 250;
                        }
                        finally
                        {
                            processTable.Constraints.Clear();
                            processTable.EndLoadData();
                        }
                    }
                    if (!string.IsNullOrEmpty(LockCommandText))
                    {
                        IDbConnection monitorConnection = keyValuePair.Value;
                        IDbCommand lockCommand = monitorConnection.CreateCommand();
                        lockCommand.CommandText = LockCommandText;
                        IDataReader lockReader = lockCommand.ExecuteReader();
                        lockTable.BeginLoadData();
                        try
                        {
                            lockTable.Load(lockReader);
                        }
                        finally
                        {
                            lockTable.Constraints.Clear();
                            lockTable.EndLoadData();
                        }
                    }
                }
            }
            visitedNames = null;
            // The Connection plus SPID key lets Execute match rows between snapshots, so each pair
            // must be unique across all queried servers.
            processTable.PrimaryKey = new DataColumn[]
            {
                processTable.Columns["Connection"],
                processTable.Columns["SPID"]
            };
            Data = processTable;
            LockData = lockTable;
            Execute();
        }

		protected void ExecuteNonQueryOnConnection(string connectionName, string sql)
		{
			this.ExecuteNonQueryOnConnection(connectionName, sql, null);
		}

		/// <summary>
		/// The statement runs on every monitor connection whose name matches, ignoring case. The
		/// info-message handler is detached in finally, so a failing command does not leave it
		/// attached to the connection for later queries.
		/// </summary>
		protected void ExecuteNonQueryOnConnection(string connectionName, string sql, AseInfoMessageEventHandler infoEvent)
		{
			foreach (KeyValuePair<SybaseConnection, IDbConnection> keyValuePair in this._monitorConnections)
			{
				SybaseConnection key = keyValuePair.Key;
				if (key.Name.Equals(connectionName, StringComparison.InvariantCultureIgnoreCase))
				{
					IDbConnection monitorConnection = keyValuePair.Value;
					if (infoEvent != null)
					{
						((AseConnection)monitorConnection).InfoMessage += infoEvent;
					}
					try
					{
						IDbCommand dbCommand = monitorConnection.CreateCommand();
						dbCommand.CommandText = sql;
						dbCommand.ExecuteNonQuery();
					}
					finally
					{
						if (infoEvent != null)
						{
							((AseConnection)monitorConnection).InfoMessage -= infoEvent;
						}
					}
				}
			}
		}

		/// <summary>
		/// This is a reverse lookup from a monitor connection to the Sybase connection that owns
		/// it. It returns null for connections that are not monitored.
		/// </summary>
		protected SybaseConnection FindSybaseConnection(IDbConnection connection)
		{
			if (this._monitorConnections.ContainsValue(connection))
			{
                return (from item in _monitorConnections
                        where item.Value.Equals(connection)
                        select item.Key).FirstOrDefault();
			}
			return null;
		}

		/// <summary>
		/// Uses the first monitored connection whose name matches exactly, compared
		/// case-sensitively. It returns false when none matches.
		/// </summary>
		protected bool DatabaseVersionIsLower(string connectionName, string version)
		{
			bool isLower = false;
			foreach (KeyValuePair<SybaseConnection, IDbConnection> keyValuePair in this._monitorConnections)
			{
				SybaseConnection key = keyValuePair.Key;
				if (key.Name.Equals(connectionName))
				{
					isLower = (key.Version < new DatabaseVersion(version));
					break;
				}
			}
			return isLower;
		}

		/// <summary>
		/// Monitoring is stopped first so the monitor connections are closed, and then the grid
		/// layout is written back for Load to restore.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			this.DisableMonitoring();
			this.resultGridView.SaveLayoutToXml(this._layoutFile);
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates and wires the toolbar, the settings popup with the CPU threshold, and the two
		/// tab pages holding the process and lock grids. It also hooks the button, row-style, menu
		/// and Load handlers that drive the control.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(ProcessBrowserControl));
			this.barManager1 = new BarManager(this.components);
			this.mainBar = new Bar();
			this.beConnection = new BarEditItem();
			this.ccbeConnection = new RepositoryItemCheckedComboBoxEdit();
			this.beInterval = new BarEditItem();
			this.seInterval = new RepositoryItemSpinEdit();
			this.bbRefresh = new BarButtonItem();
			this.bbEnable = new BarButtonItem();
			this.bbClear = new BarButtonItem();
			this.bbSettings = new BarButtonItem();
			this.barDockControlTop = new BarDockControl();
			this.barDockControlBottom = new BarDockControl();
			this.barDockControlLeft = new BarDockControl();
			this.barDockControlRight = new BarDockControl();
			this.barEditItem1 = new BarEditItem();
			this.repositoryItemTextEdit1 = new RepositoryItemTextEdit();
			this.barEditItem3 = new BarEditItem();
			this.repositoryItemTextEdit2 = new RepositoryItemTextEdit();
			this.ceConnection = new BarEditItem();
			this.repositoryItemCheckedComboBoxEdit1 = new RepositoryItemCheckedComboBoxEdit();
			this.repositoryItemPopupContainerEdit1 = new RepositoryItemPopupContainerEdit();
			this.repositoryItemRangeTrackBar1 = new RepositoryItemRangeTrackBar();
			this.repositoryItemPopupContainerEdit2 = new RepositoryItemPopupContainerEdit();
			this.barEditItem2 = new BarEditItem();
			this.barEditItem4 = new BarEditItem();
			this.barEditItem5 = new BarEditItem();
			this.settingsPopup = new PopupControlContainer(this.components);
			this.cpuPanel = new PanelControl();
			this.cpuThreshold = new ThresholdControl();
			this.labelControl1 = new LabelControl();
			this.ceHighlight = new CheckEdit();
			this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
			this.sessionTabPage = new DevExpress.XtraTab.XtraTabPage();
			this.resultGrid = new GridControl();
			this.resultGridView = new GridView();
			this.gridView2 = new GridView();
			this.lockTabPage = new DevExpress.XtraTab.XtraTabPage();
			this.locksGrid = new GridControl();
			this.locksGridView = new GridView();
			this.gridView3 = new GridView();
			((ISupportInitialize)this.barManager1).BeginInit();
			((ISupportInitialize)this.ccbeConnection).BeginInit();
			((ISupportInitialize)this.seInterval).BeginInit();
			((ISupportInitialize)this.repositoryItemTextEdit1).BeginInit();
			((ISupportInitialize)this.repositoryItemTextEdit2).BeginInit();
			((ISupportInitialize)this.repositoryItemCheckedComboBoxEdit1).BeginInit();
			((ISupportInitialize)this.repositoryItemPopupContainerEdit1).BeginInit();
			((ISupportInitialize)this.repositoryItemRangeTrackBar1).BeginInit();
			((ISupportInitialize)this.repositoryItemPopupContainerEdit2).BeginInit();
			((ISupportInitialize)this.settingsPopup).BeginInit();
			this.settingsPopup.SuspendLayout();
			((ISupportInitialize)this.cpuPanel).BeginInit();
			this.cpuPanel.SuspendLayout();
			((ISupportInitialize)this.cpuThreshold).BeginInit();
			((ISupportInitialize)this.cpuThreshold.Properties).BeginInit();
			((ISupportInitialize)this.ceHighlight.Properties).BeginInit();
			((ISupportInitialize)this.xtraTabControl1).BeginInit();
			this.xtraTabControl1.SuspendLayout();
			this.sessionTabPage.SuspendLayout();
			((ISupportInitialize)this.resultGrid).BeginInit();
			((ISupportInitialize)this.resultGridView).BeginInit();
			((ISupportInitialize)this.gridView2).BeginInit();
			this.lockTabPage.SuspendLayout();
			((ISupportInitialize)this.locksGrid).BeginInit();
			((ISupportInitialize)this.locksGridView).BeginInit();
			((ISupportInitialize)this.gridView3).BeginInit();
			base.SuspendLayout();
			this.barManager1.AllowCustomization = false;
			this.barManager1.Bars.AddRange(new Bar[]
			{
				this.mainBar
			});
			this.barManager1.DockControls.Add(this.barDockControlTop);
			this.barManager1.DockControls.Add(this.barDockControlBottom);
			this.barManager1.DockControls.Add(this.barDockControlLeft);
			this.barManager1.DockControls.Add(this.barDockControlRight);
			this.barManager1.Form = this;
			this.globalImageListManager.SetGlobalImages(this.barManager1, new string[]
			{
				"Images"
			});
			this.barManager1.Items.AddRange(new BarItem[]
			{
				this.beConnection,
				this.bbEnable,
				this.bbClear,
				this.beInterval,
				this.bbRefresh,
				this.barEditItem1,
				this.bbSettings,
				this.barEditItem3,
				this.ceConnection
			});
			this.barManager1.MainMenu = this.mainBar;
			this.barManager1.MaxItemId = 12;
			this.barManager1.RepositoryItems.AddRange(new RepositoryItem[]
			{
				this.ccbeConnection,
				this.seInterval,
				this.repositoryItemPopupContainerEdit1,
				this.repositoryItemRangeTrackBar1,
				this.repositoryItemTextEdit1,
				this.repositoryItemPopupContainerEdit2,
				this.repositoryItemTextEdit2,
				this.repositoryItemCheckedComboBoxEdit1
			});
			this.mainBar.BarName = "Main";
			this.mainBar.CanDockStyle = BarCanDockStyle.Top;
			this.mainBar.DockCol = 0;
			this.mainBar.DockRow = 0;
			this.mainBar.DockStyle = BarDockStyle.Top;
			this.mainBar.LinksPersistInfo.AddRange(new LinkPersistInfo[]
			{
				new LinkPersistInfo(BarLinkUserDefines.PaintStyle, this.beConnection, "", true, true, true, 0, null, BarItemPaintStyle.Standard),
				new LinkPersistInfo(BarLinkUserDefines.PaintStyle, this.beInterval, BarItemPaintStyle.Caption),
				new LinkPersistInfo(BarLinkUserDefines.PaintStyle, this.bbRefresh, BarItemPaintStyle.Standard),
				new LinkPersistInfo(this.bbEnable, true),
				new LinkPersistInfo(this.bbClear, true),
				new LinkPersistInfo(this.bbSettings, true)
			});
			this.mainBar.OptionsBar.AllowQuickCustomization = false;
			this.mainBar.OptionsBar.DrawDragBorder = false;
			this.mainBar.OptionsBar.UseWholeRow = true;
			componentResourceManager.ApplyResources(this.mainBar, "mainBar");
			this.beConnection.Edit = this.ccbeConnection;
			componentResourceManager.ApplyResources(this.beConnection, "beConnection");
			this.beConnection.Id = 0;
			this.beConnection.Name = "beConnection";
			componentResourceManager.ApplyResources(this.ccbeConnection, "ccbeConnection");
			this.ccbeConnection.Buttons.AddRange(new EditorButton[]
			{
				new EditorButton((ButtonPredefines)componentResourceManager.GetObject("ccbeConnection.Buttons"))
			});
			this.ccbeConnection.Name = "ccbeConnection";
			this.ccbeConnection.SelectAllItemVisible = false;
			this.ccbeConnection.ShowButtons = false;
			this.ccbeConnection.ShowPopupCloseButton = false;
			this.ccbeConnection.SeparatorChar = ';';
			componentResourceManager.ApplyResources(this.beInterval, "beInterval");
			this.beInterval.Edit = this.seInterval;
			this.beInterval.EditValue = "5";
			this.beInterval.Id = 3;
			this.beInterval.Name = "beInterval";
			componentResourceManager.ApplyResources(this.seInterval, "seInterval");
			this.seInterval.Buttons.AddRange(new EditorButton[]
			{
				new EditorButton()
			});
			this.seInterval.IsFloatValue = false;
			this.seInterval.Mask.EditMask = componentResourceManager.GetString("seInterval.Mask.EditMask");
			this.seInterval.Name = "seInterval";
			componentResourceManager.ApplyResources(this.bbRefresh, "bbRefresh");
			this.bbRefresh.Enabled = false;
			this.bbRefresh.Id = 4;
			this.bbRefresh.ImageIndex = 12;
			this.bbRefresh.Name = "bbRefresh";
			this.bbRefresh.ItemClick += this.bbRefresh_ItemClick;
			componentResourceManager.ApplyResources(this.bbEnable, "bbEnable");
			this.bbEnable.Id = 1;
			this.bbEnable.ImageIndex = 21;
			this.bbEnable.Name = "bbEnable";
			this.bbEnable.ItemClick += this.bbEnable_ItemClick;
			this.bbClear.Alignment = BarItemLinkAlignment.Right;
			componentResourceManager.ApplyResources(this.bbClear, "bbClear");
			this.bbClear.Id = 2;
			this.bbClear.ImageIndex = 0x279;
			this.bbClear.Name = "bbClear";
			this.bbClear.ItemClick += this.barButtonItem1_ItemClick;
			this.bbSettings.ActAsDropDown = true;
			this.bbSettings.Alignment = BarItemLinkAlignment.Right;
			this.bbSettings.ButtonStyle = BarButtonStyle.DropDown;
			componentResourceManager.ApplyResources(this.bbSettings, "bbSettings");
			this.bbSettings.Id = 8;
			this.bbSettings.ImageIndex = 13;
			this.bbSettings.Name = "bbSettings";
			this.barDockControlTop.CausesValidation = false;
			componentResourceManager.ApplyResources(this.barDockControlTop, "barDockControlTop");
			this.helpTopicProvider.SetHelpFile(this.barDockControlTop, "");
			this.helpTopicProvider.SetHelpTopic(this.barDockControlTop, "");
			this.barDockControlBottom.CausesValidation = false;
			componentResourceManager.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
			this.helpTopicProvider.SetHelpFile(this.barDockControlBottom, "");
			this.helpTopicProvider.SetHelpTopic(this.barDockControlBottom, "");
			this.barDockControlLeft.CausesValidation = false;
			componentResourceManager.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
			this.helpTopicProvider.SetHelpFile(this.barDockControlLeft, "");
			this.helpTopicProvider.SetHelpTopic(this.barDockControlLeft, "");
			this.barDockControlRight.CausesValidation = false;
			componentResourceManager.ApplyResources(this.barDockControlRight, "barDockControlRight");
			this.helpTopicProvider.SetHelpFile(this.barDockControlRight, "");
			this.helpTopicProvider.SetHelpTopic(this.barDockControlRight, "");
			componentResourceManager.ApplyResources(this.barEditItem1, "barEditItem1");
			this.barEditItem1.Edit = this.repositoryItemTextEdit1;
			this.barEditItem1.Id = 7;
			this.barEditItem1.Name = "barEditItem1";
			componentResourceManager.ApplyResources(this.repositoryItemTextEdit1, "repositoryItemTextEdit1");
			this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
			componentResourceManager.ApplyResources(this.barEditItem3, "barEditItem3");
			this.barEditItem3.Edit = this.repositoryItemTextEdit2;
			this.barEditItem3.Id = 10;
			this.barEditItem3.Name = "barEditItem3";
			componentResourceManager.ApplyResources(this.repositoryItemTextEdit2, "repositoryItemTextEdit2");
			this.repositoryItemTextEdit2.Name = "repositoryItemTextEdit2";
			componentResourceManager.ApplyResources(this.ceConnection, "ceConnection");
			this.ceConnection.Edit = this.repositoryItemCheckedComboBoxEdit1;
			this.ceConnection.Id = 11;
			this.ceConnection.Name = "ceConnection";
			componentResourceManager.ApplyResources(this.repositoryItemCheckedComboBoxEdit1, "repositoryItemCheckedComboBoxEdit1");
			this.repositoryItemCheckedComboBoxEdit1.Buttons.AddRange(new EditorButton[]
			{
				new EditorButton((ButtonPredefines)componentResourceManager.GetObject("repositoryItemCheckedComboBoxEdit1.Buttons"))
			});
			this.repositoryItemCheckedComboBoxEdit1.Name = "repositoryItemCheckedComboBoxEdit1";
			componentResourceManager.ApplyResources(this.repositoryItemPopupContainerEdit1, "repositoryItemPopupContainerEdit1");
			this.repositoryItemPopupContainerEdit1.Buttons.AddRange(new EditorButton[]
			{
				new EditorButton((ButtonPredefines)componentResourceManager.GetObject("repositoryItemPopupContainerEdit1.Buttons"))
			});
			this.repositoryItemPopupContainerEdit1.Name = "repositoryItemPopupContainerEdit1";
			this.repositoryItemRangeTrackBar1.Name = "repositoryItemRangeTrackBar1";
			componentResourceManager.ApplyResources(this.repositoryItemPopupContainerEdit2, "repositoryItemPopupContainerEdit2");
			this.repositoryItemPopupContainerEdit2.Buttons.AddRange(new EditorButton[]
			{
				new EditorButton((ButtonPredefines)componentResourceManager.GetObject("repositoryItemPopupContainerEdit2.Buttons"))
			});
			this.repositoryItemPopupContainerEdit2.Name = "repositoryItemPopupContainerEdit2";
			this.barEditItem2.Edit = this.ccbeConnection;
			componentResourceManager.ApplyResources(this.barEditItem2, "barEditItem2");
			this.barEditItem2.Id = 0;
			this.barEditItem2.Name = "barEditItem2";
			this.barEditItem4.Edit = this.ccbeConnection;
			componentResourceManager.ApplyResources(this.barEditItem4, "barEditItem4");
			this.barEditItem4.Id = 0;
			this.barEditItem4.Name = "barEditItem4";
			this.barEditItem5.Edit = this.ccbeConnection;
			componentResourceManager.ApplyResources(this.barEditItem5, "barEditItem5");
			this.barEditItem5.Id = 0;
			this.barEditItem5.Name = "barEditItem5";
			this.settingsPopup.BorderStyle = BorderStyles.Simple;
			this.settingsPopup.Controls.Add(this.cpuPanel);
			this.settingsPopup.Controls.Add(this.ceHighlight);
			this.helpTopicProvider.SetHelpFile(this.settingsPopup, "");
			this.helpTopicProvider.SetHelpTopic(this.settingsPopup, "");
			componentResourceManager.ApplyResources(this.settingsPopup, "settingsPopup");
			this.settingsPopup.Name = "settingsPopup";
			componentResourceManager.ApplyResources(this.cpuPanel, "cpuPanel");
			this.cpuPanel.BorderStyle = BorderStyles.NoBorder;
			this.cpuPanel.Controls.Add(this.cpuThreshold);
			this.cpuPanel.Controls.Add(this.labelControl1);
			this.helpTopicProvider.SetHelpFile(this.cpuPanel, "");
			this.helpTopicProvider.SetHelpTopic(this.cpuPanel, "");
			this.cpuPanel.Name = "cpuPanel";
			componentResourceManager.ApplyResources(this.cpuThreshold, "cpuThreshold");
			this.helpTopicProvider.SetHelpFile(this.cpuThreshold, "");
			this.helpTopicProvider.SetHelpTopic(this.cpuThreshold, "");
			this.cpuThreshold.InvertColor = false;
			this.cpuThreshold.Name = "cpuThreshold";
			this.cpuThreshold.Properties.AllowFocused = false;
			this.cpuThreshold.Properties.Maximum = 100;
			this.cpuThreshold.Properties.TickFrequency = 10;
			this.cpuThreshold.Value = new TrackBarRange(50, 80);
			this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
			this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
			componentResourceManager.ApplyResources(this.labelControl1, "labelControl1");
			this.labelControl1.Name = "labelControl1";
			this.helpTopicProvider.SetHelpFile(this.ceHighlight, "");
			this.helpTopicProvider.SetHelpTopic(this.ceHighlight, "");
			componentResourceManager.ApplyResources(this.ceHighlight, "ceHighlight");
			this.ceHighlight.Name = "ceHighlight";
			this.ceHighlight.Properties.Caption = componentResourceManager.GetString("ceHighlight.Properties.Caption");
			this.ceHighlight.CheckedChanged += this.ceHighlight_CheckedChanged;
			componentResourceManager.ApplyResources(this.xtraTabControl1, "xtraTabControl1");
			this.globalImageListManager.SetGlobalImages(this.xtraTabControl1, null);
			this.helpTopicProvider.SetHelpFile(this.xtraTabControl1, "");
			this.helpTopicProvider.SetHelpTopic(this.xtraTabControl1, "");
			this.xtraTabControl1.Name = "xtraTabControl1";
			this.xtraTabControl1.SelectedTabPage = this.sessionTabPage;
			this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[]
			{
				this.sessionTabPage,
				this.lockTabPage
			});
			this.sessionTabPage.Controls.Add(this.resultGrid);
			this.helpTopicProvider.SetHelpFile(this.sessionTabPage, "");
			this.helpTopicProvider.SetHelpTopic(this.sessionTabPage, "");
			this.sessionTabPage.Name = "sessionTabPage";
			componentResourceManager.ApplyResources(this.sessionTabPage, "sessionTabPage");
			componentResourceManager.ApplyResources(this.resultGrid, "resultGrid");
			this.helpTopicProvider.SetHelpFile(this.resultGrid, "");
			this.helpTopicProvider.SetHelpTopic(this.resultGrid, "");
			this.resultGrid.MainView = this.resultGridView;
			this.resultGrid.Name = "resultGrid";
			this.resultGrid.ViewCollection.AddRange(new BaseView[]
			{
				this.resultGridView,
				this.gridView2
			});
			this.globalImageListManager.SetGlobalImages(this.resultGridView, null);
			this.resultGridView.GridControl = this.resultGrid;
			this.resultGridView.Name = "resultGridView";
			this.resultGridView.OptionsBehavior.AllowAddRows = DefaultBoolean.False;
			this.resultGridView.OptionsBehavior.AllowDeleteRows = DefaultBoolean.False;
			this.resultGridView.OptionsBehavior.AllowIncrementalSearch = true;
			this.resultGridView.OptionsBehavior.Editable = false;
			this.resultGridView.OptionsBehavior.ReadOnly = true;
			this.resultGridView.OptionsMenu.EnableFooterMenu = false;
			this.resultGridView.OptionsMenu.EnableGroupPanelMenu = false;
			this.resultGridView.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
			this.resultGridView.OptionsMenu.ShowGroupSortSummaryItems = false;
			this.resultGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.resultGridView.OptionsView.ShowGroupPanel = false;
			this.resultGridView.RowStyle += this.resultGridView_RowStyle;
			this.resultGridView.PopupMenuShowing += this.resultGridView_PopupMenuShowing;
			this.globalImageListManager.SetGlobalImages(this.gridView2, null);
			this.gridView2.GridControl = this.resultGrid;
			this.gridView2.Name = "gridView2";
			this.lockTabPage.Controls.Add(this.locksGrid);
			this.helpTopicProvider.SetHelpFile(this.lockTabPage, "");
			this.helpTopicProvider.SetHelpTopic(this.lockTabPage, "");
			this.lockTabPage.Name = "lockTabPage";
			componentResourceManager.ApplyResources(this.lockTabPage, "lockTabPage");
			componentResourceManager.ApplyResources(this.locksGrid, "locksGrid");
			this.helpTopicProvider.SetHelpFile(this.locksGrid, "");
			this.helpTopicProvider.SetHelpTopic(this.locksGrid, "");
			this.locksGrid.MainView = this.locksGridView;
			this.locksGrid.Name = "locksGrid";
			this.locksGrid.ViewCollection.AddRange(new BaseView[]
			{
				this.locksGridView,
				this.gridView3
			});
			this.globalImageListManager.SetGlobalImages(this.locksGridView, null);
			this.locksGridView.GridControl = this.locksGrid;
			this.locksGridView.Name = "locksGridView";
			this.locksGridView.OptionsBehavior.AllowAddRows = DefaultBoolean.False;
			this.locksGridView.OptionsBehavior.AllowDeleteRows = DefaultBoolean.False;
			this.locksGridView.OptionsBehavior.AllowIncrementalSearch = true;
			this.locksGridView.OptionsBehavior.Editable = false;
			this.locksGridView.OptionsBehavior.ReadOnly = true;
			this.locksGridView.OptionsMenu.EnableFooterMenu = false;
			this.locksGridView.OptionsMenu.EnableGroupPanelMenu = false;
			this.locksGridView.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
			this.locksGridView.OptionsMenu.ShowGroupSortSummaryItems = false;
			this.locksGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.locksGridView.OptionsView.ShowGroupPanel = false;
			this.globalImageListManager.SetGlobalImages(this.gridView3, null);
			this.gridView3.GridControl = this.locksGrid;
			this.gridView3.Name = "gridView3";
			componentResourceManager.ApplyResources(this, "$this");
			base.AutoScaleMode = AutoScaleMode.Font;
			base.Controls.Add(this.xtraTabControl1);
			base.Controls.Add(this.settingsPopup);
			base.Controls.Add(this.barDockControlLeft);
			base.Controls.Add(this.barDockControlRight);
			base.Controls.Add(this.barDockControlBottom);
			base.Controls.Add(this.barDockControlTop);
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			base.Name = "ProcessBrowserControl";
			base.Load += this.SybaseConnectionToolWindow_Load;
			((ISupportInitialize)this.barManager1).EndInit();
			((ISupportInitialize)this.ccbeConnection).EndInit();
			((ISupportInitialize)this.seInterval).EndInit();
			((ISupportInitialize)this.repositoryItemTextEdit1).EndInit();
			((ISupportInitialize)this.repositoryItemTextEdit2).EndInit();
			((ISupportInitialize)this.repositoryItemCheckedComboBoxEdit1).EndInit();
			((ISupportInitialize)this.repositoryItemPopupContainerEdit1).EndInit();
			((ISupportInitialize)this.repositoryItemRangeTrackBar1).EndInit();
			((ISupportInitialize)this.repositoryItemPopupContainerEdit2).EndInit();
			((ISupportInitialize)this.settingsPopup).EndInit();
			this.settingsPopup.ResumeLayout(false);
			((ISupportInitialize)this.cpuPanel).EndInit();
			this.cpuPanel.ResumeLayout(false);
			this.cpuPanel.PerformLayout();
			((ISupportInitialize)this.cpuThreshold.Properties).EndInit();
			((ISupportInitialize)this.cpuThreshold).EndInit();
			((ISupportInitialize)this.ceHighlight.Properties).EndInit();
			((ISupportInitialize)this.xtraTabControl1).EndInit();
			this.xtraTabControl1.ResumeLayout(false);
			this.sessionTabPage.ResumeLayout(false);
			((ISupportInitialize)this.resultGrid).EndInit();
			((ISupportInitialize)this.resultGridView).EndInit();
			((ISupportInitialize)this.gridView2).EndInit();
			this.lockTabPage.ResumeLayout(false);
			((ISupportInitialize)this.locksGrid).EndInit();
			((ISupportInitialize)this.locksGridView).EndInit();
			((ISupportInitialize)this.gridView3).EndInit();
			base.ResumeLayout(false);
		}

		private IContainer components;

		private BarManager barManager1;

		private Bar mainBar;

		private BarEditItem beConnection;

		/// <summary>
		/// This is the connection picker. Each item's Value is a SybaseConnection, and its check
		/// state decides which connections are monitored.
		/// </summary>
		private RepositoryItemCheckedComboBoxEdit ccbeConnection;

		private BarEditItem beInterval;

		/// <summary>
		/// This is the refresh interval in whole seconds. The constructor limits it to 0–500, and 0
		/// means no automatic refresh.
		/// </summary>
		private RepositoryItemSpinEdit seInterval;

		private BarButtonItem bbRefresh;

		private BarButtonItem bbEnable;

		private BarButtonItem bbClear;

		private BarButtonItem bbSettings;

		private BarDockControl barDockControlTop;

		private BarDockControl barDockControlBottom;

		private BarDockControl barDockControlLeft;

		private BarDockControl barDockControlRight;

		private BarEditItem barEditItem1;

		private RepositoryItemTextEdit repositoryItemTextEdit1;

		private RepositoryItemPopupContainerEdit repositoryItemPopupContainerEdit1;

		private RepositoryItemRangeTrackBar repositoryItemRangeTrackBar1;

		private RepositoryItemPopupContainerEdit repositoryItemPopupContainerEdit2;

		private BarEditItem barEditItem2;

		private BarEditItem ceConnection;

		private RepositoryItemCheckedComboBoxEdit repositoryItemCheckedComboBoxEdit1;

		private BarEditItem barEditItem3;

		private RepositoryItemTextEdit repositoryItemTextEdit2;

		private BarEditItem barEditItem4;

		private BarEditItem barEditItem5;

		private PopupControlContainer settingsPopup;

		private PanelControl cpuPanel;

		/// <summary>
		/// The range track bar read by the row-style handler. The designer gives it a maximum of
		/// 100 and a default range of 50–80.
		/// </summary>
		private ThresholdControl cpuThreshold;

		private LabelControl labelControl1;

		private CheckEdit ceHighlight;

		private DevExpress.XtraTab.XtraTabControl xtraTabControl1;

		private DevExpress.XtraTab.XtraTabPage sessionTabPage;

		private GridControl resultGrid;

		private GridView resultGridView;

		private GridView gridView2;

		private DevExpress.XtraTab.XtraTabPage lockTabPage;

		private GridControl locksGrid;

		private GridView locksGridView;

		private GridView gridView3;

		/// <summary>
		/// Maps each monitored connection to its own separate database connection. Every query,
		/// kill and SQL-text request uses the database connection, never the user's connection.
		/// </summary>
		private readonly Dictionary<SybaseConnection, IDbConnection> _monitorConnections = new Dictionary<SybaseConnection, IDbConnection>();

		/// <summary>
		/// This is the Windows Forms timer, so ticks run on the UI thread and can update the grids
		/// directly.
		/// </summary>
		private readonly Timer _timer = new Timer();

		/// <summary>
		/// This file is written by Dispose and read back by Load to keep the process grid's column
		/// layout between sessions.
		/// </summary>
		private readonly string _layoutFile = Global.ApplicationDataDirectory + "\\Layouts\\SessionBrowser.xml";
	}
}
