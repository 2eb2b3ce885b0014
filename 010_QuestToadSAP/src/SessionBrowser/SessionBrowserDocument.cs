/*
 * Shows a live session monitor for Sybase connections: each monitoring pass reloads three overview
 * grids (sessions, locks, waits) from the server's mon* tables in the master database. Selecting
 * sessions in the session grid fills detail grids for those SPIDs and, for a single session, shows
 * its most recent SQL batch. A kill command asks for confirmation and then kills each selected
 * SPID while monitoring is paused. The grid loaders share one pattern: reuse the grid's bound
 * DataTable, clear it, reload it from a reader, and auto-fit columns only until the first
 * monitoring pass has finished. SQL text lookup reads the #SysSQLText temporary table, which
 * PerformChecks creates.
 */
namespace Quest.Toad.SAP.SessionBrowser
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using Quest.Toad.Db;
    using Quest.Toad.Gui.Confirmations;
    using Quest.Toad.SAP.Controls;
    using Quest.Toad.Util;

    public class SessionBrowserDocument : SybaseMonitoringDocument
    {
        private System.ComponentModel.IContainer components;
        private SessionBrowserControl sessionBrowserControl1;
        /// <summary>
        /// Stays true until the first ExecuteMonitoring pass ends, so the grid loaders expand
        /// groups and fit columns only during that pass and keep the user's column widths
        /// afterwards.
        /// </summary>
        private bool _firstRun = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="SessionBrowserDocument"/> class.
        /// </summary>
        public SessionBrowserDocument()
        {
            // The child control must exist before its events are wired below.
            InitializeComponent();
            this.Caption = Global.GetString("Session Browser");
            this.Guid = new Guid("09AFC0BC-DD3E-430f-BC01-7355B0D39c09");
            this.MonitoringEnabled = true;

            // Clear and Settings have no use here, because ClearData is empty and the document
            // offers no settings.
            this.ClearButton.Visibility = this.SettingToolButton.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.sessionBrowserControl1.MainSessionViewSelectionChanged += sessionBrowserControl1_MainSessionViewSelectionChanged;
            this.sessionBrowserControl1.KillSelected += sessionBrowserControl1_KillSelected;
        }
        public override bool CanRefresh
        {
            get
            {
                return true;
            }
        }
        public override void DoRefresh()
        {
        }
        public override bool CanHandle(Quest.Toad.Db.IConnection connection)
        {
            // Type is compared without regard to case, so "sybase" and "SYBASE" both match, and a
            // null connection is refused.
            return connection != null && connection.Type.Equals("Sybase", StringComparison.InvariantCultureIgnoreCase);
        }
        void sessionBrowserControl1_MainSessionViewSelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            // A selection change that leaves no rows selected leaves the detail views showing the
            // previous selection.
            if (this.sessionBrowserControl1.MainSessionView.SelectedRowsCount > 0)
            {
                var selectedRowHandles = this.sessionBrowserControl1.MainSessionView.GetSelectedRows();
                string[] spids = new string[this.sessionBrowserControl1.MainSessionView.SelectedRowsCount];
                for (int i = 0; i < this.sessionBrowserControl1.MainSessionView.SelectedRowsCount; i++)
                {
                    // Selected row handles are mapped to the SPID column, giving one SPID string
                    // for each selected row in selection order.
                    spids[i] = this.sessionBrowserControl1.MainSessionView.GetDataRow(selectedRowHandles[i])["SPID"].ToString();
                }
                UpdateDetailViews(spids);
            }
        }
        void sessionBrowserControl1_KillSelected(object sender, EventArgs e)
        {
            // Monitoring is switched off while the confirmation dialog is open and the kills run,
            // so a refresh cannot rebuild the grid in between, and the finally block restores the
            // previous setting even if a kill throws.
            bool currentMonitoringEnabled = this.MonitoringEnabled;
            this.MonitoringEnabled = false;
            try
            {
            var selectedRowHandles = this.sessionBrowserControl1.MainSessionView.GetSelectedRows();
            string[] spids = new string[this.sessionBrowserControl1.MainSessionView.SelectedRowsCount];
            for (int i = 0; i < this.sessionBrowserControl1.MainSessionView.SelectedRowsCount; i++)
            {
                spids[i] = this.sessionBrowserControl1.MainSessionView.GetDataRow(selectedRowHandles[i])["SPID"].ToString();
            }

            // The non-configurable preference is passed even though the dialog shows a "don't show
            // again" text.
            Quest.Toad.Gui.Confirmations.Confirmations forcePrefs = Quest.Toad.Gui.Confirmations.Confirmations.NONCONFIGURABLE_KillProcessOnSession;

            var justDo = ConfirmationForm.Show(forcePrefs,
                ConfirmationButtons.YesNo,
                Global.ApplicationTitle,
                Global.GetString("Are you sure you would like to kill process ({0})?", string.Join(",", spids)),
                Global.GetString("Don't show dialog in future"));                
            if (justDo.Equals(DialogResult.Yes))
            {
                foreach (string spid in spids) {
                    // Parsing to int means only numeric text goes into the kill statement, and
                    // int.Parse throws FormatException on anything else. Kills run one at a time,
                    // so a failure stops the remaining SPIDs.
                    ExecuteNonQueryOnConnection(string.Format("kill {0}", int.Parse(spid)), "master");
                }
            }
            }
            finally
            {
                this.MonitoringEnabled = currentMonitoringEnabled;
            }
        }
        public override void PerformChecks()
        {
            // Creates session temporary tables by copying the current monitor rows.
            // UpdateSQLWithID later appends to #SysSQLText, so this must have run on the same
            // session first.
            ExecuteNonQueryOnConnection("select * into #SysStatement from monSysStatement", "master");
            ExecuteNonQueryOnConnection("select * into #SysSQLText from monSysSQLText", "master");
        }
        public override void ExecuteMonitoring()
        {
            // Order only affects display, but _firstRun must be cleared after all three loads so
            // each gets its first-pass column fitting.
            UpdateMainSessionView();
            UpdateMainLocksView();
            UpdateMainWaitsView();
            _firstRun = false;
        }
        public override void ClearData()
        {
        }
        private void UpdateDetailViews(string[] spids)
        {
            // Each query's {0} receives the comma-separated SPID list built in UpdateGridWithID.
            UpdateGridWithID(spids, this.sessionBrowserControl1.SessionInfoGrid, this.sessionBrowserControl1.SessionInfoView, "select * from monProcessLookup where SPID in ({0})");
            UpdateGridWithID(spids, this.sessionBrowserControl1.ProcessInfoGrid, this.sessionBrowserControl1.ProcessInfoView, "select * from monProcess where SPID in ({0})");
            UpdateGridWithID(spids, this.sessionBrowserControl1.IOInfoGrid, this.sessionBrowserControl1.IOInfoView, "select PhysicalReads, LogicalReads, PagesRead, PhysicalWrites, PagesWritten from monProcessActivity where SPID in ({0})");
            UpdateGridWithID(spids, this.sessionBrowserControl1.WaitInfoGrid, this.sessionBrowserControl1.WaitInfoView, "select mpw.SPID, mpw.InstanceID, mpw.KPID, mpw.ServerUserID, mpw.Waits, mpw.WaitTime, mwei.Description from monProcessWaits mpw, monWaitEventInfo mwei where mpw.WaitEventID = mwei.WaitEventID and mpw.SPID in ({0})");
            // SQL text only makes sense for one process, so a multi-row selection puts a
            // placeholder comment in the editor instead.
            if (spids.Length == 1)
            {
                UpdateSQLWithID(int.Parse(spids[0]));
            }
            else
            {
                this.sessionBrowserControl1.EditControl.Editor.Text = Global.GetString("-- No SQL when multiple processes selected");
            }
            UpdateGridWithID(spids, this.sessionBrowserControl1.AccessInfoGrid, this.sessionBrowserControl1.AccessInfoView, "select * from monProcessObject where SPID in ({0})");
            UpdateGridWithID(spids, this.sessionBrowserControl1.LocksInfoGrid, this.sessionBrowserControl1.LocksInfoView, "select * from monLocks where SPID in ({0})");
        }
        private void UpdateSQLWithID(int spid)
        {
            // Appends the latest monSysSQLText rows to the temporary table before reading it.
            ExecuteNonQueryOnConnection("insert into #SysSQLText select * from monSysSQLText", "master");
            String echoSql = String.Empty;
            sessionBrowserControl1.EditControl.Connection = base.Connection;
            this.sessionBrowserControl1.EditControl.Editor.Text = echoSql;
            try
            {
                if (DBConnection != null)
                {
                    if (DBConnection.State.Equals(ConnectionState.Open))
                    {
                        DBConnection.ChangeDatabase("master");
                        IDbCommand command = DBConnection.CreateCommand();
                        int lastBatchID = 0;
                        // Rows come newest batch first, and lines within a batch are ordered by
                        // SequenceInBatch.
                        command.CommandText = string.Format("select SPID, InstanceID, KPID, ServerUserID, BatchID, SequenceInBatch, SQLText from #SysSQLText where SPID = {0} order by BatchID desc, SequenceInBatch", spid);
                        IDataReader reader = command.ExecuteReader();
                        while (reader.Read())
                        {
                            // Text is collected only while BatchID matches the first batch read.
                            // For example, rows (BatchID 7, seq 1), (7, 2), (6, 1) give the two
                            // pieces of batch 7 joined together, then the loop stops at batch 6.
                            if ((lastBatchID == 0) || (lastBatchID.Equals(reader.GetInt32(4))))
                            {
                                lastBatchID = reader.GetInt32(4);
                                echoSql = echoSql + reader.GetString(6);
                            }
                            else
                            {
                                break;
                            }
                        }
                        reader.Close();
                    }
                }
                // With no open connection, echoSql stays empty, and any exception also leaves the
                // editor empty.
                this.sessionBrowserControl1.EditControl.Editor.Text = echoSql;
            }
            catch
            {
                this.sessionBrowserControl1.EditControl.Editor.Text = string.Empty;
            }
        }
        private void UpdateMainSessionView() 
        {
            UpdateSessionGridMulti(this.sessionBrowserControl1.MainSessionGrid, this.sessionBrowserControl1.MainSessionView, "select SPID, Login, Application, ClientHost, ClientIP from monProcessLookup");
        }
        private void UpdateMainLocksView()
        {
            UpdateGrid(this.sessionBrowserControl1.MainLocksGrid, this.sessionBrowserControl1.MainLocksView, "select * from monLocks");
        }
        private void UpdateMainWaitsView()
        {
            UpdateGrid(this.sessionBrowserControl1.MainWaitsGrid, this.sessionBrowserControl1.MainWaitsView, "select * from monSysWaits");
        }
        /// <summary>
        /// Loads a detail grid filtered by the given SPIDs and keeps the focused row where it was.
        /// </summary>
        private void UpdateGridWithID(string[] spid, DevExpress.XtraGrid.GridControl grid, DevExpress.XtraGrid.Views.Grid.GridView view, string sql)
        {
            // BeginDataUpdate suspends view repainting, and EndDataUpdate in the finally block
            // resumes it even when the query throws.
            view.BeginDataUpdate();
            int currentRow = view.FocusedRowHandle;
            try
            {
                if (DBConnection != null)
                {
                    if (DBConnection.State.Equals(ConnectionState.Open))
                    {
                        DBConnection.ChangeDatabase("master");
                        IDbCommand command = DBConnection.CreateCommand();
                        // The SPIDs are parsed and re-serialised into an IN list, so {"12","15"}
                        // becomes "SPID in (12,15)". A non-numeric entry throws before the query
                        // is sent.
                        command.CommandText = string.Format(sql, string.Join(",", spid.Select(s => int.Parse(s).ToString())));
                        IDataReader reader = command.ExecuteReader();
                        DataTable tbl;
                        if (grid.DataSource == null)
                        {
                            tbl = new DataTable();
                        }
                        else
                        {
                            tbl = (DataTable)grid.DataSource;
                        }
                        // The existing bound table is reused and cleared, so columns from the
                        // earlier load stay while the rows are replaced by Load.
                        tbl.Clear();
                        tbl.Load(reader);
                        grid.DataSource = tbl;
                    }
                }
                view.RefreshData();
                // The focused row is restored by handle (its position), not by SPID, so it may
                // land on a different session after a reload.
                view.FocusedRowHandle = currentRow;
            }
            finally
            {
                view.EndDataUpdate();
            }
            if (_firstRun)
            {
                view.ExpandAllGroups();
                view.BestFitColumns();
            }
        }
        /// <summary>
        /// Same as UpdateGridWithID but runs the SQL unchanged, with no SPID filter.
        /// </summary>
        private void UpdateGrid(DevExpress.XtraGrid.GridControl grid, DevExpress.XtraGrid.Views.Grid.GridView view, string sql)
        {
            view.BeginDataUpdate();
            int currentRow = view.FocusedRowHandle;
            try
            {
                if (DBConnection != null)
                {
                    if (DBConnection.State.Equals(ConnectionState.Open))
                    {
                        DBConnection.ChangeDatabase("master");
                        IDbCommand command = DBConnection.CreateCommand();
                        command.CommandText = sql;
                        IDataReader reader = command.ExecuteReader();
                        DataTable tbl;
                        if (grid.DataSource == null)
                        {
                            tbl = new DataTable();
                        }
                        else
                        {
                            tbl = (DataTable)grid.DataSource;
                        }
                        tbl.Clear();
                        tbl.Load(reader);
                        grid.DataSource = tbl;
                    }
                }
                view.RefreshData();
                view.FocusedRowHandle = currentRow;
            }
            finally
            {
                view.EndDataUpdate();
            }
            if (_firstRun)
            {
                view.ExpandAllGroups();
                view.BestFitColumns();
            }
        }
        /// <summary>
        /// Reloads the main session grid and puts back the earlier multi-row selection without
        /// firing detail queries.
        /// </summary>
        private void UpdateSessionGridMulti(DevExpress.XtraGrid.GridControl grid, DevExpress.XtraGrid.Views.Grid.GridView view, string sql)
        {
            view.BeginDataUpdate();
            // Unhooking the selection handler stops the reload and the reselection below from each
            // triggering UpdateDetailViews.
            this.sessionBrowserControl1.MainSessionViewSelectionChanged -= sessionBrowserControl1_MainSessionViewSelectionChanged;
            int[] selectedRows = view.GetSelectedRows();
            try
            {
                if (DBConnection != null)
                {
                    if (DBConnection.State.Equals(ConnectionState.Open))
                    {
                        DBConnection.ChangeDatabase("master");
                        IDbCommand command = DBConnection.CreateCommand();
                        command.CommandText = sql;
                        IDataReader reader = command.ExecuteReader();
                        DataTable tbl;
                        if (grid.DataSource == null)
                        {
                            tbl = new DataTable();
                        }
                        else
                        {
                            tbl = (DataTable)grid.DataSource;
                        }
                        tbl.Clear();
                        tbl.Load(reader);
                        grid.DataSource = tbl;
                    }
                }
                view.RefreshData();
            }
            finally
            {
                view.EndDataUpdate();
                // Earlier selections are restored by row handle. Handles past the new last row are
                // skipped, so if the list shrinks from 10 rows to 8, handles 8 and 9 are dropped.
                foreach (int selectedRow in selectedRows)
                {
                    if (selectedRow <= (this.sessionBrowserControl1.MainSessionView.RowCount - 1))
                    {
                        view.SelectRow(selectedRow);
                    }
                }
                // The handler is re-hooked in the finally block so selection tracking resumes even
                // when loading fails.
                this.sessionBrowserControl1.MainSessionViewSelectionChanged += sessionBrowserControl1_MainSessionViewSelectionChanged;
            }
            if (_firstRun)
            {
                view.ExpandAllGroups();
                view.BestFitColumns();
            }
        }
        protected override void Dispose(bool disposing)
        {
            // Frees designer components only on explicit disposal, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer layout: the session browser control fills the document below the 24-pixel
        /// toolbar area.
        /// </summary>
        private void InitializeComponent()
        {
            this.sessionBrowserControl1 = new Quest.Toad.SAP.SessionBrowser.SessionBrowserControl();
            this.SuspendLayout();
            // 
            // sessionBrowserControl1
            // 
            this.sessionBrowserControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            
this.helpTopicProvider.SetHelpFile(this.sessionBrowserControl1, "");
this.helpTopicProvider.SetHelpTopic(this.sessionBrowserControl1, "");
            this.sessionBrowserControl1.Location = new System.Drawing.Point(0, 24);
            this.sessionBrowserControl1.Name = "sessionBrowserControl1";
            this.sessionBrowserControl1.Size = new System.Drawing.Size(878, 591);
            this.sessionBrowserControl1.TabIndex = 4;
            // 
            // SessionBrowserDocument
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.sessionBrowserControl1);
            
this.helpTopicProvider.SetHelpFile(this, "");
this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "SessionBrowserDocument";
            this.Size = new System.Drawing.Size(878, 615);
            this.Controls.SetChildIndex(this.sessionBrowserControl1, 0);
            this.ResumeLayout(false);

        }
    }
}
