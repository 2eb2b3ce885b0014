/*
 * Charts DB2 monitor snapshot values over time in four line charts: applications, locking, SQL
 * statements and buffer pool. Assigning a MonitorTrl through Trl subscribes to its Updated event.
 * Each Updated call with finished data takes the newest table row and appends one time-stamped
 * point per series, trimming each series to a fixed cap. It also colours the monitor-switch
 * labels. A one-second timer checks whether refreshInterval seconds have passed since refreshTime;
 * if so, RefreshView swaps in a new MonitorTrl, whose Updated event drives the next round. trlSync
 * serializes rebinding, and refreshSync drops a refresh that overlaps one already running.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraCharts;
using Quest.Toad.ActionManagement;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Data;
using System.Data;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Trl.LUWDatabase;
using Quest.Toad.Db;
using Quest.Toad.Spotlight;

namespace Quest.Toad.DB2.Dov
{
	/// <summary>
	/// Besides the view itself, the class answers the extensibility queries: a fixed invocation
	/// point, a selection count of one, and the current trl as its data trl.
	/// </summary>
	public sealed class MonitorViewControl : BaseObjectViewControl, IExtendedSimpleExtensible, IContextSimpleExtensible
	{
		private IConnection conn;
        private DevExpress.XtraEditors.SplitContainerControl splitHorizontal;
        private DevExpress.XtraEditors.PanelControl refreshPanel;
        private DevExpress.XtraEditors.LabelControl lblRefreshInterval;
        private DevExpress.XtraEditors.LabelControl lblRefreshTime;
        private System.Windows.Forms.Timer refreshTimer;
        private Quest.Toad.Controls.ToadSpinEdit edtRefreshInterval;
        private DevExpress.XtraEditors.LabelControl lblMonSwitches;
        private DevExpress.XtraEditors.LabelControl lblLock;
        private DevExpress.XtraEditors.LabelControl lblBP;
        private DevExpress.XtraEditors.LabelControl lblLockOnOff;
        private DevExpress.XtraEditors.LabelControl lblBPOnOff;
        private DevExpress.XtraEditors.LabelControl lblUOWOnOff;
        private DevExpress.XtraEditors.LabelControl lblTSOnOff;
        private DevExpress.XtraEditors.LabelControl lblUOW;
        private DevExpress.XtraEditors.LabelControl lblTS;
        private DevExpress.XtraEditors.LabelControl lblStmtOnOff;
        private DevExpress.XtraEditors.LabelControl lblSortOnOff;
        private DevExpress.XtraEditors.LabelControl lblStmt;
        private DevExpress.XtraEditors.LabelControl lblSort;
        private DevExpress.XtraEditors.SplitContainerControl splitTopVertical;
        private DevExpress.XtraEditors.SplitContainerControl splitBottomVertical;
        private DevExpress.XtraCharts.ChartControl chartLocking;
        private DevExpress.XtraCharts.ChartControl chartSQL;
        private DevExpress.XtraCharts.ChartControl chartBufferPool;
        private DevExpress.XtraCharts.ChartControl chartApplications;
        private DevExpress.XtraEditors.CheckEdit cbSeriesLabels;
        private DevExpress.XtraEditors.SimpleButton buttonSpotlight;
        private DbaseAllDataset dbaseAllDataset1;
		/// <summary>
		/// Seconds between automatic refreshes; zero or less keeps refreshTimer disabled wherever
		/// it is re-enabled.
		/// </summary>
		private int refreshInterval = 30;
	    /// <summary>
	    /// Taken with Monitor.TryEnter in RefreshView, so a refresh requested while another holds
	    /// it is skipped rather than queued.
	    /// </summary>
	    private readonly object refreshSync = new object();
		private readonly object trlSync = new object();

        private MonitorTrl trl = null;
		/// <summary>
		/// Moment of the last fetch; refreshTimer_Tick measures the next automatic refresh from
		/// here.
		/// </summary>
		private DateTime refreshTime;
        /// <summary>
        /// Trimming runs before each append, so a series never exceeds this count: at 20 points one
        /// is removed, leaving 19, and the new point brings it back to 20.
        /// </summary>
        private const Int32 INT_SERIES_POINT_CAP = 20;
        /// <summary>
        /// Built lazily by PopulateChartsList and reused afterwards.
        /// </summary>
        private List<ChartControl> mChartList;
        private String focusedAgent = String.Empty;

		/// <summary>
		/// UpdateChartSeriesFlags must follow InitializeComponent, because it collects the chart
		/// controls created there into mChartList.
		/// </summary>
		public MonitorViewControl()
		{
            InitializeComponent();
			SetUpHelp();
            UpdateChartSeriesFlags();
            buttonSpotlight.Image = Global.ImageList.Images[235];
            buttonSpotlight.BackgroundImageLayout = ImageLayout.Stretch;

		}

        #region IDisposable Members

        /// <summary>
        /// Assigning null through the Trl property unhooks TrlUpdated from the current trl and
        /// disables refreshTimer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Free other state (managed objects).
            if (disposing)
            {
                // Release the trl
                Trl = null;
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Designer created code

        /// <summary>
        /// All four charts use tableDbaseAll as DataSource, with DateTime arguments shown as times.
        /// The timer ticks every 1000 ms and only checks whether a refresh is due. The refresh
        /// itself is paced by refreshInterval.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MonitorViewControl));
            DevExpress.XtraCharts.XYDiagram xyDiagram1 = new DevExpress.XtraCharts.XYDiagram();
            DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel1 = new DevExpress.XtraCharts.PointSeriesLabel();
            DevExpress.XtraCharts.LineSeriesView lineSeriesView1 = new DevExpress.XtraCharts.LineSeriesView();
            DevExpress.XtraCharts.Series series2 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel2 = new DevExpress.XtraCharts.PointSeriesLabel();
            DevExpress.XtraCharts.LineSeriesView lineSeriesView2 = new DevExpress.XtraCharts.LineSeriesView();
            DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel3 = new DevExpress.XtraCharts.PointSeriesLabel();
            DevExpress.XtraCharts.LineSeriesView lineSeriesView3 = new DevExpress.XtraCharts.LineSeriesView();
            DevExpress.XtraCharts.ChartTitle chartTitle1 = new DevExpress.XtraCharts.ChartTitle();
            DevExpress.XtraCharts.XYDiagram xyDiagram2 = new DevExpress.XtraCharts.XYDiagram();
            DevExpress.XtraCharts.Series series3 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel4 = new DevExpress.XtraCharts.PointSeriesLabel();
            DevExpress.XtraCharts.LineSeriesView lineSeriesView4 = new DevExpress.XtraCharts.LineSeriesView();
            DevExpress.XtraCharts.Series series4 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel5 = new DevExpress.XtraCharts.PointSeriesLabel();
            DevExpress.XtraCharts.LineSeriesView lineSeriesView5 = new DevExpress.XtraCharts.LineSeriesView();
            DevExpress.XtraCharts.Series series5 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel6 = new DevExpress.XtraCharts.PointSeriesLabel();
            DevExpress.XtraCharts.LineSeriesView lineSeriesView6 = new DevExpress.XtraCharts.LineSeriesView();
            DevExpress.XtraCharts.Series series6 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel7 = new DevExpress.XtraCharts.PointSeriesLabel();
            DevExpress.XtraCharts.LineSeriesView lineSeriesView7 = new DevExpress.XtraCharts.LineSeriesView();
            DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel8 = new DevExpress.XtraCharts.PointSeriesLabel();
            DevExpress.XtraCharts.LineSeriesView lineSeriesView8 = new DevExpress.XtraCharts.LineSeriesView();
            DevExpress.XtraCharts.ChartTitle chartTitle2 = new DevExpress.XtraCharts.ChartTitle();
            DevExpress.XtraCharts.XYDiagram xyDiagram3 = new DevExpress.XtraCharts.XYDiagram();
            DevExpress.XtraCharts.Series series7 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel9 = new DevExpress.XtraCharts.PointSeriesLabel();
            DevExpress.XtraCharts.LineSeriesView lineSeriesView9 = new DevExpress.XtraCharts.LineSeriesView();
            DevExpress.XtraCharts.Series series8 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel10 = new DevExpress.XtraCharts.PointSeriesLabel();
            DevExpress.XtraCharts.LineSeriesView lineSeriesView10 = new DevExpress.XtraCharts.LineSeriesView();
            DevExpress.XtraCharts.Series series9 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel11 = new DevExpress.XtraCharts.PointSeriesLabel();
            DevExpress.XtraCharts.LineSeriesView lineSeriesView11 = new DevExpress.XtraCharts.LineSeriesView();
            DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel12 = new DevExpress.XtraCharts.PointSeriesLabel();
            DevExpress.XtraCharts.LineSeriesView lineSeriesView12 = new DevExpress.XtraCharts.LineSeriesView();
            DevExpress.XtraCharts.ChartTitle chartTitle3 = new DevExpress.XtraCharts.ChartTitle();
            DevExpress.XtraCharts.XYDiagram xyDiagram4 = new DevExpress.XtraCharts.XYDiagram();
            DevExpress.XtraCharts.Series series10 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel13 = new DevExpress.XtraCharts.PointSeriesLabel();
            DevExpress.XtraCharts.LineSeriesView lineSeriesView13 = new DevExpress.XtraCharts.LineSeriesView();
            DevExpress.XtraCharts.Series series11 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel14 = new DevExpress.XtraCharts.PointSeriesLabel();
            DevExpress.XtraCharts.LineSeriesView lineSeriesView14 = new DevExpress.XtraCharts.LineSeriesView();
            DevExpress.XtraCharts.Series series12 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel15 = new DevExpress.XtraCharts.PointSeriesLabel();
            DevExpress.XtraCharts.LineSeriesView lineSeriesView15 = new DevExpress.XtraCharts.LineSeriesView();
            DevExpress.XtraCharts.Series series13 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel16 = new DevExpress.XtraCharts.PointSeriesLabel();
            DevExpress.XtraCharts.LineSeriesView lineSeriesView16 = new DevExpress.XtraCharts.LineSeriesView();
            DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel17 = new DevExpress.XtraCharts.PointSeriesLabel();
            DevExpress.XtraCharts.LineSeriesView lineSeriesView17 = new DevExpress.XtraCharts.LineSeriesView();
            DevExpress.XtraCharts.ChartTitle chartTitle4 = new DevExpress.XtraCharts.ChartTitle();
            this.splitHorizontal = new DevExpress.XtraEditors.SplitContainerControl();
            this.splitTopVertical = new DevExpress.XtraEditors.SplitContainerControl();
            this.chartApplications = new DevExpress.XtraCharts.ChartControl();
            this.dbaseAllDataset1 = new Quest.Toad.DB2.Dov.DbaseAllDataset();
            this.chartLocking = new DevExpress.XtraCharts.ChartControl();
            this.refreshPanel = new DevExpress.XtraEditors.PanelControl();
            this.buttonSpotlight = new DevExpress.XtraEditors.SimpleButton();
            this.cbSeriesLabels = new DevExpress.XtraEditors.CheckEdit();
            this.lblUOWOnOff = new DevExpress.XtraEditors.LabelControl();
            this.lblTSOnOff = new DevExpress.XtraEditors.LabelControl();
            this.lblUOW = new DevExpress.XtraEditors.LabelControl();
            this.lblTS = new DevExpress.XtraEditors.LabelControl();
            this.lblStmtOnOff = new DevExpress.XtraEditors.LabelControl();
            this.lblSortOnOff = new DevExpress.XtraEditors.LabelControl();
            this.lblStmt = new DevExpress.XtraEditors.LabelControl();
            this.lblSort = new DevExpress.XtraEditors.LabelControl();
            this.lblLockOnOff = new DevExpress.XtraEditors.LabelControl();
            this.lblBPOnOff = new DevExpress.XtraEditors.LabelControl();
            this.lblLock = new DevExpress.XtraEditors.LabelControl();
            this.lblBP = new DevExpress.XtraEditors.LabelControl();
            this.lblMonSwitches = new DevExpress.XtraEditors.LabelControl();
            this.edtRefreshInterval = new Quest.Toad.Controls.ToadSpinEdit();
            this.lblRefreshInterval = new DevExpress.XtraEditors.LabelControl();
            this.lblRefreshTime = new DevExpress.XtraEditors.LabelControl();
            this.splitBottomVertical = new DevExpress.XtraEditors.SplitContainerControl();
            this.chartSQL = new DevExpress.XtraCharts.ChartControl();
            this.chartBufferPool = new DevExpress.XtraCharts.ChartControl();
            this.refreshTimer = new System.Windows.Forms.Timer();
            ((System.ComponentModel.ISupportInitialize)(this.splitHorizontal)).BeginInit();
            this.splitHorizontal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitTopVertical)).BeginInit();
            this.splitTopVertical.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartApplications)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbaseAllDataset1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartLocking)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.refreshPanel)).BeginInit();
            this.refreshPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbSeriesLabels.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtRefreshInterval.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitBottomVertical)).BeginInit();
            this.splitBottomVertical.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartSQL)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartBufferPool)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView17)).BeginInit();
            this.SuspendLayout();
            // 
            // splitHorizontal
            // 
            resources.ApplyResources(this.splitHorizontal, "splitHorizontal");
            this.splitHorizontal.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.None;
            this.helpTopicProvider.SetHelpFile(this.splitHorizontal, "");
            this.helpTopicProvider.SetHelpTopic(this.splitHorizontal, "");
            this.splitHorizontal.Horizontal = false;
            this.splitHorizontal.Name = "splitHorizontal";
            // 
            // splitHorizontal.Panel1
            // 
            this.splitHorizontal.Panel1.Controls.Add(this.splitTopVertical);
            this.splitHorizontal.Panel1.Controls.Add(this.refreshPanel);
            resources.ApplyResources(this.splitHorizontal.Panel1, "splitHorizontal.Panel1");
            // 
            // splitHorizontal.Panel2
            // 
            this.splitHorizontal.Panel2.Controls.Add(this.splitBottomVertical);
            resources.ApplyResources(this.splitHorizontal.Panel2, "splitHorizontal.Panel2");
            this.splitHorizontal.SplitterPosition = 237;
            // 
            // splitTopVertical
            // 
            resources.ApplyResources(this.splitTopVertical, "splitTopVertical");
            this.splitTopVertical.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.None;
            this.helpTopicProvider.SetHelpFile(this.splitTopVertical, "");
            this.helpTopicProvider.SetHelpTopic(this.splitTopVertical, "");
            this.splitTopVertical.Name = "splitTopVertical";
            // 
            // splitTopVertical.Panel1
            // 
            this.splitTopVertical.Panel1.Controls.Add(this.chartApplications);
            resources.ApplyResources(this.splitTopVertical.Panel1, "splitTopVertical.Panel1");
            // 
            // splitTopVertical.Panel2
            // 
            this.splitTopVertical.Panel2.Controls.Add(this.chartLocking);
            resources.ApplyResources(this.splitTopVertical.Panel2, "splitTopVertical.Panel2");
            this.splitTopVertical.SplitterPosition = 475;
            // 
            // chartApplications
            // 
            // 
            // chartApplications
            // 
            this.chartApplications.DataSource = this.dbaseAllDataset1.tableDbaseAll;
            // 
            // 
            // 
            xyDiagram1.AxisX.DateTimeScaleOptions.AutoGrid = false;
            xyDiagram1.AxisX.DateTimeScaleOptions.GridAlignment = DevExpress.XtraCharts.DateTimeGridAlignment.Second;
            xyDiagram1.AxisX.DateTimeScaleOptions.MeasureUnit = DevExpress.XtraCharts.DateTimeMeasureUnit.Second;
            xyDiagram1.AxisX.Label.Angle = ((int)(resources.GetObject("resource.Angle")));
            xyDiagram1.AxisX.Label.EnableAntialiasing = DevExpress.Utils.DefaultBoolean.True;
            xyDiagram1.AxisX.Label.TextPattern = "{A:T}";
            xyDiagram1.AxisX.VisibleInPanesSerializable = "-1";
            xyDiagram1.AxisX.WholeRange.AutoSideMargins = true;
            xyDiagram1.AxisY.VisibleInPanesSerializable = "-1";
            xyDiagram1.AxisY.WholeRange.AutoSideMargins = true;
            xyDiagram1.EnableAxisXScrolling = true;
            xyDiagram1.EnableAxisXZooming = true;
            xyDiagram1.EnableAxisYScrolling = true;
            xyDiagram1.EnableAxisYZooming = true;
            this.chartApplications.Diagram = xyDiagram1;
            resources.ApplyResources(this.chartApplications, "chartApplications");
            this.helpTopicProvider.SetHelpFile(this.chartApplications, "");
            this.helpTopicProvider.SetHelpTopic(this.chartApplications, "");
            this.chartApplications.Name = "chartApplications";
            series1.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            pointSeriesLabel1.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            series1.Label = pointSeriesLabel1;
            resources.ApplyResources(series1, "series1");
            lineSeriesView1.LineMarkerOptions.Size = 5;
            series1.View = lineSeriesView1;
            series2.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            pointSeriesLabel2.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            series2.Label = pointSeriesLabel2;
            resources.ApplyResources(series2, "series2");
            lineSeriesView2.LineMarkerOptions.Size = 5;
            series2.View = lineSeriesView2;
            this.chartApplications.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
        series1,
        series2};
            pointSeriesLabel3.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            this.chartApplications.SeriesTemplate.Label = pointSeriesLabel3;
            this.chartApplications.SeriesTemplate.View = lineSeriesView3;
            resources.ApplyResources(chartTitle1, "chartTitle1");
            this.chartApplications.Titles.AddRange(new DevExpress.XtraCharts.ChartTitle[] {
        chartTitle1});
            // 
            // dbaseAllDataset1
            // 
            this.dbaseAllDataset1.DataSetName = "DbaseAllDataset";
            this.dbaseAllDataset1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // chartLocking
            // 
            // 
            // chartLocking
            // 
            this.chartLocking.DataSource = this.dbaseAllDataset1.tableDbaseAll;
            // 
            // 
            // 
            xyDiagram2.AxisX.DateTimeScaleOptions.AutoGrid = false;
            xyDiagram2.AxisX.DateTimeScaleOptions.GridAlignment = DevExpress.XtraCharts.DateTimeGridAlignment.Second;
            xyDiagram2.AxisX.DateTimeScaleOptions.MeasureUnit = DevExpress.XtraCharts.DateTimeMeasureUnit.Second;
            xyDiagram2.AxisX.Label.Angle = ((int)(resources.GetObject("resource.Angle1")));
            xyDiagram2.AxisX.Label.EnableAntialiasing = DevExpress.Utils.DefaultBoolean.True;
            xyDiagram2.AxisX.Label.TextPattern = "{A:T}";
            xyDiagram2.AxisX.VisibleInPanesSerializable = "-1";
            xyDiagram2.AxisX.WholeRange.AutoSideMargins = true;
            xyDiagram2.AxisY.VisibleInPanesSerializable = "-1";
            xyDiagram2.AxisY.WholeRange.AutoSideMargins = true;
            xyDiagram2.EnableAxisXScrolling = true;
            xyDiagram2.EnableAxisXZooming = true;
            xyDiagram2.EnableAxisYScrolling = true;
            xyDiagram2.EnableAxisYZooming = true;
            this.chartLocking.Diagram = xyDiagram2;
            resources.ApplyResources(this.chartLocking, "chartLocking");
            this.helpTopicProvider.SetHelpFile(this.chartLocking, "");
            this.helpTopicProvider.SetHelpTopic(this.chartLocking, "");
            this.chartLocking.Name = "chartLocking";
            series3.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            pointSeriesLabel4.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            series3.Label = pointSeriesLabel4;
            resources.ApplyResources(series3, "series3");
            lineSeriesView4.LineMarkerOptions.Size = 5;
            series3.View = lineSeriesView4;
            series4.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            pointSeriesLabel5.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            series4.Label = pointSeriesLabel5;
            resources.ApplyResources(series4, "series4");
            lineSeriesView5.LineMarkerOptions.Size = 5;
            series4.View = lineSeriesView5;
            series5.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            pointSeriesLabel6.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            series5.Label = pointSeriesLabel6;
            resources.ApplyResources(series5, "series5");
            lineSeriesView6.LineMarkerOptions.Size = 5;
            series5.View = lineSeriesView6;
            series6.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            pointSeriesLabel7.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            series6.Label = pointSeriesLabel7;
            resources.ApplyResources(series6, "series6");
            lineSeriesView7.LineMarkerOptions.Size = 5;
            series6.View = lineSeriesView7;
            this.chartLocking.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
        series3,
        series4,
        series5,
        series6};
            pointSeriesLabel8.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            this.chartLocking.SeriesTemplate.Label = pointSeriesLabel8;
            this.chartLocking.SeriesTemplate.View = lineSeriesView8;
            resources.ApplyResources(chartTitle2, "chartTitle2");
            this.chartLocking.Titles.AddRange(new DevExpress.XtraCharts.ChartTitle[] {
        chartTitle2});
            // 
            // refreshPanel
            // 
            this.refreshPanel.Controls.Add(this.buttonSpotlight);
            this.refreshPanel.Controls.Add(this.cbSeriesLabels);
            this.refreshPanel.Controls.Add(this.lblUOWOnOff);
            this.refreshPanel.Controls.Add(this.lblTSOnOff);
            this.refreshPanel.Controls.Add(this.lblUOW);
            this.refreshPanel.Controls.Add(this.lblTS);
            this.refreshPanel.Controls.Add(this.lblStmtOnOff);
            this.refreshPanel.Controls.Add(this.lblSortOnOff);
            this.refreshPanel.Controls.Add(this.lblStmt);
            this.refreshPanel.Controls.Add(this.lblSort);
            this.refreshPanel.Controls.Add(this.lblLockOnOff);
            this.refreshPanel.Controls.Add(this.lblBPOnOff);
            this.refreshPanel.Controls.Add(this.lblLock);
            this.refreshPanel.Controls.Add(this.lblBP);
            this.refreshPanel.Controls.Add(this.lblMonSwitches);
            this.refreshPanel.Controls.Add(this.edtRefreshInterval);
            this.refreshPanel.Controls.Add(this.lblRefreshInterval);
            this.refreshPanel.Controls.Add(this.lblRefreshTime);
            resources.ApplyResources(this.refreshPanel, "refreshPanel");
            this.helpTopicProvider.SetHelpFile(this.refreshPanel, "");
            this.helpTopicProvider.SetHelpTopic(this.refreshPanel, "");
            this.refreshPanel.Name = "refreshPanel";
            // 
            // buttonSpotlight
            // 
            resources.ApplyResources(this.buttonSpotlight, "buttonSpotlight");
            this.buttonSpotlight.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.buttonSpotlight.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.helpTopicProvider.SetHelpFile(this.buttonSpotlight, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonSpotlight, "");
            this.buttonSpotlight.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.buttonSpotlight.Name = "buttonSpotlight";
            // 
            // cbSeriesLabels
            // 
            this.helpTopicProvider.SetHelpFile(this.cbSeriesLabels, "");
            this.helpTopicProvider.SetHelpTopic(this.cbSeriesLabels, "");
            resources.ApplyResources(this.cbSeriesLabels, "cbSeriesLabels");
            this.cbSeriesLabels.Name = "cbSeriesLabels";
            this.cbSeriesLabels.Properties.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("cbSeriesLabels.Properties.Appearance.ForeColor")));
            this.cbSeriesLabels.Properties.Appearance.Options.UseForeColor = true;
            this.cbSeriesLabels.Properties.Caption = resources.GetString("cbSeriesLabels.Properties.Caption");
            // 
            // lblUOWOnOff
            // 
            this.lblUOWOnOff.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("lblUOWOnOff.Appearance.ForeColor")));
            resources.ApplyResources(this.lblUOWOnOff, "lblUOWOnOff");
            this.helpTopicProvider.SetHelpFile(this.lblUOWOnOff, "");
            this.helpTopicProvider.SetHelpTopic(this.lblUOWOnOff, "");
            this.lblUOWOnOff.Name = "lblUOWOnOff";
            // 
            // lblTSOnOff
            // 
            this.lblTSOnOff.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("lblTSOnOff.Appearance.ForeColor")));
            resources.ApplyResources(this.lblTSOnOff, "lblTSOnOff");
            this.helpTopicProvider.SetHelpFile(this.lblTSOnOff, "");
            this.helpTopicProvider.SetHelpTopic(this.lblTSOnOff, "");
            this.lblTSOnOff.Name = "lblTSOnOff";
            // 
            // lblUOW
            // 
            resources.ApplyResources(this.lblUOW, "lblUOW");
            this.helpTopicProvider.SetHelpFile(this.lblUOW, "");
            this.helpTopicProvider.SetHelpTopic(this.lblUOW, "");
            this.lblUOW.Name = "lblUOW";
            // 
            // lblTS
            // 
            resources.ApplyResources(this.lblTS, "lblTS");
            this.helpTopicProvider.SetHelpFile(this.lblTS, "");
            this.helpTopicProvider.SetHelpTopic(this.lblTS, "");
            this.lblTS.Name = "lblTS";
            // 
            // lblStmtOnOff
            // 
            this.lblStmtOnOff.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("lblStmtOnOff.Appearance.ForeColor")));
            resources.ApplyResources(this.lblStmtOnOff, "lblStmtOnOff");
            this.helpTopicProvider.SetHelpFile(this.lblStmtOnOff, "");
            this.helpTopicProvider.SetHelpTopic(this.lblStmtOnOff, "");
            this.lblStmtOnOff.Name = "lblStmtOnOff";
            // 
            // lblSortOnOff
            // 
            this.lblSortOnOff.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("lblSortOnOff.Appearance.ForeColor")));
            resources.ApplyResources(this.lblSortOnOff, "lblSortOnOff");
            this.helpTopicProvider.SetHelpFile(this.lblSortOnOff, "");
            this.helpTopicProvider.SetHelpTopic(this.lblSortOnOff, "");
            this.lblSortOnOff.Name = "lblSortOnOff";
            // 
            // lblStmt
            // 
            resources.ApplyResources(this.lblStmt, "lblStmt");
            this.helpTopicProvider.SetHelpFile(this.lblStmt, "");
            this.helpTopicProvider.SetHelpTopic(this.lblStmt, "");
            this.lblStmt.Name = "lblStmt";
            // 
            // lblSort
            // 
            resources.ApplyResources(this.lblSort, "lblSort");
            this.helpTopicProvider.SetHelpFile(this.lblSort, "");
            this.helpTopicProvider.SetHelpTopic(this.lblSort, "");
            this.lblSort.Name = "lblSort";
            // 
            // lblLockOnOff
            // 
            this.lblLockOnOff.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("lblLockOnOff.Appearance.ForeColor")));
            resources.ApplyResources(this.lblLockOnOff, "lblLockOnOff");
            this.helpTopicProvider.SetHelpFile(this.lblLockOnOff, "");
            this.helpTopicProvider.SetHelpTopic(this.lblLockOnOff, "");
            this.lblLockOnOff.Name = "lblLockOnOff";
            // 
            // lblBPOnOff
            // 
            this.lblBPOnOff.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("lblBPOnOff.Appearance.ForeColor")));
            resources.ApplyResources(this.lblBPOnOff, "lblBPOnOff");
            this.helpTopicProvider.SetHelpFile(this.lblBPOnOff, "");
            this.helpTopicProvider.SetHelpTopic(this.lblBPOnOff, "");
            this.lblBPOnOff.Name = "lblBPOnOff";
            // 
            // lblLock
            // 
            resources.ApplyResources(this.lblLock, "lblLock");
            this.helpTopicProvider.SetHelpFile(this.lblLock, "");
            this.helpTopicProvider.SetHelpTopic(this.lblLock, "");
            this.lblLock.Name = "lblLock";
            // 
            // lblBP
            // 
            resources.ApplyResources(this.lblBP, "lblBP");
            this.helpTopicProvider.SetHelpFile(this.lblBP, "");
            this.helpTopicProvider.SetHelpTopic(this.lblBP, "");
            this.lblBP.Name = "lblBP";
            // 
            // lblMonSwitches
            // 
            resources.ApplyResources(this.lblMonSwitches, "lblMonSwitches");
            this.helpTopicProvider.SetHelpFile(this.lblMonSwitches, "");
            this.helpTopicProvider.SetHelpTopic(this.lblMonSwitches, "");
            this.lblMonSwitches.Name = "lblMonSwitches";
            // 
            // edtRefreshInterval
            // 
            this.edtRefreshInterval.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.edtRefreshInterval, "edtRefreshInterval");
            this.helpTopicProvider.SetHelpFile(this.edtRefreshInterval, "");
            this.helpTopicProvider.SetHelpTopic(this.edtRefreshInterval, "");
            this.edtRefreshInterval.Name = "edtRefreshInterval";
            this.edtRefreshInterval.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edtRefreshInterval.Properties.IsFloatValue = false;
            this.edtRefreshInterval.Properties.Mask.EditMask = resources.GetString("edtRefreshInterval.Properties.Mask.EditMask");
            this.edtRefreshInterval.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("edtRefreshInterval.Properties.Mask.MaskType")));
            this.edtRefreshInterval.SelectAllOnFocus = true;
            // 
            // lblRefreshInterval
            // 
            resources.ApplyResources(this.lblRefreshInterval, "lblRefreshInterval");
            this.helpTopicProvider.SetHelpFile(this.lblRefreshInterval, "");
            this.helpTopicProvider.SetHelpTopic(this.lblRefreshInterval, "");
            this.lblRefreshInterval.Name = "lblRefreshInterval";
            // 
            // lblRefreshTime
            // 
            resources.ApplyResources(this.lblRefreshTime, "lblRefreshTime");
            this.helpTopicProvider.SetHelpFile(this.lblRefreshTime, "");
            this.helpTopicProvider.SetHelpTopic(this.lblRefreshTime, "");
            this.lblRefreshTime.Name = "lblRefreshTime";
            // 
            // splitBottomVertical
            // 
            resources.ApplyResources(this.splitBottomVertical, "splitBottomVertical");
            this.splitBottomVertical.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.None;
            this.helpTopicProvider.SetHelpFile(this.splitBottomVertical, "");
            this.helpTopicProvider.SetHelpTopic(this.splitBottomVertical, "");
            this.splitBottomVertical.Name = "splitBottomVertical";
            // 
            // splitBottomVertical.Panel1
            // 
            this.splitBottomVertical.Panel1.Controls.Add(this.chartSQL);
            resources.ApplyResources(this.splitBottomVertical.Panel1, "splitBottomVertical.Panel1");
            // 
            // splitBottomVertical.Panel2
            // 
            this.splitBottomVertical.Panel2.Controls.Add(this.chartBufferPool);
            resources.ApplyResources(this.splitBottomVertical.Panel2, "splitBottomVertical.Panel2");
            this.splitBottomVertical.SplitterPosition = 475;
            // 
            // chartSQL
            // 
            // 
            // chartSQL
            // 
            this.chartSQL.DataSource = this.dbaseAllDataset1.tableDbaseAll;
            // 
            // 
            // 
            xyDiagram3.AxisX.DateTimeScaleOptions.AutoGrid = false;
            xyDiagram3.AxisX.DateTimeScaleOptions.GridAlignment = DevExpress.XtraCharts.DateTimeGridAlignment.Second;
            xyDiagram3.AxisX.DateTimeScaleOptions.MeasureUnit = DevExpress.XtraCharts.DateTimeMeasureUnit.Second;
            xyDiagram3.AxisX.Label.Angle = ((int)(resources.GetObject("resource.Angle2")));
            xyDiagram3.AxisX.Label.EnableAntialiasing = DevExpress.Utils.DefaultBoolean.True;
            xyDiagram3.AxisX.Label.TextPattern = "{A:T}";
            xyDiagram3.AxisX.VisibleInPanesSerializable = "-1";
            xyDiagram3.AxisX.WholeRange.AutoSideMargins = true;
            xyDiagram3.AxisY.VisibleInPanesSerializable = "-1";
            xyDiagram3.AxisY.WholeRange.AutoSideMargins = true;
            xyDiagram3.EnableAxisXScrolling = true;
            xyDiagram3.EnableAxisXZooming = true;
            xyDiagram3.EnableAxisYScrolling = true;
            xyDiagram3.EnableAxisYZooming = true;
            this.chartSQL.Diagram = xyDiagram3;
            resources.ApplyResources(this.chartSQL, "chartSQL");
            this.helpTopicProvider.SetHelpFile(this.chartSQL, "");
            this.helpTopicProvider.SetHelpTopic(this.chartSQL, "");
            this.chartSQL.Name = "chartSQL";
            series7.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            pointSeriesLabel9.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            series7.Label = pointSeriesLabel9;
            resources.ApplyResources(series7, "series7");
            lineSeriesView9.LineMarkerOptions.Size = 5;
            series7.View = lineSeriesView9;
            series8.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            pointSeriesLabel10.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            series8.Label = pointSeriesLabel10;
            resources.ApplyResources(series8, "series8");
            lineSeriesView10.LineMarkerOptions.Size = 5;
            series8.View = lineSeriesView10;
            series9.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            pointSeriesLabel11.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            series9.Label = pointSeriesLabel11;
            resources.ApplyResources(series9, "series9");
            lineSeriesView11.LineMarkerOptions.Size = 5;
            series9.View = lineSeriesView11;
            this.chartSQL.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
        series7,
        series8,
        series9};
            pointSeriesLabel12.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            this.chartSQL.SeriesTemplate.Label = pointSeriesLabel12;
            this.chartSQL.SeriesTemplate.View = lineSeriesView12;
            resources.ApplyResources(chartTitle3, "chartTitle3");
            this.chartSQL.Titles.AddRange(new DevExpress.XtraCharts.ChartTitle[] {
        chartTitle3});
            // 
            // chartBufferPool
            // 
            // 
            // chartBufferPool
            // 
            this.chartBufferPool.DataSource = this.dbaseAllDataset1.tableDbaseAll;
            // 
            // 
            // 
            xyDiagram4.AxisX.DateTimeScaleOptions.AutoGrid = false;
            xyDiagram4.AxisX.DateTimeScaleOptions.GridAlignment = DevExpress.XtraCharts.DateTimeGridAlignment.Second;
            xyDiagram4.AxisX.DateTimeScaleOptions.MeasureUnit = DevExpress.XtraCharts.DateTimeMeasureUnit.Second;
            xyDiagram4.AxisX.Label.Angle = ((int)(resources.GetObject("resource.Angle3")));
            xyDiagram4.AxisX.Label.EnableAntialiasing = DevExpress.Utils.DefaultBoolean.True;
            xyDiagram4.AxisX.Label.TextPattern = "{A:T}";
            xyDiagram4.AxisX.VisibleInPanesSerializable = "-1";
            xyDiagram4.AxisX.WholeRange.AutoSideMargins = true;
            xyDiagram4.AxisY.VisibleInPanesSerializable = "-1";
            xyDiagram4.AxisY.WholeRange.AutoSideMargins = true;
            xyDiagram4.EnableAxisXScrolling = true;
            xyDiagram4.EnableAxisXZooming = true;
            xyDiagram4.EnableAxisYScrolling = true;
            xyDiagram4.EnableAxisYZooming = true;
            this.chartBufferPool.Diagram = xyDiagram4;
            resources.ApplyResources(this.chartBufferPool, "chartBufferPool");
            this.helpTopicProvider.SetHelpFile(this.chartBufferPool, "");
            this.helpTopicProvider.SetHelpTopic(this.chartBufferPool, "");
            this.chartBufferPool.Name = "chartBufferPool";
            series10.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            pointSeriesLabel13.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            series10.Label = pointSeriesLabel13;
            resources.ApplyResources(series10, "series10");
            lineSeriesView13.LineMarkerOptions.Size = 5;
            series10.View = lineSeriesView13;
            series11.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            pointSeriesLabel14.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            series11.Label = pointSeriesLabel14;
            resources.ApplyResources(series11, "series11");
            lineSeriesView14.LineMarkerOptions.Size = 5;
            series11.View = lineSeriesView14;
            series12.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            pointSeriesLabel15.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            series12.Label = pointSeriesLabel15;
            resources.ApplyResources(series12, "series12");
            lineSeriesView15.LineMarkerOptions.Size = 5;
            series12.View = lineSeriesView15;
            series13.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            pointSeriesLabel16.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            series13.Label = pointSeriesLabel16;
            resources.ApplyResources(series13, "series13");
            lineSeriesView16.LineMarkerOptions.Size = 5;
            series13.View = lineSeriesView16;
            this.chartBufferPool.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
        series10,
        series11,
        series12,
        series13};
            pointSeriesLabel17.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            this.chartBufferPool.SeriesTemplate.Label = pointSeriesLabel17;
            this.chartBufferPool.SeriesTemplate.View = lineSeriesView17;
            resources.ApplyResources(chartTitle4, "chartTitle4");
            this.chartBufferPool.Titles.AddRange(new DevExpress.XtraCharts.ChartTitle[] {
        chartTitle4});
            // 
            // refreshTimer
            // 
            this.refreshTimer.Interval = 1000;
            this.refreshTimer.Tick += new System.EventHandler(this.refreshTimer_Tick);
            // 
            // MonitorViewControl
            // 
            this.Controls.Add(this.splitHorizontal);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "MonitorViewControl";
            resources.ApplyResources(this, "$this");
            this.VisibleChanged += new System.EventHandler(this.ClientApplicationsViewControl_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.splitHorizontal)).EndInit();
            this.splitHorizontal.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitTopVertical)).EndInit();
            this.splitTopVertical.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartApplications)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbaseAllDataset1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartLocking)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.refreshPanel)).EndInit();
            this.refreshPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbSeriesLabels.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtRefreshInterval.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitBottomVertical)).EndInit();
            this.splitBottomVertical.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(xyDiagram3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartSQL)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartBufferPool)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion


        public DbaseAllDataset CurrDataSet
        {
            get { return dbaseAllDataset1; }
            // Replacing the set with a different instance clears the old one first; assigning the
            // same instance again leaves its data intact.
            set
            {
                if (dbaseAllDataset1 != null && !ReferenceEquals(dbaseAllDataset1, value))
                {
                    dbaseAllDataset1.Clear();
                }
                dbaseAllDataset1 = value;
            }
        }

        public MonitorTrl Trl
        {
            get { return trl; }
            set
            {
                // Rebinding happens under trlSync, so concurrent assignments cannot interleave the
                // unhook/hook steps or the dataset swap.
                lock (trlSync)
                {
                    // detect changes to the current trl and bind
                    if (trl != value)
                    {
                        // remove event handler for old trl
                        if (trl != null)
                        {
                            trl.Updated -= TrlUpdated;
                        }

                        // When the outgoing and incoming trl compare equal, the incoming one takes
                        // over the outgoing DbMonitor.
                        if (trl != null && value != null && trl.Equals(value))
                        {
                            value.DbMonitor = trl.DbMonitor;
                        }

                        // Set directly rather than through CurrDataSet, so the outgoing dataset is
                        // dropped without being cleared.
                        dbaseAllDataset1 = null;
                        trl = value;

                        conn = null;

                        // add event handler to new trl
                        if (trl != null)
                        {
                            // Subscribing here means charts update only when this trl raises
                            // Updated, not at bind time.
                            trl.Updated += TrlUpdated;
                            conn = trl.Connection;
                            dbaseAllDataset1 = trl.Data as DbaseAllDataset;
                        }

                        // only bind the data set if all necessary info is available
                        if (trl != null && dbaseAllDataset1 != null)
                        {
                            refreshTime = DateTime.Now;
                            lblRefreshTime.Text = Global.GetString("Data fetched at: ") + refreshTime.ToLocalTime();
                            // Going through CurrDataSet clears the outgoing set before replacing
                            // it. Here the set just taken from the trl is already bound, so it is kept.
                            CurrDataSet = dbaseAllDataset1;
                            refreshTimer.Enabled = refreshInterval > 0;
                        }
                        else
                        {
                            // Without both a trl and its dataset, automatic refresh stops until a
                            // new Trl, an interval edit or a visibility change re-enables it.
                            refreshTimer.Enabled = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Run before appending so each series keeps at most INT_SERIES_POINT_CAP points.
        /// </summary>
        private void CheckChartSeriesPoints()
        {
            PopulateChartsList(false);
            mChartList.ForEach(RemoveOldestSeriesPoint);
        }
        
        /// <summary>
        /// Toolbar action handler: the view comes from the action entry's Instance, and a
        /// non-MonitorViewControl instance is ignored.
        /// </summary>
        public static void ResetCharts(object sender, ItemClickEventArgs e)
        {
            var entry = UIActionEntry.GetUIActionEntry(e.Item);
            var view = entry.Instance as MonitorViewControl;
            
            if (view != null)
            {
                view.PopulateChartsList(false);
                view.mChartList.ForEach(RemoveAllSeriesPoints);           
            }
        }

        /// <summary>
        /// The count is read once, because Points shrinks on each removal; with 5 points, index 0
        /// is removed five times, emptying the series.
        /// </summary>
        private static void RemoveAllSeriesPoints(ChartControl chart)
        {
            foreach (Series ser in chart.Series)
            {
                var ptCount = ser.Points.Count;

                if (ptCount > 0)
                {
                    for (int i = 0; i < ptCount; i++)
                    {
                        ser.Points.RemoveAt(0); 
                    }
                }
            }
        }

        /// <summary>
        /// Recursive depth-first search. The match is on exact type, so controls deriving from T
        /// are not collected, though their children are still searched.
        /// </summary>
        private static void FindControls<T>(Control owner, List<T> list) where T : Control
        {
            if (null == list)
            {
                list = new List<T>();
            }

            foreach (Control child in owner.Controls)
            {
                if (child.GetType() == typeof(T))
                {
                    list.Add((T)child);
                }
                if (child.Controls.Count > 0)
                {
                    FindControls(child, list);
                }
            }
        }
        
        /// <summary>
        /// Points are appended in time order, so index 0 is the oldest.
        /// </summary>
        private static void RemoveOldestSeriesPoint(ChartControl chart)
        {
            foreach (Series ser in chart.Series)
            {
                if (ser.Points.Count >= MonitorViewControl.INT_SERIES_POINT_CAP)
                {
                    ser.Points.RemoveAt(0);
                }
            }

        }

		/// <summary>
		/// Every series point for this round is stamped with the same local time, taken once here.
		/// </summary>
		private void PopulateCharts()
		{
			DateTime now = DateTime.Now;
            // An empty table adds nothing and trims nothing.
            if (CurrDataSet.tableDbaseAll.Rows.Count < 1) { return; }

            // get the latest snapshot row
            var row = CurrDataSet.tableDbaseAll.Rows[(CurrDataSet.tableDbaseAll.Rows.Count - 1)];

            if (row == null)
            {
                return;
            }

            CheckChartSeriesPoints();
            
                // update applications chart
            DevExpress.XtraCharts.SeriesPoint pt = new DevExpress.XtraCharts.SeriesPoint(now, new object[] { row["ApplsCurCons"] });
                // Series are found by name, so each column name used here must also be a series
                // name on that chart, or the lookup fails.
                chartApplications.Series["ApplsCurCons"].Points.Add(pt);

            DevExpress.XtraCharts.SeriesPoint pt1 = new DevExpress.XtraCharts.SeriesPoint(now, new object[] { row["ActiveInDB2"] });
                chartApplications.Series["ActiveInDB2"].Points.Add(pt1);

                // update locks chart
            DevExpress.XtraCharts.SeriesPoint pt2 = new DevExpress.XtraCharts.SeriesPoint(now, new object[] { row["Deadlocks"] });
                chartLocking.Series["Deadlocks"].Points.Add(pt2);

            DevExpress.XtraCharts.SeriesPoint pt3 = new DevExpress.XtraCharts.SeriesPoint(now, new object[] { row["DeadlockRollbacks"] });
                chartLocking.Series["DeadlockRollbacks"].Points.Add(pt3);

            DevExpress.XtraCharts.SeriesPoint pt4 = new DevExpress.XtraCharts.SeriesPoint(now, new object[] { row["Timeouts"] });
                chartLocking.Series["Timeouts"].Points.Add(pt4);

            DevExpress.XtraCharts.SeriesPoint pt5 = new DevExpress.XtraCharts.SeriesPoint(now, new object[] { row["LocksHeld"] });
                chartLocking.Series["LocksHeld"].Points.Add(pt5);

                // update SQL statements chart
            DevExpress.XtraCharts.SeriesPoint pt6 = new DevExpress.XtraCharts.SeriesPoint(now, new object[] { row["StaticSqlStmts"] });
                chartSQL.Series["StaticSqlStmts"].Points.Add(pt6);

            DevExpress.XtraCharts.SeriesPoint pt7 = new DevExpress.XtraCharts.SeriesPoint(now, new object[] { row["DynamicSqlStmts"] });
                chartSQL.Series["DynamicSqlStmts"].Points.Add(pt7);

            DevExpress.XtraCharts.SeriesPoint pt8 = new DevExpress.XtraCharts.SeriesPoint(now, new object[] { row["Transactions"] });
                chartSQL.Series["Transactions"].Points.Add(pt8);

                // update buffer pool chart
            DevExpress.XtraCharts.SeriesPoint pt9 = new DevExpress.XtraCharts.SeriesPoint(now, new object[] { row["OverallHitRate"] });
                chartBufferPool.Series["OverallHitRate"].Points.Add(pt9);

            DevExpress.XtraCharts.SeriesPoint ptA = new DevExpress.XtraCharts.SeriesPoint(now, new object[] { row["IndexHitRate"] });
                chartBufferPool.Series["IndexHitRate"].Points.Add(ptA);

                // A null hit rate adds no point for that series this round, yet trimming above
                // still applied to it, so such series can hold fewer points than the others.
                if (row["RowDataHitRate"] != DBNull.Value)
                {
                    DevExpress.XtraCharts.SeriesPoint ptB = new DevExpress.XtraCharts.SeriesPoint(now, new object[] { row["RowDataHitRate"] });
                    chartBufferPool.Series["RowDataHitRate"].Points.Add(ptB);
                }

                if (row["ColDataHitRate"] != DBNull.Value)
                {
                    DevExpress.XtraCharts.SeriesPoint ptC = new DevExpress.XtraCharts.SeriesPoint(now, new object[] { row["ColDataHitRate"] });
                    chartBufferPool.Series["ColDataHitRate"].Points.Add(ptC);
                }
		}

        /// <summary>
        /// Runs when the trl raises Updated. It fetches, charts and updates switches only after
        /// processing has finished; a call during processing returns and waits for a later event.
        /// </summary>
        private void TrlUpdated(object sender, EventArgs e)
        {
            // if the trl is processing again, don't grab the data until done
            if (trl != null && trl.Processing) { return; }
            DbaseAllDataset data = null;
            if (trl != null && (data = trl.Data as DbaseAllDataset) != null)
            {
                // Resetting refreshTime here makes the next automatic refresh count from this
                // fetch, not from when the refresh was requested.
                refreshTime = DateTime.Now;
                lblRefreshTime.Text = Global.GetString("Data fetched at: ") + refreshTime.ToLocalTime();
                CurrDataSet = data;
                PopulateCharts();
                SetFormMonitorSwitches(trl.MonitorSwitches);
                refreshTimer.Enabled = refreshInterval > 0;
            }
            else
            {
                refreshTimer.Enabled = false;
            }
        }

		/// <summary>
		/// Writing this shifts when refreshTimer_Tick next triggers a refresh.
		/// </summary>
		public DateTime RefreshTime
		{
			get { return refreshTime; }
			set { refreshTime = value; }
		}

		/// <summary>
		/// Read-only; the value changes only through edtRefreshInterval_EditValueChanged.
		/// </summary>
		public int RefreshInterval
		{
			get { return refreshInterval; }
		}

	    /// <summary>
	    /// Static helper used by both the timer and the Refresh action; it passes the view
	    /// explicitly.
	    /// </summary>
	    private static void RefreshView(MonitorViewControl control)
		{
            // execute a trl refresh
            if (!Monitor.TryEnter(control.refreshSync)) { return; }
            try
            {
                var monTrl = control.Trl;
                if (monTrl != null)
                {
                    // After the cache is invalidated, a new MonitorTrl is built from the parser's
                    // trl and the same connection. Assigning it through Trl rebinds the Updated
                    // handler and restarts the cycle.
                    monTrl.InvalidateCache();
                    control.Trl = new MonitorTrl(monTrl.Parser.Trl, monTrl.Connection);
                }
            }
            finally
            {
                Monitor.Exit(control.refreshSync);
            }
		}

        private void checkEdit1_CheckedChanged(object sender, EventArgs e)
        {
            UpdateChartSeriesFlags();
        }

        /// <summary>
        /// Applies the checkbox state to every series on one chart.
        /// </summary>
        private void UpdateSeriesLabelFlags(ChartControl chart)
        {
            foreach (Series ser in chart.Series)
            {
                ser.LabelsVisibility = cbSeriesLabels.Checked ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.False;
            }
        }

        private void PopulateChartsList(Boolean forceRepopulation)
        {
            // The list is built once; passing true rebuilds it, for example after charts are added
            // or removed.
            if (null == mChartList || true == forceRepopulation)
            {
                mChartList = new List<ChartControl>();

                // get all the chart controls on this view and put them in our collection.
                FindControls(this, mChartList);
            }
        }

        private void UpdateChartSeriesFlags()
        {
            PopulateChartsList(false);

            foreach (ChartControl chart in mChartList)
            {
                UpdateSeriesLabelFlags(chart);
            }
        }

        // Set the switch label font colors to Green if On, Red if Off.
        private void SetFormMonitorSwitches(IDictionary<String, Boolean> monSw)
        {
            // A null dictionary leaves all labels as they were; a missing key leaves only its own
            // label unchanged.
            if (monSw == null) { return; }
            // Update the form labels for switch colors.
            Boolean bts, bbp, bsort, block, buow, bstmt;
            if (monSw.TryGetValue("dft_mon_bufpool", out bbp))
            {
                MonitorSwitchOnOff(this.lblBPOnOff, bbp);
            }
            if (monSw.TryGetValue("dft_mon_lock", out block))
            {
                MonitorSwitchOnOff(this.lblLockOnOff, block);
            }
            if (monSw.TryGetValue("dft_mon_sort", out bsort))
            {
                MonitorSwitchOnOff(this.lblSortOnOff, bsort);
            }
            if (monSw.TryGetValue("dft_mon_stmt", out bstmt))
            {
                MonitorSwitchOnOff(this.lblStmtOnOff, bstmt);
            }
            if (monSw.TryGetValue("dft_mon_timestamp", out bts))
            {
                MonitorSwitchOnOff(this.lblTSOnOff, bts);
            }
            if (monSw.TryGetValue("dft_mon_uow", out buow))
            {
                MonitorSwitchOnOff(this.lblUOWOnOff, buow);
            }


        }


        /// <summary>
        /// Sets the shared On/Off text and a green or red colour on one switch label.
        /// </summary>
        private void MonitorSwitchOnOff(DevExpress.XtraEditors.LabelControl label, Boolean on)
        {
            if (on)
            {
                label.Text = GlobalString.On;
                label.ForeColor = System.Drawing.Color.Green;
            }
            else
            {
                label.Text = GlobalString.Off;
                label.ForeColor = System.Drawing.Color.Red;
            }

            return;
        }

        /// <summary>
        /// Empty text keeps the previous interval. Text that fails to parse sets newInterval to 0
        /// via TryParse, so "abc" gives 0 and disables the timer. "-5" parses to -5, which disables
        /// it too.
        /// </summary>
        private void edtRefreshInterval_EditValueChanged(object sender, EventArgs e)
        {
            int newInterval = refreshInterval;
            if (!String.IsNullOrEmpty(edtRefreshInterval.Text))
            {
                Int32.TryParse(edtRefreshInterval.Text, out newInterval);
            }
            refreshInterval = newInterval;
            // Enabled only when a trl is bound, not processing, and the interval is positive;
            // otherwise TrlUpdated re-enables it later.
            refreshTimer.Enabled = trl != null && !trl.Processing && refreshInterval > 0;
        }

        /// <summary>
        /// With refreshTime 10:00:00 and interval 30, ticks before 10:00:30 do nothing and the
        /// first tick at or after it refreshes.
        /// </summary>
        private void refreshTimer_Tick(object sender, EventArgs e)
        {
            if (Global.IsVisible(this))
            {
                if (trl != null)
                {
                    if (refreshInterval > 0)
                    {
                        DateTime now = DateTime.Now;
                        DateTime nextRefresh = refreshTime.AddSeconds(refreshInterval);

                        if (DateTime.Compare(now, nextRefresh) >= 0)
                        {
                            MonitorViewControl.RefreshView(this);
                            return;
                        }
                    }
                }
            }
            else
            {
                // Hidden views stop ticking; ClientApplicationsViewControl_VisibleChanged turns
                // the timer back on when shown again.
                refreshTimer.Enabled = false;
            }
        }

        /// <summary>
        /// Uses the same enabling rule as the interval editor, so showing the view resumes
        /// automatic refresh only when a refresh could run.
        /// </summary>
        private void ClientApplicationsViewControl_VisibleChanged(object sender, EventArgs e)
        {
            if (Global.IsVisible(this))
            {
                refreshTimer.Enabled = trl != null && !trl.Processing && refreshInterval > 0;
            }
            else
            {
                refreshTimer.Enabled = false;
            }
        }

		#region IToolbarProvider Members

		/// <summary>
		/// This view supplies no toolbar, popup menu or bar manager; these three members return
		/// null.
		/// </summary>
		public Bar Toolbar
		{
			get { return null; }
		}

		#endregion

		#region IPopupMenuProvider Members

		public PopupMenu PopupMenu
		{
			get { return null; }
		}

		#endregion

		#region IToolbarComponent Members

		public BarManager BarManager
		{
			get { return null; }
		}

		#endregion

		#region ISimpleExtensible Members

		/// <summary>
		/// Fixed key under which extensions for this view are registered.
		/// </summary>
		public string InvocationPoint
		{
			get { return "DB2.MONITOR"; }
		}

		public string ModuleName
		{
			get { return "DatabaseBrowser"; }
		}

		public int GetSelCount()
		{
			return 1;
		}

		/// <summary>
		/// The array always has one element, which is null when no trl is bound.
		/// </summary>
		public ITrl[] GetDataTrls()
		{
			return new ITrl[] { trl };
		}

		public System.Windows.Forms.Control MainControl
		{
			get { return this; }
		}

		#endregion

        #region Help Code

        /// <summary>
        /// Stored on the control so OnHelpRequested can read them back.
        /// </summary>
        private void SetUpHelp()
        {
            helpTopicProvider.SetHelpFile(this, "TS90.chm");
            helpTopicProvider.SetHelpTopic(this, "19");
        }

        protected override void OnHelpRequested(System.Windows.Forms.HelpEventArgs hevent)
        {
            if (!hevent.Handled)
            {
                String helpTopic = helpTopicProvider.GetHelpTopic(this);
                String helpFile = helpTopicProvider.GetHelpFile(this);

                // A topic is required to show help; the help file is optional, and the topic-only
                // overload is used without it. With no topic, the base class handles the request.
                if (((null != helpTopic) && (helpTopic.Length > 0)))
                {
                    if (((null != helpFile) && (helpFile.Length > 0)))
                    {
                        Help.HelpSystem.ShowTopic(helpTopic, helpFile, true);
                    }
                    else
                    {
                        Help.HelpSystem.ShowTopic(helpTopic, true);
                    }
                    hevent.Handled = true;
                }
            }

            //call the base class if not handled above
            if (!hevent.Handled)
            {
                base.OnHelpRequested(hevent);
            }
        }

        #endregion

        #region Action Handlers

        /// <summary>
        /// Toolbar action handler; like ResetCharts, it resolves the view from the action entry and
        /// ignores other instances.
        /// </summary>
        public static void Refresh(object sender, ItemClickEventArgs e)
        {
            var entry = UIActionEntry.GetUIActionEntry(e.Item);
            var view = entry.Instance as MonitorViewControl;

            if (view != null)
            {
                // refresh view
                RefreshView(view);
            }
        }

        /// <summary>
        /// Builds a fresh ITrl on the same connection from this view's trl with its Extra part
        /// cleared; trl must be bound, because trl.Connection is read directly.
        /// </summary>
        public ITrl GetContextTrl()
        {
            TrlParser parser = new TrlParser(trl);
            parser.Extra = null;
            ITrl newTrl = TrlScheme.CreateTrl(parser.Trl, trl.Connection);
            return newTrl;
        }

        private static void DoTheSpotlight()
        {
            SpotlightLauncherActionHandler.LaunchSpotlight(null);
        }
        #endregion

        /// <summary>
        /// Launches Spotlight through DoTheSpotlight, which passes null to the launcher.
        /// </summary>
        private void simpleButtonDataSources_Click(object sender, EventArgs e)
        {
            DoTheSpotlight();
        }
    }
}
