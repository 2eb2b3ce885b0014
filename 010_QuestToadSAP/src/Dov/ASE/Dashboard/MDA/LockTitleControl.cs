/*
 * Shows one kind of lock (ordinary, deadlock or timeout) as a dashboard tile, using the server's
 * master.dbo monitoring tables. The constructor picks the ordinary-lock detail query by server
 * version and sets the caption. It then calls SetData, which runs the list query for the chosen
 * kind and fills the database combo with the first column of each row. RefreshData takes the
 * selected combo text as a quoted filter on the matching detail query. For ordinary locks only, it
 * binds the rows to the grid and charts wait time per object name as stacked bars.
 */
using Quest.Toad.Common;
using Quest.Toad.Dashboard;
using DevExpress.XtraEditors;
using DevExpress.XtraCharts;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using Quest.Toad.SAP;
using Quest.FastData;
using System.Collections;

namespace Quest.Toad.SAP.Dov.ASE.Dashboard.MDA
{
    public class LockTitleControl : BaseTileWithDatabaseMetric
    {
        /// <summary>
        /// Set once in the constructor. The switches in the constructor, SetData and RefreshData
        /// all branch on it to pick the caption, the list query and the detail query.
        /// </summary>
        LockType _lockType;

        private const string sqlNormalLockList = "SELECT distinct DBName=db_name(DBID) FROM master.dbo.monLocks";
        private const string sqlDeadLockList = "SELECT distinct ObjectDBID FROM master.dbo.monDeadLock";
        private const string sqlDeadLockDetail = "SELECT * FROM master.dbo.monDeadLock";
        private const string sqlTimeOutLockList = "SELECT distinct ObjectDBName FROM master.dbo.monLockTimeout";
        private const string sqlTimeOutLockDetail = "SELECT InstanceID, LockWaitPeriod, ObjectDBID, ObjectID, PageNumber, RowNumber, ExpiredAtTime, HeldSPID, HeldKPID, HeldInstanceID, HeldFamilyID, HeldProcDBID, HeldProcedureID, HeldBatchID, HeldContextID, HeldLineNumber, HeldStmtNumber, HeldNumLocks, HeldNumTimeoutsCausedByTran, HeldNumTimeoutsCausedByLock, WaitSPID, WaitKPID, WaitFamilyID, WaitProcDBID, WaitProcedureID, WaitBatchID, WaitContextID, WaitLineNumber, WaitStmtNumber, WaitNumTimeoutsCausedByTran, LockTimeOutLevel, ObjectDBName, ObjectName, HeldUserName, HeldApplName, HeldHostName, HeldClientName, HeldClientApplName, HeldClientHostName, HeldTranName, HeldCommand, HeldProcDBName, HeldProcedureName, HeldLockType, HeldSourceCodeID, WaitUserName, WaitApplName, WaitHostName, WaitClientName, WaitClientApplName, WaitClientHostName, WaitTranName, WaitCommand, WaitProcDBName, WaitProcedureName, WaitLockType, WaitSourceCodeID FROM master.dbo.monLockTimeout";
        /// <summary>
        /// Not const because the constructor may replace it. RefreshData appends its own " where
        /// DBName = ..." clause, so both forms must end on the join condition with no WHERE of
        /// their own.
        /// </summary>
        private string sqlNormalLockDetail = @"SELECT O.name,SPID, InstanceID, KPID, DBID, ParentSPID, LockID, Context, DBName, ObjectID,LockState, LockType, LockLevel, WaitTime, PageNumber, RowNumber, BlockedState, BlockedBy, SourceCodeID 
FROM master.dbo.monLocks L inner join sysobjects O
On O.id= L.ObjectID and O.type <> 'S'";
        /// <summary>
        /// InitializeComponent must run first, because the chart and its title that SetData and
        /// Series.Clear touch are created there.
        /// </summary>
        public LockTitleControl(LockType lockTpye)
        {
            InitializeComponent();

            _lockType = lockTpye;

            // Must run before SetData and RefreshData use sqlNormalLockDetail, since the version
            // decides which column list is queried. This older form computes DBName with
            // db_name(DBID).
            if (this.Connection.Version <= new Toad.Db.DatabaseVersion(15, 0, 3))
            {
                // Servers at or below 15.0.3, including 15.0.3 itself, get this shorter column
                // list, which has no InstanceID, BlockedState, BlockedBy or SourceCodeID.
                sqlNormalLockDetail = @" SELECT O.name,SPID,  KPID, DBID, ParentSPID, LockID, Context, DBName = db_name(DBID), ObjectID,LockState,
              LockType, LockLevel, WaitTime, PageNumber, RowNumber 
              FROM master.dbo.monLocks L inner join sysobjects O
              On O.id= L.ObjectID and O.type <> 'S'";
            }

            // Removes the two DateTime series set up in InitializeComponent, so the chart stays
            // empty until RefreshData adds its own series.
            chartControl.Series.Clear();
            DatabaseMetricControl.ShowMetric = false;

            switch (_lockType)
            {
                case LockType.NormalLock:
                    DatabaseMetricControl.DatabaseTitle = "Database Name:";
                    TileCaption = "Locks";
                    break;
                case LockType.DeadLock:
                   DatabaseMetricControl.DatabaseTitle = "Database Name:";
                    TileCaption = "Dead Locks";
                    break;
                case LockType.TimeOutLock:
                    DatabaseMetricControl.DatabaseTitle = "Database Name:";
                    TileCaption = "TimeOut Locks";
                    break;
            }
            SetData();

        }

