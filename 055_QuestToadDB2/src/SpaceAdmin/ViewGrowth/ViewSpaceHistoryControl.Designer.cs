namespace Quest.Toad.DB2.SpaceAdmin.ViewGrowth
{
    public partial class ViewSpaceHistoryControl
    {
        void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            DevExpress.XtraEditors.RangeControlRange xyDiagramModelRange = new DevExpress.XtraEditors.RangeControlRange();
            DevExpress.XtraCharts.XYDiagram xyDiagram1 = new DevExpress.XtraCharts.XYDiagram();
            DevExpress.XtraCharts.XYDiagramPane xyDiagramPane1 = new DevExpress.XtraCharts.XYDiagramPane();
            DevExpress.XtraCharts.XYDiagramPane xyDiagramPane2 = new DevExpress.XtraCharts.XYDiagramPane();
            DevExpress.XtraCharts.SecondaryAxisY secondaryAxisY1 = new DevExpress.XtraCharts.SecondaryAxisY();
            DevExpress.XtraCharts.SecondaryAxisY secondaryAxisY2 = new DevExpress.XtraCharts.SecondaryAxisY();
            DevExpress.XtraCharts.SecondaryAxisY secondaryAxisY3 = new DevExpress.XtraCharts.SecondaryAxisY();
            DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel1 = new DevExpress.XtraCharts.PointSeriesLabel();
            DevExpress.XtraCharts.SeriesPoint seriesPoint1 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(0L), new object[] { 0.1D });
            DevExpress.XtraCharts.LineSeriesView lineSeriesView1 = new DevExpress.XtraCharts.LineSeriesView();
            DevExpress.XtraCharts.Series series2 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel2 = new DevExpress.XtraCharts.PointSeriesLabel();
            DevExpress.XtraCharts.SeriesPoint seriesPoint2 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(0L), new object[] { 0.1D });
            DevExpress.XtraCharts.AreaSeriesView areaSeriesView1 = new DevExpress.XtraCharts.AreaSeriesView();
            DevExpress.XtraCharts.Series series3 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel3 = new DevExpress.XtraCharts.PointSeriesLabel();
            DevExpress.XtraCharts.SeriesPoint seriesPoint3 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(0L), new object[] { 0.1D });
            DevExpress.XtraCharts.AreaSeriesView areaSeriesView2 = new DevExpress.XtraCharts.AreaSeriesView();
            DevExpress.XtraCharts.Series series4 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel4 = new DevExpress.XtraCharts.PointSeriesLabel();
            DevExpress.XtraCharts.SeriesPoint seriesPoint4 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(0L), new object[] { 0.1D });
            DevExpress.XtraCharts.StackedAreaSeriesView stackedAreaSeriesView1 = new DevExpress.XtraCharts.StackedAreaSeriesView();
            DevExpress.XtraCharts.Series series5 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SeriesPoint seriesPoint5 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(0L), new object[] { 0.1D });
            DevExpress.XtraCharts.SwiftPlotSeriesView swiftPlotSeriesView1 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            DevExpress.XtraCharts.SideBySideBarSeriesLabel sideBySideBarSeriesLabel1 = new DevExpress.XtraCharts.SideBySideBarSeriesLabel();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewSpaceHistoryControl));
            this.rangeControlUsedData = new DevExpress.XtraEditors.RangeControl();
            this.TSChart = new DevExpress.XtraCharts.ChartControl();
            this.gridTablespaces = new DevExpress.XtraGrid.GridControl();
            this.menustripTSGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mitmAlterTS = new System.Windows.Forms.ToolStripMenuItem();
            this.mitmSpaceCalcTS = new System.Windows.Forms.ToolStripMenuItem();
            this.mitmUtilitiesTS = new System.Windows.Forms.ToolStripMenuItem();
            this.mitmReorgTS = new System.Windows.Forms.ToolStripMenuItem();
            this.mitmRunstatsTS = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.mitmCaptureHistoryTS = new System.Windows.Forms.ToolStripMenuItem();
            this.gridviewTablespaces = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colTSName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTSMember = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTSType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTSPageSize = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTSHistCount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.popupContainerEdit1 = new DevExpress.XtraEditors.PopupContainerEdit();
            this.popupContainerControl1 = new DevExpress.XtraEditors.PopupContainerControl();
            this.tablespacesList1 = new TablespacesList();
            this.panelTSPredictionLimit = new System.Windows.Forms.Panel();
            this.txtTSPredictionLimit = new DevExpress.XtraEditors.TextEdit();
            this.lblTSMB = new DevExpress.XtraEditors.LabelControl();
            this.cmbTSPredictionLimit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblTSPredictionLimit = new DevExpress.XtraEditors.LabelControl();
            this.chkTSShowPrediction = new DevExpress.XtraEditors.CheckEdit();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxTsMetric = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelTimeUnit = new System.Windows.Forms.Label();
            this.comboBoxTsTimeUnit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblType = new System.Windows.Forms.Label();
            this.cmbTsChartStyle = new DevExpress.XtraEditors.ComboBoxEdit();
            this.splitContainerGraph = new System.Windows.Forms.SplitContainer();
            this.edtTsZoomPercent = new Quest.Toad.Controls.ToadSpinEdit();
            this.gridTables = new DevExpress.XtraGrid.GridControl();
            this.menustripTableGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mitmAlter = new System.Windows.Forms.ToolStripMenuItem();
            this.mitmUtilities = new System.Windows.Forms.ToolStripMenuItem();
            this.mitmReorg = new System.Windows.Forms.ToolStripMenuItem();
            this.mitmRunstats = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mitmCaptureHistoryTB = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mitmSelectallTB = new System.Windows.Forms.ToolStripMenuItem();
            this.mitmUnselectAllTB = new System.Windows.Forms.ToolStripMenuItem();
            this.gridviewTables = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colTabSchema = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTabName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTabPartition = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTabDataPartitionId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridIndexes = new DevExpress.XtraGrid.GridControl();
            this.menustripIndexGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mitmAlterIndex = new System.Windows.Forms.ToolStripMenuItem();
            this.mitmUtilitiesIndex = new System.Windows.Forms.ToolStripMenuItem();
            this.mitmReorgIndex = new System.Windows.Forms.ToolStripMenuItem();
            this.mitmRunstatsIndex = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mitmCaptureSpaceIX = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.mitmSelectAllIX = new System.Windows.Forms.ToolStripMenuItem();
            this.mitmUnselectAllIX = new System.Windows.Forms.ToolStripMenuItem();
            this.gridviewIndexes = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colIxSchema = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIxName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIxTabSchema = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIxTabName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIxPartition = new DevExpress.XtraGrid.Columns.GridColumn();
            this.DataPartitionId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.splitMain = new System.Windows.Forms.SplitContainer();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panelTSprediction = new System.Windows.Forms.Panel();
            this.chkLinearRegression = new DevExpress.XtraEditors.CheckEdit();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblChartsVisibility = new System.Windows.Forms.Label();
            this.dropDownChartsVisibility = new DevExpress.XtraEditors.DropDownButton();
            this.popupMenuChartsVisibility = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barButtonItemTStablesIndexes = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemTablespace = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemTablesIndexes = new DevExpress.XtraBars.BarButtonItem();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.simpleButtonResetRange = new DevExpress.XtraEditors.SimpleButton();
            this.lblErrorMessageTS = new DevExpress.XtraEditors.LabelControl();
            this.tabcontrolMain = new DevExpress.XtraTab.XtraTabControl();
            this.imageStatus = new DevExpress.Utils.ImageCollection(this.components);
            this.pageTables = new DevExpress.XtraTab.XtraTabPage();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.lblErrorMessageTB = new DevExpress.XtraEditors.LabelControl();
            this.chkTBShowPrediction = new DevExpress.XtraEditors.CheckEdit();
            this.panelTBPredictionLimit = new DevExpress.XtraEditors.PanelControl();
            this.txtTBPredictionLimit = new DevExpress.XtraEditors.TextEdit();
            this.lblTBMB = new DevExpress.XtraEditors.LabelControl();
            this.cmbTBPredictionLimit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblTBPredictionLimit = new DevExpress.XtraEditors.LabelControl();
            this.label12 = new System.Windows.Forms.Label();
            this.comboBoxTbMetric = new DevExpress.XtraEditors.ComboBoxEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxTbTimeUnit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.label4 = new System.Windows.Forms.Label();
            this.cmbTbChartStyle = new DevExpress.XtraEditors.ComboBoxEdit();
            this.panelTbGrowthChart = new DevExpress.XtraEditors.PanelControl();
            this.splitterControl2 = new DevExpress.XtraEditors.SplitterControl();
            this.panelGridTables = new DevExpress.XtraEditors.PanelControl();
            this.pageIndexes = new DevExpress.XtraTab.XtraTabPage();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.lblErrorMessageIX = new DevExpress.XtraEditors.LabelControl();
            this.chkIXShowPrediction = new DevExpress.XtraEditors.CheckEdit();
            this.panelIXPredictionLimit = new DevExpress.XtraEditors.PanelControl();
            this.txtIXPredictionLimit = new DevExpress.XtraEditors.TextEdit();
            this.lblIXMB = new DevExpress.XtraEditors.LabelControl();
            this.cmbIXPredictionLimit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblIXPredictionLimit = new DevExpress.XtraEditors.LabelControl();
            this.label5 = new System.Windows.Forms.Label();
            this.comboBoxIxMetric = new DevExpress.XtraEditors.ComboBoxEdit();
            this.label6 = new System.Windows.Forms.Label();
            this.comboBoxIxTimeUnit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.label11 = new System.Windows.Forms.Label();
            this.cmbIndexChartStyle = new DevExpress.XtraEditors.ComboBoxEdit();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.cmbIxChartStyle = new DevExpress.XtraEditors.ComboBoxEdit();
            this.panelIxGrowthChart = new DevExpress.XtraEditors.PanelControl();
            this.splitterControl3 = new DevExpress.XtraEditors.SplitterControl();
            this.panelGridIndexes = new DevExpress.XtraEditors.PanelControl();
            this.edtTbZoomPercent = new Quest.Toad.Controls.ToadSpinEdit();
            this.testToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panelStatus = new DevExpress.XtraEditors.PanelControl();
            this.btnAbortThread = new DevExpress.XtraEditors.SimpleButton();
            this.progbarMain = new DevExpress.XtraEditors.MarqueeProgressBarControl();
            this.lblStatus = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.rangeControlUsedData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TSChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagramPane1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagramPane2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(secondaryAxisY1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(secondaryAxisY2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(secondaryAxisY3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(areaSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(areaSeriesView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(stackedAreaSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridTablespaces)).BeginInit();
            this.menustripTSGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridviewTablespaces)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerControl1)).BeginInit();
            this.popupContainerControl1.SuspendLayout();
            this.panelTSPredictionLimit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtTSPredictionLimit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTSPredictionLimit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTSShowPrediction.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxTsMetric.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxTsTimeUnit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTsChartStyle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerGraph)).BeginInit();
            this.splitContainerGraph.Panel1.SuspendLayout();
            this.splitContainerGraph.Panel2.SuspendLayout();
            this.splitContainerGraph.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtTsZoomPercent.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridTables)).BeginInit();
            this.menustripTableGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridviewTables)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridIndexes)).BeginInit();
            this.menustripIndexGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridviewIndexes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitMain)).BeginInit();
            this.splitMain.Panel1.SuspendLayout();
            this.splitMain.Panel2.SuspendLayout();
            this.splitMain.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panelTSprediction.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkLinearRegression.Properties)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuChartsVisibility)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabcontrolMain)).BeginInit();
            this.tabcontrolMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imageStatus)).BeginInit();
            this.pageTables.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkTBShowPrediction.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelTBPredictionLimit)).BeginInit();
            this.panelTBPredictionLimit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtTBPredictionLimit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTBPredictionLimit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxTbMetric.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxTbTimeUnit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTbChartStyle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelTbGrowthChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelGridTables)).BeginInit();
            this.panelGridTables.SuspendLayout();
            this.pageIndexes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
            this.panelControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkIXShowPrediction.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelIXPredictionLimit)).BeginInit();
            this.panelIXPredictionLimit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtIXPredictionLimit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbIXPredictionLimit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxIxMetric.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxIxTimeUnit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbIndexChartStyle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbIxChartStyle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelIxGrowthChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelGridIndexes)).BeginInit();
            this.panelGridIndexes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtTbZoomPercent.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelStatus)).BeginInit();
            this.panelStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.progbarMain.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // rangeControlUsedData
            // 
            this.rangeControlUsedData.Client = this.TSChart;
            this.rangeControlUsedData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.rangeControlUsedData, "");
            this.helpTopicProvider.SetHelpTopic(this.rangeControlUsedData, "");
            this.rangeControlUsedData.Location = new System.Drawing.Point(0, 0);
            this.rangeControlUsedData.Name = "rangeControlUsedData";
            xyDiagramModelRange.Maximum = new System.DateTime(1, 1, 1, 12, 0, 0, 0);
            xyDiagramModelRange.Minimum = new System.DateTime(1, 1, 1, 11, 59, 59, 999);
            xyDiagramModelRange.Owner = this.rangeControlUsedData;
            this.rangeControlUsedData.SelectedRange = xyDiagramModelRange;
            this.rangeControlUsedData.Size = new System.Drawing.Size(1343, 30);
            this.rangeControlUsedData.TabIndex = 0;
            this.rangeControlUsedData.Text = "rangeControl1";
            // 
            // TSChart
            // 
            this.TSChart.AppearanceNameSerializable = "Northern Lights";
            xyDiagram1.AxisX.Title.Text = "Time";
            xyDiagram1.AxisX.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
            xyDiagram1.AxisX.VisibleInPanesSerializable = "0";
            xyDiagram1.AxisX.VisualRange.Auto = false;
            xyDiagram1.AxisX.VisualRange.AutoSideMargins = true;
            xyDiagram1.AxisX.VisualRange.MaxValueSerializable = "01/01/0001 12:00:00.000";
            xyDiagram1.AxisX.VisualRange.MinValueSerializable = "01/01/0001 11:59:59.999";
            xyDiagram1.AxisX.WholeRange.AutoSideMargins = true;
            xyDiagram1.AxisY.Title.Text = "Used";
            xyDiagram1.AxisY.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
            xyDiagram1.AxisY.VisibleInPanesSerializable = "-1";
            xyDiagram1.AxisY.WholeRange.AutoSideMargins = true;
            xyDiagram1.DefaultPane.EnableAxisXScrolling = DevExpress.Utils.DefaultBoolean.False;
            xyDiagram1.PaneLayout.ColumnDefinitions.Add(new DevExpress.XtraCharts.LayoutDefinition() { SizeMode = DevExpress.XtraCharts.PaneSizeMode.UseWeight, Weight = 0.3 });
            xyDiagram1.PaneLayout.ColumnDefinitions.Add(new DevExpress.XtraCharts.LayoutDefinition() { SizeMode = DevExpress.XtraCharts.PaneSizeMode.UseWeight, Weight = 0.3 });
            xyDiagram1.EnableAxisXScrolling = true;
            xyDiagramPane1.EnableAxisXScrolling = DevExpress.Utils.DefaultBoolean.True;
            xyDiagramPane1.Name = "Pane 1";
            xyDiagramPane1.PaneID = 0;
            xyDiagramPane1.LayoutOptions.Column = 0;
            xyDiagramPane2.Name = "Pane 2";
            xyDiagramPane2.PaneID = 1;
            xyDiagramPane2.Visibility = DevExpress.XtraCharts.ChartElementVisibility.Hidden;
            xyDiagramPane2.LayoutOptions.Column = 1;
            xyDiagram1.Panes.AddRange(new DevExpress.XtraCharts.XYDiagramPane[] {
            xyDiagramPane1,
            xyDiagramPane2});
            secondaryAxisY1.AxisID = 0;
            secondaryAxisY1.Name = "Secondary AxisY 1";
            secondaryAxisY1.Title.Text = "%";
            secondaryAxisY1.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
            secondaryAxisY1.VisibleInPanesSerializable = "-1";
            secondaryAxisY1.VisualRange.Auto = false;
            secondaryAxisY1.VisualRange.AutoSideMargins = true;
            secondaryAxisY1.VisualRange.MaxValueSerializable = "100";
            secondaryAxisY1.VisualRange.MinValueSerializable = "0";
            secondaryAxisY1.WholeRange.Auto = false;
            secondaryAxisY1.WholeRange.AutoSideMargins = true;
            secondaryAxisY1.WholeRange.MaxValueSerializable = "100";
            secondaryAxisY1.WholeRange.MinValueSerializable = "0";
            secondaryAxisY2.AxisID = 1;
            secondaryAxisY2.Name = "Secondary AxisY 2";
            secondaryAxisY2.Title.Alignment = System.Drawing.StringAlignment.Far;
            secondaryAxisY2.Title.Text = "Total/Free";
            secondaryAxisY2.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
            secondaryAxisY2.VisibleInPanesSerializable = "0";
            secondaryAxisY2.WholeRange.AutoSideMargins = true;
            secondaryAxisY3.AxisID = 2;
            secondaryAxisY3.Name = "Secondary AxisY 3";
            secondaryAxisY3.Title.Text = "Free";
            secondaryAxisY3.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
            secondaryAxisY3.Visibility = DevExpress.Utils.DefaultBoolean.False;
            secondaryAxisY3.VisibleInPanesSerializable = "1";
            secondaryAxisY3.WholeRange.AutoSideMargins = true;
            xyDiagram1.SecondaryAxesY.AddRange(new DevExpress.XtraCharts.SecondaryAxisY[] {
            secondaryAxisY1,
            secondaryAxisY2,
            secondaryAxisY3});
            this.TSChart.Diagram = xyDiagram1;
            this.TSChart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.TSChart, "");
            this.helpTopicProvider.SetHelpTopic(this.TSChart, "");
            this.TSChart.Location = new System.Drawing.Point(0, 0);
            this.TSChart.Name = "TSChart";
            this.TSChart.PaletteName = "Office";
            series1.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            pointSeriesLabel1.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            series1.Label = pointSeriesLabel1;
            series1.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint1});
            series1.View = lineSeriesView1;
            series2.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            pointSeriesLabel2.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            series2.Label = pointSeriesLabel2;
            series2.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint2});
            areaSeriesView1.AxisYName = "Secondary AxisY 2";
            areaSeriesView1.PaneName = "Pane 1";
            areaSeriesView1.Transparency = ((byte)(0));
            series2.View = areaSeriesView1;
            series3.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            pointSeriesLabel3.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            series3.Label = pointSeriesLabel3;
            series3.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint3});
            areaSeriesView2.AxisYName = "Secondary AxisY 2";
            areaSeriesView2.PaneName = "Pane 1";
            areaSeriesView2.Transparency = ((byte)(0));
            series3.View = areaSeriesView2;
            series4.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            pointSeriesLabel4.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            series4.Label = pointSeriesLabel4;
            series4.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint4});
            stackedAreaSeriesView1.AxisYName = "Secondary AxisY 3";
            stackedAreaSeriesView1.PaneName = "Pane 2";
            series4.View = stackedAreaSeriesView1;
            series5.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            series5.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint5});
            series5.View = swiftPlotSeriesView1;
            this.TSChart.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
        series1,
        series2,
        series3,
        series4,
        series5};
            sideBySideBarSeriesLabel1.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            this.TSChart.SeriesTemplate.Label = sideBySideBarSeriesLabel1;
            this.TSChart.Size = new System.Drawing.Size(1343, 381);
            this.TSChart.TabIndex = 0;
            // 
            // gridTablespaces
            // 
            this.gridTablespaces.ContextMenuStrip = this.menustripTSGrid;
            this.helpTopicProvider.SetHelpFile(this.gridTablespaces, "");
            this.helpTopicProvider.SetHelpTopic(this.gridTablespaces, "");
            this.gridTablespaces.Location = new System.Drawing.Point(70, 83);
            this.gridTablespaces.MainView = this.gridviewTablespaces;
            this.gridTablespaces.Name = "gridTablespaces";
            this.gridTablespaces.Size = new System.Drawing.Size(414, 307);
            this.gridTablespaces.TabIndex = 0;
            this.gridTablespaces.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridviewTablespaces});
            this.gridTablespaces.Visible = false;
            // 
            // menustripTSGrid
            // 
            this.helpTopicProvider.SetHelpFile(this.menustripTSGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.menustripTSGrid, "");
            this.menustripTSGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mitmAlterTS,
            this.mitmSpaceCalcTS,
            this.mitmUtilitiesTS,
            this.toolStripSeparator5,
            this.mitmCaptureHistoryTS});
            this.menustripTSGrid.Name = "menustripIndexGrid";
            this.menustripTSGrid.Size = new System.Drawing.Size(201, 98);
            // 
            // mitmAlterTS
            // 
            this.mitmAlterTS.Name = "mitmAlterTS";
            this.mitmAlterTS.Size = new System.Drawing.Size(200, 22);
            this.mitmAlterTS.Text = "Alter...";
            this.mitmAlterTS.Click += new System.EventHandler(this.TSMenuItemClickEvent);
            // 
            // mitmSpaceCalcTS
            // 
            this.mitmSpaceCalcTS.Name = "mitmSpaceCalcTS";
            this.mitmSpaceCalcTS.Size = new System.Drawing.Size(200, 22);
            this.mitmSpaceCalcTS.Text = "Calculate Space...";
            this.mitmSpaceCalcTS.Visible = false;
            this.mitmSpaceCalcTS.Click += new System.EventHandler(this.TSMenuItemClickEvent);
            // 
            // mitmUtilitiesTS
            // 
            this.mitmUtilitiesTS.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mitmReorgTS,
            this.mitmRunstatsTS});
            this.mitmUtilitiesTS.Name = "mitmUtilitiesTS";
            this.mitmUtilitiesTS.Size = new System.Drawing.Size(200, 22);
            this.mitmUtilitiesTS.Text = "Utilities";
            // 
            // mitmReorgTS
            // 
            this.mitmReorgTS.Name = "mitmReorgTS";
            this.mitmReorgTS.Size = new System.Drawing.Size(128, 22);
            this.mitmReorgTS.Text = "Reorg...";
            this.mitmReorgTS.Click += new System.EventHandler(this.TSMenuItemClickEvent);
            // 
            // mitmRunstatsTS
            // 
            this.mitmRunstatsTS.Name = "mitmRunstatsTS";
            this.mitmRunstatsTS.Size = new System.Drawing.Size(128, 22);
            this.mitmRunstatsTS.Text = "Runstats...";
            this.mitmRunstatsTS.Click += new System.EventHandler(this.TSMenuItemClickEvent);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(197, 6);
            // 
            // mitmCaptureHistoryTS
            // 
            this.mitmCaptureHistoryTS.Name = "mitmCaptureHistoryTS";
            this.mitmCaptureHistoryTS.Size = new System.Drawing.Size(200, 22);
            this.mitmCaptureHistoryTS.Text = "Capture Space History...";
            this.mitmCaptureHistoryTS.Click += new System.EventHandler(this.TSMenuItemClickEvent);
            // 
            // gridviewTablespaces
            // 
            this.gridviewTablespaces.Appearance.EvenRow.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.gridviewTablespaces.Appearance.EvenRow.BackColor2 = System.Drawing.Color.White;
            this.gridviewTablespaces.Appearance.EvenRow.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.gridviewTablespaces.Appearance.EvenRow.Options.UseBackColor = true;
            this.gridviewTablespaces.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colTSName,
            this.colTSMember,
            this.colTSType,
            this.colTSPageSize,
            this.colTSHistCount});
            this.gridviewTablespaces.GridControl = this.gridTablespaces;
            this.gridviewTablespaces.IndicatorWidth = 25;
            this.gridviewTablespaces.Name = "gridviewTablespaces";
            this.gridviewTablespaces.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridviewTablespaces.OptionsSelection.MultiSelect = true;
            this.gridviewTablespaces.OptionsView.ColumnAutoWidth = false;
            this.gridviewTablespaces.OptionsView.EnableAppearanceEvenRow = true;
            this.gridviewTablespaces.OptionsView.ShowDetailButtons = false;
            this.gridviewTablespaces.OptionsView.ShowFooter = true;
            this.gridviewTablespaces.OptionsView.ShowGroupPanel = false;
            this.gridviewTablespaces.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gridviewTablespaces_SelectionChanged);
            // 
            // colTSName
            // 
            this.colTSName.Caption = "Name";
            this.colTSName.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colTSName.FieldName = "TablespaceName";
            this.colTSName.Name = "colTSName";
            this.colTSName.OptionsColumn.AllowEdit = false;
            this.colTSName.OptionsColumn.ReadOnly = true;
            this.colTSName.Visible = true;
            this.colTSName.VisibleIndex = 0;
            this.colTSName.Width = 110;
            // 
            // colTSMember
            // 
            this.colTSMember.Caption = "Member";
            this.colTSMember.FieldName = "TablespaceMember";
            this.colTSMember.Name = "colTSMember";
            this.colTSMember.OptionsColumn.AllowEdit = false;
            this.colTSMember.OptionsColumn.ReadOnly = true;
            this.colTSMember.Visible = true;
            this.colTSMember.VisibleIndex = 1;
            // 
            // colTSType
            // 
            this.colTSType.Caption = "Type";
            this.colTSType.FieldName = "Type";
            this.colTSType.Name = "colTSType";
            this.colTSType.Visible = true;
            this.colTSType.VisibleIndex = 2;
            this.colTSType.Width = 80;
            // 
            // colTSPageSize
            // 
            this.colTSPageSize.Caption = "Page Size";
            this.colTSPageSize.FieldName = "PageSize";
            this.colTSPageSize.Name = "colTSPageSize";
            this.colTSPageSize.OptionsColumn.AllowEdit = false;
            this.colTSPageSize.OptionsColumn.ReadOnly = true;
            this.colTSPageSize.Visible = true;
            this.colTSPageSize.VisibleIndex = 3;
            // 
            // colTSHistCount
            // 
            this.colTSHistCount.Caption = "Snapshots";
            this.colTSHistCount.FieldName = "HistoryCount";
            this.colTSHistCount.Name = "colTSHistCount";
            this.colTSHistCount.OptionsColumn.AllowEdit = false;
            this.colTSHistCount.OptionsColumn.ReadOnly = true;
            this.colTSHistCount.Visible = true;
            this.colTSHistCount.VisibleIndex = 4;
            // 
            // popupContainerEdit1
            // 
            this.popupContainerEdit1.EditValue = "";
            this.helpTopicProvider.SetHelpFile(this.popupContainerEdit1, "");
            this.helpTopicProvider.SetHelpTopic(this.popupContainerEdit1, "");
            this.popupContainerEdit1.Location = new System.Drawing.Point(75, 3);
            this.popupContainerEdit1.Name = "popupContainerEdit1";
            this.popupContainerEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.popupContainerEdit1.Properties.PopupControl = this.popupContainerControl1;
            this.popupContainerEdit1.Size = new System.Drawing.Size(271, 20);
            this.popupContainerEdit1.TabIndex = 38;
            // 
            // popupContainerControl1
            // 
            this.popupContainerControl1.Controls.Add(this.tablespacesList1);
            this.helpTopicProvider.SetHelpFile(this.popupContainerControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.popupContainerControl1, "");
            this.popupContainerControl1.Location = new System.Drawing.Point(80, 30);
            this.popupContainerControl1.Name = "popupContainerControl1";
            this.popupContainerControl1.Size = new System.Drawing.Size(489, 301);
            this.popupContainerControl1.TabIndex = 1;
            // 
            // tablespacesList1
            // 
            this.tablespacesList1.DataSource = null;
            this.tablespacesList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.tablespacesList1, "");
            this.helpTopicProvider.SetHelpTopic(this.tablespacesList1, "");
            this.tablespacesList1.Location = new System.Drawing.Point(0, 0);
            this.tablespacesList1.Name = "tablespacesList1";
            this.tablespacesList1.Size = new System.Drawing.Size(489, 301);
            this.tablespacesList1.TabIndex = 0;
            this.tablespacesList1.SelectionChanged += new System.EventHandler(this.tablespacesList1_SelectionChanged);
            // 
            // panelTSPredictionLimit
            // 
            this.panelTSPredictionLimit.Controls.Add(this.txtTSPredictionLimit);
            this.panelTSPredictionLimit.Controls.Add(this.lblTSMB);
            this.helpTopicProvider.SetHelpFile(this.panelTSPredictionLimit, "");
            this.helpTopicProvider.SetHelpTopic(this.panelTSPredictionLimit, "");
            this.panelTSPredictionLimit.Location = new System.Drawing.Point(354, 4);
            this.panelTSPredictionLimit.Name = "panelTSPredictionLimit";
            this.panelTSPredictionLimit.Size = new System.Drawing.Size(88, 20);
            this.panelTSPredictionLimit.TabIndex = 37;
            // 
            // txtTSPredictionLimit
            // 
            this.helpTopicProvider.SetHelpFile(this.txtTSPredictionLimit, "");
            this.helpTopicProvider.SetHelpTopic(this.txtTSPredictionLimit, "");
            this.txtTSPredictionLimit.Location = new System.Drawing.Point(0, 0);
            this.txtTSPredictionLimit.Name = "txtTSPredictionLimit";
            this.txtTSPredictionLimit.Properties.Mask.EditMask = "\\d+";
            this.txtTSPredictionLimit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.txtTSPredictionLimit.Size = new System.Drawing.Size(41, 20);
            this.txtTSPredictionLimit.TabIndex = 6;
            // 
            // lblTSMB
            // 
            this.helpTopicProvider.SetHelpFile(this.lblTSMB, "");
            this.helpTopicProvider.SetHelpTopic(this.lblTSMB, "");
            this.lblTSMB.Location = new System.Drawing.Point(47, 3);
            this.lblTSMB.Name = "lblTSMB";
            this.lblTSMB.Size = new System.Drawing.Size(14, 13);
            this.lblTSMB.TabIndex = 36;
            this.lblTSMB.Text = "MB";
            // 
            // cmbTSPredictionLimit
            // 
            this.cmbTSPredictionLimit.EditValue = "Tablespace size";
            this.helpTopicProvider.SetHelpFile(this.cmbTSPredictionLimit, "");
            this.helpTopicProvider.SetHelpTopic(this.cmbTSPredictionLimit, "");
            this.cmbTSPredictionLimit.Location = new System.Drawing.Point(235, 4);
            this.cmbTSPredictionLimit.Name = "cmbTSPredictionLimit";
            this.cmbTSPredictionLimit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbTSPredictionLimit.Properties.Items.AddRange(new object[] {
            "Tablespace size",
            "Date",
            "Custom size limit"});
            this.cmbTSPredictionLimit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbTSPredictionLimit.Size = new System.Drawing.Size(114, 20);
            this.cmbTSPredictionLimit.TabIndex = 5;
            this.cmbTSPredictionLimit.SelectedValueChanged += new System.EventHandler(this.cmbPredictionLimit_SelectedValueChanged);
            this.cmbTSPredictionLimit.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.cmbTSPredictionLimit_DrawItem);
            this.cmbTSPredictionLimit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.cmbTSPredictionLimit_EditValueChanging);
            // 
            // lblTSPredictionLimit
            // 
            this.helpTopicProvider.SetHelpFile(this.lblTSPredictionLimit, "");
            this.helpTopicProvider.SetHelpTopic(this.lblTSPredictionLimit, "");
            this.lblTSPredictionLimit.Location = new System.Drawing.Point(180, 7);
            this.lblTSPredictionLimit.Name = "lblTSPredictionLimit";
            this.lblTSPredictionLimit.Size = new System.Drawing.Size(50, 13);
            this.lblTSPredictionLimit.TabIndex = 32;
            this.lblTSPredictionLimit.Text = "Predict to:";
            // 
            // chkTSShowPrediction
            // 
            this.helpTopicProvider.SetHelpFile(this.chkTSShowPrediction, "");
            this.helpTopicProvider.SetHelpTopic(this.chkTSShowPrediction, "");
            this.chkTSShowPrediction.Location = new System.Drawing.Point(446, 4);
            this.chkTSShowPrediction.Name = "chkTSShowPrediction";
            this.chkTSShowPrediction.Properties.Caption = "Prediction";
            this.chkTSShowPrediction.Size = new System.Drawing.Size(72, 19);
            this.chkTSShowPrediction.TabIndex = 4;
            this.chkTSShowPrediction.CheckStateChanged += new System.EventHandler(this.chkShowPrediction_CheckStateChanged);
            // 
            // label2
            // 
            this.helpTopicProvider.SetHelpFile(this.label2, "");
            this.helpTopicProvider.SetHelpTopic(this.label2, "");
            this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label2.Location = new System.Drawing.Point(930, 7);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(15, 12);
            this.label2.TabIndex = 29;
            this.label2.TabStop = true;
            this.label2.Text = "Chart Metric:";
            this.label2.Visible = false;
            // 
            // comboBoxTsMetric
            // 
            this.comboBoxTsMetric.EditValue = "";
            this.helpTopicProvider.SetHelpFile(this.comboBoxTsMetric, "");
            this.helpTopicProvider.SetHelpTopic(this.comboBoxTsMetric, "");
            this.comboBoxTsMetric.Location = new System.Drawing.Point(914, 7);
            this.comboBoxTsMetric.Name = "comboBoxTsMetric";
            this.comboBoxTsMetric.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxTsMetric.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxTsMetric.Size = new System.Drawing.Size(10, 20);
            this.comboBoxTsMetric.TabIndex = 2;
            this.comboBoxTsMetric.Visible = false;
            this.comboBoxTsMetric.SelectedValueChanged += new System.EventHandler(this.comboBoxTsMetric_SelectedValueChanged);
            // 
            // labelTimeUnit
            // 
            this.helpTopicProvider.SetHelpFile(this.labelTimeUnit, "");
            this.helpTopicProvider.SetHelpTopic(this.labelTimeUnit, "");
            this.labelTimeUnit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelTimeUnit.Location = new System.Drawing.Point(2, 7);
            this.labelTimeUnit.Name = "labelTimeUnit";
            this.labelTimeUnit.Size = new System.Drawing.Size(97, 14);
            this.labelTimeUnit.TabIndex = 27;
            this.labelTimeUnit.TabStop = true;
            this.labelTimeUnit.Text = "Time Aggregation:";
            // 
            // comboBoxTsTimeUnit
            // 
            this.comboBoxTsTimeUnit.EditValue = "";
            this.helpTopicProvider.SetHelpFile(this.comboBoxTsTimeUnit, "");
            this.helpTopicProvider.SetHelpTopic(this.comboBoxTsTimeUnit, "");
            this.comboBoxTsTimeUnit.Location = new System.Drawing.Point(103, 4);
            this.comboBoxTsTimeUnit.Name = "comboBoxTsTimeUnit";
            this.comboBoxTsTimeUnit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxTsTimeUnit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxTsTimeUnit.Size = new System.Drawing.Size(70, 20);
            this.comboBoxTsTimeUnit.TabIndex = 3;
            this.comboBoxTsTimeUnit.SelectedValueChanged += new System.EventHandler(this.comboBoxTsTimeUnit_SelectedValueChanged);
            // 
            // lblType
            // 
            this.helpTopicProvider.SetHelpFile(this.lblType, "");
            this.helpTopicProvider.SetHelpTopic(this.lblType, "");
            this.lblType.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblType.Location = new System.Drawing.Point(8, 7);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(66, 14);
            this.lblType.TabIndex = 6;
            this.lblType.TabStop = true;
            this.lblType.Text = "Chart Type:";
            this.lblType.Visible = false;
            // 
            // cmbTsChartStyle
            // 
            this.cmbTsChartStyle.EditValue = "";
            this.helpTopicProvider.SetHelpFile(this.cmbTsChartStyle, "");
            this.helpTopicProvider.SetHelpTopic(this.cmbTsChartStyle, "");
            this.cmbTsChartStyle.Location = new System.Drawing.Point(80, 4);
            this.cmbTsChartStyle.Name = "cmbTsChartStyle";
            this.cmbTsChartStyle.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbTsChartStyle.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbTsChartStyle.Size = new System.Drawing.Size(160, 20);
            this.cmbTsChartStyle.TabIndex = 1;
            this.cmbTsChartStyle.Visible = false;
            this.cmbTsChartStyle.SelectedValueChanged += new System.EventHandler(this.cmbTsChartStyle_SelectedValueChanged);
            // 
            // splitContainerGraph
            // 
            this.splitContainerGraph.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.splitContainerGraph, "");
            this.helpTopicProvider.SetHelpTopic(this.splitContainerGraph, "");
            this.splitContainerGraph.Location = new System.Drawing.Point(3, 30);
            this.splitContainerGraph.Name = "splitContainerGraph";
            this.splitContainerGraph.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerGraph.Panel1
            // 
            this.splitContainerGraph.Panel1.Controls.Add(this.rangeControlUsedData);
            this.helpTopicProvider.SetHelpFile(this.splitContainerGraph.Panel1, "");
            this.helpTopicProvider.SetHelpTopic(this.splitContainerGraph.Panel1, "");
            // 
            // splitContainerGraph.Panel2
            // 
            this.splitContainerGraph.Panel2.Controls.Add(this.TSChart);
            this.helpTopicProvider.SetHelpFile(this.splitContainerGraph.Panel2, "");
            this.helpTopicProvider.SetHelpTopic(this.splitContainerGraph.Panel2, "");
            this.splitContainerGraph.Size = new System.Drawing.Size(1343, 415);
            this.splitContainerGraph.SplitterDistance = 30;
            this.splitContainerGraph.TabIndex = 2;
            // 
            // edtTsZoomPercent
            // 
            this.edtTsZoomPercent.EditValue = new decimal(new int[] {
            150,
            0,
            0,
            0});
            this.helpTopicProvider.SetHelpFile(this.edtTsZoomPercent, "");
            this.helpTopicProvider.SetHelpTopic(this.edtTsZoomPercent, "");
            this.edtTsZoomPercent.Location = new System.Drawing.Point(526, 5);
            this.edtTsZoomPercent.Margin = new System.Windows.Forms.Padding(4);
            this.edtTsZoomPercent.Name = "edtTsZoomPercent";
            this.edtTsZoomPercent.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.edtTsZoomPercent.Properties.Appearance.Options.UseTextOptions = true;
            this.edtTsZoomPercent.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.edtTsZoomPercent.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edtTsZoomPercent.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edtTsZoomPercent.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edtTsZoomPercent.Properties.IsFloatValue = false;
            this.edtTsZoomPercent.Properties.Mask.EditMask = "\\d+";
            this.edtTsZoomPercent.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.edtTsZoomPercent.Properties.MaxValue = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.edtTsZoomPercent.Properties.MinValue = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.edtTsZoomPercent.Properties.NullText = "50";
            this.edtTsZoomPercent.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.edtTsZoomPercent.SelectAllOnFocus = true;
            this.edtTsZoomPercent.Size = new System.Drawing.Size(40, 20);
            this.edtTsZoomPercent.TabIndex = 7;
            this.edtTsZoomPercent.ToolTip = "Zoom percent of the chart display";
            this.edtTsZoomPercent.ValueChanged += new System.EventHandler(this.edtTsZoomPercent_ValueChanged);
            // 
            // gridTables
            // 
            this.gridTables.ContextMenuStrip = this.menustripTableGrid;
            this.gridTables.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.gridTables, "");
            this.helpTopicProvider.SetHelpTopic(this.gridTables, "");
            this.gridTables.Location = new System.Drawing.Point(0, 0);
            this.gridTables.MainView = this.gridviewTables;
            this.gridTables.Name = "gridTables";
            this.gridTables.Size = new System.Drawing.Size(387, 228);
            this.gridTables.TabIndex = 0;
            this.gridTables.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridviewTables});
            // 
            // menustripTableGrid
            // 
            this.helpTopicProvider.SetHelpFile(this.menustripTableGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.menustripTableGrid, "");
            this.menustripTableGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mitmAlter,
            this.mitmUtilities,
            this.toolStripSeparator1,
            this.mitmCaptureHistoryTB,
            this.toolStripSeparator3,
            this.mitmSelectallTB,
            this.mitmUnselectAllTB});
            this.menustripTableGrid.Name = "menustripTableGrid";
            this.menustripTableGrid.Size = new System.Drawing.Size(201, 126);
            // 
            // mitmAlter
            // 
            this.mitmAlter.Name = "mitmAlter";
            this.mitmAlter.Size = new System.Drawing.Size(200, 22);
            this.mitmAlter.Text = "Alter...";
            this.mitmAlter.Click += new System.EventHandler(this.TableMenuItemClickEvent);
            // 
            // mitmUtilities
            // 
            this.mitmUtilities.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mitmReorg,
            this.mitmRunstats});
            this.mitmUtilities.Name = "mitmUtilities";
            this.mitmUtilities.Size = new System.Drawing.Size(200, 22);
            this.mitmUtilities.Text = "Utilities";
            // 
            // mitmReorg
            // 
            this.mitmReorg.Name = "mitmReorg";
            this.mitmReorg.Size = new System.Drawing.Size(128, 22);
            this.mitmReorg.Text = "Reorg...";
            this.mitmReorg.Click += new System.EventHandler(this.TableMenuItemClickEvent);
            // 
            // mitmRunstats
            // 
            this.mitmRunstats.Name = "mitmRunstats";
            this.mitmRunstats.Size = new System.Drawing.Size(128, 22);
            this.mitmRunstats.Text = "Runstats...";
            this.mitmRunstats.Click += new System.EventHandler(this.TableMenuItemClickEvent);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(197, 6);
            // 
            // mitmCaptureHistoryTB
            // 
            this.mitmCaptureHistoryTB.Name = "mitmCaptureHistoryTB";
            this.mitmCaptureHistoryTB.Size = new System.Drawing.Size(200, 22);
            this.mitmCaptureHistoryTB.Text = "Capture Space History...";
            this.mitmCaptureHistoryTB.Click += new System.EventHandler(this.TableMenuItemClickEvent);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(197, 6);
            // 
            // mitmSelectallTB
            // 
            this.mitmSelectallTB.Name = "mitmSelectallTB";
            this.mitmSelectallTB.Size = new System.Drawing.Size(200, 22);
            this.mitmSelectallTB.Text = "Select All";
            this.mitmSelectallTB.Click += new System.EventHandler(this.GridItemSelectAll);
            // 
            // mitmUnselectAllTB
            // 
            this.mitmUnselectAllTB.Name = "mitmUnselectAllTB";
            this.mitmUnselectAllTB.Size = new System.Drawing.Size(200, 22);
            this.mitmUnselectAllTB.Text = "Unselect All";
            this.mitmUnselectAllTB.Click += new System.EventHandler(this.GridItemUnselectAll);
            // 
            // gridviewTables
            // 
            this.gridviewTables.Appearance.EvenRow.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.gridviewTables.Appearance.EvenRow.BackColor2 = System.Drawing.Color.White;
            this.gridviewTables.Appearance.EvenRow.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.gridviewTables.Appearance.EvenRow.Options.UseBackColor = true;
            this.gridviewTables.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colTabSchema,
            this.colTabName,
            this.colTabPartition,
            this.colTabDataPartitionId});
            this.gridviewTables.GridControl = this.gridTables;
            this.gridviewTables.IndicatorWidth = 25;
            this.gridviewTables.Name = "gridviewTables";
            this.gridviewTables.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridviewTables.OptionsSelection.MultiSelect = true;
            this.gridviewTables.OptionsView.ColumnAutoWidth = false;
            this.gridviewTables.OptionsView.EnableAppearanceEvenRow = true;
            this.gridviewTables.OptionsView.ShowDetailButtons = false;
            this.gridviewTables.OptionsView.ShowFooter = true;
            this.gridviewTables.OptionsView.ShowGroupPanel = false;
            this.gridviewTables.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gridviewTables_SelectionChanged);
            // 
            // colTabSchema
            // 
            this.colTabSchema.Caption = "Schema";
            this.colTabSchema.FieldName = "Schema";
            this.colTabSchema.Name = "colTabSchema";
            this.colTabSchema.OptionsColumn.AllowEdit = false;
            this.colTabSchema.OptionsColumn.ReadOnly = true;
            this.colTabSchema.Visible = true;
            this.colTabSchema.VisibleIndex = 0;
            // 
            // colTabName
            // 
            this.colTabName.Caption = "Name";
            this.colTabName.FieldName = "Name";
            this.colTabName.Name = "colTabName";
            this.colTabName.OptionsColumn.AllowEdit = false;
            this.colTabName.OptionsColumn.ReadOnly = true;
            this.colTabName.Visible = true;
            this.colTabName.VisibleIndex = 1;
            this.colTabName.Width = 200;
            // 
            // colTabPartition
            // 
            this.colTabPartition.Caption = "Partition";
            this.colTabPartition.FieldName = "DbPartitionNum";
            this.colTabPartition.Name = "colTabPartition";
            this.colTabPartition.OptionsColumn.AllowEdit = false;
            this.colTabPartition.OptionsColumn.ReadOnly = true;
            this.colTabPartition.Visible = true;
            this.colTabPartition.VisibleIndex = 2;
            // 
            // colTabDataPartitionId
            // 
            this.colTabDataPartitionId.Caption = "Data Part Id";
            this.colTabDataPartitionId.FieldName = "DataPartitionId";
            this.colTabDataPartitionId.Name = "colTabDataPartitionId";
            this.colTabDataPartitionId.OptionsColumn.AllowEdit = false;
            this.colTabDataPartitionId.OptionsColumn.ReadOnly = true;
            this.colTabDataPartitionId.Visible = true;
            this.colTabDataPartitionId.VisibleIndex = 3;
            // 
            // gridIndexes
            // 
            this.gridIndexes.ContextMenuStrip = this.menustripIndexGrid;
            this.gridIndexes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.gridIndexes, "");
            this.helpTopicProvider.SetHelpTopic(this.gridIndexes, "");
            this.gridIndexes.Location = new System.Drawing.Point(0, 0);
            this.gridIndexes.MainView = this.gridviewIndexes;
            this.gridIndexes.Name = "gridIndexes";
            this.gridIndexes.Size = new System.Drawing.Size(387, 228);
            this.gridIndexes.TabIndex = 0;
            this.gridIndexes.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridviewIndexes});
            // 
            // menustripIndexGrid
            // 
            this.helpTopicProvider.SetHelpFile(this.menustripIndexGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.menustripIndexGrid, "");
            this.menustripIndexGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mitmAlterIndex,
            this.mitmUtilitiesIndex,
            this.toolStripSeparator2,
            this.mitmCaptureSpaceIX,
            this.toolStripSeparator4,
            this.mitmSelectAllIX,
            this.mitmUnselectAllIX});
            this.menustripIndexGrid.Name = "menustripIndexGrid";
            this.menustripIndexGrid.Size = new System.Drawing.Size(201, 126);
            // 
            // mitmAlterIndex
            // 
            this.mitmAlterIndex.Name = "mitmAlterIndex";
            this.mitmAlterIndex.Size = new System.Drawing.Size(200, 22);
            this.mitmAlterIndex.Text = "Alter...";
            this.mitmAlterIndex.Click += new System.EventHandler(this.IndexMenuItemClickEvent);
            // 
            // mitmUtilitiesIndex
            // 
            this.mitmUtilitiesIndex.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mitmReorgIndex,
            this.mitmRunstatsIndex});
            this.mitmUtilitiesIndex.Name = "mitmUtilitiesIndex";
            this.mitmUtilitiesIndex.Size = new System.Drawing.Size(200, 22);
            this.mitmUtilitiesIndex.Text = "Utilities";
            // 
            // mitmReorgIndex
            // 
            this.mitmReorgIndex.Name = "mitmReorgIndex";
            this.mitmReorgIndex.Size = new System.Drawing.Size(128, 22);
            this.mitmReorgIndex.Text = "Reorg...";
            this.mitmReorgIndex.Click += new System.EventHandler(this.IndexMenuItemClickEvent);
            // 
            // mitmRunstatsIndex
            // 
            this.mitmRunstatsIndex.Name = "mitmRunstatsIndex";
            this.mitmRunstatsIndex.Size = new System.Drawing.Size(128, 22);
            this.mitmRunstatsIndex.Text = "Runstats...";
            this.mitmRunstatsIndex.Click += new System.EventHandler(this.IndexMenuItemClickEvent);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(197, 6);
            // 
            // mitmCaptureSpaceIX
            // 
            this.mitmCaptureSpaceIX.Name = "mitmCaptureSpaceIX";
            this.mitmCaptureSpaceIX.Size = new System.Drawing.Size(200, 22);
            this.mitmCaptureSpaceIX.Text = "Capture Space History...";
            this.mitmCaptureSpaceIX.Click += new System.EventHandler(this.IndexMenuItemClickEvent);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(197, 6);
            // 
            // mitmSelectAllIX
            // 
            this.mitmSelectAllIX.Name = "mitmSelectAllIX";
            this.mitmSelectAllIX.Size = new System.Drawing.Size(200, 22);
            this.mitmSelectAllIX.Text = "Select All";
            this.mitmSelectAllIX.Click += new System.EventHandler(this.GridItemSelectAll);
            // 
            // mitmUnselectAllIX
            // 
            this.mitmUnselectAllIX.Name = "mitmUnselectAllIX";
            this.mitmUnselectAllIX.Size = new System.Drawing.Size(200, 22);
            this.mitmUnselectAllIX.Text = "Unselect All";
            this.mitmUnselectAllIX.Click += new System.EventHandler(this.GridItemUnselectAll);
            // 
            // gridviewIndexes
            // 
            this.gridviewIndexes.Appearance.EvenRow.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.gridviewIndexes.Appearance.EvenRow.BackColor2 = System.Drawing.Color.White;
            this.gridviewIndexes.Appearance.EvenRow.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.gridviewIndexes.Appearance.EvenRow.Options.UseBackColor = true;
            this.gridviewIndexes.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colIxSchema,
            this.colIxName,
            this.colIxTabSchema,
            this.colIxTabName,
            this.colIxPartition,
            this.DataPartitionId});
            this.gridviewIndexes.GridControl = this.gridIndexes;
            this.gridviewIndexes.IndicatorWidth = 25;
            this.gridviewIndexes.Name = "gridviewIndexes";
            this.gridviewIndexes.OptionsBehavior.Editable = false;
            this.gridviewIndexes.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridviewIndexes.OptionsSelection.MultiSelect = true;
            this.gridviewIndexes.OptionsView.ColumnAutoWidth = false;
            this.gridviewIndexes.OptionsView.EnableAppearanceEvenRow = true;
            this.gridviewIndexes.OptionsView.ShowDetailButtons = false;
            this.gridviewIndexes.OptionsView.ShowFooter = true;
            this.gridviewIndexes.OptionsView.ShowGroupPanel = false;
            this.gridviewIndexes.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gridviewIndexes_SelectionChanged);
            // 
            // colIxSchema
            // 
            this.colIxSchema.Caption = "Schema";
            this.colIxSchema.FieldName = "Schema";
            this.colIxSchema.Name = "colIxSchema";
            this.colIxSchema.OptionsColumn.AllowEdit = false;
            this.colIxSchema.OptionsColumn.AllowFocus = false;
            this.colIxSchema.OptionsColumn.ReadOnly = true;
            this.colIxSchema.Visible = true;
            this.colIxSchema.VisibleIndex = 0;
            // 
            // colIxName
            // 
            this.colIxName.Caption = "Name";
            this.colIxName.FieldName = "Name";
            this.colIxName.Name = "colIxName";
            this.colIxName.OptionsColumn.AllowEdit = false;
            this.colIxName.OptionsColumn.AllowFocus = false;
            this.colIxName.OptionsColumn.ReadOnly = true;
            this.colIxName.Visible = true;
            this.colIxName.VisibleIndex = 1;
            this.colIxName.Width = 200;
            // 
            // colIxTabSchema
            // 
            this.colIxTabSchema.Caption = "Table Schema";
            this.colIxTabSchema.FieldName = "TableSchema";
            this.colIxTabSchema.Name = "colIxTabSchema";
            this.colIxTabSchema.OptionsColumn.AllowEdit = false;
            this.colIxTabSchema.OptionsColumn.ReadOnly = true;
            this.colIxTabSchema.Visible = true;
            this.colIxTabSchema.VisibleIndex = 4;
            // 
            // colIxTabName
            // 
            this.colIxTabName.Caption = "Table Name";
            this.colIxTabName.FieldName = "TableName";
            this.colIxTabName.Name = "colIxTabName";
            this.colIxTabName.OptionsColumn.AllowEdit = false;
            this.colIxTabName.OptionsColumn.ReadOnly = true;
            this.colIxTabName.Visible = true;
            this.colIxTabName.VisibleIndex = 5;
            this.colIxTabName.Width = 150;
            // 
            // colIxPartition
            // 
            this.colIxPartition.Caption = "Partition";
            this.colIxPartition.FieldName = "DbPartitionNum";
            this.colIxPartition.Name = "colIxPartition";
            this.colIxPartition.OptionsColumn.AllowEdit = false;
            this.colIxPartition.OptionsColumn.ReadOnly = true;
            this.colIxPartition.Visible = true;
            this.colIxPartition.VisibleIndex = 2;
            // 
            // DataPartitionId
            // 
            this.DataPartitionId.Caption = "Data Part Id";
            this.DataPartitionId.FieldName = "DataPartitionId";
            this.DataPartitionId.Name = "DataPartitionId";
            this.DataPartitionId.OptionsColumn.AllowEdit = false;
            this.DataPartitionId.OptionsColumn.ReadOnly = true;
            this.DataPartitionId.Visible = true;
            this.DataPartitionId.VisibleIndex = 3;
            // 
            // splitMain
            // 
            this.splitMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.splitMain, "");
            this.helpTopicProvider.SetHelpTopic(this.splitMain, "");
            this.splitMain.Location = new System.Drawing.Point(0, 0);
            this.splitMain.Name = "splitMain";
            this.splitMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitMain.Panel1
            // 
            this.splitMain.Panel1.Controls.Add(this.panel3);
            this.splitMain.Panel1.Controls.Add(this.panel2);
            this.splitMain.Panel1.Controls.Add(this.lblErrorMessageTS);
            this.splitMain.Panel1.Controls.Add(this.label2);
            this.splitMain.Panel1.Controls.Add(this.popupContainerControl1);
            this.splitMain.Panel1.Controls.Add(this.splitContainerGraph);
            this.splitMain.Panel1.Controls.Add(this.lblType);
            this.splitMain.Panel1.Controls.Add(this.cmbTsChartStyle);
            this.splitMain.Panel1.Controls.Add(this.comboBoxTsMetric);
            this.splitMain.Panel1.Controls.Add(this.gridTablespaces);
            this.helpTopicProvider.SetHelpFile(this.splitMain.Panel1, "");
            this.helpTopicProvider.SetHelpTopic(this.splitMain.Panel1, "");
            // 
            // splitMain.Panel2
            // 
            this.splitMain.Panel2.Controls.Add(this.tabcontrolMain);
            this.helpTopicProvider.SetHelpFile(this.splitMain.Panel2, "");
            this.helpTopicProvider.SetHelpTopic(this.splitMain.Panel2, "");
            this.splitMain.Size = new System.Drawing.Size(1351, 708);
            this.splitMain.SplitterDistance = 448;
            this.splitMain.TabIndex = 2;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.label3);
            this.panel3.Controls.Add(this.popupContainerEdit1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Left;
            this.helpTopicProvider.SetHelpFile(this.panel3, "");
            this.helpTopicProvider.SetHelpTopic(this.panel3, "");
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.MaximumSize = new System.Drawing.Size(349, 27);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(349, 27);
            this.panel3.TabIndex = 46;
            // 
            // label3
            // 
            this.helpTopicProvider.SetHelpFile(this.label3, "");
            this.helpTopicProvider.SetHelpTopic(this.label3, "");
            this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label3.Location = new System.Drawing.Point(3, 7);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(70, 14);
            this.label3.TabIndex = 39;
            this.label3.TabStop = true;
            this.label3.Text = "Tablespace:";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panelTSprediction);
            this.panel2.Controls.Add(this.panel1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.helpTopicProvider.SetHelpFile(this.panel2, "");
            this.helpTopicProvider.SetHelpTopic(this.panel2, "");
            this.panel2.Location = new System.Drawing.Point(361, 0);
            this.panel2.MaximumSize = new System.Drawing.Size(990, 27);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(990, 27);
            this.panel2.TabIndex = 1;
            // 
            // panelTSprediction
            // 
            this.panelTSprediction.Controls.Add(this.chkLinearRegression);
            this.panelTSprediction.Controls.Add(this.labelTimeUnit);
            this.panelTSprediction.Controls.Add(this.comboBoxTsTimeUnit);
            this.panelTSprediction.Controls.Add(this.lblTSPredictionLimit);
            this.panelTSprediction.Controls.Add(this.cmbTSPredictionLimit);
            this.panelTSprediction.Controls.Add(this.panelTSPredictionLimit);
            this.panelTSprediction.Controls.Add(this.chkTSShowPrediction);
            this.helpTopicProvider.SetHelpFile(this.panelTSprediction, "");
            this.helpTopicProvider.SetHelpTopic(this.panelTSprediction, "");
            this.panelTSprediction.Location = new System.Drawing.Point(8, 0);
            this.panelTSprediction.Name = "panelTSprediction";
            this.panelTSprediction.Size = new System.Drawing.Size(637, 27);
            this.panelTSprediction.TabIndex = 42;
            // 
            // chkLinearRegression
            // 
            this.chkLinearRegression.EditValue = true;
            this.helpTopicProvider.SetHelpFile(this.chkLinearRegression, "");
            this.helpTopicProvider.SetHelpTopic(this.chkLinearRegression, "");
            this.chkLinearRegression.Location = new System.Drawing.Point(523, 4);
            this.chkLinearRegression.Name = "chkLinearRegression";
            this.chkLinearRegression.Properties.Caption = "Linear Regression";
            this.chkLinearRegression.Size = new System.Drawing.Size(107, 19);
            this.chkLinearRegression.TabIndex = 38;
            this.chkLinearRegression.CheckedChanged += new System.EventHandler(this.chkLinearRegression_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblChartsVisibility);
            this.panel1.Controls.Add(this.dropDownChartsVisibility);
            this.panel1.Controls.Add(this.simpleButtonResetRange);
            this.helpTopicProvider.SetHelpFile(this.panel1, "");
            this.helpTopicProvider.SetHelpTopic(this.panel1, "");
            this.panel1.Location = new System.Drawing.Point(665, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(322, 27);
            this.panel1.TabIndex = 1;
            // 
            // lblChartsVisibility
            // 
            this.lblChartsVisibility.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblChartsVisibility.AutoSize = true;
            this.helpTopicProvider.SetHelpFile(this.lblChartsVisibility, "");
            this.helpTopicProvider.SetHelpTopic(this.lblChartsVisibility, "");
            this.lblChartsVisibility.Location = new System.Drawing.Point(3, 7);
            this.lblChartsVisibility.Name = "lblChartsVisibility";
            this.lblChartsVisibility.Size = new System.Drawing.Size(83, 13);
            this.lblChartsVisibility.TabIndex = 41;
            this.lblChartsVisibility.Text = "Charts visibility:";
            // 
            // dropDownChartsVisibility
            // 
            this.dropDownChartsVisibility.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dropDownChartsVisibility.DropDownControl = this.popupMenuChartsVisibility;
            this.helpTopicProvider.SetHelpFile(this.dropDownChartsVisibility, "");
            this.helpTopicProvider.SetHelpTopic(this.dropDownChartsVisibility, "");
            this.dropDownChartsVisibility.Image = global::Quest.Toad.Properties.Resources.Ok16;
            this.dropDownChartsVisibility.Location = new System.Drawing.Point(92, 3);
            this.dropDownChartsVisibility.Name = "dropDownChartsVisibility";
            this.dropDownChartsVisibility.Size = new System.Drawing.Size(185, 23);
            this.dropDownChartsVisibility.TabIndex = 40;
            this.dropDownChartsVisibility.Text = "Charts visibility";
            this.dropDownChartsVisibility.ToolTip = "Charts visibility";
            this.dropDownChartsVisibility.Click += new System.EventHandler(this.dropDownChartsVisibility_Click);
            // 
            // popupMenuChartsVisibility
            // 
            this.popupMenuChartsVisibility.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemTStablesIndexes),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemTablespace),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemTablesIndexes)});
            this.popupMenuChartsVisibility.Manager = this.barManager1;
            this.popupMenuChartsVisibility.Name = "popupMenuChartsVisibility";
            // 
            // barButtonItemTStablesIndexes
            // 
            this.barButtonItemTStablesIndexes.Caption = "Tablespace +Tables and Indexes";
            this.barButtonItemTStablesIndexes.Id = 4;
            this.barButtonItemTStablesIndexes.Name = "barButtonItemTStablesIndexes";
            // 
            // barButtonItemTablespace
            // 
            this.barButtonItemTablespace.Caption = "Tablespace";
            this.barButtonItemTablespace.Id = 5;
            this.barButtonItemTablespace.Name = "barButtonItemTablespace";
            // 
            // barButtonItemTablesIndexes
            // 
            this.barButtonItemTablesIndexes.Caption = "Tables and Indexes";
            this.barButtonItemTablesIndexes.Id = 6;
            this.barButtonItemTablesIndexes.Name = "barButtonItemTablesIndexes";
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItemTStablesIndexes,
            this.barButtonItemTablespace,
            this.barButtonItemTablesIndexes});
            this.barManager1.MaxItemId = 7;
            this.barManager1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barManager1_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.barDockControlTop, "");
            this.helpTopicProvider.SetHelpTopic(this.barDockControlTop, "");
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(1351, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.helpTopicProvider.SetHelpFile(this.barDockControlBottom, "");
            this.helpTopicProvider.SetHelpTopic(this.barDockControlBottom, "");
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 708);
            this.barDockControlBottom.Size = new System.Drawing.Size(1351, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.helpTopicProvider.SetHelpFile(this.barDockControlLeft, "");
            this.helpTopicProvider.SetHelpTopic(this.barDockControlLeft, "");
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 708);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.helpTopicProvider.SetHelpFile(this.barDockControlRight, "");
            this.helpTopicProvider.SetHelpTopic(this.barDockControlRight, "");
            this.barDockControlRight.Location = new System.Drawing.Point(1351, 0);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 708);
            // 
            // simpleButtonResetRange
            // 
            this.simpleButtonResetRange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.simpleButtonResetRange, "");
            this.helpTopicProvider.SetHelpTopic(this.simpleButtonResetRange, "");
            this.simpleButtonResetRange.Image = ((System.Drawing.Image)(resources.GetObject("simpleButtonResetRange.Image")));
            this.simpleButtonResetRange.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.simpleButtonResetRange.Location = new System.Drawing.Point(289, 3);
            this.simpleButtonResetRange.Name = "simpleButtonResetRange";
            this.simpleButtonResetRange.Size = new System.Drawing.Size(30, 23);
            this.simpleButtonResetRange.TabIndex = 44;
            this.simpleButtonResetRange.ToolTip = "Reset range filter";
            this.simpleButtonResetRange.Click += new System.EventHandler(this.simpleButtonResetRange_Click);
            // 
            // lblErrorMessageTS
            // 
            this.lblErrorMessageTS.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.helpTopicProvider.SetHelpFile(this.lblErrorMessageTS, "");
            this.helpTopicProvider.SetHelpTopic(this.lblErrorMessageTS, "");
            this.lblErrorMessageTS.Location = new System.Drawing.Point(998, 10);
            this.lblErrorMessageTS.Name = "lblErrorMessageTS";
            this.lblErrorMessageTS.Size = new System.Drawing.Size(0, 13);
            this.lblErrorMessageTS.TabIndex = 45;
            // 
            // tabcontrolMain
            // 
            this.tabcontrolMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.tabcontrolMain, "");
            this.helpTopicProvider.SetHelpTopic(this.tabcontrolMain, "");
            this.tabcontrolMain.Images = this.imageStatus;
            this.tabcontrolMain.Location = new System.Drawing.Point(0, 0);
            this.tabcontrolMain.Name = "tabcontrolMain";
            this.tabcontrolMain.SelectedTabPage = this.pageTables;
            this.tabcontrolMain.Size = new System.Drawing.Size(1351, 256);
            this.tabcontrolMain.TabIndex = 3;
            this.tabcontrolMain.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.pageTables,
            this.pageIndexes});
            this.tabcontrolMain.Visible = false;
            this.tabcontrolMain.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.tabcontrolMain_SelectedPageChanged);
            // 
            // imageStatus
            // 
            this.imageStatus.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageStatus.ImageStream")));
            this.imageStatus.TransparentColor = System.Drawing.Color.Fuchsia;
            // 
            // pageTables
            // 
            this.pageTables.Controls.Add(this.splitContainer1);
            this.pageTables.Controls.Add(this.splitterControl2);
            this.pageTables.Controls.Add(this.panelGridTables);
            this.helpTopicProvider.SetHelpFile(this.pageTables, "");
            this.helpTopicProvider.SetHelpTopic(this.pageTables, "");
            this.pageTables.Name = "pageTables";
            this.pageTables.Size = new System.Drawing.Size(1345, 228);
            this.pageTables.Text = "Tables";
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.helpTopicProvider.SetHelpFile(this.splitContainer1, "");
            this.helpTopicProvider.SetHelpTopic(this.splitContainer1, "");
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(392, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panelControl1);
            this.helpTopicProvider.SetHelpFile(this.splitContainer1.Panel1, "");
            this.helpTopicProvider.SetHelpTopic(this.splitContainer1.Panel1, "");
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panelTbGrowthChart);
            this.helpTopicProvider.SetHelpFile(this.splitContainer1.Panel2, "");
            this.helpTopicProvider.SetHelpTopic(this.splitContainer1.Panel2, "");
            this.splitContainer1.Size = new System.Drawing.Size(953, 228);
            this.splitContainer1.SplitterDistance = 25;
            this.splitContainer1.TabIndex = 6;
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.lblErrorMessageTB);
            this.panelControl1.Controls.Add(this.chkTBShowPrediction);
            this.panelControl1.Controls.Add(this.panelTBPredictionLimit);
            this.panelControl1.Controls.Add(this.cmbTBPredictionLimit);
            this.panelControl1.Controls.Add(this.lblTBPredictionLimit);
            this.panelControl1.Controls.Add(this.label12);
            this.panelControl1.Controls.Add(this.comboBoxTbMetric);
            this.panelControl1.Controls.Add(this.label1);
            this.panelControl1.Controls.Add(this.comboBoxTbTimeUnit);
            this.panelControl1.Controls.Add(this.label4);
            this.panelControl1.Controls.Add(this.cmbTbChartStyle);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.panelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl1, "");
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(953, 25);
            this.panelControl1.TabIndex = 5;
            // 
            // lblErrorMessageTB
            // 
            this.lblErrorMessageTB.Appearance.BackColor = System.Drawing.Color.White;
            this.lblErrorMessageTB.Appearance.Font = new System.Drawing.Font("Tahoma", 9.5F);
            this.lblErrorMessageTB.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.helpTopicProvider.SetHelpFile(this.lblErrorMessageTB, "");
            this.helpTopicProvider.SetHelpTopic(this.lblErrorMessageTB, "");
            this.lblErrorMessageTB.Location = new System.Drawing.Point(800, 7);
            this.lblErrorMessageTB.Name = "lblErrorMessageTB";
            this.lblErrorMessageTB.Size = new System.Drawing.Size(0, 16);
            this.lblErrorMessageTB.TabIndex = 39;
            // 
            // chkTBShowPrediction
            // 
            this.helpTopicProvider.SetHelpFile(this.chkTBShowPrediction, "");
            this.helpTopicProvider.SetHelpTopic(this.chkTBShowPrediction, "");
            this.chkTBShowPrediction.Location = new System.Drawing.Point(592, 2);
            this.chkTBShowPrediction.Name = "chkTBShowPrediction";
            this.chkTBShowPrediction.Properties.Caption = "Prediction";
            this.chkTBShowPrediction.Size = new System.Drawing.Size(72, 19);
            this.chkTBShowPrediction.TabIndex = 10;
            this.chkTBShowPrediction.CheckStateChanged += new System.EventHandler(this.chkTBShowPrediction_CheckStateChanged);
            // 
            // panelTBPredictionLimit
            // 
            this.panelTBPredictionLimit.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelTBPredictionLimit.Controls.Add(this.txtTBPredictionLimit);
            this.panelTBPredictionLimit.Controls.Add(this.lblTBMB);
            this.helpTopicProvider.SetHelpFile(this.panelTBPredictionLimit, "");
            this.helpTopicProvider.SetHelpTopic(this.panelTBPredictionLimit, "");
            this.panelTBPredictionLimit.Location = new System.Drawing.Point(498, 3);
            this.panelTBPredictionLimit.Name = "panelTBPredictionLimit";
            this.panelTBPredictionLimit.Size = new System.Drawing.Size(88, 20);
            this.panelTBPredictionLimit.TabIndex = 38;
            // 
            // txtTBPredictionLimit
            // 
            this.helpTopicProvider.SetHelpFile(this.txtTBPredictionLimit, "");
            this.helpTopicProvider.SetHelpTopic(this.txtTBPredictionLimit, "");
            this.txtTBPredictionLimit.Location = new System.Drawing.Point(0, 0);
            this.txtTBPredictionLimit.Name = "txtTBPredictionLimit";
            this.txtTBPredictionLimit.Properties.Mask.EditMask = "\\d+";
            this.txtTBPredictionLimit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.txtTBPredictionLimit.Size = new System.Drawing.Size(41, 20);
            this.txtTBPredictionLimit.TabIndex = 12;
            // 
            // lblTBMB
            // 
            this.helpTopicProvider.SetHelpFile(this.lblTBMB, "");
            this.helpTopicProvider.SetHelpTopic(this.lblTBMB, "");
            this.lblTBMB.Location = new System.Drawing.Point(47, 3);
            this.lblTBMB.Name = "lblTBMB";
            this.lblTBMB.Size = new System.Drawing.Size(14, 13);
            this.lblTBMB.TabIndex = 36;
            this.lblTBMB.Text = "MB";
            // 
            // cmbTBPredictionLimit
            // 
            this.cmbTBPredictionLimit.EditValue = "Date";
            this.helpTopicProvider.SetHelpFile(this.cmbTBPredictionLimit, "");
            this.helpTopicProvider.SetHelpTopic(this.cmbTBPredictionLimit, "");
            this.cmbTBPredictionLimit.Location = new System.Drawing.Point(374, 3);
            this.cmbTBPredictionLimit.Name = "cmbTBPredictionLimit";
            this.cmbTBPredictionLimit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbTBPredictionLimit.Properties.Items.AddRange(new object[] {
            "Date",
            "Custom size limit"});
            this.cmbTBPredictionLimit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbTBPredictionLimit.Size = new System.Drawing.Size(114, 20);
            this.cmbTBPredictionLimit.TabIndex = 11;
            this.cmbTBPredictionLimit.SelectedValueChanged += new System.EventHandler(this.cmbTBPredictionLimit_SelectedValueChanged);
            // 
            // lblTBPredictionLimit
            // 
            this.helpTopicProvider.SetHelpFile(this.lblTBPredictionLimit, "");
            this.helpTopicProvider.SetHelpTopic(this.lblTBPredictionLimit, "");
            this.lblTBPredictionLimit.Location = new System.Drawing.Point(318, 5);
            this.lblTBPredictionLimit.Name = "lblTBPredictionLimit";
            this.lblTBPredictionLimit.Size = new System.Drawing.Size(50, 13);
            this.lblTBPredictionLimit.TabIndex = 33;
            this.lblTBPredictionLimit.Text = "Predict to:";
            // 
            // label12
            // 
            this.helpTopicProvider.SetHelpFile(this.label12, "");
            this.helpTopicProvider.SetHelpTopic(this.label12, "");
            this.label12.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label12.Location = new System.Drawing.Point(2, 5);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(70, 14);
            this.label12.TabIndex = 32;
            this.label12.TabStop = true;
            this.label12.Text = "Chart Metric:";
            // 
            // comboBoxTbMetric
            // 
            this.comboBoxTbMetric.EditValue = "";
            this.helpTopicProvider.SetHelpFile(this.comboBoxTbMetric, "");
            this.helpTopicProvider.SetHelpTopic(this.comboBoxTbMetric, "");
            this.comboBoxTbMetric.Location = new System.Drawing.Point(75, 3);
            this.comboBoxTbMetric.Name = "comboBoxTbMetric";
            this.comboBoxTbMetric.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxTbMetric.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxTbMetric.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.comboBoxTbMetric.Size = new System.Drawing.Size(100, 20);
            this.comboBoxTbMetric.TabIndex = 8;
            this.comboBoxTbMetric.SelectedValueChanged += new System.EventHandler(this.comboBoxTbMetric_SelectedValueChanged);
            // 
            // label1
            // 
            this.helpTopicProvider.SetHelpFile(this.label1, "");
            this.helpTopicProvider.SetHelpTopic(this.label1, "");
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(180, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 14);
            this.label1.TabIndex = 29;
            this.label1.TabStop = true;
            this.label1.Text = "Time Unit:";
            // 
            // comboBoxTbTimeUnit
            // 
            this.comboBoxTbTimeUnit.EditValue = "";
            this.helpTopicProvider.SetHelpFile(this.comboBoxTbTimeUnit, "");
            this.helpTopicProvider.SetHelpTopic(this.comboBoxTbTimeUnit, "");
            this.comboBoxTbTimeUnit.Location = new System.Drawing.Point(241, 3);
            this.comboBoxTbTimeUnit.Name = "comboBoxTbTimeUnit";
            this.comboBoxTbTimeUnit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxTbTimeUnit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxTbTimeUnit.Size = new System.Drawing.Size(70, 20);
            this.comboBoxTbTimeUnit.TabIndex = 9;
            this.comboBoxTbTimeUnit.SelectedValueChanged += new System.EventHandler(this.comboBoxTbTimeUnit_SelectedValueChanged);
            // 
            // label4
            // 
            this.helpTopicProvider.SetHelpFile(this.label4, "");
            this.helpTopicProvider.SetHelpTopic(this.label4, "");
            this.label4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label4.Location = new System.Drawing.Point(670, 5);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(69, 16);
            this.label4.TabIndex = 6;
            this.label4.TabStop = true;
            this.label4.Text = "Chart Type:";
            this.label4.Visible = false;
            // 
            // cmbTbChartStyle
            // 
            this.cmbTbChartStyle.EditValue = "";
            this.helpTopicProvider.SetHelpFile(this.cmbTbChartStyle, "");
            this.helpTopicProvider.SetHelpTopic(this.cmbTbChartStyle, "");
            this.cmbTbChartStyle.Location = new System.Drawing.Point(745, 3);
            this.cmbTbChartStyle.Name = "cmbTbChartStyle";
            this.cmbTbChartStyle.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbTbChartStyle.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbTbChartStyle.Size = new System.Drawing.Size(56, 20);
            this.cmbTbChartStyle.TabIndex = 7;
            this.cmbTbChartStyle.Visible = false;
            this.cmbTbChartStyle.SelectedValueChanged += new System.EventHandler(this.cmbTbChartStyle_SelectedValueChanged);
            // 
            // panelTbGrowthChart
            // 
            this.panelTbGrowthChart.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelTbGrowthChart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.panelTbGrowthChart, "");
            this.helpTopicProvider.SetHelpTopic(this.panelTbGrowthChart, "");
            this.panelTbGrowthChart.Location = new System.Drawing.Point(0, 0);
            this.panelTbGrowthChart.Name = "panelTbGrowthChart";
            this.panelTbGrowthChart.Size = new System.Drawing.Size(953, 199);
            this.panelTbGrowthChart.TabIndex = 4;
            // 
            // splitterControl2
            // 
            this.helpTopicProvider.SetHelpFile(this.splitterControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.splitterControl2, "");
            this.splitterControl2.Location = new System.Drawing.Point(387, 0);
            this.splitterControl2.Name = "splitterControl2";
            this.splitterControl2.Size = new System.Drawing.Size(5, 228);
            this.splitterControl2.TabIndex = 3;
            this.splitterControl2.TabStop = false;
            // 
            // panelGridTables
            // 
            this.panelGridTables.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelGridTables.Controls.Add(this.gridTables);
            this.panelGridTables.Dock = System.Windows.Forms.DockStyle.Left;
            this.helpTopicProvider.SetHelpFile(this.panelGridTables, "");
            this.helpTopicProvider.SetHelpTopic(this.panelGridTables, "");
            this.panelGridTables.Location = new System.Drawing.Point(0, 0);
            this.panelGridTables.Name = "panelGridTables";
            this.panelGridTables.Size = new System.Drawing.Size(387, 228);
            this.panelGridTables.TabIndex = 2;
            // 
            // pageIndexes
            // 
            this.pageIndexes.Controls.Add(this.splitContainer2);
            this.pageIndexes.Controls.Add(this.splitterControl3);
            this.pageIndexes.Controls.Add(this.panelGridIndexes);
            this.helpTopicProvider.SetHelpFile(this.pageIndexes, "");
            this.helpTopicProvider.SetHelpTopic(this.pageIndexes, "");
            this.pageIndexes.Name = "pageIndexes";
            this.pageIndexes.Size = new System.Drawing.Size(1345, 228);
            this.pageIndexes.Text = "Indexes";
            // 
            // splitContainer2
            // 
            this.splitContainer2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.helpTopicProvider.SetHelpFile(this.splitContainer2, "");
            this.helpTopicProvider.SetHelpTopic(this.splitContainer2, "");
            this.splitContainer2.IsSplitterFixed = true;
            this.splitContainer2.Location = new System.Drawing.Point(392, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.panelControl3);
            this.helpTopicProvider.SetHelpFile(this.splitContainer2.Panel1, "");
            this.helpTopicProvider.SetHelpTopic(this.splitContainer2.Panel1, "");
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.panelIxGrowthChart);
            this.helpTopicProvider.SetHelpFile(this.splitContainer2.Panel2, "");
            this.helpTopicProvider.SetHelpTopic(this.splitContainer2.Panel2, "");
            this.splitContainer2.Size = new System.Drawing.Size(953, 228);
            this.splitContainer2.SplitterDistance = 25;
            this.splitContainer2.TabIndex = 6;
            // 
            // panelControl3
            // 
            this.panelControl3.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl3.Controls.Add(this.panelControl2);
            this.panelControl3.Controls.Add(this.label7);
            this.panelControl3.Controls.Add(this.label8);
            this.panelControl3.Controls.Add(this.cmbIxChartStyle);
            this.panelControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.panelControl3, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl3, "");
            this.panelControl3.Location = new System.Drawing.Point(0, 0);
            this.panelControl3.Name = "panelControl3";
            this.panelControl3.Size = new System.Drawing.Size(953, 25);
            this.panelControl3.TabIndex = 5;
            // 
            // panelControl2
            // 
            this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl2.Controls.Add(this.lblErrorMessageIX);
            this.panelControl2.Controls.Add(this.chkIXShowPrediction);
            this.panelControl2.Controls.Add(this.panelIXPredictionLimit);
            this.panelControl2.Controls.Add(this.cmbIXPredictionLimit);
            this.panelControl2.Controls.Add(this.lblIXPredictionLimit);
            this.panelControl2.Controls.Add(this.label5);
            this.panelControl2.Controls.Add(this.comboBoxIxMetric);
            this.panelControl2.Controls.Add(this.label6);
            this.panelControl2.Controls.Add(this.comboBoxIxTimeUnit);
            this.panelControl2.Controls.Add(this.label11);
            this.panelControl2.Controls.Add(this.cmbIndexChartStyle);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.panelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl2, "");
            this.panelControl2.Location = new System.Drawing.Point(0, 0);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(953, 25);
            this.panelControl2.TabIndex = 18;
            // 
            // lblErrorMessageIX
            // 
            this.lblErrorMessageIX.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.helpTopicProvider.SetHelpFile(this.lblErrorMessageIX, "");
            this.helpTopicProvider.SetHelpTopic(this.lblErrorMessageIX, "");
            this.lblErrorMessageIX.Location = new System.Drawing.Point(823, 8);
            this.lblErrorMessageIX.Name = "lblErrorMessageIX";
            this.lblErrorMessageIX.Size = new System.Drawing.Size(0, 13);
            this.lblErrorMessageIX.TabIndex = 40;
            // 
            // chkIXShowPrediction
            // 
            this.helpTopicProvider.SetHelpFile(this.chkIXShowPrediction, "");
            this.helpTopicProvider.SetHelpTopic(this.chkIXShowPrediction, "");
            this.chkIXShowPrediction.Location = new System.Drawing.Point(596, 3);
            this.chkIXShowPrediction.Name = "chkIXShowPrediction";
            this.chkIXShowPrediction.Properties.Caption = "Prediction";
            this.chkIXShowPrediction.Size = new System.Drawing.Size(72, 19);
            this.chkIXShowPrediction.TabIndex = 39;
            this.chkIXShowPrediction.CheckStateChanged += new System.EventHandler(this.chkIXShowPrediction_CheckStateChanged);
            // 
            // panelIXPredictionLimit
            // 
            this.panelIXPredictionLimit.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelIXPredictionLimit.Controls.Add(this.txtIXPredictionLimit);
            this.panelIXPredictionLimit.Controls.Add(this.lblIXMB);
            this.helpTopicProvider.SetHelpFile(this.panelIXPredictionLimit, "");
            this.helpTopicProvider.SetHelpTopic(this.panelIXPredictionLimit, "");
            this.panelIXPredictionLimit.Location = new System.Drawing.Point(498, 3);
            this.panelIXPredictionLimit.Name = "panelIXPredictionLimit";
            this.panelIXPredictionLimit.Size = new System.Drawing.Size(88, 20);
            this.panelIXPredictionLimit.TabIndex = 38;
            // 
            // txtIXPredictionLimit
            // 
            this.helpTopicProvider.SetHelpFile(this.txtIXPredictionLimit, "");
            this.helpTopicProvider.SetHelpTopic(this.txtIXPredictionLimit, "");
            this.txtIXPredictionLimit.Location = new System.Drawing.Point(0, 0);
            this.txtIXPredictionLimit.Name = "txtIXPredictionLimit";
            this.txtIXPredictionLimit.Properties.Mask.EditMask = "\\d+";
            this.txtIXPredictionLimit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.txtIXPredictionLimit.Size = new System.Drawing.Size(41, 20);
            this.txtIXPredictionLimit.TabIndex = 6;
            // 
            // lblIXMB
            // 
            this.helpTopicProvider.SetHelpFile(this.lblIXMB, "");
            this.helpTopicProvider.SetHelpTopic(this.lblIXMB, "");
            this.lblIXMB.Location = new System.Drawing.Point(47, 3);
            this.lblIXMB.Name = "lblIXMB";
            this.lblIXMB.Size = new System.Drawing.Size(14, 13);
            this.lblIXMB.TabIndex = 36;
            this.lblIXMB.Text = "MB";
            // 
            // cmbIXPredictionLimit
            // 
            this.cmbIXPredictionLimit.EditValue = "Date";
            this.helpTopicProvider.SetHelpFile(this.cmbIXPredictionLimit, "");
            this.helpTopicProvider.SetHelpTopic(this.cmbIXPredictionLimit, "");
            this.cmbIXPredictionLimit.Location = new System.Drawing.Point(374, 3);
            this.cmbIXPredictionLimit.Name = "cmbIXPredictionLimit";
            this.cmbIXPredictionLimit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbIXPredictionLimit.Properties.Items.AddRange(new object[] {
            "Date",
            "Custom size limit"});
            this.cmbIXPredictionLimit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbIXPredictionLimit.Size = new System.Drawing.Size(114, 20);
            this.cmbIXPredictionLimit.TabIndex = 34;
            this.cmbIXPredictionLimit.SelectedValueChanged += new System.EventHandler(this.cmbIXPredictionLimit_SelectedValueChanged);
            // 
            // lblIXPredictionLimit
            // 
            this.helpTopicProvider.SetHelpFile(this.lblIXPredictionLimit, "");
            this.helpTopicProvider.SetHelpTopic(this.lblIXPredictionLimit, "");
            this.lblIXPredictionLimit.Location = new System.Drawing.Point(318, 5);
            this.lblIXPredictionLimit.Name = "lblIXPredictionLimit";
            this.lblIXPredictionLimit.Size = new System.Drawing.Size(50, 13);
            this.lblIXPredictionLimit.TabIndex = 33;
            this.lblIXPredictionLimit.Text = "Predict to:";
            // 
            // label5
            // 
            this.helpTopicProvider.SetHelpFile(this.label5, "");
            this.helpTopicProvider.SetHelpTopic(this.label5, "");
            this.label5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label5.Location = new System.Drawing.Point(2, 5);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(70, 14);
            this.label5.TabIndex = 30;
            this.label5.TabStop = true;
            this.label5.Text = "Chart Metric:";
            // 
            // comboBoxIxMetric
            // 
            this.comboBoxIxMetric.EditValue = "";
            this.helpTopicProvider.SetHelpFile(this.comboBoxIxMetric, "");
            this.helpTopicProvider.SetHelpTopic(this.comboBoxIxMetric, "");
            this.comboBoxIxMetric.Location = new System.Drawing.Point(76, 3);
            this.comboBoxIxMetric.Name = "comboBoxIxMetric";
            this.comboBoxIxMetric.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxIxMetric.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxIxMetric.Size = new System.Drawing.Size(100, 20);
            this.comboBoxIxMetric.TabIndex = 28;
            this.comboBoxIxMetric.SelectedValueChanged += new System.EventHandler(this.comboBoxIxMetric_SelectedValueChanged);
            // 
            // label6
            // 
            this.helpTopicProvider.SetHelpFile(this.label6, "");
            this.helpTopicProvider.SetHelpTopic(this.label6, "");
            this.label6.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label6.Location = new System.Drawing.Point(181, 5);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(58, 14);
            this.label6.TabIndex = 27;
            this.label6.TabStop = true;
            this.label6.Text = "Time Unit:";
            // 
            // comboBoxIxTimeUnit
            // 
            this.comboBoxIxTimeUnit.EditValue = "";
            this.helpTopicProvider.SetHelpFile(this.comboBoxIxTimeUnit, "");
            this.helpTopicProvider.SetHelpTopic(this.comboBoxIxTimeUnit, "");
            this.comboBoxIxTimeUnit.Location = new System.Drawing.Point(242, 3);
            this.comboBoxIxTimeUnit.Name = "comboBoxIxTimeUnit";
            this.comboBoxIxTimeUnit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxIxTimeUnit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxIxTimeUnit.Size = new System.Drawing.Size(70, 20);
            this.comboBoxIxTimeUnit.TabIndex = 26;
            this.comboBoxIxTimeUnit.SelectedValueChanged += new System.EventHandler(this.comboBoxIxTimeUnit_SelectedValueChanged);
            // 
            // label11
            // 
            this.helpTopicProvider.SetHelpFile(this.label11, "");
            this.helpTopicProvider.SetHelpTopic(this.label11, "");
            this.label11.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label11.Location = new System.Drawing.Point(693, 7);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(69, 14);
            this.label11.TabIndex = 6;
            this.label11.TabStop = true;
            this.label11.Text = "Chart Type:";
            this.label11.Visible = false;
            // 
            // cmbIndexChartStyle
            // 
            this.cmbIndexChartStyle.EditValue = "";
            this.helpTopicProvider.SetHelpFile(this.cmbIndexChartStyle, "");
            this.helpTopicProvider.SetHelpTopic(this.cmbIndexChartStyle, "");
            this.cmbIndexChartStyle.Location = new System.Drawing.Point(768, 4);
            this.cmbIndexChartStyle.Name = "cmbIndexChartStyle";
            this.cmbIndexChartStyle.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbIndexChartStyle.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbIndexChartStyle.Size = new System.Drawing.Size(48, 20);
            this.cmbIndexChartStyle.TabIndex = 5;
            this.cmbIndexChartStyle.Visible = false;
            this.cmbIndexChartStyle.SelectedValueChanged += new System.EventHandler(this.cmbIndexChartStyle_SelectedValueChanged);
            // 
            // label7
            // 
            this.helpTopicProvider.SetHelpFile(this.label7, "");
            this.helpTopicProvider.SetHelpTopic(this.label7, "");
            this.label7.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label7.Location = new System.Drawing.Point(257, 7);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(84, 14);
            this.label7.TabIndex = 8;
            this.label7.TabStop = true;
            this.label7.Text = "&Zoom Percent:";
            // 
            // label8
            // 
            this.helpTopicProvider.SetHelpFile(this.label8, "");
            this.helpTopicProvider.SetHelpTopic(this.label8, "");
            this.label8.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label8.Location = new System.Drawing.Point(3, 8);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(66, 14);
            this.label8.TabIndex = 6;
            this.label8.TabStop = true;
            this.label8.Text = "Chart T&ype:";
            // 
            // cmbIxChartStyle
            // 
            this.cmbIxChartStyle.EditValue = "";
            this.helpTopicProvider.SetHelpFile(this.cmbIxChartStyle, "");
            this.helpTopicProvider.SetHelpTopic(this.cmbIxChartStyle, "");
            this.cmbIxChartStyle.Location = new System.Drawing.Point(75, 5);
            this.cmbIxChartStyle.Name = "cmbIxChartStyle";
            this.cmbIxChartStyle.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbIxChartStyle.Size = new System.Drawing.Size(176, 20);
            this.cmbIxChartStyle.TabIndex = 5;
            // 
            // panelIxGrowthChart
            // 
            this.panelIxGrowthChart.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelIxGrowthChart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.panelIxGrowthChart, "");
            this.helpTopicProvider.SetHelpTopic(this.panelIxGrowthChart, "");
            this.panelIxGrowthChart.Location = new System.Drawing.Point(0, 0);
            this.panelIxGrowthChart.Name = "panelIxGrowthChart";
            this.panelIxGrowthChart.Size = new System.Drawing.Size(953, 199);
            this.panelIxGrowthChart.TabIndex = 4;
            // 
            // splitterControl3
            // 
            this.helpTopicProvider.SetHelpFile(this.splitterControl3, "");
            this.helpTopicProvider.SetHelpTopic(this.splitterControl3, "");
            this.splitterControl3.Location = new System.Drawing.Point(387, 0);
            this.splitterControl3.Name = "splitterControl3";
            this.splitterControl3.Size = new System.Drawing.Size(5, 228);
            this.splitterControl3.TabIndex = 2;
            this.splitterControl3.TabStop = false;
            // 
            // panelGridIndexes
            // 
            this.panelGridIndexes.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelGridIndexes.Controls.Add(this.gridIndexes);
            this.panelGridIndexes.Dock = System.Windows.Forms.DockStyle.Left;
            this.helpTopicProvider.SetHelpFile(this.panelGridIndexes, "");
            this.helpTopicProvider.SetHelpTopic(this.panelGridIndexes, "");
            this.panelGridIndexes.Location = new System.Drawing.Point(0, 0);
            this.panelGridIndexes.Name = "panelGridIndexes";
            this.panelGridIndexes.Size = new System.Drawing.Size(387, 228);
            this.panelGridIndexes.TabIndex = 4;
            // 
            // edtTbZoomPercent
            // 
            this.edtTbZoomPercent.EditValue = new decimal(new int[] {
            150,
            0,
            0,
            0});
            this.helpTopicProvider.SetHelpFile(this.edtTbZoomPercent, "");
            this.helpTopicProvider.SetHelpTopic(this.edtTbZoomPercent, "");
            this.edtTbZoomPercent.Location = new System.Drawing.Point(526, 5);
            this.edtTbZoomPercent.Margin = new System.Windows.Forms.Padding(4);
            this.edtTbZoomPercent.Name = "edtTbZoomPercent";
            this.edtTbZoomPercent.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.edtTbZoomPercent.Properties.Appearance.Options.UseTextOptions = true;
            this.edtTbZoomPercent.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.edtTbZoomPercent.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edtTbZoomPercent.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edtTbZoomPercent.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edtTbZoomPercent.Properties.IsFloatValue = false;
            this.edtTbZoomPercent.Properties.Mask.EditMask = "\\d+";
            this.edtTbZoomPercent.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.edtTbZoomPercent.Properties.MaxValue = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.edtTbZoomPercent.Properties.MinValue = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.edtTbZoomPercent.Properties.NullText = "50";
            this.edtTbZoomPercent.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.edtTbZoomPercent.SelectAllOnFocus = true;
            this.edtTbZoomPercent.Size = new System.Drawing.Size(40, 20);
            this.edtTbZoomPercent.TabIndex = 7;
            this.edtTbZoomPercent.ToolTip = "Zoom percent of the chart display";
            this.edtTbZoomPercent.ValueChanged += new System.EventHandler(this.edtTbZoomPercent_ValueChanged);
            // 
            // testToolStripMenuItem
            // 
            this.testToolStripMenuItem.Name = "testToolStripMenuItem";
            this.testToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.testToolStripMenuItem.Text = "test";
            // 
            // panelStatus
            // 
            this.panelStatus.Controls.Add(this.btnAbortThread);
            this.panelStatus.Controls.Add(this.progbarMain);
            this.panelStatus.Controls.Add(this.lblStatus);
            this.panelStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.helpTopicProvider.SetHelpFile(this.panelStatus, "");
            this.helpTopicProvider.SetHelpTopic(this.panelStatus, "");
            this.panelStatus.Location = new System.Drawing.Point(0, 683);
            this.panelStatus.Name = "panelStatus";
            this.panelStatus.Size = new System.Drawing.Size(1351, 25);
            this.panelStatus.TabIndex = 5;
            this.panelStatus.Visible = false;
            // 
            // btnAbortThread
            // 
            this.helpTopicProvider.SetHelpFile(this.btnAbortThread, "");
            this.helpTopicProvider.SetHelpTopic(this.btnAbortThread, "");
            this.btnAbortThread.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnAbortThread.Location = new System.Drawing.Point(236, 1);
            this.btnAbortThread.Margin = new System.Windows.Forms.Padding(1);
            this.btnAbortThread.Name = "btnAbortThread";
            this.btnAbortThread.Size = new System.Drawing.Size(20, 20);
            this.btnAbortThread.TabIndex = 3;
            this.btnAbortThread.ToolTip = "Abort";
            this.btnAbortThread.Visible = false;
            this.btnAbortThread.Click += new System.EventHandler(this.btnAbortThread_Click);
            // 
            // progbarMain
            // 
            this.progbarMain.EditValue = 0;
            this.helpTopicProvider.SetHelpFile(this.progbarMain, "");
            this.helpTopicProvider.SetHelpTopic(this.progbarMain, "");
            this.progbarMain.Location = new System.Drawing.Point(126, 1);
            this.progbarMain.Name = "progbarMain";
            this.progbarMain.Properties.Stopped = true;
            this.progbarMain.Size = new System.Drawing.Size(105, 18);
            this.progbarMain.TabIndex = 2;
            this.progbarMain.Visible = false;
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.helpTopicProvider.SetHelpFile(this.lblStatus, "");
            this.helpTopicProvider.SetHelpTopic(this.lblStatus, "");
            this.lblStatus.Location = new System.Drawing.Point(11, 4);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(98, 13);
            this.lblStatus.TabIndex = 1;
            this.lblStatus.Text = "Loading sapshots ...";
            this.lblStatus.Visible = false;
            // 
            // ViewSpaceHistoryControl
            // 
            this.Controls.Add(this.panelStatus);
            this.Controls.Add(this.splitMain);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.DoubleBuffered = true;
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "ViewSpaceHistoryControl";
            this.Size = new System.Drawing.Size(1351, 708);
            ((System.ComponentModel.ISupportInitialize)(this.rangeControlUsedData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagramPane1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagramPane2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(secondaryAxisY1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(secondaryAxisY2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(secondaryAxisY3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(areaSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(areaSeriesView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(stackedAreaSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(swiftPlotSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TSChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridTablespaces)).EndInit();
            this.menustripTSGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridviewTablespaces)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerControl1)).EndInit();
            this.popupContainerControl1.ResumeLayout(false);
            this.panelTSPredictionLimit.ResumeLayout(false);
            this.panelTSPredictionLimit.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtTSPredictionLimit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTSPredictionLimit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTSShowPrediction.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxTsMetric.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxTsTimeUnit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTsChartStyle.Properties)).EndInit();
            this.splitContainerGraph.Panel1.ResumeLayout(false);
            this.splitContainerGraph.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerGraph)).EndInit();
            this.splitContainerGraph.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edtTsZoomPercent.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridTables)).EndInit();
            this.menustripTableGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridviewTables)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridIndexes)).EndInit();
            this.menustripIndexGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridviewIndexes)).EndInit();
            this.splitMain.Panel1.ResumeLayout(false);
            this.splitMain.Panel1.PerformLayout();
            this.splitMain.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitMain)).EndInit();
            this.splitMain.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panelTSprediction.ResumeLayout(false);
            this.panelTSprediction.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkLinearRegression.Properties)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuChartsVisibility)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabcontrolMain)).EndInit();
            this.tabcontrolMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imageStatus)).EndInit();
            this.pageTables.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkTBShowPrediction.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelTBPredictionLimit)).EndInit();
            this.panelTBPredictionLimit.ResumeLayout(false);
            this.panelTBPredictionLimit.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtTBPredictionLimit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTBPredictionLimit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxTbMetric.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxTbTimeUnit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTbChartStyle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelTbGrowthChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelGridTables)).EndInit();
            this.panelGridTables.ResumeLayout(false);
            this.pageIndexes.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
            this.panelControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            this.panelControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkIXShowPrediction.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelIXPredictionLimit)).EndInit();
            this.panelIXPredictionLimit.ResumeLayout(false);
            this.panelIXPredictionLimit.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtIXPredictionLimit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbIXPredictionLimit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxIxMetric.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxIxTimeUnit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbIndexChartStyle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbIxChartStyle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelIxGrowthChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelGridIndexes)).EndInit();
            this.panelGridIndexes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edtTbZoomPercent.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelStatus)).EndInit();
            this.panelStatus.ResumeLayout(false);
            this.panelStatus.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.progbarMain.Properties)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
