/*
 * Monitors the server error log. Each ExecuteMonitoring pass switches the open connection to
 * master and reads monErrorLog into one DataTable, kept for the document's lifetime. It then
 * redraws the grid while keeping the focused row. The table is bound to the grid on the first
 * pass; after that pass some columns are hidden and the columns are sized. ClearData empties the
 * table without touching the first-run flag, and CanHandle accepts only connections of type
 * Sybase.
 */
using System;
using System.Data;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Toad.Grid;
using Quest.Toad.SAP.Controls;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.ErrorLog
{
    public class ErrorLogDocument : SybaseMonitoringDocument
    {
        private readonly BaseGridControl _errorGrid;
        private readonly GridView _errorView;
        private IContainer components;
        private ErrorLogControl errorLogControl1;
        private readonly DataTable _errorLogTable = new DataTable ();
        /// <summary>
        /// Cleared after the first ExecuteMonitoring pass, so the column setup runs once.
        /// </summary>
        private bool _firstRun = true;

        /// <summary>
        /// Constructor
        /// </summary>
        public ErrorLogDocument()
        {
            InitializeComponent ();

            Caption = Global.GetString("Error Log Monitor");
            Guid = new Guid ( "D491CCF3-67DA-4833-95AB-E443A3B59D6E" );

            MonitoringEnabled = true;
            SettingToolButton.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;

            // Must follow InitializeComponent, which creates errorLogControl1.
            _errorGrid = errorLogControl1.MainGrid;
            _errorView = ( GridView ) errorLogControl1.MainGrid.GridView;
        }

        public override bool CanRefresh
        {
            get { return true; }
        }

        public override void DoRefresh()
        {
            // not implemented
        }

        public override void PerformChecks()
        {
            // not implemented
        }

        public override void ExecuteMonitoring()
        {
            // Only handles above 0 are restored. Focus on handle 5 is put back after the refresh,
            // while handle 0, the first row, is left to the grid.
            int focused = 0;
            try
            {
                focused = _errorView.FocusedRowHandle;
                // Paired with EndDataUpdate in the finally block, so the grid is unlocked even
                // when the query throws. In that case the exception skips the first-run setup.
                _errorView.BeginDataUpdate ();
                if ( DBConnection != null )
                {
                    if ( DBConnection.State.Equals ( ConnectionState.Open ) )
                    {
                        // The connection stays on master after the pass.
                        DBConnection.ChangeDatabase ( "master" );
                        IDbCommand dataCommand = DBConnection.CreateCommand ();
                        dataCommand.CommandText = "select * from monErrorLog";
                        IDataReader dataReader = dataCommand.ExecuteReader ();

                        // Load merges into the existing table on every monitoring pass instead of
                        // starting from an empty one; monErrorLog returns only the rows this
                        // connection has not read yet, so the grid keeps the earlier ones.
                        _errorLogTable.Load ( dataReader );
                    }
                }

                // Bound only once; later passes update the same table and rely on
                // RefreshDataSource.
                if ( _errorGrid.GridControl.DataSource == null )
                    _errorGrid.GridControl.DataSource = _errorLogTable;
            }
            finally
            {
                _errorGrid.RefreshDataSource ();
                _errorView.EndDataUpdate ();
                if ( focused > 0 )
                {
                    _errorView.SelectRow ( focused );
                    _errorView.FocusedRowHandle = focused;
                }
            }

            // If the first pass loaded nothing, the columns do not exist yet and HideColumn skips
            // them. The flag is still cleared, so those columns stay visible on later passes.
            if ( _firstRun )
            {
                HideColumn ( "FamilyID" );
                HideColumn ( "InstanceID" );
                HideColumn ( "KPID" );
                HideColumn ( "Severity" );
                HideColumn ( "State" );

                _errorView.ExpandAllGroups ();
                _errorView.BestFitColumns ();
                _firstRun = false;
            }
        }

        public override void ClearData()
        {
            _errorGrid.DataSource = null;
            // Clear removes the rows but keeps the columns. _firstRun stays false, so the column
            // setup is not repeated.
            _errorLogTable.Clear ();
            _errorView.RefreshData();
        }

        public override bool CanHandle(Db.IConnection connection)
        {
            // The comparison ignores case, so "SYBASE" and "sybase" both pass; a null connection
            // is refused.
            return connection != null && connection.Type.Equals("Sybase", StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Hidden columns stay listed in the customization form, so the user can show them again.
        /// Names not in the view are ignored.
        /// </summary>
        private void HideColumn ( string name )
        {
            if ( _errorView.Columns != null && _errorView.Columns[name] != null )
            {
                _errorView.Columns[name].Visible = false;
                _errorView.Columns[name].OptionsColumn.ShowInCustomizationForm = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            errorLogControl1 = new ErrorLogControl();
            SuspendLayout();
            // 
            // errorLogControl1
            // 
            errorLogControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            helpTopicProvider.SetHelpFile(errorLogControl1, "");
            helpTopicProvider.SetHelpTopic(errorLogControl1, "");
            errorLogControl1.Location = new System.Drawing.Point(0, 0);
            errorLogControl1.Name = "errorLogControl1";
            errorLogControl1.Size = new System.Drawing.Size(616, 485);
            errorLogControl1.TabIndex = 0;
            // 
            // ErrorLogDocument
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(errorLogControl1);
            helpTopicProvider.SetHelpFile(this, "");
            helpTopicProvider.SetHelpTopic(this, "");
            Name = "ErrorLogDocument";
            ResumeLayout(false);
        }
    }
}