        protected override void Initialize()
        {
            SetData();
            base.Initialize();
        }

        /// <summary>
        /// Runs the list query for the current lock kind, sets the chart title from the row count
        /// and appends one combo item per row. It adds to the existing items without clearing them
        /// first.
        /// </summary>
        private void SetData()
        {
            // If no case matches, this empty table is kept, so the title reads "No Data" and no
            // items are added.
            FastTable _ds = new FastTable();

            int imageIndex = 206;

            switch (_lockType)
            {
                case LockType.NormalLock:
                    _ds = GetData(sqlNormalLockList);
                    break;
                case LockType.DeadLock:
                    _ds = GetData(sqlDeadLockList);
                    break;
                case LockType.TimeOutLock:
                    _ds = GetData(sqlTimeOutLockList);
                    break;
            }

            if (_ds.Rows.Count < 1)
            {
                // Titles[0] is the chartTitle1 added in InitializeComponent.
                this.chartControl.Titles[0].Dock = DevExpress.XtraCharts.ChartTitleDockStyle.Top;
                this.chartControl.Titles[0].Text = "No Data";
            }
            else
            {
                this.chartControl.Titles[0].Dock = DevExpress.XtraCharts.ChartTitleDockStyle.Left;
                this.chartControl.Titles[0].Text = "Second";
            }

            string strItem = string.Empty;

            // Each row's first column becomes the item text. For deadlocks that is the numeric
            // ObjectDBID, for the others a database name. For example, rows "master" and "tempdb"
            // give two items, and "master" is selected.
            for (int i = 0; i < _ds.Rows.Count; i++ )
            {
                strItem = _ds.Rows[i][0].ToString();
                ImageComboBoxItem _item = new ImageComboBoxItem(strItem, strItem, imageIndex);//载入数据库名称
                DatabaseMetricControl.DatabaseControl.Properties.Items.Add(_item);

                // Set on every pass, so the first item ends up selected whenever at least one row
                // exists. With zero rows the selection is not touched.
                DatabaseMetricControl.DatabaseControl.SelectedIndex = 0;
 
            }
        }

        /// <summary>
        /// Fills a new table through the tile's connection. Any database error propagates to the
        /// caller.
        /// </summary>
        private FastTable GetData(string sql)
        {
            FastTable table = new FastTable();
            this.Connection.Adapter(sql).Fill(table);

            return table;
        }

