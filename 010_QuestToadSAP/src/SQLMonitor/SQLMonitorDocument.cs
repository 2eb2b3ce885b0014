/*
 * Shows SQL text captured in the Sybase master database's monSysSQLText table in a main grid,
 * reloaded on each monitoring pass. For whichever main row has focus, it shows the matching
 * monSysStatement rows in a details grid. PerformChecks stores this connection's own spid and
 * probes that monSysSQLText can be queried. ExecuteMonitoring then loads both tables, limited by
 * the settings and optionally excluding that spid. Each focus change filters the cached statement
 * rows into a separate table bound to the details grid. An AseException during monitoring sets a
 * flag that stops later passes and detail filtering, and puts an error mask over the document.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using Quest.Toad.Util;
using Quest.Toad.SAP.Controls;
using Quest.Toad.SAP.SessionBrowser;
using Sybase.Data.AseClient;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Toad.SAP.SQLInspector;


namespace Quest.Toad.SAP.SQLMonitor
{
	public class SQLMonitorDocument : SybaseMonitoringDocument
	{
		private readonly DataTable _sqlTable = new DataTable();
		/// <summary>
		/// Holds every monSysStatement row loaded so far, for all sessions; the focus handler
		/// selects from it rather than querying the server again.
		/// </summary>
		private readonly DataTable _detailsTable = new DataTable();
		/// <summary>
		/// Created on first focus change as a schema-only clone of _detailsTable, then cleared and
		/// refilled in place on each later change.
		/// </summary>
		private DataTable _filteredDetailsTable;
		/// <summary>
		/// True until the first pass reaches the column setup, so hiding, expanding and
		/// best-fitting happen once and later user changes to the grid are kept.
		/// </summary>
		private bool _firstRun = true;
	    private readonly SQLMonitorSettings _settings = new SQLMonitorSettings();
        private int _spid;
        /// <summary>
        /// Set only by the catch block in ExecuteMonitoring and never cleared in this class, so
        /// from then on both monitoring and detail filtering return at once.
        /// </summary>
        private bool errOccur = false;
        private System.ComponentModel.IContainer components;
        private SQLMonitorControl _sqlMonitorControl1;

		public SQLMonitorDocument()
		{
			InitializeComponent();
			Caption = Global.GetString("SQL Monitor");
			Guid = new Guid("A9710F13-47B5-47ee-AF2C-C1A9AF4AD2CF");
			base.MonitoringEnabled = true;
            SettingToolButton.Hint = Global.GetString("SQL Monitor Options");
			_sqlMonitorControl1.MainView.FocusedRowChanged += MainView_FocusedRowChanged;
		}

        void MainView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            try
            {
                if (errOccur)
                    return;
                // GetDataRow yields null for handles with no data row, such as group rows, and the
                // details grid is then left unchanged.
                DataRow showable = _sqlMonitorControl1.MainView.GetDataRow(e.FocusedRowHandle);
                if (showable != null)
                {
                    _sqlMonitorControl1.DetailsView.BeginDataUpdate();
                    try
                    {
                        int spid;
                        // TryParse leaves 0 when the text does not parse; a DBNull cell gives ""
                        // and so a filter value of 0.
                        Int32.TryParse(showable["SPID"].ToString(), out spid);
                        int kpid;
                        Int32.TryParse(showable["KPID"].ToString(), out kpid);
                        int batchid;
                        Int32.TryParse(showable["BatchID"].ToString(), out batchid);

                        if (_filteredDetailsTable == null)
                        {
                           _filteredDetailsTable = _detailsTable.Clone();
                        }

                        // With SPID 17, KPID 3 and BatchID 2 the filter reads "SPID = 17 and KPID
                        // = 3 and BatchID = 2"; the values are ints, so no quoting is needed.
                        DataRow[] rows = _detailsTable.Select(string.Format("SPID = {0} and KPID = {1} and BatchID = {2}", spid, kpid, batchid));
                        _filteredDetailsTable.Clear();
                        foreach (DataRow row in rows)
                        {
                           _filteredDetailsTable.ImportRow(row);
                        } 
                        // ImportRow keeps each source row's state, so AcceptChanges marks the
                        // copies unchanged before binding.
                        _filteredDetailsTable.AcceptChanges();

                        _sqlMonitorControl1.DetailsGrid.DataSource = _filteredDetailsTable;
                    }
                    finally
                    {
                        _sqlMonitorControl1.DetailsView.EndDataUpdate();
                        _sqlMonitorControl1.DetailsView.RefreshData();
                    }
                }
            }
            catch (AseException ex)
            {

                // The mask is built from the exception, but errOccur is not set here, so the next
                // focus change tries again.
                IQSessionBrowserErrorMaskControl iqMaskObj = new IQSessionBrowserErrorMaskControl(this, ex);
            }
        }


        public override void SetupButtonClick()
        {
            // The settings get the current connection before the options slider opens on them.
            _settings.Connection = DBConnection;
            var sbt = new Quest.Toad.Controls.Slider(this, _settings);
            sbt.Text = Global.GetString("SQL Monitor Options");
            sbt.Open();
        }
         
        public override bool CanRefresh
		{
			get { return true; }
		}

		public override bool CanHandle(Quest.Toad.Db.IConnection connection)
		{
			// Accepts only connections whose type is "Sybase", compared case-insensitively.
			return connection != null && connection.Type.Equals(@"Sybase", StringComparison.InvariantCultureIgnoreCase);
		}

		public override void DoRefresh()
		{

		}

        public override void PerformChecks()
        {
            using (var cmd = DBConnection.CreateCommand())
            {
                cmd.CommandText = @"select @@spid";
                var reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                   _spid = reader.GetInt32(0);
                }

                reader.Close();
            }


            // Switches this connection's current database to master, where the monitoring tables
            // are queried.
            DBConnection.ChangeDatabase("master");
            using (var cmd = DBConnection.CreateCommand())
            {
                // Run only so that the call throws early if monSysSQLText cannot be queried on
                // this connection; no rows are read.
                cmd.CommandText = @"select top 1 * from monSysSQLText";
                var reader = cmd.ExecuteReader();
                reader.Close();
            }
						
        }

		public override void ExecuteMonitoring()
		{
            try
            {
                if (errOccur)
                    return;
                _sqlMonitorControl1.MainGrid.DefaultView.BeginDataUpdate();
                // The focused handle is saved here and restored after rebinding, so the user's
                // selection survives the reload.
                var index = _sqlMonitorControl1.MainView.FocusedRowHandle;
                try
                {
                    if (DBConnection != null)
                    {
                        if (DBConnection.State.Equals(ConnectionState.Open))
                        {
                            string filterString = string.Empty;
                            if (_settings.ExcludeProcess)
                            {
                                // With _spid 42 this gives "where SPID not in(42)"; without
                                // ExcludeProcess the string stays empty and no where clause is
                                // added.
                                filterString = string.Format("where SPID not in({0})", _spid);
                            }

                            DBConnection.ChangeDatabase("master");
                            using (var cmd = DBConnection.CreateCommand())
                            {
                                // With TopRecords 100 and the filter above, this runs "select top
                                // 100 * from monSysSQLText where SPID not in(42)".
                                cmd.CommandText = string.Format(@"select top {0} * from monSysSQLText {1}", _settings.TopRecords, filterString);
                                var reader = cmd.ExecuteReader();
                                // Load merges into the existing table rather than replacing it, so
                                // rows from earlier polls remain unless they match on a primary
                                // key; monSysSQLText returns only rows this connection has not
                                // read yet.
                                _sqlTable.Load(reader);
                                _sqlTable.AcceptChanges(); 
                            }

                            DBConnection.ChangeDatabase("master");
                            using (var cmd = DBConnection.CreateCommand())
                            {
                                cmd.CommandText = string.Format(@"select * from monSysStatement");
                                var reader = cmd.ExecuteReader();
                                _detailsTable.Load(reader);
                                _detailsTable.AcceptChanges();
                            }
                        }
                    }
                    // The grid is rebound even when the connection is missing or closed, so it
                    // keeps showing the rows already cached.
                    _sqlMonitorControl1.MainGrid.DataSource = _sqlTable;
                    _sqlMonitorControl1.MainView.RefreshData();
                    _sqlMonitorControl1.MainView.FocusedRowHandle = index;
                }
                finally
                {
                    _sqlMonitorControl1.MainGrid.DefaultView.EndDataUpdate();
                }

                if (_firstRun)
                {
                    // Runs after the first bind, because the columns exist only once data has been
                    // loaded.
                    HideColumn("InstanceID");
                    HideColumn("KPID");
                    HideColumn("ServerUserID");
                    _sqlMonitorControl1.MainView.ExpandAllGroups();
                    _sqlMonitorControl1.MainView.BestFitColumns();
                    _firstRun = false;
                }
            }
            catch (AseException ex)
            {
                errOccur = true;
                string errTxt = ex.Message;
                errTxt = string.Format("Error[{0}]", errTxt);

                // This mask gets only a message built from ex.Message, not the exception itself.
                IQSessionBrowserErrorMaskControl iqMaskObj = new IQSessionBrowserErrorMaskControl(this);
                iqMaskObj.CustomErrorMessage = errTxt;
            }
        }

		public override void ClearData()
		{
            // The bound table is the readonly _sqlTable instance, so clearing it drops all
            // accumulated SQL rows; _detailsTable is left as it is.
            if (_sqlMonitorControl1.MainGrid.DataSource != null)
			{
				((DataTable)_sqlMonitorControl1.MainGrid.DataSource).Clear();
			}
			_sqlMonitorControl1.MainGrid.DataSource = null;
			_sqlMonitorControl1.MainView.RefreshData();
		}

        private void HideColumn(string name)
        {
            // Missing column names are skipped silently.
            if (_sqlMonitorControl1.MainView.Columns != null && _sqlMonitorControl1.MainView.Columns[name] != null)
            {
                _sqlMonitorControl1.MainView.Columns[name].Visible = false;
                // Hidden columns stay listed in the customization form, so users can show them
                // again.
                _sqlMonitorControl1.MainView.Columns[name].OptionsColumn.ShowInCustomizationForm = true;
            }
        }

		private void SQLInspectorDocument_Load(object sender, EventArgs e)
		{
			// Passes the document's connection to the control once the form loads.
			_sqlMonitorControl1.Connection = Connection;
		}

		protected override void Dispose(bool disposing)
		{
			// Disposes the designer component container only when called from Dispose, not from a
			// finalizer.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			_sqlMonitorControl1 = new SQLMonitorControl();
			SuspendLayout();
			_sqlMonitorControl1.Connection = null;
			_sqlMonitorControl1.Dock = DockStyle.Fill;
			helpTopicProvider.SetHelpFile(_sqlMonitorControl1, "");
			helpTopicProvider.SetHelpTopic(_sqlMonitorControl1, "");
			_sqlMonitorControl1.Location = new System.Drawing.Point(0, 24);
			_sqlMonitorControl1.Name = "_sqlMonitorControl1";
			_sqlMonitorControl1.Size = new System.Drawing.Size(616, 461);
			_sqlMonitorControl1.TabIndex = 4;
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(_sqlMonitorControl1);
			helpTopicProvider.SetHelpFile(this, "");
			helpTopicProvider.SetHelpTopic(this, "");
			Name = "SQLMonitorDocument";
			Load += SQLInspectorDocument_Load;
			Controls.SetChildIndex(_sqlMonitorControl1, 0);
			ResumeLayout(false);
		}
    }
}
