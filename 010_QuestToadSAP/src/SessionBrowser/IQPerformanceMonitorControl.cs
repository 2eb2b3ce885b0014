/*
 * A WinForms control that polls an IQ server on a timer and shows the statistics both as lines in
 * a swift-plot chart and as rows in a read-only grid. Setting Connection builds the chart series
 * and starts the timer. Each tick starts a background thread that takes a non-blocking lock on
 * backgroundObjects, so a tick that arrives while an earlier pass still runs does nothing. That
 * thread clones the grid table, runs several queries, feeds the rows to every calculator and fills
 * the clone, then hands back through Global.Invoke to swap the grid source and append chart
 * points. Results are shown only once more than three seconds have passed since the first tick.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraCharts;
using Quest.Toad.Controls;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Quest.Toad.Util;
using System.Text.RegularExpressions;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Plugin;
using System.Threading;

namespace Quest.Toad.SAP.SessionBrowser
{
	public class IQPerformanceMonitorControl : BaseUserControl
	{
		private IContainer components;
		private ChartControl chartControl_performanceMonitor;

		private GridControl gridControl_performanceMonitor;
		private GridView gridView_performanceMonitor;
		private SplitContainerControl splitContainerControl1;
		private System.Windows.Forms.Timer timer1;
		private RepositoryItemColorEdit repositoryItemColorEdit_color;
		private IConnection connection;
		private Regex regexNumberStr = new Regex("[0-9]+");
		private string chartXml = string.Empty;
		/// <summary>
		/// Caches the result of getServerName; it is filled only when a matching row is found.
		/// </summary>
		private string serverName = string.Empty;
		/// <summary>
		/// Holds the state of one background pass and also serves as the lock object for that pass.
		/// </summary>
		private BackgroundCalculationObjects backgroundObjects = new BackgroundCalculationObjects();
		/// <summary>
		/// DateTime.MaxValue means no tick has happened yet.
		/// </summary>
		private DateTime firstHitsTime = DateTime.MaxValue;

		public IConnection Connection
		{
			get { return connection; }
			set
			{
				// Null and design mode are ignored, so the timer stays stopped until a real
				// connection is assigned.
				if (!Quest.Toad.Util.Global.InDesignMode
					&& value != null)
				{
					connection = value;

					// Runs a query on the new connection; a failing connection throws here, before
					// the timer is started.
					String cname = getServerName();

					InitChart();

					timer1.Start();
				}
			}
		}

		/// <summary>
		/// Replaces the designer series with one series per visible calculator, named by its
		/// Caption; UpdateChart finds series again by that name.
		/// </summary>
		private void InitChart()
		{
			chartControl_performanceMonitor.Series.Clear();

			IStatisticDataCalculator[] calculators = StatisticDataCalculatorManager.Instance.GetCalculators();

			foreach (IStatisticDataCalculator calculator in calculators)
			{
				if (calculator.Visible)
				{
					Series series = new Series(calculator.Caption, ViewType.SwiftPlot);

					SwiftPlotSeriesView view = (SwiftPlotSeriesView)series.View;
					view.Color = calculator.ChartColor;
					series.View = view;
					chartControl_performanceMonitor.Series.Add(series);
				}
			}
		}

		public int RefreshFrequency
		{
			// Integer division, so an interval of 2500 ms reads back as 2.
			get { return Convert.ToInt32(timer1.Interval / 1000); }
			set
			{
					// Zero is mapped to the 2-second default; for example, a value of 5 gives an
					// Interval of 5000 ms.
					if (value == 0)
					{
						value = 2;
					}
					timer1.Interval = value * 1000;
			}
		}

		/// <summary>
		/// Returns the cached name, or else queries and takes the Value of the first row whose
		/// trimmed PropName is ServerName. An empty result is not cached, so the next call queries
		/// again.
		/// </summary>
		private String getServerName()
		{
			if (!string.IsNullOrEmpty(serverName))
			{
				return serverName;
			}

			FastTable tableIQStatus = this.ExecuteQueryOnConnection(GlobalSql.SqlIQMonitoringCustomize);

			foreach (FastRow row in tableIQStatus.Rows)
			{
				if (row["PropName"].ToString().Trim().Equals("ServerName"))
				{
					serverName = row["Value"].ToString();
					return serverName;
				}
			}
			return string.Empty;
		}

		public IQPerformanceMonitorControl()
		{
			InitializeComponent();

			// Fills the grid with its placeholder rows; no query runs until Connection is set.
			InitGrid();

			timer1.Tick += timer1_Tick;
		}

		private void InitGrid()
		{
			gridControl_performanceMonitor.DataSource = GetEmptyGridFastTable();
			// The column named color exists only because GetEmptyGridFastTable defines it.
			gridView_performanceMonitor.Columns["color"].ColumnEdit = repositoryItemColorEdit_color;
		}

		private void timer1_Tick(object sender, EventArgs e)
		{
			UpdateStatisticData();
		}

		public void RefreshChart()
		{
			// Colors are reloaded before the series are rebuilt so that new series pick them up;
			// points already plotted are lost with the old series.
			StatisticDataCalculator.ChartColorManager.Instance.Reload();
			InitChart();
		}

		public void UpdateStatisticData()
		{
			UpdateStatisticsDataInitialize();
		}

		private void UpdateStatisticsDataInitialize()
		{
			if (firstHitsTime == DateTime.MaxValue)
			{
				firstHitsTime = DateTime.Now;
			}

			// fetch data for each statistic type, calculate and treat as datasource for grid and chart
			Thread backgroundThread = Plugin.Plugin.CreateThread(UpdateDatasourceBackground);
			// Starts a new thread on every tick; passes that overlap drop out at Monitor.TryEnter.
			backgroundThread.Start();
		}

		private void UpdateStatisticsDataFinalize()
		{
			// The first tick stamps firstHitsTime, and any pass that finishes within three seconds
			// of it is not shown. UpdateChart is skipped for such a pass, so each calculator's
			// ChartDatasource is not cleared either.
			if (DateTime.Now.Subtract(firstHitsTime).TotalSeconds > 3)
			{
				UpdateChartTitle();
				UpdateGrid();
				UpdateChart();
			}
		}

		// Background calculation, calculator instance and grid work table must be cloned for it's shared between chart thread and background thread(lock needed if not clone instance)
		// Instance must cloned before assigned to local variable
		private void UpdateDatasourceBackground()
		{
			// TryEnter returns false at once when another pass holds the lock, so that pass is
			// skipped rather than queued.
			if (Monitor.TryEnter(backgroundObjects))
			{
				try
				{
					// background thread task will continue when the calling syncronous event, control exit, timer1_Tick completed
					// check if disposed before access control member
					if (IsDisposed)
					{
						return;
					}

					// The cloned table is the one the background fill writes to, so the table
					// bound to the grid is not changed while it is displayed.
					Global.Invoke(
						delegate {
							         return backgroundObjects.GridFastTable
								                = ((FastTable)gridControl_performanceMonitor.DataSource).Clone();
						});

					// Calculators are fetched again on every pass; UpdateChart later walks this
					// same array.
					backgroundObjects.Calculators = StatisticDataCalculatorManager.Instance.GetCalculators();

					// fetch data from iq and update datasource for each calculator
					UpdateDatasource();

					// fill gird data source,include chart data sourec(can split into individual task)
					FillGridFastTable();

					// The title query runs only on the first pass that completes, because
					// ChartTitle stays set afterwards.
					if (backgroundObjects.ChartTitle == null)
					{
						InitializeChartTitle();
					}

					// The control may have been disposed while the queries were running.
					if (IsDisposed)
					{
						return;
					}
					Global.Invoke(UpdateStatisticsDataFinalize);
				}
				finally
				{
					// Releases the lock even when a query throws, so later ticks can still run.
					Monitor.Exit(backgroundObjects);
				}
			}
		}

		private void InitializeChartTitle()
		{
			using (FastTable table = ExecuteQueryOnConnection("select @@servername as servername"))
			{
				// Expects at least one row; an empty result throws here.
				backgroundObjects.ChartTitle = table.Rows[0]["servername"].ToString();
			}
		}

		private void UpdateChartTitle()
		{
			chartControl_performanceMonitor.Titles[0].Text = backgroundObjects.ChartTitle;
		}

		private void UpdateDatasource()
		{
			FastTable datasource = GetDataSource();
			// A single server timestamp is shared by every calculator in the pass, so their points
			// line up on the same x value.
			DateTime now = DateTimeNow(datasource);
			for (int i = 0; i < backgroundObjects.Calculators.Length; i++)
			{
				IStatisticDataCalculator calculator = backgroundObjects.Calculators[i];
				calculator.UpdateDatasource(now, datasource);
			}
		}

		private FastTable GetDataSource()
		{
			// Later rows are appended as two-value arrays (PropName, Value), so this query must
			// return those two columns in that order.
			FastTable combined = ExecuteQueryOnConnection(GlobalSql.SqlIQMonitoringCustomize);

			using (FastTable sa_eng_properties = ExecuteQueryOnConnection("call sa_eng_properties"))
			{
				foreach (FastRow row in sa_eng_properties.Rows)
				{
					combined.Rows.Add(new object[] { row["PropName"], row["Value"] });
				}
			}

			using (FastTable sp_iqsysmon = ExecuteQueryOnConnection("sp_iqsysmon '00:00:03','CPU'"))
			{
				foreach (FastRow row in sp_iqsysmon.Rows)
				{
					// Only these three CPU rows are kept; their names are trimmed and they are
					// read by column position.
					if (row[0].ToString().Trim().Equals("CPU User Seconds")
							|| row[0].ToString().Trim().Equals("CPU Sys Seconds")
							|| row[0].ToString().Trim().Equals("CPU Total Seconds"))
					{
						combined.Rows.Add(new object[] { row[0].ToString().Trim(), row[1] });
					}
				}
			}

			using (FastTable time = ExecuteQueryOnConnection(GlobalSql.SqlIQMonitoringServerTime))
			{
				foreach (FastRow row in time.Rows)
				{
					combined.Rows.Add(new object[] { row["PropName"], row["Value"] });
				}
			}
			return combined;
		}

		private DateTime DateTimeNow(FastTable tableIQStatus)
		{
			foreach (FastRow row in tableIQStatus.Rows)
			{
				string name = row["PropName"].ToString().Trim();
				// The first row matching either name wins; an unparseable value makes
				// Convert.ToDateTime throw.
				if (name == "Time Now:" || name == "CurrentServerTime")
				{
					return Convert.ToDateTime(row["Value"]);
				}
			}

			// Falls back to the local clock when the server returns no time row.
			return DateTime.Now;
		}

		private void FillGridFastTable()
		{
			for (int i = 0; i < backgroundObjects.Calculators.Length; i++)
			{
				IStatisticDataCalculator calculator = backgroundObjects.Calculators[i];
				if (calculator.Visible)
				{
					string caption = calculator.Caption;
					Color color = calculator.ChartColor;
					string desc = calculator.Description;
					string current = calculator.CurrentStatisticDataDis;
					string average = calculator.AverageStatisticDataDis;
					string minimum = calculator.MinimumStatisticDataDis;
					string maximum = calculator.MaximumStatisticDataDis;

					// The value order must match the column order in GetEmptyGridFastTable, which
					// puts the description last.
					backgroundObjects.GridFastTable.AddRowAccepted(new object[] {caption, color, current, average, minimum, maximum, desc});
				}
			}
		}

		private void UpdateGrid()
		{
			// The focused row is kept across the data source swap so the selection does not jump.
			int focusedRowHandle = ((GridView)gridControl_performanceMonitor.MainView).FocusedRowHandle;
			gridControl_performanceMonitor.DataSource = backgroundObjects.GridFastTable;
			((GridView)gridControl_performanceMonitor.MainView).FocusedRowHandle = focusedRowHandle;

			((GridView)gridControl_performanceMonitor.MainView).BestFitColumns();
		}

		private void UpdateChart()
		{
			for (int i = 0; i < backgroundObjects.Calculators.Length; i++)
			{
				IStatisticDataCalculator calculator = backgroundObjects.Calculators[i];
				Series series = chartControl_performanceMonitor.Series[calculator.Caption];
				// Each calculator's ChartDatasource is cleared below even when it is hidden or has
				// no matching series.
				if (calculator.Visible
						&& series != null)
				{
					SeriesPoint[] points = new SeriesPoint[calculator.ChartDatasource.Rows.Count];
					for (int j = 0; j < calculator.ChartDatasource.Rows.Count; j++)
					{
						FastRow row = calculator.ChartDatasource.Rows[j];
						// Column 0 is used as the time argument and column 1 as the value.
						points[j] = new SeriesPoint(row[0], new object[] { row[1] });
					}

					series.Points.AddRange(points);
					// Keeps only the newest 10 points; for example, 8 existing plus 3 new gives
					// 11, and the oldest one is removed.
					while (series.Points.Count > 10)
					{
						series.Points.RemoveAt(0);
					}
				}

				calculator.ChartDatasource.Clear();
			}
		}

		private FastTable ExecuteQueryOnConnection(Sql sql)
		{
			FastTable table = ExecuteQueryOnConnection(sql.Version(Connection, false).Sql.ToString());
			return table;
		}

		private FastTable ExecuteQueryOnConnection(String sql)
		{
			FastTable table = new FastTable();
			// Connection is null until the setter first runs, so this must not be reached before
			// then.
			using (IFastDataAdapter adapter = Connection.Adapter(sql))
			{
				adapter.Fill(table);
			}

			return table;
		}

		/// <summary>
		/// Supplies the grid schema and five placeholder rows, which are shown until the first
		/// update appears.
		/// </summary>
		private FastTable GetEmptyGridFastTable()
		{
			// grid datasource
			FastTable grid = new FastTable();

			// column define
			FastColumn col_statistic = CreateColumn("statistic", typeof(String), "Statistic");
			FastColumn col_color = CreateColumn("color", typeof(Color), "Color");
			FastColumn col_current = CreateColumn("current", typeof(String), "Current");
			FastColumn col_average = CreateColumn("average", typeof(String), "Average");
			FastColumn col_minimum = CreateColumn("minimum", typeof(String), "Minimum");
			FastColumn col_maximum = CreateColumn("maximum", typeof(String), "Maximum");
			FastColumn col_desc = CreateColumn("description", typeof(String), "Description");

			// add column to grid
			grid.Columns.Add(col_statistic);
			grid.Columns.Add(col_color);
			grid.Columns.Add(col_current);
			grid.Columns.Add(col_average);
			grid.Columns.Add(col_minimum);
			grid.Columns.Add(col_maximum);
			grid.Columns.Add(col_desc);

			// empty data
			grid.AddRowAccepted(new object[] { "Memory Allocated", Color.Blue, String.Empty, String.Empty,
                                               String.Empty, String.Empty,
                                               "Memory allocated by IQ server in megabytes." });
			grid.AddRowAccepted(new object[] { "Bytes Received", Color.Green, String.Empty, String.Empty,
                                               String.Empty, String.Empty,
                                               "Number of bytes per second received during client/server communications." });
			grid.AddRowAccepted(new object[] { "Catalog Cache Reads", Color.Yellow, String.Empty,
                                               String.Empty, String.Empty, String.Empty,
                                               "Number of catalog cache reads per second." });
			grid.AddRowAccepted(new object[] { "Bytes Sent", Color.Cyan, String.Empty, String.Empty,
                                               String.Empty, String.Empty,
                                               "Number of bytes per second sent during client/server communications." });
			grid.AddRowAccepted(new object[] { "Total Connections", Color.Brown, String.Empty, String.Empty,
                                               String.Empty, String.Empty,
                                               "Total number of connections including user and INC connections." });

			return grid;
		}

		private static FastColumn CreateColumn(string fieldName, Type dataType, string fieldCaption)
		{
			FastColumn column = new FastColumn(fieldName, dataType, fieldCaption);
			return column;
		}

		public void DisableMonitoring()
		{
			timer1.Enabled = false;
		}

		/// <summary>
		/// Call only after Connection is set, because every tick queries through it.
		/// </summary>
		public void EnableMonitoring()
		{
			timer1.Enabled = true;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing
					&& (components != null))
			{
				// timer1 belongs to components, so disposing them stops the ticks; a thread
				// already running checks IsDisposed instead.
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			DevExpress.XtraCharts.SwiftPlotDiagram xyDiagram = new DevExpress.XtraCharts.SwiftPlotDiagram();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IQPerformanceMonitorControl));
			DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series();
			DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView1 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
			DevExpress.XtraCharts.Series series2 = new DevExpress.XtraCharts.Series();
			DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView2 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
			DevExpress.XtraCharts.Series series3 = new DevExpress.XtraCharts.Series();
			DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView3 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
			DevExpress.XtraCharts.Series series4 = new DevExpress.XtraCharts.Series();
			DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView4 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
			DevExpress.XtraCharts.Series series5 = new DevExpress.XtraCharts.Series();
			DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView5 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
			DevExpress.XtraCharts.Series series6 = new DevExpress.XtraCharts.Series();
			DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView6 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
			DevExpress.XtraCharts.Series series7 = new DevExpress.XtraCharts.Series();
			DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView7 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
			DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView8 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
			DevExpress.XtraCharts.ChartTitle chartTitle1 = new DevExpress.XtraCharts.ChartTitle();
			this.chartControl_performanceMonitor = new DevExpress.XtraCharts.ChartControl();
			this.gridControl_performanceMonitor = new DevExpress.XtraGrid.GridControl();
			this.gridView_performanceMonitor = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.repositoryItemColorEdit_color = new DevExpress.XtraEditors.Repository.RepositoryItemColorEdit();
			this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			((System.ComponentModel.ISupportInitialize)(this.chartControl_performanceMonitor)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(xyDiagram)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(series2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(series3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(series4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(series5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(series6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(series7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridControl_performanceMonitor)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView_performanceMonitor)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemColorEdit_color)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
			this.splitContainerControl1.SuspendLayout();
			this.SuspendLayout();
			// 
			// chartControl_performanceMonitor
			// 
			this.chartControl_performanceMonitor.CrosshairEnabled = DevExpress.Utils.DefaultBoolean.True;
			xyDiagram.AxisX.DateTimeScaleOptions.AutoGrid = false;
			xyDiagram.AxisX.DateTimeScaleOptions.GridAlignment = DevExpress.XtraCharts.DateTimeGridAlignment.Second;
			xyDiagram.AxisX.DateTimeScaleOptions.GridSpacing = 10D;
			xyDiagram.AxisX.GridLines.Color = System.Drawing.Color.Lime;
			xyDiagram.AxisX.GridLines.Visible = true;
			xyDiagram.AxisX.Label.TextPattern = "{A:hh:mm:ss}";
			xyDiagram.AxisX.NumericScaleOptions.AutoGrid = false;
			xyDiagram.AxisX.NumericScaleOptions.GridSpacing = 10D;
			xyDiagram.AxisX.VisibleInPanesSerializable = "-1";
			xyDiagram.AxisX.WholeRange.AutoSideMargins = true;
			xyDiagram.AxisY.GridLines.Color = System.Drawing.Color.Lime;
			xyDiagram.AxisY.VisibleInPanesSerializable = "-1";
			xyDiagram.AxisY.WholeRange.AutoSideMargins = true;
			xyDiagram.DefaultPane.BackColor = System.Drawing.Color.Black;
			xyDiagram.DefaultPane.BorderColor = System.Drawing.Color.White;
			this.chartControl_performanceMonitor.Diagram = xyDiagram;
			resources.ApplyResources(this.chartControl_performanceMonitor, "chartControl_performanceMonitor");
			this.helpTopicProvider.SetHelpFile(this.chartControl_performanceMonitor, "");
			this.helpTopicProvider.SetHelpTopic(this.chartControl_performanceMonitor, "");
			this.chartControl_performanceMonitor.Legend.BackColor = System.Drawing.Color.White;
			this.chartControl_performanceMonitor.Name = "chartControl_performanceMonitor";
			series1.ArgumentDataMember = "time";
			series1.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
			resources.ApplyResources(series1, "series1");
			series1.ValueDataMembersSerializable = "realValue";
			swiftPlotSeriesView1.Color = System.Drawing.Color.Blue;
			swiftPlotSeriesView1.LineStyle.Thickness = 2;
			series1.View = swiftPlotSeriesView1;
			series2.ArgumentDataMember = "time";
			series2.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
			resources.ApplyResources(series2, "series2");
			series2.ValueDataMembersSerializable = "realValue";
			swiftPlotSeriesView2.Color = System.Drawing.Color.Green;
			swiftPlotSeriesView2.LineStyle.Thickness = 2;
			series2.View = swiftPlotSeriesView2;
			series3.ArgumentDataMember = "time";
			series3.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
			resources.ApplyResources(series3, "series3");
			series3.ValueDataMembersSerializable = "realValue";
			swiftPlotSeriesView3.Color = System.Drawing.Color.Yellow;
			swiftPlotSeriesView3.LineStyle.Thickness = 2;
			series3.View = swiftPlotSeriesView3;
			series4.ArgumentDataMember = "time";
			series4.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
			resources.ApplyResources(series4, "series4");
			series4.ValueDataMembersSerializable = "realValue";
			swiftPlotSeriesView4.Color = System.Drawing.Color.Cyan;
			swiftPlotSeriesView4.LineStyle.Thickness = 2;
			series4.View = swiftPlotSeriesView4;
			series5.ArgumentDataMember = "time";
			series5.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
			resources.ApplyResources(series5, "series5");
			series5.ValueDataMembersSerializable = "realValue";
			swiftPlotSeriesView5.Color = System.Drawing.Color.Pink;
			swiftPlotSeriesView5.LineStyle.Thickness = 2;
			series5.View = swiftPlotSeriesView5;
			series6.ArgumentDataMember = "time";
			series6.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
			resources.ApplyResources(series6, "series6");
			series6.ValueDataMembersSerializable = "realValue";
			swiftPlotSeriesView6.Color = System.Drawing.Color.Brown;
			swiftPlotSeriesView6.LineStyle.Thickness = 2;
			series6.View = swiftPlotSeriesView6;
			series7.ArgumentDataMember = "time";
			series7.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
			resources.ApplyResources(series7, "series7");
			series7.ValueDataMembersSerializable = "realValue";
			swiftPlotSeriesView7.Color = System.Drawing.Color.Coral;
			swiftPlotSeriesView7.LineStyle.Thickness = 2;
			series7.View = swiftPlotSeriesView7;

			this.chartControl_performanceMonitor.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
            series1,
            series2,
            series3,
            series4,
            series5,
            series6,
            series7};
			swiftPlotSeriesView8.LineStyle.Thickness = 2;
			this.chartControl_performanceMonitor.SeriesTemplate.View = swiftPlotSeriesView8;
			resources.ApplyResources(chartTitle1, "chartTitle1");
			this.chartControl_performanceMonitor.Titles.AddRange(new DevExpress.XtraCharts.ChartTitle[] {
            chartTitle1});
			// 
			// gridControl_performanceMonitor
			// 
			resources.ApplyResources(this.gridControl_performanceMonitor, "gridControl_performanceMonitor");
			this.helpTopicProvider.SetHelpFile(this.gridControl_performanceMonitor, "");
			this.helpTopicProvider.SetHelpTopic(this.gridControl_performanceMonitor, "");
			this.gridControl_performanceMonitor.MainView = this.gridView_performanceMonitor;
			this.gridControl_performanceMonitor.Name = "gridControl_performanceMonitor";
			this.gridControl_performanceMonitor.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemColorEdit_color});
			this.gridControl_performanceMonitor.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView_performanceMonitor});
			this.gridView_performanceMonitor.GridControl = this.gridControl_performanceMonitor;
			this.gridView_performanceMonitor.Name = "gridView_performanceMonitor";
			this.gridView_performanceMonitor.OptionsBehavior.ReadOnly = true;
			// 
			// repositoryItemColorEdit_color
			// 
			resources.ApplyResources(this.repositoryItemColorEdit_color, "repositoryItemColorEdit_color");
			this.repositoryItemColorEdit_color.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemColorEdit_color.Buttons")))),
            });
			this.repositoryItemColorEdit_color.Name = "repositoryItemColorEdit_color";
			// 
			// splitContainerControl1
			// 
			resources.ApplyResources(this.splitContainerControl1, "splitContainerControl1");
			this.helpTopicProvider.SetHelpFile(this.splitContainerControl1, "");
			this.helpTopicProvider.SetHelpTopic(this.splitContainerControl1, "");
			this.splitContainerControl1.Horizontal = false;
			this.splitContainerControl1.Name = "splitContainerControl1";
			// 
			// splitContainerControl1.Panel1
			// 
			this.splitContainerControl1.Panel1.Controls.Add(this.chartControl_performanceMonitor);
			resources.ApplyResources(this.splitContainerControl1.Panel1, "splitContainerControl1.Panel1");
			// 
			// splitContainerControl1.Panel2
			// 
			this.splitContainerControl1.Panel2.Controls.Add(this.gridControl_performanceMonitor);
			resources.ApplyResources(this.splitContainerControl1.Panel2, "splitContainerControl1.Panel2");
			this.splitContainerControl1.SplitterPosition = 267;
			// 
			// timer1
			// 
			this.timer1.Interval = 2000;
			// 
			// IQPerformanceMonitorControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.splitContainerControl1);
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			this.Name = "IQPerformanceMonitorControl";
			((System.ComponentModel.ISupportInitialize)(xyDiagram)).EndInit();
			((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(series2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(series3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(series4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(series5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(series6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(series7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chartControl_performanceMonitor)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridControl_performanceMonitor)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView_performanceMonitor)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemColorEdit_color)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
			this.splitContainerControl1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Per-pass state: the cloned grid table, the calculators fetched for that pass, and the
		/// chart title, which is fetched once and then reused.
		/// </summary>
		private class BackgroundCalculationObjects
		{
			public FastTable GridFastTable { get; set; }
			public IStatisticDataCalculator[] Calculators { get; set; }
			public string ChartTitle { get; set; }
		}
	}
}