        public override void RefreshData()
        {
            // With nothing selected, for example an empty list, no detail query runs and the chart
            // keeps its series.
            if (DatabaseMetricControl.DatabaseControl.SelectedItem == null)
            { return; }

            string _db = DatabaseMetricControl.DatabaseControl.SelectedItem.ToString();
            // Doubling single quotes keeps the name inside the SQL literal. O'Neil becomes
            // 'O''Neil'.
            string dbLiteral = _db.Replace("'", "''");
            FastTable lockDetails = new FastTable();
            chartControl.Series.Clear();

            ArrayList _ar = new ArrayList();
            switch (_lockType)
            {
                case LockType.NormalLock:
                    lockDetails = GetData(sqlNormalLockDetail + string.Format(" where DBName = '{0}'", dbLiteral));
                    gridControl.DataSource = lockDetails;

                    for (int i = 0; i < lockDetails.Rows.Count; i++)
                    {
                        // Each record takes the object name and its wait time. A NULL or empty
                        // WaitTime becomes 0, and any other text must parse as an int or int.Parse
                        // throws.
                        _ar.Add(new Record(lockDetails.Rows[i]["name"].ToString(),
                            string.IsNullOrEmpty(lockDetails.Rows[i]["WaitTime"].ToString()) ? 0 : int.Parse(lockDetails.Rows[i]["WaitTime"].ToString()), 0));
                        
                        // The chart is bound to the growing list. The single series reads each
                        // item's Name as its argument and Size1 as its value, and it is named
                        // after the selected database.
                        chartControl.DataSource = _ar;
                        Series series1 = new Series(_db, ViewType.StackedBar);
                        chartControl.Series.Clear();
                        chartControl.Series.Add(series1);
                        series1.ArgumentDataMember = "Name";
                        series1.ValueDataMembers.AddRange(new string[] { "Size1" });
                    }
                    break;
                case LockType.DeadLock:
                    // The deadlock combo holds database IDs, so ObjectDBID is converted to varchar
                    // to compare it with the selected text.
                    lockDetails = GetData(sqlDeadLockDetail + string.Format(" where convert(varchar, ObjectDBID) = '{0}'", dbLiteral));
                    break;
                case LockType.TimeOutLock:
                    // Timeout locks filter on the database name column that the timeout list query
                    // returned.
                    lockDetails = GetData(sqlTimeOutLockDetail + string.Format(" where ObjectDBName = '{0}'", dbLiteral));
                    break;
               
            }

        }

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraTab.XtraTabControl plSelectDays;
        private DevExpress.XtraTab.XtraTabPage pageChar;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraCharts.ChartControl chartControl;
        private DevExpress.XtraTab.XtraTabPage pageData;
        private DevExpress.XtraEditors.PanelControl plEndDate;
        private DevExpress.XtraEditors.PanelControl panelControl4;
        private DevExpress.XtraGrid.GridControl gridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a two-page tab control. The first page holds the chart, with its diagram, two
        /// DateTime bar series and a left-docked title. The second holds a read-only grid with auto
        /// column width and the group panel turned off.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LockTitleControl));
            DevExpress.XtraCharts.XYDiagram xyDiagram1 = new DevExpress.XtraCharts.XYDiagram();
            DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SideBySideBarSeriesLabel sideBySideBarSeriesLabel1 = new DevExpress.XtraCharts.SideBySideBarSeriesLabel();
            DevExpress.XtraCharts.Series series2 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SideBySideBarSeriesLabel sideBySideBarSeriesLabel2 = new DevExpress.XtraCharts.SideBySideBarSeriesLabel();
            DevExpress.XtraCharts.SideBySideBarSeriesLabel sideBySideBarSeriesLabel3 = new DevExpress.XtraCharts.SideBySideBarSeriesLabel();
            DevExpress.XtraCharts.ChartTitle chartTitle1 = new DevExpress.XtraCharts.ChartTitle();
            this.plSelectDays = new DevExpress.XtraTab.XtraTabControl();
            this.pageChar = new DevExpress.XtraTab.XtraTabPage();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.chartControl = new DevExpress.XtraCharts.ChartControl();
            this.pageData = new DevExpress.XtraTab.XtraTabPage();
            this.plEndDate = new DevExpress.XtraEditors.PanelControl();
            this.panelControl4 = new DevExpress.XtraEditors.PanelControl();
            this.gridControl = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.plSelectDays)).BeginInit();
            this.plSelectDays.SuspendLayout();
            this.pageChar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesLabel3)).BeginInit();
            this.pageData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.plEndDate)).BeginInit();
            this.plEndDate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).BeginInit();
            this.panelControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // plSelectDays
            // 
            resources.ApplyResources(this.plSelectDays, "plSelectDays");
            this.globalImageListManager1.SetGlobalImages(this.plSelectDays, null);
            this.helpTopicProvider.SetHelpFile(this.plSelectDays, "");
            this.helpTopicProvider.SetHelpTopic(this.plSelectDays, "");
            this.plSelectDays.Name = "plSelectDays";
            this.plSelectDays.SelectedTabPage = this.pageChar;
            this.plSelectDays.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.pageChar,
            this.pageData});
            // 
            // pageChar
            // 
            this.pageChar.Controls.Add(this.panelControl2);
            this.helpTopicProvider.SetHelpFile(this.pageChar, "");
            this.helpTopicProvider.SetHelpTopic(this.pageChar, "");
            this.pageChar.Name = "pageChar";
            resources.ApplyResources(this.pageChar, "pageChar");
            // 
            // panelControl2
            // 
            this.panelControl2.Controls.Add(this.chartControl);
            resources.ApplyResources(this.panelControl2, "panelControl2");
            this.helpTopicProvider.SetHelpFile(this.panelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl2, "");
            this.panelControl2.Name = "panelControl2";
            // 
            // chartControl
            // 
            xyDiagram1.AxisX.DateTimeScaleOptions.AutoGrid = false;
            xyDiagram1.AxisX.DateTimeScaleOptions.GridAlignment = DevExpress.XtraCharts.DateTimeGridAlignment.Second;
            xyDiagram1.AxisX.DateTimeScaleOptions.MeasureUnit = DevExpress.XtraCharts.DateTimeMeasureUnit.Second;
            xyDiagram1.AxisX.Label.TextPattern = "{A:m}";
            xyDiagram1.AxisX.NumericScaleOptions.AutoGrid = false;
            xyDiagram1.AxisX.VisibleInPanesSerializable = "-1";
            xyDiagram1.AxisX.WholeRange.AutoSideMargins = true;
            xyDiagram1.AxisY.VisibleInPanesSerializable = "-1";
            xyDiagram1.AxisY.WholeRange.AutoSideMargins = true;
            this.chartControl.Diagram = xyDiagram1;
            resources.ApplyResources(this.chartControl, "chartControl");
            this.helpTopicProvider.SetHelpFile(this.chartControl, "");
            this.helpTopicProvider.SetHelpTopic(this.chartControl, "");
            this.chartControl.Legend.AlignmentHorizontal = ((DevExpress.XtraCharts.LegendAlignmentHorizontal)(resources.GetObject("chartControl.Legend.AlignmentHorizontal")));
            this.chartControl.Name = "chartControl";
            series1.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            sideBySideBarSeriesLabel1.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            series1.Label = sideBySideBarSeriesLabel1;
            resources.ApplyResources(series1, "series1");
            series2.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            sideBySideBarSeriesLabel2.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            series2.Label = sideBySideBarSeriesLabel2;
            resources.ApplyResources(series2, "series2");
            this.chartControl.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
            series1,
            series2};
            sideBySideBarSeriesLabel3.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            this.chartControl.SeriesTemplate.Label = sideBySideBarSeriesLabel3;
            chartTitle1.Dock = DevExpress.XtraCharts.ChartTitleDockStyle.Left;
            resources.ApplyResources(chartTitle1, "chartTitle1");
            this.chartControl.Titles.AddRange(new DevExpress.XtraCharts.ChartTitle[] {
            chartTitle1});
            // 
            // pageData
            // 
            this.pageData.Controls.Add(this.plEndDate);
            this.helpTopicProvider.SetHelpFile(this.pageData, "");
            this.helpTopicProvider.SetHelpTopic(this.pageData, "");
            this.pageData.Name = "pageData";
            resources.ApplyResources(this.pageData, "pageData");
            // 
            // plEndDate
            // 
            this.plEndDate.Controls.Add(this.panelControl4);
            resources.ApplyResources(this.plEndDate, "plEndDate");
            this.helpTopicProvider.SetHelpFile(this.plEndDate, "");
            this.helpTopicProvider.SetHelpTopic(this.plEndDate, "");
            this.plEndDate.Name = "plEndDate";
            // 
            // panelControl4
            // 
            this.panelControl4.Controls.Add(this.gridControl);
            resources.ApplyResources(this.panelControl4, "panelControl4");
            this.helpTopicProvider.SetHelpFile(this.panelControl4, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl4, "");
            this.panelControl4.Name = "panelControl4";
            // 
            // gridControl
            // 
            resources.ApplyResources(this.gridControl, "gridControl");
            this.helpTopicProvider.SetHelpFile(this.gridControl, "");
            this.helpTopicProvider.SetHelpTopic(this.gridControl, "");
            this.gridControl.MainView = this.gridView1;
            this.gridControl.Name = "gridControl";
            this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.globalImageListManager1.SetGlobalImages(this.gridView1, null);
            this.gridView1.GridControl = this.gridControl;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // LockTitleControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.plSelectDays);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "LockTitleControl";
            this.Controls.SetChildIndex(this.plSelectDays, 0);
            ((System.ComponentModel.ISupportInitialize)(this.plSelectDays)).EndInit();
            this.plSelectDays.ResumeLayout(false);
            this.pageChar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesLabel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartControl)).EndInit();
            this.pageData.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.plEndDate)).EndInit();
            this.plEndDate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).EndInit();
            this.panelControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);
        }
       
    }
}
