namespace Quest.Toad.DB2.SpaceAdmin.SpaceUsage
{
    using System;

    public partial class DB2SpaceUsageControl : Quest.Toad.Controls.BaseUserControl, Quest.Toad.Notification.ISettingsEventSink, IDB2SpaceUsageControl
    {
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DB2SpaceUsageControl));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode11 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode12 = new DevExpress.XtraGrid.GridLevelNode();
            this.splitTop = new DevExpress.XtraEditors.SplitContainerControl();
            this.panelCntrGrid = new DevExpress.XtraEditors.PanelControl();
            this.gridContainers = new DevExpress.XtraGrid.GridControl();
            this.gridviewCntr = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colC2ContainerID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colC2Path = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colC2Stripeset = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colC2TotalPages = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colC2UsablePages = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colC2FreePages = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colC2Partition = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colC2UsedPages = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panelCntrButtons = new DevExpress.XtraEditors.PanelControl();
            this.reloadContainerButton = new DevExpress.XtraEditors.SimpleButton();
            this.resetContainerButton = new DevExpress.XtraEditors.SimpleButton();
            this.removeContainerButton = new DevExpress.XtraEditors.SimpleButton();
            this.editContainerButton = new DevExpress.XtraEditors.SimpleButton();
            this.addContainerButton = new DevExpress.XtraEditors.SimpleButton();
            this.panelTSGrid = new DevExpress.XtraEditors.PanelControl();
            this.gridTablespaces = new DevExpress.XtraGrid.GridControl();
            this.menustripTSGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mitmAlterTS = new System.Windows.Forms.ToolStripMenuItem();
            this.mitmSpaceCalcTS = new System.Windows.Forms.ToolStripMenuItem();
            this.mitmViewSpaceHistoryTS = new System.Windows.Forms.ToolStripMenuItem();
            this.mitmUtilitiesTS = new System.Windows.Forms.ToolStripMenuItem();
            this.mitmReorgTS = new System.Windows.Forms.ToolStripMenuItem();
            this.mitmRunstatsTS = new System.Windows.Forms.ToolStripMenuItem();
            this.gridviewTablespaces = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colTSName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTSType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTSPageSize = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTSExtentSize = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTSTotalPages = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTSUsedPages = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTSFreePages = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUsedPagesPct = new DevExpress.XtraGrid.Columns.GridColumn();
            this.freePagesProgressBar = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
            this.colTSCalcUsed = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTSCalcTotal = new DevExpress.XtraGrid.Columns.GridColumn();
            this.toolTipController1 = new Quest.Toad.Controls.ToadToolTipController(this.components);
            this.gridviewTablesShort = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.coltbSchema2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.coltbName2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.coltbCardinality = new DevExpress.XtraGrid.Columns.GridColumn();
            this.coltbAvgRow2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.coltbTotalPages2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.coltbUsedPages2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridTables = new DevExpress.XtraGrid.GridControl();
            this.menustripTableGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mitmAlter = new System.Windows.Forms.ToolStripMenuItem();
            this.mitmUtilities = new System.Windows.Forms.ToolStripMenuItem();
            this.mitmReorg = new System.Windows.Forms.ToolStripMenuItem();
            this.mitmRunstats = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mitmSelectallTB = new System.Windows.Forms.ToolStripMenuItem();
            this.mitmUnselectAllTB = new System.Windows.Forms.ToolStripMenuItem();
            this.gridviewTables = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colTabSchema = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTabName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCardinality = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAvgRowSize = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTbTotalPages = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTbUsedPages = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMaxRowSize = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPctFree = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOverflow = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStatsTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCreateTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colActiveBlocks = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colClustered = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridviewIndexesShort = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colIxSchema2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIxName2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIxNumKeys2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIxKeySize2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIxTotalPages2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIxUsedPages2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridIndexes = new DevExpress.XtraGrid.GridControl();
            this.menustripIndexGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mitmAlterIndex = new System.Windows.Forms.ToolStripMenuItem();
            this.mitmUtilitiesIndex = new System.Windows.Forms.ToolStripMenuItem();
            this.mitmReorgIndex = new System.Windows.Forms.ToolStripMenuItem();
            this.mitmRunstatsIndex = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mitmSelectAllIX = new System.Windows.Forms.ToolStripMenuItem();
            this.mitmUnselectAllIX = new System.Windows.Forms.ToolStripMenuItem();
            this.gridviewIndexes = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colIxSchema = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIxName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIxNumKeys = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIxKeySize = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIxTotalPages = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIxUsedPages = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIxPctFree = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIxEmptyLeafs = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIxDeletedRids = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIxTable = new DevExpress.XtraGrid.Columns.GridColumn();
            this.splitMain = new System.Windows.Forms.SplitContainer();
            this.tabcontrolMain = new DevExpress.XtraTab.XtraTabControl();
            this.imageStatus = new DevExpress.Utils.ImageCollection(this.components);
            this.pageOne = new DevExpress.XtraTab.XtraTabPage();
            this.panelCntrChart = new DevExpress.XtraEditors.PanelControl();
            this.labelCntrChart = new DevExpress.XtraEditors.LabelControl();
            this.splitterPageOne = new DevExpress.XtraEditors.SplitterControl();
            this.panelTSChart = new DevExpress.XtraEditors.PanelControl();
            this.btnViewSpaceHistory = new DevExpress.XtraEditors.SimpleButton();
            this.labelTSChartPanel = new DevExpress.XtraEditors.LabelControl();
            this.pageTables = new DevExpress.XtraTab.XtraTabPage();
            this.panelTBChart = new DevExpress.XtraEditors.PanelControl();
            this.labelTBChart = new DevExpress.XtraEditors.LabelControl();
            this.splitterControl2 = new DevExpress.XtraEditors.SplitterControl();
            this.panelGridTables = new DevExpress.XtraEditors.PanelControl();
            this.panelTbButtons = new DevExpress.XtraEditors.PanelControl();
            this.tableInfoButton = new DevExpress.XtraEditors.SimpleButton();
            this.btnTableReload = new DevExpress.XtraEditors.SimpleButton();
            this.btnTableReset = new DevExpress.XtraEditors.SimpleButton();
            this.removeTableButton = new DevExpress.XtraEditors.SimpleButton();
            this.editTableButton = new DevExpress.XtraEditors.SimpleButton();
            this.addTableButton = new DevExpress.XtraEditors.SimpleButton();
            this.pageIndexes = new DevExpress.XtraTab.XtraTabPage();
            this.panelIXChart = new DevExpress.XtraEditors.PanelControl();
            this.labelIXChart = new DevExpress.XtraEditors.LabelControl();
            this.splitterControl3 = new DevExpress.XtraEditors.SplitterControl();
            this.panelGridIndexes = new DevExpress.XtraEditors.PanelControl();
            this.panelIxButtons = new DevExpress.XtraEditors.PanelControl();
            this.btnIndexInfo = new DevExpress.XtraEditors.SimpleButton();
            this.btnIndexReload = new DevExpress.XtraEditors.SimpleButton();
            this.btnIndexReset = new DevExpress.XtraEditors.SimpleButton();
            this.btnIndexRemove = new DevExpress.XtraEditors.SimpleButton();
            this.editIndexButton = new DevExpress.XtraEditors.SimpleButton();
            this.btnIndexAdd = new DevExpress.XtraEditors.SimpleButton();
            this.pageTablespace = new DevExpress.XtraTab.XtraTabPage();
            this.pageDPF = new DevExpress.XtraTab.XtraTabPage();
            this.gridControlDPF = new DevExpress.XtraGrid.GridControl();
            this.menustripDPFGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mitmDPFAlter = new System.Windows.Forms.ToolStripMenuItem();
            this.mitmDPFCalcSpace = new System.Windows.Forms.ToolStripMenuItem();
            this.mitmDPFUtilities = new System.Windows.Forms.ToolStripMenuItem();
            this.mitmDPFUtilitiesReorg = new System.Windows.Forms.ToolStripMenuItem();
            this.mitmDPFUtilitiesRunstats = new System.Windows.Forms.ToolStripMenuItem();
            this.gridViewDPF = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colDPFPartition = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDPFTablespace = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDPFTSContainer = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDPFContainerType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDPFTotalPages = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDPFPageSize = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDPFUsablePages = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDPFFSTotalSize = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDPFFSUsedSize = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDPFAccessible = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDPFContainerId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDPFFSId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDPFTbspId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDPFSnapshotTs = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDPFCalcTotal = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDPFCalcUsable = new DevExpress.XtraGrid.Columns.GridColumn();
            this.testToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.splitTop)).BeginInit();
            this.splitTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelCntrGrid)).BeginInit();
            this.panelCntrGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridContainers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridviewCntr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelCntrButtons)).BeginInit();
            this.panelCntrButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelTSGrid)).BeginInit();
            this.panelTSGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridTablespaces)).BeginInit();
            this.menustripTSGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridviewTablespaces)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.freePagesProgressBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridviewTablesShort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridTables)).BeginInit();
            this.menustripTableGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridviewTables)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridviewIndexesShort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridIndexes)).BeginInit();
            this.menustripIndexGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridviewIndexes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitMain)).BeginInit();
            this.splitMain.Panel1.SuspendLayout();
            this.splitMain.Panel2.SuspendLayout();
            this.splitMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabcontrolMain)).BeginInit();
            this.tabcontrolMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imageStatus)).BeginInit();
            this.pageOne.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelCntrChart)).BeginInit();
            this.panelCntrChart.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelTSChart)).BeginInit();
            this.panelTSChart.SuspendLayout();
            this.pageTables.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelTBChart)).BeginInit();
            this.panelTBChart.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelGridTables)).BeginInit();
            this.panelGridTables.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelTbButtons)).BeginInit();
            this.panelTbButtons.SuspendLayout();
            this.pageIndexes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelIXChart)).BeginInit();
            this.panelIXChart.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelGridIndexes)).BeginInit();
            this.panelGridIndexes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelIxButtons)).BeginInit();
            this.panelIxButtons.SuspendLayout();
            this.pageDPF.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlDPF)).BeginInit();
            this.menustripDPFGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDPF)).BeginInit();
            this.SuspendLayout();
            // 
            // splitTop
            // 
            resources.ApplyResources(this.splitTop, "splitTop");
            this.helpTopicProvider.SetHelpFile(this.splitTop, "");
            this.helpTopicProvider.SetHelpTopic(this.splitTop, "");
            this.splitTop.Name = "splitTop";
            // 
            // splitTop.Panel1
            // 
            this.splitTop.Panel1.Controls.Add(this.panelCntrGrid);
            this.splitTop.Panel1.Controls.Add(this.panelTSGrid);
            resources.ApplyResources(this.splitTop.Panel1, "splitTop.Panel1");
            // 
            // splitTop.Panel2
            // 
            resources.ApplyResources(this.splitTop.Panel2, "splitTop.Panel2");
            this.splitTop.SplitterPosition = 887;
            // 
            // panelCntrGrid
            // 
            this.panelCntrGrid.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelCntrGrid.Controls.Add(this.gridContainers);
            this.panelCntrGrid.Controls.Add(this.panelCntrButtons);
            this.helpTopicProvider.SetHelpFile(this.panelCntrGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.panelCntrGrid, "");
            resources.ApplyResources(this.panelCntrGrid, "panelCntrGrid");
            this.panelCntrGrid.Name = "panelCntrGrid";
            // 
            // gridContainers
            // 
            resources.ApplyResources(this.gridContainers, "gridContainers");
            this.helpTopicProvider.SetHelpFile(this.gridContainers, "");
            this.helpTopicProvider.SetHelpTopic(this.gridContainers, "");
            this.gridContainers.MainView = this.gridviewCntr;
            this.gridContainers.Name = "gridContainers";
            this.gridContainers.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridviewCntr});
            // 
            // gridviewCntr
            // 
            this.gridviewCntr.Appearance.EvenRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gridviewCntr.Appearance.EvenRow.BackColor")));
            this.gridviewCntr.Appearance.EvenRow.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridviewCntr.Appearance.EvenRow.BackColor2")));
            this.gridviewCntr.Appearance.EvenRow.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("gridviewCntr.Appearance.EvenRow.GradientMode")));
            this.gridviewCntr.Appearance.EvenRow.Options.UseBackColor = true;
            this.gridviewCntr.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colC2ContainerID,
            this.colC2Path,
            this.colC2Stripeset,
            this.colC2TotalPages,
            this.colC2UsablePages,
            this.colC2FreePages,
            this.colC2Partition,
            this.colC2UsedPages});
            this.gridviewCntr.GridControl = this.gridContainers;
            this.gridviewCntr.IndicatorWidth = 25;
            this.gridviewCntr.Name = "gridviewCntr";
            this.gridviewCntr.OptionsBehavior.Editable = false;
            this.gridviewCntr.OptionsSelection.MultiSelect = true;
            this.gridviewCntr.OptionsView.ColumnAutoWidth = false;
            this.gridviewCntr.OptionsView.EnableAppearanceEvenRow = true;
            this.gridviewCntr.OptionsView.ShowFooter = true;
            this.gridviewCntr.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colC2Partition, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gridviewCntr.CustomDrawColumnHeader += new DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventHandler(this.SpaceUnitCustomDrawColumnHeader);
            this.gridviewCntr.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.OnCustomDrawRowIndicator);
            this.gridviewCntr.CustomDrawFooterCell += new DevExpress.XtraGrid.Views.Grid.FooterCellCustomDrawEventHandler(this.Grid_CustomDrawFooterCell);
            this.gridviewCntr.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.SelectedContainerChanged);
            this.gridviewCntr.ShownEditor += new System.EventHandler(this.gridviewCntr_ShownEditor);
            this.gridviewCntr.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.ContainerValueChanged);
            // 
            // colC2ContainerID
            // 
            resources.ApplyResources(this.colC2ContainerID, "colC2ContainerID");
            this.colC2ContainerID.FieldName = "ID";
            this.colC2ContainerID.Name = "colC2ContainerID";
            this.colC2ContainerID.OptionsColumn.AllowEdit = false;
            this.colC2ContainerID.OptionsColumn.AllowFocus = false;
            this.colC2ContainerID.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colC2ContainerID.OptionsColumn.FixedWidth = true;
            this.colC2ContainerID.OptionsColumn.ReadOnly = true;
            // 
            // colC2Path
            // 
            resources.ApplyResources(this.colC2Path, "colC2Path");
            this.colC2Path.FieldName = "Path";
            this.colC2Path.Name = "colC2Path";
            this.colC2Path.OptionsColumn.AllowEdit = false;
            this.colC2Path.OptionsColumn.AllowFocus = false;
            this.colC2Path.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colC2Path.OptionsColumn.ReadOnly = true;
            // 
            // colC2Stripeset
            // 
            resources.ApplyResources(this.colC2Stripeset, "colC2Stripeset");
            this.colC2Stripeset.FieldName = "StripeSet";
            this.colC2Stripeset.Name = "colC2Stripeset";
            this.colC2Stripeset.OptionsColumn.AllowEdit = false;
            this.colC2Stripeset.OptionsColumn.FixedWidth = true;
            this.colC2Stripeset.OptionsColumn.ReadOnly = true;
            // 
            // colC2TotalPages
            // 
            resources.ApplyResources(this.colC2TotalPages, "colC2TotalPages");
            this.colC2TotalPages.FieldName = "colC2TotalPages";
            this.colC2TotalPages.Name = "colC2TotalPages";
            this.colC2TotalPages.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colC2TotalPages.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
            this.colC2TotalPages.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("colC2TotalPages.Summary"))), resources.GetString("colC2TotalPages.Summary1"), resources.GetString("colC2TotalPages.Summary2"))});
            this.colC2TotalPages.UnboundType = DevExpress.Data.UnboundColumnType.Object;
            // 
            // colC2UsablePages
            // 
            resources.ApplyResources(this.colC2UsablePages, "colC2UsablePages");
            this.colC2UsablePages.FieldName = "UsablePages";
            this.colC2UsablePages.Name = "colC2UsablePages";
            this.colC2UsablePages.OptionsColumn.AllowEdit = false;
            this.colC2UsablePages.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colC2UsablePages.OptionsColumn.ReadOnly = true;
            this.colC2UsablePages.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
            this.colC2UsablePages.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("colC2UsablePages.Summary"))), resources.GetString("colC2UsablePages.Summary1"), resources.GetString("colC2UsablePages.Summary2"))});
            // 
            // colC2FreePages
            // 
            resources.ApplyResources(this.colC2FreePages, "colC2FreePages");
            this.colC2FreePages.FieldName = "FreePages";
            this.colC2FreePages.Name = "colC2FreePages";
            this.colC2FreePages.OptionsColumn.AllowEdit = false;
            this.colC2FreePages.OptionsColumn.ReadOnly = true;
            this.colC2FreePages.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
            // 
            // colC2Partition
            // 
            resources.ApplyResources(this.colC2Partition, "colC2Partition");
            this.colC2Partition.FieldName = "Partition";
            this.colC2Partition.Name = "colC2Partition";
            this.colC2Partition.OptionsColumn.AllowEdit = false;
            this.colC2Partition.OptionsColumn.AllowFocus = false;
            this.colC2Partition.OptionsColumn.ReadOnly = true;
            // 
            // colC2UsedPages
            // 
            resources.ApplyResources(this.colC2UsedPages, "colC2UsedPages");
            this.colC2UsedPages.FieldName = "UsedPages";
            this.colC2UsedPages.Name = "colC2UsedPages";
            this.colC2UsedPages.OptionsColumn.AllowEdit = false;
            this.colC2UsedPages.OptionsColumn.ReadOnly = true;
            this.colC2UsedPages.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
            this.colC2UsedPages.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("colC2UsedPages.Summary"))), resources.GetString("colC2UsedPages.Summary1"), resources.GetString("colC2UsedPages.Summary2"))});
            // 
            // panelCntrButtons
            // 
            this.panelCntrButtons.Controls.Add(this.reloadContainerButton);
            this.panelCntrButtons.Controls.Add(this.resetContainerButton);
            this.panelCntrButtons.Controls.Add(this.removeContainerButton);
            this.panelCntrButtons.Controls.Add(this.editContainerButton);
            this.panelCntrButtons.Controls.Add(this.addContainerButton);
            resources.ApplyResources(this.panelCntrButtons, "panelCntrButtons");
            this.helpTopicProvider.SetHelpFile(this.panelCntrButtons, "");
            this.helpTopicProvider.SetHelpTopic(this.panelCntrButtons, "");
            this.panelCntrButtons.Name = "panelCntrButtons";
            // 
            // reloadContainerButton
            // 
            resources.ApplyResources(this.reloadContainerButton, "reloadContainerButton");
            this.helpTopicProvider.SetHelpFile(this.reloadContainerButton, "");
            this.helpTopicProvider.SetHelpTopic(this.reloadContainerButton, "");
            this.reloadContainerButton.Name = "reloadContainerButton";
            this.reloadContainerButton.Click += new System.EventHandler(this.reloadContainersButton_Click);
            // 
            // resetContainerButton
            // 
            resources.ApplyResources(this.resetContainerButton, "resetContainerButton");
            this.helpTopicProvider.SetHelpFile(this.resetContainerButton, "");
            this.helpTopicProvider.SetHelpTopic(this.resetContainerButton, "");
            this.resetContainerButton.Name = "resetContainerButton";
            this.resetContainerButton.Click += new System.EventHandler(this.resetContainerButton_Click);
            // 
            // removeContainerButton
            // 
            resources.ApplyResources(this.removeContainerButton, "removeContainerButton");
            this.helpTopicProvider.SetHelpFile(this.removeContainerButton, "");
            this.helpTopicProvider.SetHelpTopic(this.removeContainerButton, "");
            this.removeContainerButton.Image = ((System.Drawing.Image)(resources.GetObject("removeContainerButton.Image")));
            this.removeContainerButton.Name = "removeContainerButton";
            this.removeContainerButton.Click += new System.EventHandler(this.removeContainerButton_Click);
            // 
            // editContainerButton
            // 
            resources.ApplyResources(this.editContainerButton, "editContainerButton");
            this.helpTopicProvider.SetHelpFile(this.editContainerButton, "");
            this.helpTopicProvider.SetHelpTopic(this.editContainerButton, "");
            this.editContainerButton.Name = "editContainerButton";
            this.editContainerButton.Click += new System.EventHandler(this.editContainerButton_Click);
            // 
            // addContainerButton
            // 
            resources.ApplyResources(this.addContainerButton, "addContainerButton");
            this.helpTopicProvider.SetHelpFile(this.addContainerButton, "");
            this.helpTopicProvider.SetHelpTopic(this.addContainerButton, "");
            this.addContainerButton.Image = ((System.Drawing.Image)(resources.GetObject("addContainerButton.Image")));
            this.addContainerButton.Name = "addContainerButton";
            this.addContainerButton.Click += new System.EventHandler(this.addContainerButton_Click);
            // 
            // panelTSGrid
            // 
            this.panelTSGrid.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelTSGrid.Controls.Add(this.gridTablespaces);
            this.helpTopicProvider.SetHelpFile(this.panelTSGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.panelTSGrid, "");
            resources.ApplyResources(this.panelTSGrid, "panelTSGrid");
            this.panelTSGrid.Name = "panelTSGrid";
            // 
            // gridTablespaces
            // 
            this.gridTablespaces.ContextMenuStrip = this.menustripTSGrid;
            resources.ApplyResources(this.gridTablespaces, "gridTablespaces");
            this.helpTopicProvider.SetHelpFile(this.gridTablespaces, "");
            this.helpTopicProvider.SetHelpTopic(this.gridTablespaces, "");
            this.gridTablespaces.MainView = this.gridviewTablespaces;
            this.gridTablespaces.Name = "gridTablespaces";
            this.gridTablespaces.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.freePagesProgressBar});
            this.gridTablespaces.ToolTipController = this.toolTipController1;
            this.gridTablespaces.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridviewTablespaces});
            // 
            // menustripTSGrid
            // 
            this.helpTopicProvider.SetHelpFile(this.menustripTSGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.menustripTSGrid, "");
            this.menustripTSGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mitmAlterTS,
            this.mitmSpaceCalcTS,
            this.mitmViewSpaceHistoryTS,
            this.mitmUtilitiesTS});
            this.menustripTSGrid.Name = "menustripIndexGrid";
            resources.ApplyResources(this.menustripTSGrid, "menustripTSGrid");
            // 
            // mitmAlterTS
            // 
            this.mitmAlterTS.Name = "mitmAlterTS";
            resources.ApplyResources(this.mitmAlterTS, "mitmAlterTS");
            this.mitmAlterTS.Click += new System.EventHandler(this.TSMenuItemClickEvent);
            // 
            // mitmSpaceCalcTS
            // 
            this.mitmSpaceCalcTS.Name = "mitmSpaceCalcTS";
            resources.ApplyResources(this.mitmSpaceCalcTS, "mitmSpaceCalcTS");
            this.mitmSpaceCalcTS.Click += new System.EventHandler(this.TSMenuItemClickEvent);
            // 
            // mitmViewSpaceHistoryTS
            // 
            this.mitmViewSpaceHistoryTS.Name = "mitmViewSpaceHistoryTS";
            resources.ApplyResources(this.mitmViewSpaceHistoryTS, "mitmViewSpaceHistoryTS");
            this.mitmViewSpaceHistoryTS.Click += new System.EventHandler(this.TSMenuItemClickEvent);
            // 
            // mitmUtilitiesTS
            // 
            this.mitmUtilitiesTS.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mitmReorgTS,
            this.mitmRunstatsTS});
            this.mitmUtilitiesTS.Name = "mitmUtilitiesTS";
            resources.ApplyResources(this.mitmUtilitiesTS, "mitmUtilitiesTS");
            // 
            // mitmReorgTS
            // 
            this.mitmReorgTS.Name = "mitmReorgTS";
            resources.ApplyResources(this.mitmReorgTS, "mitmReorgTS");
            this.mitmReorgTS.Click += new System.EventHandler(this.TSMenuItemClickEvent);
            // 
            // mitmRunstatsTS
            // 
            this.mitmRunstatsTS.Name = "mitmRunstatsTS";
            resources.ApplyResources(this.mitmRunstatsTS, "mitmRunstatsTS");
            this.mitmRunstatsTS.Click += new System.EventHandler(this.TSMenuItemClickEvent);
            // 
            // gridviewTablespaces
            // 
            this.gridviewTablespaces.Appearance.EvenRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gridviewTablespaces.Appearance.EvenRow.BackColor")));
            this.gridviewTablespaces.Appearance.EvenRow.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridviewTablespaces.Appearance.EvenRow.BackColor2")));
            this.gridviewTablespaces.Appearance.EvenRow.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("gridviewTablespaces.Appearance.EvenRow.GradientMode")));
            this.gridviewTablespaces.Appearance.EvenRow.Options.UseBackColor = true;
            this.gridviewTablespaces.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colTSName,
            this.colTSType,
            this.colTSPageSize,
            this.colTSExtentSize,
            this.colTSTotalPages,
            this.colTSUsedPages,
            this.colTSFreePages,
            this.colUsedPagesPct,
            this.colTSCalcUsed,
            this.colTSCalcTotal});
            this.gridviewTablespaces.GridControl = this.gridTablespaces;
            this.gridviewTablespaces.IndicatorWidth = 25;
            this.gridviewTablespaces.Name = "gridviewTablespaces";
            this.gridviewTablespaces.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridviewTablespaces.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            this.gridviewTablespaces.OptionsView.EnableAppearanceEvenRow = true;
            this.gridviewTablespaces.OptionsView.ShowDetailButtons = false;
            this.gridviewTablespaces.OptionsView.ShowGroupPanel = false;
            this.gridviewTablespaces.CustomDrawColumnHeader += new DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventHandler(this.SpaceUnitCustomDrawColumnHeader);
            this.gridviewTablespaces.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.CustomDrawRowIndicatorTablespace);
            this.gridviewTablespaces.CustomDrawFooterCell += new DevExpress.XtraGrid.Views.Grid.FooterCellCustomDrawEventHandler(this.Grid_CustomDrawFooterCell);
            this.gridviewTablespaces.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gridviewTablespaces_SelectionChanged);
            this.gridviewTablespaces.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.SelectedTSChanged);
            this.gridviewTablespaces.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.gridviewTablespaces_CustomColumnDisplayText);
            // 
            // colTSName
            // 
            resources.ApplyResources(this.colTSName, "colTSName");
            this.colTSName.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colTSName.FieldName = "Name";
            this.colTSName.Name = "colTSName";
            this.colTSName.OptionsColumn.AllowEdit = false;
            this.colTSName.OptionsColumn.ReadOnly = true;
            // 
            // colTSType
            // 
            resources.ApplyResources(this.colTSType, "colTSType");
            this.colTSType.FieldName = "TSType";
            this.colTSType.Name = "colTSType";
            this.colTSType.OptionsColumn.AllowEdit = false;
            this.colTSType.OptionsColumn.ReadOnly = true;
            // 
            // colTSPageSize
            // 
            resources.ApplyResources(this.colTSPageSize, "colTSPageSize");
            this.colTSPageSize.FieldName = "PageSize";
            this.colTSPageSize.Name = "colTSPageSize";
            this.colTSPageSize.OptionsColumn.AllowEdit = false;
            this.colTSPageSize.OptionsColumn.ReadOnly = true;
            // 
            // colTSExtentSize
            // 
            resources.ApplyResources(this.colTSExtentSize, "colTSExtentSize");
            this.colTSExtentSize.FieldName = "ExtentSize";
            this.colTSExtentSize.Name = "colTSExtentSize";
            this.colTSExtentSize.OptionsColumn.AllowEdit = false;
            this.colTSExtentSize.OptionsColumn.ReadOnly = true;
            // 
            // colTSTotalPages
            // 
            resources.ApplyResources(this.colTSTotalPages, "colTSTotalPages");
            this.colTSTotalPages.FieldName = "colTSTotalPages";
            this.colTSTotalPages.Name = "colTSTotalPages";
            this.colTSTotalPages.OptionsColumn.AllowEdit = false;
            this.colTSTotalPages.OptionsColumn.ReadOnly = true;
            this.colTSTotalPages.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            this.colTSTotalPages.UnboundType = DevExpress.Data.UnboundColumnType.Object;
            // 
            // colTSUsedPages
            // 
            resources.ApplyResources(this.colTSUsedPages, "colTSUsedPages");
            this.colTSUsedPages.FieldName = "colTSUsedPages";
            this.colTSUsedPages.Name = "colTSUsedPages";
            this.colTSUsedPages.OptionsColumn.AllowEdit = false;
            this.colTSUsedPages.OptionsColumn.ReadOnly = true;
            this.colTSUsedPages.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            this.colTSUsedPages.UnboundType = DevExpress.Data.UnboundColumnType.Object;
            // 
            // colTSFreePages
            // 
            resources.ApplyResources(this.colTSFreePages, "colTSFreePages");
            this.colTSFreePages.FieldName = "colTSFreePages";
            this.colTSFreePages.Name = "colTSFreePages";
            this.colTSFreePages.OptionsColumn.AllowEdit = false;
            this.colTSFreePages.OptionsColumn.ReadOnly = true;
            this.colTSFreePages.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            this.colTSFreePages.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("colTSFreePages.Summary"))))});
            this.colTSFreePages.UnboundType = DevExpress.Data.UnboundColumnType.Object;
            // 
            // colUsedPagesPct
            // 
            resources.ApplyResources(this.colUsedPagesPct, "colUsedPagesPct");
            this.colUsedPagesPct.ColumnEdit = this.freePagesProgressBar;
            this.colUsedPagesPct.FieldName = "UsedPagesPct";
            this.colUsedPagesPct.Name = "colUsedPagesPct";
            // 
            // freePagesProgressBar
            // 
            this.freePagesProgressBar.Name = "freePagesProgressBar";
            this.freePagesProgressBar.ShowTitle = true;
            // 
            // colTSCalcUsed
            // 
            resources.ApplyResources(this.colTSCalcUsed, "colTSCalcUsed");
            this.colTSCalcUsed.FieldName = "colTSCalcUsed";
            this.colTSCalcUsed.Name = "colTSCalcUsed";
            this.colTSCalcUsed.OptionsColumn.AllowEdit = false;
            this.colTSCalcUsed.OptionsColumn.ReadOnly = true;
            this.colTSCalcUsed.UnboundType = DevExpress.Data.UnboundColumnType.Object;
            // 
            // colTSCalcTotal
            // 
            resources.ApplyResources(this.colTSCalcTotal, "colTSCalcTotal");
            this.colTSCalcTotal.FieldName = "colTSCalcTotal";
            this.colTSCalcTotal.Name = "colTSCalcTotal";
            this.colTSCalcTotal.OptionsColumn.AllowEdit = false;
            this.colTSCalcTotal.OptionsColumn.ReadOnly = true;
            this.colTSCalcTotal.UnboundType = DevExpress.Data.UnboundColumnType.Object;
            // 
            // toolTipController1
            // 
            this.toolTipController1.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController1_GetActiveObjectInfo);
            // 
            // gridviewTablesShort
            // 
            this.gridviewTablesShort.Appearance.EvenRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gridviewTablesShort.Appearance.EvenRow.BackColor")));
            this.gridviewTablesShort.Appearance.EvenRow.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridviewTablesShort.Appearance.EvenRow.BackColor2")));
            this.gridviewTablesShort.Appearance.EvenRow.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("gridviewTablesShort.Appearance.EvenRow.GradientMode")));
            this.gridviewTablesShort.Appearance.EvenRow.Options.UseBackColor = true;
            this.gridviewTablesShort.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.coltbSchema2,
            this.coltbName2,
            this.coltbCardinality,
            this.coltbAvgRow2,
            this.coltbTotalPages2,
            this.coltbUsedPages2});
            this.gridviewTablesShort.GridControl = this.gridTables;
            this.gridviewTablesShort.IndicatorWidth = 25;
            this.gridviewTablesShort.Name = "gridviewTablesShort";
            this.gridviewTablesShort.OptionsBehavior.Editable = false;
            this.gridviewTablesShort.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridviewTablesShort.OptionsSelection.MultiSelect = true;
            this.gridviewTablesShort.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            this.gridviewTablesShort.OptionsView.ColumnAutoWidth = false;
            this.gridviewTablesShort.OptionsView.EnableAppearanceEvenRow = true;
            this.gridviewTablesShort.OptionsView.ShowFooter = true;
            this.gridviewTablesShort.OptionsView.ShowGroupPanel = false;
            this.gridviewTablesShort.CustomDrawColumnHeader += new DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventHandler(this.SpaceUnitCustomDrawColumnHeader);
            this.gridviewTablesShort.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.OnCustomDrawRowIndicator);
            this.gridviewTablesShort.CustomDrawFooterCell += new DevExpress.XtraGrid.Views.Grid.FooterCellCustomDrawEventHandler(this.Grid_CustomDrawFooterCell);
            this.gridviewTablesShort.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.SelectedTableChanged);
            this.gridviewTablesShort.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.TableValueChanged);
            // 
            // coltbSchema2
            // 
            resources.ApplyResources(this.coltbSchema2, "coltbSchema2");
            this.coltbSchema2.FieldName = "Schema";
            this.coltbSchema2.Name = "coltbSchema2";
            this.coltbSchema2.OptionsColumn.AllowEdit = false;
            this.coltbSchema2.OptionsColumn.ReadOnly = true;
            // 
            // coltbName2
            // 
            resources.ApplyResources(this.coltbName2, "coltbName2");
            this.coltbName2.FieldName = "Name";
            this.coltbName2.Name = "coltbName2";
            this.coltbName2.OptionsColumn.AllowEdit = false;
            this.coltbName2.OptionsColumn.ReadOnly = true;
            // 
            // coltbCardinality
            // 
            resources.ApplyResources(this.coltbCardinality, "coltbCardinality");
            this.coltbCardinality.FieldName = "Cardinality";
            this.coltbCardinality.Name = "coltbCardinality";
            this.coltbCardinality.OptionsColumn.AllowEdit = false;
            this.coltbCardinality.OptionsColumn.ReadOnly = true;
            // 
            // coltbAvgRow2
            // 
            resources.ApplyResources(this.coltbAvgRow2, "coltbAvgRow2");
            this.coltbAvgRow2.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.coltbAvgRow2.FieldName = "AverageRowSize";
            this.coltbAvgRow2.Name = "coltbAvgRow2";
            this.coltbAvgRow2.OptionsColumn.AllowEdit = false;
            this.coltbAvgRow2.OptionsColumn.ReadOnly = true;
            // 
            // coltbTotalPages2
            // 
            resources.ApplyResources(this.coltbTotalPages2, "coltbTotalPages2");
            this.coltbTotalPages2.ColumnEdit = this.repositoryItemTextEdit1;
            this.coltbTotalPages2.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.coltbTotalPages2.FieldName = "TotalPages";
            this.coltbTotalPages2.Name = "coltbTotalPages2";
            this.coltbTotalPages2.OptionsColumn.AllowEdit = false;
            this.coltbTotalPages2.OptionsColumn.ReadOnly = true;
            this.coltbTotalPages2.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("coltbTotalPages2.Summary"))), resources.GetString("coltbTotalPages2.Summary1"), resources.GetString("coltbTotalPages2.Summary2"))});
            // 
            // repositoryItemTextEdit1
            // 
            resources.ApplyResources(this.repositoryItemTextEdit1, "repositoryItemTextEdit1");
            this.repositoryItemTextEdit1.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // coltbUsedPages2
            // 
            resources.ApplyResources(this.coltbUsedPages2, "coltbUsedPages2");
            this.coltbUsedPages2.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.coltbUsedPages2.FieldName = "UsedPages";
            this.coltbUsedPages2.Name = "coltbUsedPages2";
            this.coltbUsedPages2.OptionsColumn.AllowEdit = false;
            this.coltbUsedPages2.OptionsColumn.ReadOnly = true;
            this.coltbUsedPages2.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("coltbUsedPages2.Summary"))), resources.GetString("coltbUsedPages2.Summary1"), resources.GetString("coltbUsedPages2.Summary2"))});
            // 
            // gridTables
            // 
            this.gridTables.ContextMenuStrip = this.menustripTableGrid;
            resources.ApplyResources(this.gridTables, "gridTables");
            this.helpTopicProvider.SetHelpFile(this.gridTables, "");
            this.helpTopicProvider.SetHelpTopic(this.gridTables, "");
            gridLevelNode11.LevelTemplate = this.gridviewTablesShort;
            gridLevelNode11.RelationName = "Level1";
            this.gridTables.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode11});
            this.gridTables.MainView = this.gridviewTables;
            this.gridTables.Name = "gridTables";
            this.gridTables.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit1});
            this.gridTables.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridviewTables,
            this.gridviewTablesShort});
            // 
            // menustripTableGrid
            // 
            this.helpTopicProvider.SetHelpFile(this.menustripTableGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.menustripTableGrid, "");
            this.menustripTableGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mitmAlter,
            this.mitmUtilities,
            this.toolStripSeparator1,
            this.mitmSelectallTB,
            this.mitmUnselectAllTB});
            this.menustripTableGrid.Name = "menustripTableGrid";
            resources.ApplyResources(this.menustripTableGrid, "menustripTableGrid");
            // 
            // mitmAlter
            // 
            this.mitmAlter.Name = "mitmAlter";
            resources.ApplyResources(this.mitmAlter, "mitmAlter");
            this.mitmAlter.Click += new System.EventHandler(this.TableMenuItemClickEvent);
            // 
            // mitmUtilities
            // 
            this.mitmUtilities.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mitmReorg,
            this.mitmRunstats});
            this.mitmUtilities.Name = "mitmUtilities";
            resources.ApplyResources(this.mitmUtilities, "mitmUtilities");
            // 
            // mitmReorg
            // 
            this.mitmReorg.Name = "mitmReorg";
            resources.ApplyResources(this.mitmReorg, "mitmReorg");
            this.mitmReorg.Click += new System.EventHandler(this.TableMenuItemClickEvent);
            // 
            // mitmRunstats
            // 
            this.mitmRunstats.Name = "mitmRunstats";
            resources.ApplyResources(this.mitmRunstats, "mitmRunstats");
            this.mitmRunstats.Click += new System.EventHandler(this.TableMenuItemClickEvent);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // mitmSelectallTB
            // 
            this.mitmSelectallTB.Name = "mitmSelectallTB";
            resources.ApplyResources(this.mitmSelectallTB, "mitmSelectallTB");
            this.mitmSelectallTB.Click += new System.EventHandler(this.GridItemSelectAll);
            // 
            // mitmUnselectAllTB
            // 
            this.mitmUnselectAllTB.Name = "mitmUnselectAllTB";
            resources.ApplyResources(this.mitmUnselectAllTB, "mitmUnselectAllTB");
            this.mitmUnselectAllTB.Click += new System.EventHandler(this.GridItemUnselectAll);
            // 
            // gridviewTables
            // 
            this.gridviewTables.Appearance.EvenRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gridviewTables.Appearance.EvenRow.BackColor")));
            this.gridviewTables.Appearance.EvenRow.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridviewTables.Appearance.EvenRow.BackColor2")));
            this.gridviewTables.Appearance.EvenRow.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("gridviewTables.Appearance.EvenRow.GradientMode")));
            this.gridviewTables.Appearance.EvenRow.Options.UseBackColor = true;
            this.gridviewTables.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colTabSchema,
            this.colTabName,
            this.colCardinality,
            this.colAvgRowSize,
            this.colTbTotalPages,
            this.colTbUsedPages,
            this.colMaxRowSize,
            this.colPctFree,
            this.colOverflow,
            this.colStatsTime,
            this.colCreateTime,
            this.colActiveBlocks,
            this.colClustered});
            this.gridviewTables.GridControl = this.gridTables;
            this.gridviewTables.IndicatorWidth = 25;
            this.gridviewTables.Name = "gridviewTables";
            this.gridviewTables.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridviewTables.OptionsSelection.MultiSelect = true;
            this.gridviewTables.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            this.gridviewTables.OptionsView.ColumnAutoWidth = false;
            this.gridviewTables.OptionsView.EnableAppearanceEvenRow = true;
            this.gridviewTables.OptionsView.ShowDetailButtons = false;
            this.gridviewTables.OptionsView.ShowFooter = true;
            this.gridviewTables.OptionsView.ShowGroupPanel = false;
            this.gridviewTables.CustomDrawColumnHeader += new DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventHandler(this.SpaceUnitCustomDrawColumnHeader);
            this.gridviewTables.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.OnCustomDrawRowIndicator);
            this.gridviewTables.CustomDrawFooterCell += new DevExpress.XtraGrid.Views.Grid.FooterCellCustomDrawEventHandler(this.Grid_CustomDrawFooterCell);
            this.gridviewTables.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.SelectedTableChanged);
            this.gridviewTables.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.TableValueChanged);
            // 
            // colTabSchema
            // 
            resources.ApplyResources(this.colTabSchema, "colTabSchema");
            this.colTabSchema.FieldName = "Schema";
            this.colTabSchema.Name = "colTabSchema";
            this.colTabSchema.OptionsColumn.AllowEdit = false;
            this.colTabSchema.OptionsColumn.ReadOnly = true;
            // 
            // colTabName
            // 
            resources.ApplyResources(this.colTabName, "colTabName");
            this.colTabName.FieldName = "Name";
            this.colTabName.Name = "colTabName";
            this.colTabName.OptionsColumn.AllowEdit = false;
            this.colTabName.OptionsColumn.ReadOnly = true;
            // 
            // colCardinality
            // 
            resources.ApplyResources(this.colCardinality, "colCardinality");
            this.colCardinality.FieldName = "Cardinality";
            this.colCardinality.Name = "colCardinality";
            this.colCardinality.OptionsColumn.AllowEdit = false;
            this.colCardinality.OptionsColumn.ReadOnly = true;
            // 
            // colAvgRowSize
            // 
            resources.ApplyResources(this.colAvgRowSize, "colAvgRowSize");
            this.colAvgRowSize.FieldName = "AverageRowSize";
            this.colAvgRowSize.Name = "colAvgRowSize";
            this.colAvgRowSize.OptionsColumn.AllowEdit = false;
            this.colAvgRowSize.OptionsColumn.ReadOnly = true;
            // 
            // colTbTotalPages
            // 
            resources.ApplyResources(this.colTbTotalPages, "colTbTotalPages");
            this.colTbTotalPages.FieldName = "TotalPages";
            this.colTbTotalPages.Name = "colTbTotalPages";
            this.colTbTotalPages.OptionsColumn.AllowEdit = false;
            this.colTbTotalPages.OptionsColumn.ReadOnly = true;
            this.colTbTotalPages.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("colTbTotalPages.Summary"))), resources.GetString("colTbTotalPages.Summary1"), resources.GetString("colTbTotalPages.Summary2"))});
            // 
            // colTbUsedPages
            // 
            resources.ApplyResources(this.colTbUsedPages, "colTbUsedPages");
            this.colTbUsedPages.FieldName = "UsedPages";
            this.colTbUsedPages.Name = "colTbUsedPages";
            this.colTbUsedPages.OptionsColumn.AllowEdit = false;
            this.colTbUsedPages.OptionsColumn.ReadOnly = true;
            this.colTbUsedPages.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("colTbUsedPages.Summary"))), resources.GetString("colTbUsedPages.Summary1"), resources.GetString("colTbUsedPages.Summary2"))});
            // 
            // colMaxRowSize
            // 
            resources.ApplyResources(this.colMaxRowSize, "colMaxRowSize");
            this.colMaxRowSize.FieldName = "MaximumRowSize";
            this.colMaxRowSize.Name = "colMaxRowSize";
            this.colMaxRowSize.OptionsColumn.AllowEdit = false;
            this.colMaxRowSize.OptionsColumn.ReadOnly = true;
            // 
            // colPctFree
            // 
            resources.ApplyResources(this.colPctFree, "colPctFree");
            this.colPctFree.FieldName = "PercentFree";
            this.colPctFree.Name = "colPctFree";
            this.colPctFree.OptionsColumn.AllowEdit = false;
            this.colPctFree.OptionsColumn.ReadOnly = true;
            // 
            // colOverflow
            // 
            resources.ApplyResources(this.colOverflow, "colOverflow");
            this.colOverflow.FieldName = "Overflow";
            this.colOverflow.Name = "colOverflow";
            this.colOverflow.OptionsColumn.AllowEdit = false;
            this.colOverflow.OptionsColumn.ReadOnly = true;
            // 
            // colStatsTime
            // 
            resources.ApplyResources(this.colStatsTime, "colStatsTime");
            this.colStatsTime.DisplayFormat.FormatString = "g";
            this.colStatsTime.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colStatsTime.FieldName = "StatsTime";
            this.colStatsTime.Name = "colStatsTime";
            this.colStatsTime.OptionsColumn.AllowEdit = false;
            this.colStatsTime.OptionsColumn.ReadOnly = true;
            // 
            // colCreateTime
            // 
            resources.ApplyResources(this.colCreateTime, "colCreateTime");
            this.colCreateTime.DisplayFormat.FormatString = "g";
            this.colCreateTime.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colCreateTime.FieldName = "CreateTime";
            this.colCreateTime.Name = "colCreateTime";
            this.colCreateTime.OptionsColumn.AllowEdit = false;
            this.colCreateTime.OptionsColumn.ReadOnly = true;
            // 
            // colActiveBlocks
            // 
            resources.ApplyResources(this.colActiveBlocks, "colActiveBlocks");
            this.colActiveBlocks.FieldName = "ActiveBlocks";
            this.colActiveBlocks.Name = "colActiveBlocks";
            this.colActiveBlocks.OptionsColumn.AllowEdit = false;
            this.colActiveBlocks.OptionsColumn.ReadOnly = true;
            // 
            // colClustered
            // 
            resources.ApplyResources(this.colClustered, "colClustered");
            this.colClustered.FieldName = "CLUSTERED";
            this.colClustered.Name = "colClustered";
            this.colClustered.OptionsColumn.AllowEdit = false;
            this.colClustered.OptionsColumn.ReadOnly = true;
            // 
            // gridviewIndexesShort
            // 
            this.gridviewIndexesShort.Appearance.EvenRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gridviewIndexesShort.Appearance.EvenRow.BackColor")));
            this.gridviewIndexesShort.Appearance.EvenRow.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridviewIndexesShort.Appearance.EvenRow.BackColor2")));
            this.gridviewIndexesShort.Appearance.EvenRow.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("gridviewIndexesShort.Appearance.EvenRow.GradientMode")));
            this.gridviewIndexesShort.Appearance.EvenRow.Options.UseBackColor = true;
            this.gridviewIndexesShort.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colIxSchema2,
            this.colIxName2,
            this.colIxNumKeys2,
            this.colIxKeySize2,
            this.colIxTotalPages2,
            this.colIxUsedPages2});
            this.gridviewIndexesShort.GridControl = this.gridIndexes;
            this.gridviewIndexesShort.IndicatorWidth = 25;
            this.gridviewIndexesShort.Name = "gridviewIndexesShort";
            this.gridviewIndexesShort.OptionsBehavior.Editable = false;
            this.gridviewIndexesShort.OptionsSelection.MultiSelect = true;
            this.gridviewIndexesShort.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            this.gridviewIndexesShort.OptionsView.ColumnAutoWidth = false;
            this.gridviewIndexesShort.OptionsView.EnableAppearanceEvenRow = true;
            this.gridviewIndexesShort.OptionsView.ShowFooter = true;
            this.gridviewIndexesShort.OptionsView.ShowGroupPanel = false;
            this.gridviewIndexesShort.CustomDrawColumnHeader += new DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventHandler(this.SpaceUnitCustomDrawColumnHeader);
            this.gridviewIndexesShort.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.OnCustomDrawRowIndicator);
            this.gridviewIndexesShort.CustomDrawFooterCell += new DevExpress.XtraGrid.Views.Grid.FooterCellCustomDrawEventHandler(this.Grid_CustomDrawFooterCell);
            this.gridviewIndexesShort.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.SelectedIndexChanged);
            this.gridviewIndexesShort.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.IndexValueChanged);
            // 
            // colIxSchema2
            // 
            resources.ApplyResources(this.colIxSchema2, "colIxSchema2");
            this.colIxSchema2.FieldName = "Schema";
            this.colIxSchema2.Name = "colIxSchema2";
            this.colIxSchema2.OptionsColumn.AllowEdit = false;
            this.colIxSchema2.OptionsColumn.ReadOnly = true;
            // 
            // colIxName2
            // 
            resources.ApplyResources(this.colIxName2, "colIxName2");
            this.colIxName2.FieldName = "Name";
            this.colIxName2.Name = "colIxName2";
            this.colIxName2.OptionsColumn.AllowEdit = false;
            this.colIxName2.OptionsColumn.ReadOnly = true;
            // 
            // colIxNumKeys2
            // 
            resources.ApplyResources(this.colIxNumKeys2, "colIxNumKeys2");
            this.colIxNumKeys2.FieldName = "Rids";
            this.colIxNumKeys2.Name = "colIxNumKeys2";
            // 
            // colIxKeySize2
            // 
            resources.ApplyResources(this.colIxKeySize2, "colIxKeySize2");
            this.colIxKeySize2.FieldName = "KeySize";
            this.colIxKeySize2.Name = "colIxKeySize2";
            // 
            // colIxTotalPages2
            // 
            resources.ApplyResources(this.colIxTotalPages2, "colIxTotalPages2");
            this.colIxTotalPages2.FieldName = "TotalPages";
            this.colIxTotalPages2.Name = "colIxTotalPages2";
            this.colIxTotalPages2.OptionsColumn.AllowEdit = false;
            this.colIxTotalPages2.OptionsColumn.ReadOnly = true;
            this.colIxTotalPages2.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("colIxTotalPages2.Summary"))), resources.GetString("colIxTotalPages2.Summary1"), resources.GetString("colIxTotalPages2.Summary2"))});
            // 
            // colIxUsedPages2
            // 
            resources.ApplyResources(this.colIxUsedPages2, "colIxUsedPages2");
            this.colIxUsedPages2.FieldName = "UsedPages";
            this.colIxUsedPages2.Name = "colIxUsedPages2";
            this.colIxUsedPages2.OptionsColumn.AllowEdit = false;
            this.colIxUsedPages2.OptionsColumn.ReadOnly = true;
            this.colIxUsedPages2.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("colIxUsedPages2.Summary"))), resources.GetString("colIxUsedPages2.Summary1"), resources.GetString("colIxUsedPages2.Summary2"))});
            // 
            // gridIndexes
            // 
            this.gridIndexes.ContextMenuStrip = this.menustripIndexGrid;
            resources.ApplyResources(this.gridIndexes, "gridIndexes");
            this.helpTopicProvider.SetHelpFile(this.gridIndexes, "");
            this.helpTopicProvider.SetHelpTopic(this.gridIndexes, "");
            gridLevelNode12.LevelTemplate = this.gridviewIndexesShort;
            gridLevelNode12.RelationName = "Level1";
            this.gridIndexes.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode12});
            this.gridIndexes.MainView = this.gridviewIndexes;
            this.gridIndexes.Name = "gridIndexes";
            this.gridIndexes.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridviewIndexes,
            this.gridviewIndexesShort});
            // 
            // menustripIndexGrid
            // 
            this.helpTopicProvider.SetHelpFile(this.menustripIndexGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.menustripIndexGrid, "");
            this.menustripIndexGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mitmAlterIndex,
            this.mitmUtilitiesIndex,
            this.toolStripSeparator2,
            this.mitmSelectAllIX,
            this.mitmUnselectAllIX});
            this.menustripIndexGrid.Name = "menustripIndexGrid";
            resources.ApplyResources(this.menustripIndexGrid, "menustripIndexGrid");
            // 
            // mitmAlterIndex
            // 
            this.mitmAlterIndex.Name = "mitmAlterIndex";
            resources.ApplyResources(this.mitmAlterIndex, "mitmAlterIndex");
            this.mitmAlterIndex.Click += new System.EventHandler(this.IndexMenuItemClickEvent);
            // 
            // mitmUtilitiesIndex
            // 
            this.mitmUtilitiesIndex.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mitmReorgIndex,
            this.mitmRunstatsIndex});
            this.mitmUtilitiesIndex.Name = "mitmUtilitiesIndex";
            resources.ApplyResources(this.mitmUtilitiesIndex, "mitmUtilitiesIndex");
            // 
            // mitmReorgIndex
            // 
            this.mitmReorgIndex.Name = "mitmReorgIndex";
            resources.ApplyResources(this.mitmReorgIndex, "mitmReorgIndex");
            this.mitmReorgIndex.Click += new System.EventHandler(this.IndexMenuItemClickEvent);
            // 
            // mitmRunstatsIndex
            // 
            this.mitmRunstatsIndex.Name = "mitmRunstatsIndex";
            resources.ApplyResources(this.mitmRunstatsIndex, "mitmRunstatsIndex");
            this.mitmRunstatsIndex.Click += new System.EventHandler(this.IndexMenuItemClickEvent);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // mitmSelectAllIX
            // 
            this.mitmSelectAllIX.Name = "mitmSelectAllIX";
            resources.ApplyResources(this.mitmSelectAllIX, "mitmSelectAllIX");
            this.mitmSelectAllIX.Click += new System.EventHandler(this.GridItemSelectAll);
            // 
            // mitmUnselectAllIX
            // 
            this.mitmUnselectAllIX.Name = "mitmUnselectAllIX";
            resources.ApplyResources(this.mitmUnselectAllIX, "mitmUnselectAllIX");
            this.mitmUnselectAllIX.Click += new System.EventHandler(this.GridItemUnselectAll);
            // 
            // gridviewIndexes
            // 
            this.gridviewIndexes.Appearance.EvenRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gridviewIndexes.Appearance.EvenRow.BackColor")));
            this.gridviewIndexes.Appearance.EvenRow.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridviewIndexes.Appearance.EvenRow.BackColor2")));
            this.gridviewIndexes.Appearance.EvenRow.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("gridviewIndexes.Appearance.EvenRow.GradientMode")));
            this.gridviewIndexes.Appearance.EvenRow.Options.UseBackColor = true;
            this.gridviewIndexes.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colIxSchema,
            this.colIxName,
            this.colIxNumKeys,
            this.colIxKeySize,
            this.colIxTotalPages,
            this.colIxUsedPages,
            this.colIxPctFree,
            this.colIxEmptyLeafs,
            this.colIxDeletedRids,
            this.colIxTable});
            this.gridviewIndexes.GridControl = this.gridIndexes;
            this.gridviewIndexes.IndicatorWidth = 25;
            this.gridviewIndexes.Name = "gridviewIndexes";
            this.gridviewIndexes.OptionsBehavior.Editable = false;
            this.gridviewIndexes.OptionsSelection.MultiSelect = true;
            this.gridviewIndexes.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            this.gridviewIndexes.OptionsView.ColumnAutoWidth = false;
            this.gridviewIndexes.OptionsView.EnableAppearanceEvenRow = true;
            this.gridviewIndexes.OptionsView.ShowFooter = true;
            this.gridviewIndexes.OptionsView.ShowGroupPanel = false;
            this.gridviewIndexes.CustomDrawColumnHeader += new DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventHandler(this.SpaceUnitCustomDrawColumnHeader);
            this.gridviewIndexes.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.OnCustomDrawRowIndicator);
            this.gridviewIndexes.CustomDrawFooterCell += new DevExpress.XtraGrid.Views.Grid.FooterCellCustomDrawEventHandler(this.Grid_CustomDrawFooterCell);
            this.gridviewIndexes.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.SelectedIndexChanged);
            this.gridviewIndexes.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.IndexValueChanged);
            // 
            // colIxSchema
            // 
            resources.ApplyResources(this.colIxSchema, "colIxSchema");
            this.colIxSchema.FieldName = "Schema";
            this.colIxSchema.Name = "colIxSchema";
            this.colIxSchema.OptionsColumn.AllowEdit = false;
            this.colIxSchema.OptionsColumn.AllowFocus = false;
            this.colIxSchema.OptionsColumn.ReadOnly = true;
            // 
            // colIxName
            // 
            resources.ApplyResources(this.colIxName, "colIxName");
            this.colIxName.FieldName = "Name";
            this.colIxName.Name = "colIxName";
            this.colIxName.OptionsColumn.AllowEdit = false;
            this.colIxName.OptionsColumn.AllowFocus = false;
            this.colIxName.OptionsColumn.ReadOnly = true;
            // 
            // colIxNumKeys
            // 
            resources.ApplyResources(this.colIxNumKeys, "colIxNumKeys");
            this.colIxNumKeys.FieldName = "Rids";
            this.colIxNumKeys.Name = "colIxNumKeys";
            // 
            // colIxKeySize
            // 
            resources.ApplyResources(this.colIxKeySize, "colIxKeySize");
            this.colIxKeySize.FieldName = "KeySize";
            this.colIxKeySize.Name = "colIxKeySize";
            // 
            // colIxTotalPages
            // 
            resources.ApplyResources(this.colIxTotalPages, "colIxTotalPages");
            this.colIxTotalPages.FieldName = "TotalPages";
            this.colIxTotalPages.Name = "colIxTotalPages";
            this.colIxTotalPages.OptionsColumn.AllowEdit = false;
            this.colIxTotalPages.OptionsColumn.AllowFocus = false;
            this.colIxTotalPages.OptionsColumn.ReadOnly = true;
            this.colIxTotalPages.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("colIxTotalPages.Summary"))), resources.GetString("colIxTotalPages.Summary1"), resources.GetString("colIxTotalPages.Summary2"))});
            // 
            // colIxUsedPages
            // 
            resources.ApplyResources(this.colIxUsedPages, "colIxUsedPages");
            this.colIxUsedPages.FieldName = "UsedPages";
            this.colIxUsedPages.Name = "colIxUsedPages";
            this.colIxUsedPages.OptionsColumn.AllowEdit = false;
            this.colIxUsedPages.OptionsColumn.AllowFocus = false;
            this.colIxUsedPages.OptionsColumn.ReadOnly = true;
            this.colIxUsedPages.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("colIxUsedPages.Summary"))))});
            // 
            // colIxPctFree
            // 
            resources.ApplyResources(this.colIxPctFree, "colIxPctFree");
            this.colIxPctFree.FieldName = "PercentFree";
            this.colIxPctFree.Name = "colIxPctFree";
            this.colIxPctFree.OptionsColumn.AllowFocus = false;
            // 
            // colIxEmptyLeafs
            // 
            resources.ApplyResources(this.colIxEmptyLeafs, "colIxEmptyLeafs");
            this.colIxEmptyLeafs.FieldName = "EmptyLeafs";
            this.colIxEmptyLeafs.Name = "colIxEmptyLeafs";
            this.colIxEmptyLeafs.OptionsColumn.AllowEdit = false;
            this.colIxEmptyLeafs.OptionsColumn.AllowFocus = false;
            this.colIxEmptyLeafs.OptionsColumn.ReadOnly = true;
            // 
            // colIxDeletedRids
            // 
            resources.ApplyResources(this.colIxDeletedRids, "colIxDeletedRids");
            this.colIxDeletedRids.FieldName = "DeletedRIDS";
            this.colIxDeletedRids.Name = "colIxDeletedRids";
            this.colIxDeletedRids.OptionsColumn.AllowEdit = false;
            this.colIxDeletedRids.OptionsColumn.AllowFocus = false;
            this.colIxDeletedRids.OptionsColumn.ReadOnly = true;
            // 
            // colIxTable
            // 
            resources.ApplyResources(this.colIxTable, "colIxTable");
            this.colIxTable.FieldName = "FullTableName";
            this.colIxTable.Name = "colIxTable";
            this.colIxTable.OptionsColumn.AllowEdit = false;
            this.colIxTable.OptionsColumn.AllowFocus = false;
            this.colIxTable.OptionsColumn.ReadOnly = true;
            // 
            // splitMain
            // 
            resources.ApplyResources(this.splitMain, "splitMain");
            this.helpTopicProvider.SetHelpFile(this.splitMain, "");
            this.helpTopicProvider.SetHelpTopic(this.splitMain, "");
            this.splitMain.Name = "splitMain";
            // 
            // splitMain.Panel1
            // 
            this.splitMain.Panel1.Controls.Add(this.splitTop);
            this.helpTopicProvider.SetHelpFile(this.splitMain.Panel1, "");
            this.helpTopicProvider.SetHelpTopic(this.splitMain.Panel1, "");
            // 
            // splitMain.Panel2
            // 
            this.splitMain.Panel2.Controls.Add(this.tabcontrolMain);
            this.helpTopicProvider.SetHelpFile(this.splitMain.Panel2, "");
            this.helpTopicProvider.SetHelpTopic(this.splitMain.Panel2, "");
            // 
            // tabcontrolMain
            // 
            resources.ApplyResources(this.tabcontrolMain, "tabcontrolMain");
            this.helpTopicProvider.SetHelpFile(this.tabcontrolMain, "");
            this.helpTopicProvider.SetHelpTopic(this.tabcontrolMain, "");
            this.tabcontrolMain.Images = this.imageStatus;
            this.tabcontrolMain.Name = "tabcontrolMain";
            this.tabcontrolMain.SelectedTabPage = this.pageOne;
            this.tabcontrolMain.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.pageOne,
            this.pageTables,
            this.pageIndexes,
            this.pageTablespace,
            this.pageDPF});
            this.tabcontrolMain.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.tabcontrolMain_SelectedPageChanged);
            // 
            // imageStatus
            // 
            this.imageStatus.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageStatus.ImageStream")));
            resources.ApplyResources(this.imageStatus, "imageStatus");
            // 
            // pageOne
            // 
            this.pageOne.Controls.Add(this.panelCntrChart);
            this.pageOne.Controls.Add(this.splitterPageOne);
            this.pageOne.Controls.Add(this.panelTSChart);
            this.helpTopicProvider.SetHelpFile(this.pageOne, "");
            this.helpTopicProvider.SetHelpTopic(this.pageOne, "");
            this.pageOne.Name = "pageOne";
            resources.ApplyResources(this.pageOne, "pageOne");
            // 
            // panelCntrChart
            // 
            this.panelCntrChart.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelCntrChart.Controls.Add(this.labelCntrChart);
            resources.ApplyResources(this.panelCntrChart, "panelCntrChart");
            this.helpTopicProvider.SetHelpFile(this.panelCntrChart, "");
            this.helpTopicProvider.SetHelpTopic(this.panelCntrChart, "");
            this.panelCntrChart.Name = "panelCntrChart";
            // 
            // labelCntrChart
            // 
            this.helpTopicProvider.SetHelpFile(this.labelCntrChart, "");
            this.helpTopicProvider.SetHelpTopic(this.labelCntrChart, "");
            resources.ApplyResources(this.labelCntrChart, "labelCntrChart");
            this.labelCntrChart.Name = "labelCntrChart";
            // 
            // splitterPageOne
            // 
            this.helpTopicProvider.SetHelpFile(this.splitterPageOne, "");
            this.helpTopicProvider.SetHelpTopic(this.splitterPageOne, "");
            resources.ApplyResources(this.splitterPageOne, "splitterPageOne");
            this.splitterPageOne.Name = "splitterPageOne";
            this.splitterPageOne.TabStop = false;
            // 
            // panelTSChart
            // 
            this.panelTSChart.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelTSChart.Controls.Add(this.btnViewSpaceHistory);
            this.panelTSChart.Controls.Add(this.labelTSChartPanel);
            resources.ApplyResources(this.panelTSChart, "panelTSChart");
            this.helpTopicProvider.SetHelpFile(this.panelTSChart, "");
            this.helpTopicProvider.SetHelpTopic(this.panelTSChart, "");
            this.panelTSChart.Name = "panelTSChart";
            // 
            // btnViewSpaceHistory
            // 
            resources.ApplyResources(this.btnViewSpaceHistory, "btnViewSpaceHistory");
            this.helpTopicProvider.SetHelpFile(this.btnViewSpaceHistory, "");
            this.helpTopicProvider.SetHelpTopic(this.btnViewSpaceHistory, "");
            this.btnViewSpaceHistory.Name = "btnViewSpaceHistory";
            this.btnViewSpaceHistory.Click += new System.EventHandler(this.btnViewSpaceHistory_Click);
            // 
            // labelTSChartPanel
            // 
            this.helpTopicProvider.SetHelpFile(this.labelTSChartPanel, "");
            this.helpTopicProvider.SetHelpTopic(this.labelTSChartPanel, "");
            resources.ApplyResources(this.labelTSChartPanel, "labelTSChartPanel");
            this.labelTSChartPanel.Name = "labelTSChartPanel";
            // 
            // pageTables
            // 
            this.pageTables.Controls.Add(this.panelTBChart);
            this.pageTables.Controls.Add(this.splitterControl2);
            this.pageTables.Controls.Add(this.panelGridTables);
            this.helpTopicProvider.SetHelpFile(this.pageTables, "");
            this.helpTopicProvider.SetHelpTopic(this.pageTables, "");
            this.pageTables.Name = "pageTables";
            resources.ApplyResources(this.pageTables, "pageTables");
            // 
            // panelTBChart
            // 
            this.panelTBChart.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelTBChart.Controls.Add(this.labelTBChart);
            resources.ApplyResources(this.panelTBChart, "panelTBChart");
            this.helpTopicProvider.SetHelpFile(this.panelTBChart, "");
            this.helpTopicProvider.SetHelpTopic(this.panelTBChart, "");
            this.panelTBChart.Name = "panelTBChart";
            // 
            // labelTBChart
            // 
            this.helpTopicProvider.SetHelpFile(this.labelTBChart, "");
            this.helpTopicProvider.SetHelpTopic(this.labelTBChart, "");
            resources.ApplyResources(this.labelTBChart, "labelTBChart");
            this.labelTBChart.Name = "labelTBChart";
            // 
            // splitterControl2
            // 
            this.helpTopicProvider.SetHelpFile(this.splitterControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.splitterControl2, "");
            resources.ApplyResources(this.splitterControl2, "splitterControl2");
            this.splitterControl2.Name = "splitterControl2";
            this.splitterControl2.TabStop = false;
            // 
            // panelGridTables
            // 
            this.panelGridTables.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelGridTables.Controls.Add(this.gridTables);
            this.panelGridTables.Controls.Add(this.panelTbButtons);
            resources.ApplyResources(this.panelGridTables, "panelGridTables");
            this.helpTopicProvider.SetHelpFile(this.panelGridTables, "");
            this.helpTopicProvider.SetHelpTopic(this.panelGridTables, "");
            this.panelGridTables.Name = "panelGridTables";
            // 
            // panelTbButtons
            // 
            this.panelTbButtons.Controls.Add(this.tableInfoButton);
            this.panelTbButtons.Controls.Add(this.btnTableReload);
            this.panelTbButtons.Controls.Add(this.btnTableReset);
            this.panelTbButtons.Controls.Add(this.removeTableButton);
            this.panelTbButtons.Controls.Add(this.editTableButton);
            this.panelTbButtons.Controls.Add(this.addTableButton);
            resources.ApplyResources(this.panelTbButtons, "panelTbButtons");
            this.helpTopicProvider.SetHelpFile(this.panelTbButtons, "");
            this.helpTopicProvider.SetHelpTopic(this.panelTbButtons, "");
            this.panelTbButtons.Name = "panelTbButtons";
            // 
            // tableInfoButton
            // 
            resources.ApplyResources(this.tableInfoButton, "tableInfoButton");
            this.helpTopicProvider.SetHelpFile(this.tableInfoButton, "");
            this.helpTopicProvider.SetHelpTopic(this.tableInfoButton, "");
            this.tableInfoButton.Name = "tableInfoButton";
            this.tableInfoButton.Click += new System.EventHandler(this.btnTableInfo_Click);
            // 
            // btnTableReload
            // 
            resources.ApplyResources(this.btnTableReload, "btnTableReload");
            this.helpTopicProvider.SetHelpFile(this.btnTableReload, "");
            this.helpTopicProvider.SetHelpTopic(this.btnTableReload, "");
            this.btnTableReload.Name = "btnTableReload";
            this.btnTableReload.Click += new System.EventHandler(this.btnTableReload_Click);
            // 
            // btnTableReset
            // 
            resources.ApplyResources(this.btnTableReset, "btnTableReset");
            this.helpTopicProvider.SetHelpFile(this.btnTableReset, "");
            this.helpTopicProvider.SetHelpTopic(this.btnTableReset, "");
            this.btnTableReset.Name = "btnTableReset";
            this.btnTableReset.Click += new System.EventHandler(this.btnTableReset_Click);
            // 
            // removeTableButton
            // 
            resources.ApplyResources(this.removeTableButton, "removeTableButton");
            this.helpTopicProvider.SetHelpFile(this.removeTableButton, "");
            this.helpTopicProvider.SetHelpTopic(this.removeTableButton, "");
            this.removeTableButton.Image = ((System.Drawing.Image)(resources.GetObject("removeTableButton.Image")));
            this.removeTableButton.Name = "removeTableButton";
            this.removeTableButton.Click += new System.EventHandler(this.btnTableRemove_Click);
            // 
            // editTableButton
            // 
            resources.ApplyResources(this.editTableButton, "editTableButton");
            this.helpTopicProvider.SetHelpFile(this.editTableButton, "");
            this.helpTopicProvider.SetHelpTopic(this.editTableButton, "");
            this.editTableButton.Name = "editTableButton";
            this.editTableButton.Click += new System.EventHandler(this.editTableButton_Click);
            // 
            // addTableButton
            // 
            resources.ApplyResources(this.addTableButton, "addTableButton");
            this.helpTopicProvider.SetHelpFile(this.addTableButton, "");
            this.helpTopicProvider.SetHelpTopic(this.addTableButton, "");
            this.addTableButton.Image = ((System.Drawing.Image)(resources.GetObject("addTableButton.Image")));
            this.addTableButton.Name = "addTableButton";
            this.addTableButton.Click += new System.EventHandler(this.addTableButton_Click);
            // 
            // pageIndexes
            // 
            this.pageIndexes.Controls.Add(this.panelIXChart);
            this.pageIndexes.Controls.Add(this.splitterControl3);
            this.pageIndexes.Controls.Add(this.panelGridIndexes);
            this.helpTopicProvider.SetHelpFile(this.pageIndexes, "");
            this.helpTopicProvider.SetHelpTopic(this.pageIndexes, "");
            this.pageIndexes.Name = "pageIndexes";
            resources.ApplyResources(this.pageIndexes, "pageIndexes");
            // 
            // panelIXChart
            // 
            this.panelIXChart.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelIXChart.Controls.Add(this.labelIXChart);
            resources.ApplyResources(this.panelIXChart, "panelIXChart");
            this.helpTopicProvider.SetHelpFile(this.panelIXChart, "");
            this.helpTopicProvider.SetHelpTopic(this.panelIXChart, "");
            this.panelIXChart.Name = "panelIXChart";
            // 
            // labelIXChart
            // 
            this.helpTopicProvider.SetHelpFile(this.labelIXChart, "");
            this.helpTopicProvider.SetHelpTopic(this.labelIXChart, "");
            resources.ApplyResources(this.labelIXChart, "labelIXChart");
            this.labelIXChart.Name = "labelIXChart";
            // 
            // splitterControl3
            // 
            this.helpTopicProvider.SetHelpFile(this.splitterControl3, "");
            this.helpTopicProvider.SetHelpTopic(this.splitterControl3, "");
            resources.ApplyResources(this.splitterControl3, "splitterControl3");
            this.splitterControl3.Name = "splitterControl3";
            this.splitterControl3.TabStop = false;
            // 
            // panelGridIndexes
            // 
            this.panelGridIndexes.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelGridIndexes.Controls.Add(this.gridIndexes);
            this.panelGridIndexes.Controls.Add(this.panelIxButtons);
            resources.ApplyResources(this.panelGridIndexes, "panelGridIndexes");
            this.helpTopicProvider.SetHelpFile(this.panelGridIndexes, "");
            this.helpTopicProvider.SetHelpTopic(this.panelGridIndexes, "");
            this.panelGridIndexes.Name = "panelGridIndexes";
            // 
            // panelIxButtons
            // 
            this.panelIxButtons.Controls.Add(this.btnIndexInfo);
            this.panelIxButtons.Controls.Add(this.btnIndexReload);
            this.panelIxButtons.Controls.Add(this.btnIndexReset);
            this.panelIxButtons.Controls.Add(this.btnIndexRemove);
            this.panelIxButtons.Controls.Add(this.editIndexButton);
            this.panelIxButtons.Controls.Add(this.btnIndexAdd);
            resources.ApplyResources(this.panelIxButtons, "panelIxButtons");
            this.helpTopicProvider.SetHelpFile(this.panelIxButtons, "");
            this.helpTopicProvider.SetHelpTopic(this.panelIxButtons, "");
            this.panelIxButtons.Name = "panelIxButtons";
            // 
            // btnIndexInfo
            // 
            resources.ApplyResources(this.btnIndexInfo, "btnIndexInfo");
            this.helpTopicProvider.SetHelpFile(this.btnIndexInfo, "");
            this.helpTopicProvider.SetHelpTopic(this.btnIndexInfo, "");
            this.btnIndexInfo.Name = "btnIndexInfo";
            this.btnIndexInfo.Click += new System.EventHandler(this.btnIndexInfo_Click);
            // 
            // btnIndexReload
            // 
            resources.ApplyResources(this.btnIndexReload, "btnIndexReload");
            this.helpTopicProvider.SetHelpFile(this.btnIndexReload, "");
            this.helpTopicProvider.SetHelpTopic(this.btnIndexReload, "");
            this.btnIndexReload.Name = "btnIndexReload";
            this.btnIndexReload.Click += new System.EventHandler(this.btnIndexReload_Click);
            // 
            // btnIndexReset
            // 
            resources.ApplyResources(this.btnIndexReset, "btnIndexReset");
            this.helpTopicProvider.SetHelpFile(this.btnIndexReset, "");
            this.helpTopicProvider.SetHelpTopic(this.btnIndexReset, "");
            this.btnIndexReset.Name = "btnIndexReset";
            this.btnIndexReset.Click += new System.EventHandler(this.btnIndexReset_Click);
            // 
            // btnIndexRemove
            // 
            resources.ApplyResources(this.btnIndexRemove, "btnIndexRemove");
            this.helpTopicProvider.SetHelpFile(this.btnIndexRemove, "");
            this.helpTopicProvider.SetHelpTopic(this.btnIndexRemove, "");
            this.btnIndexRemove.Image = ((System.Drawing.Image)(resources.GetObject("btnIndexRemove.Image")));
            this.btnIndexRemove.Name = "btnIndexRemove";
            this.btnIndexRemove.Click += new System.EventHandler(this.btnIndexRemove_Click);
            // 
            // editIndexButton
            // 
            resources.ApplyResources(this.editIndexButton, "editIndexButton");
            this.helpTopicProvider.SetHelpFile(this.editIndexButton, "");
            this.helpTopicProvider.SetHelpTopic(this.editIndexButton, "");
            this.editIndexButton.Name = "editIndexButton";
            this.editIndexButton.Click += new System.EventHandler(this.editIndexButton_Click);
            // 
            // btnIndexAdd
            // 
            resources.ApplyResources(this.btnIndexAdd, "btnIndexAdd");
            this.helpTopicProvider.SetHelpFile(this.btnIndexAdd, "");
            this.helpTopicProvider.SetHelpTopic(this.btnIndexAdd, "");
            this.btnIndexAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnIndexAdd.Image")));
            this.btnIndexAdd.Name = "btnIndexAdd";
            this.btnIndexAdd.Click += new System.EventHandler(this.btnIndexAdd_Click);
            // 
            // pageTablespace
            // 
            this.helpTopicProvider.SetHelpFile(this.pageTablespace, "");
            this.helpTopicProvider.SetHelpTopic(this.pageTablespace, "");
            this.pageTablespace.Name = "pageTablespace";
            this.pageTablespace.PageVisible = false;
            resources.ApplyResources(this.pageTablespace, "pageTablespace");
            // 
            // pageDPF
            // 
            this.pageDPF.Controls.Add(this.gridControlDPF);
            this.helpTopicProvider.SetHelpFile(this.pageDPF, "");
            this.helpTopicProvider.SetHelpTopic(this.pageDPF, "");
            this.pageDPF.Name = "pageDPF";
            resources.ApplyResources(this.pageDPF, "pageDPF");
            // 
            // gridControlDPF
            // 
            this.gridControlDPF.ContextMenuStrip = this.menustripDPFGrid;
            resources.ApplyResources(this.gridControlDPF, "gridControlDPF");
            this.helpTopicProvider.SetHelpFile(this.gridControlDPF, "");
            this.helpTopicProvider.SetHelpTopic(this.gridControlDPF, "");
            this.gridControlDPF.MainView = this.gridViewDPF;
            this.gridControlDPF.Name = "gridControlDPF";
            this.gridControlDPF.ToolTipController = this.toolTipController1;
            this.gridControlDPF.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewDPF});
            // 
            // menustripDPFGrid
            // 
            this.helpTopicProvider.SetHelpFile(this.menustripDPFGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.menustripDPFGrid, "");
            this.menustripDPFGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mitmDPFAlter,
            this.mitmDPFCalcSpace,
            this.mitmDPFUtilities});
            this.menustripDPFGrid.Name = "menustripIndexGrid";
            resources.ApplyResources(this.menustripDPFGrid, "menustripDPFGrid");
            // 
            // mitmDPFAlter
            // 
            this.mitmDPFAlter.Name = "mitmDPFAlter";
            resources.ApplyResources(this.mitmDPFAlter, "mitmDPFAlter");
            // 
            // mitmDPFCalcSpace
            // 
            this.mitmDPFCalcSpace.Name = "mitmDPFCalcSpace";
            resources.ApplyResources(this.mitmDPFCalcSpace, "mitmDPFCalcSpace");
            // 
            // mitmDPFUtilities
            // 
            this.mitmDPFUtilities.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mitmDPFUtilitiesReorg,
            this.mitmDPFUtilitiesRunstats});
            this.mitmDPFUtilities.Name = "mitmDPFUtilities";
            resources.ApplyResources(this.mitmDPFUtilities, "mitmDPFUtilities");
            // 
            // mitmDPFUtilitiesReorg
            // 
            this.mitmDPFUtilitiesReorg.Name = "mitmDPFUtilitiesReorg";
            resources.ApplyResources(this.mitmDPFUtilitiesReorg, "mitmDPFUtilitiesReorg");
            // 
            // mitmDPFUtilitiesRunstats
            // 
            this.mitmDPFUtilitiesRunstats.Name = "mitmDPFUtilitiesRunstats";
            resources.ApplyResources(this.mitmDPFUtilitiesRunstats, "mitmDPFUtilitiesRunstats");
            // 
            // gridViewDPF
            // 
            this.gridViewDPF.Appearance.EvenRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewDPF.Appearance.EvenRow.BackColor")));
            this.gridViewDPF.Appearance.EvenRow.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridViewDPF.Appearance.EvenRow.BackColor2")));
            this.gridViewDPF.Appearance.EvenRow.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("gridViewDPF.Appearance.EvenRow.GradientMode")));
            this.gridViewDPF.Appearance.EvenRow.Options.UseBackColor = true;
            this.gridViewDPF.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colDPFPartition,
            this.colDPFTablespace,
            this.colDPFTSContainer,
            this.colDPFContainerType,
            this.colDPFTotalPages,
            this.colDPFPageSize,
            this.colDPFUsablePages,
            this.colDPFFSTotalSize,
            this.colDPFFSUsedSize,
            this.colDPFAccessible,
            this.colDPFContainerId,
            this.colDPFFSId,
            this.colDPFTbspId,
            this.colDPFSnapshotTs,
            this.colDPFCalcTotal,
            this.colDPFCalcUsable});
            this.gridViewDPF.GridControl = this.gridControlDPF;
            this.gridViewDPF.IndicatorWidth = 25;
            this.gridViewDPF.Name = "gridViewDPF";
            this.gridViewDPF.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewDPF.OptionsView.EnableAppearanceEvenRow = true;
            this.gridViewDPF.OptionsView.ShowDetailButtons = false;
            this.gridViewDPF.OptionsView.ShowGroupPanel = false;
            this.gridViewDPF.CustomDrawColumnHeader += new DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventHandler(this.SpaceUnitDPFCustomDrawColumnHeader);
            // 
            // colDPFPartition
            // 
            resources.ApplyResources(this.colDPFPartition, "colDPFPartition");
            this.colDPFPartition.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colDPFPartition.FieldName = "Partition";
            this.colDPFPartition.Name = "colDPFPartition";
            this.colDPFPartition.OptionsColumn.AllowEdit = false;
            this.colDPFPartition.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.colDPFPartition.OptionsColumn.ReadOnly = true;
            // 
            // colDPFTablespace
            // 
            resources.ApplyResources(this.colDPFTablespace, "colDPFTablespace");
            this.colDPFTablespace.FieldName = "Tablespace";
            this.colDPFTablespace.Name = "colDPFTablespace";
            this.colDPFTablespace.OptionsColumn.AllowEdit = false;
            this.colDPFTablespace.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.colDPFTablespace.OptionsColumn.ReadOnly = true;
            // 
            // colDPFTSContainer
            // 
            resources.ApplyResources(this.colDPFTSContainer, "colDPFTSContainer");
            this.colDPFTSContainer.FieldName = "TSContainer";
            this.colDPFTSContainer.Name = "colDPFTSContainer";
            this.colDPFTSContainer.OptionsColumn.AllowEdit = false;
            this.colDPFTSContainer.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.colDPFTSContainer.OptionsColumn.ReadOnly = true;
            // 
            // colDPFContainerType
            // 
            resources.ApplyResources(this.colDPFContainerType, "colDPFContainerType");
            this.colDPFContainerType.FieldName = "ContainerType";
            this.colDPFContainerType.Name = "colDPFContainerType";
            this.colDPFContainerType.OptionsColumn.AllowEdit = false;
            this.colDPFContainerType.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.colDPFContainerType.OptionsColumn.ReadOnly = true;
            // 
            // colDPFTotalPages
            // 
            resources.ApplyResources(this.colDPFTotalPages, "colDPFTotalPages");
            this.colDPFTotalPages.DisplayFormat.FormatString = "n0";
            this.colDPFTotalPages.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colDPFTotalPages.FieldName = "TotalPages";
            this.colDPFTotalPages.Name = "colDPFTotalPages";
            this.colDPFTotalPages.OptionsColumn.AllowEdit = false;
            this.colDPFTotalPages.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.colDPFTotalPages.OptionsColumn.ReadOnly = true;
            this.colDPFTotalPages.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            this.colDPFTotalPages.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("colDPFTotalPages.Summary"))))});
            // 
            // colDPFPageSize
            // 
            resources.ApplyResources(this.colDPFPageSize, "colDPFPageSize");
            this.colDPFPageSize.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colDPFPageSize.FieldName = "PageSize";
            this.colDPFPageSize.Name = "colDPFPageSize";
            this.colDPFPageSize.OptionsColumn.AllowEdit = false;
            this.colDPFPageSize.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.colDPFPageSize.OptionsColumn.ReadOnly = true;
            // 
            // colDPFUsablePages
            // 
            resources.ApplyResources(this.colDPFUsablePages, "colDPFUsablePages");
            this.colDPFUsablePages.DisplayFormat.FormatString = "n0";
            this.colDPFUsablePages.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colDPFUsablePages.FieldName = "UsablePages";
            this.colDPFUsablePages.Name = "colDPFUsablePages";
            this.colDPFUsablePages.OptionsColumn.AllowEdit = false;
            this.colDPFUsablePages.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.colDPFUsablePages.OptionsColumn.ReadOnly = true;
            this.colDPFUsablePages.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            this.colDPFUsablePages.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("colDPFUsablePages.Summary"))))});
            // 
            // colDPFFSTotalSize
            // 
            resources.ApplyResources(this.colDPFFSTotalSize, "colDPFFSTotalSize");
            this.colDPFFSTotalSize.DisplayFormat.FormatString = "n0";
            this.colDPFFSTotalSize.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colDPFFSTotalSize.FieldName = "FSTotalSize";
            this.colDPFFSTotalSize.Name = "colDPFFSTotalSize";
            this.colDPFFSTotalSize.OptionsColumn.AllowEdit = false;
            this.colDPFFSTotalSize.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.colDPFFSTotalSize.OptionsColumn.ReadOnly = true;
            this.colDPFFSTotalSize.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            this.colDPFFSTotalSize.UnboundType = DevExpress.Data.UnboundColumnType.Object;
            // 
            // colDPFFSUsedSize
            // 
            resources.ApplyResources(this.colDPFFSUsedSize, "colDPFFSUsedSize");
            this.colDPFFSUsedSize.DisplayFormat.FormatString = "n0";
            this.colDPFFSUsedSize.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colDPFFSUsedSize.FieldName = "FSUsedSize";
            this.colDPFFSUsedSize.Name = "colDPFFSUsedSize";
            this.colDPFFSUsedSize.OptionsColumn.AllowEdit = false;
            this.colDPFFSUsedSize.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.colDPFFSUsedSize.OptionsColumn.ReadOnly = true;
            this.colDPFFSUsedSize.UnboundType = DevExpress.Data.UnboundColumnType.Object;
            // 
            // colDPFAccessible
            // 
            resources.ApplyResources(this.colDPFAccessible, "colDPFAccessible");
            this.colDPFAccessible.DisplayFormat.FormatString = "n4";
            this.colDPFAccessible.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colDPFAccessible.FieldName = "Accessible";
            this.colDPFAccessible.Name = "colDPFAccessible";
            this.colDPFAccessible.OptionsColumn.AllowEdit = false;
            this.colDPFAccessible.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.colDPFAccessible.OptionsColumn.ReadOnly = true;
            this.colDPFAccessible.UnboundType = DevExpress.Data.UnboundColumnType.Object;
            // 
            // colDPFContainerId
            // 
            resources.ApplyResources(this.colDPFContainerId, "colDPFContainerId");
            this.colDPFContainerId.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colDPFContainerId.FieldName = "ContainerId";
            this.colDPFContainerId.Name = "colDPFContainerId";
            this.colDPFContainerId.OptionsColumn.AllowEdit = false;
            this.colDPFContainerId.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.colDPFContainerId.OptionsColumn.ReadOnly = true;
            // 
            // colDPFFSId
            // 
            resources.ApplyResources(this.colDPFFSId, "colDPFFSId");
            this.colDPFFSId.FieldName = "FSId";
            this.colDPFFSId.Name = "colDPFFSId";
            this.colDPFFSId.OptionsColumn.AllowEdit = false;
            this.colDPFFSId.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.colDPFFSId.OptionsColumn.ReadOnly = true;
            // 
            // colDPFTbspId
            // 
            resources.ApplyResources(this.colDPFTbspId, "colDPFTbspId");
            this.colDPFTbspId.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colDPFTbspId.FieldName = "TbspId";
            this.colDPFTbspId.Name = "colDPFTbspId";
            this.colDPFTbspId.OptionsColumn.AllowEdit = false;
            this.colDPFTbspId.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.colDPFTbspId.OptionsColumn.ReadOnly = true;
            // 
            // colDPFSnapshotTs
            // 
            resources.ApplyResources(this.colDPFSnapshotTs, "colDPFSnapshotTs");
            this.colDPFSnapshotTs.FieldName = "SnapshotTs";
            this.colDPFSnapshotTs.Name = "colDPFSnapshotTs";
            this.colDPFSnapshotTs.OptionsColumn.AllowEdit = false;
            this.colDPFSnapshotTs.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.colDPFSnapshotTs.OptionsColumn.ReadOnly = true;
            // 
            // colDPFCalcTotal
            // 
            resources.ApplyResources(this.colDPFCalcTotal, "colDPFCalcTotal");
            this.colDPFCalcTotal.FieldName = "colDPFCalcTotal";
            this.colDPFCalcTotal.Name = "colDPFCalcTotal";
            this.colDPFCalcTotal.OptionsColumn.AllowEdit = false;
            this.colDPFCalcTotal.OptionsColumn.ReadOnly = true;
            this.colDPFCalcTotal.UnboundType = DevExpress.Data.UnboundColumnType.Object;
            // 
            // colDPFCalcUsable
            // 
            resources.ApplyResources(this.colDPFCalcUsable, "colDPFCalcUsable");
            this.colDPFCalcUsable.FieldName = "colDPFCalcUsable";
            this.colDPFCalcUsable.Name = "colDPFCalcUsable";
            this.colDPFCalcUsable.OptionsColumn.AllowEdit = false;
            this.colDPFCalcUsable.OptionsColumn.ReadOnly = true;
            this.colDPFCalcUsable.UnboundType = DevExpress.Data.UnboundColumnType.Object;
            // 
            // testToolStripMenuItem
            // 
            this.testToolStripMenuItem.Name = "testToolStripMenuItem";
            resources.ApplyResources(this.testToolStripMenuItem, "testToolStripMenuItem");
            // 
            // DB2SpaceUsageControl
            // 
            this.Controls.Add(this.splitMain);
            this.DoubleBuffered = true;
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "DB2SpaceUsageControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.splitTop)).EndInit();
            this.splitTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelCntrGrid)).EndInit();
            this.panelCntrGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridContainers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridviewCntr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelCntrButtons)).EndInit();
            this.panelCntrButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelTSGrid)).EndInit();
            this.panelTSGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridTablespaces)).EndInit();
            this.menustripTSGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridviewTablespaces)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.freePagesProgressBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridviewTablesShort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridTables)).EndInit();
            this.menustripTableGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridviewTables)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridviewIndexesShort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridIndexes)).EndInit();
            this.menustripIndexGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridviewIndexes)).EndInit();
            this.splitMain.Panel1.ResumeLayout(false);
            this.splitMain.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitMain)).EndInit();
            this.splitMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabcontrolMain)).EndInit();
            this.tabcontrolMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imageStatus)).EndInit();
            this.pageOne.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelCntrChart)).EndInit();
            this.panelCntrChart.ResumeLayout(false);
            this.panelCntrChart.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelTSChart)).EndInit();
            this.panelTSChart.ResumeLayout(false);
            this.panelTSChart.PerformLayout();
            this.pageTables.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelTBChart)).EndInit();
            this.panelTBChart.ResumeLayout(false);
            this.panelTBChart.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelGridTables)).EndInit();
            this.panelGridTables.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelTbButtons)).EndInit();
            this.panelTbButtons.ResumeLayout(false);
            this.pageIndexes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelIXChart)).EndInit();
            this.panelIXChart.ResumeLayout(false);
            this.panelIXChart.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelGridIndexes)).EndInit();
            this.panelGridIndexes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelIxButtons)).EndInit();
            this.panelIxButtons.ResumeLayout(false);
            this.pageDPF.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlDPF)).EndInit();
            this.menustripDPFGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDPF)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
