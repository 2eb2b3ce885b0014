/*
 * A WinForms user control that shows DB2 space usage for tablespaces, containers, tables and
 * indexes, using DevExpress grids and charts. The constructor builds the designer controls and
 * creates a DB2SpaceUsageController that receives this control. Outside design mode it also builds
 * three SQL statements held in static fields and shared by every instance, styles menus and
 * buttons, builds a chart palette and wires unbound-column and summary handlers. Process then
 * refreshes the tablespace chart and, depending on the selected tab, loads tables and indexes. The
 * control subscribes to notifications at construction and unsubscribes in Dispose.
 */
namespace Quest.Toad.DB2.SpaceAdmin.SpaceUsage
{
	public partial class DB2SpaceUsageControl : Quest.Toad.Controls.BaseUserControl, Quest.Toad.Notification.ISettingsEventSink, IDB2SpaceUsageControl
	{
		/// <summary>
		/// Created once in the constructor with this control passed in, so the controller and the
		/// control refer to each other for the control's lifetime.
		/// </summary>
		private readonly Quest.Toad.DB2.SpaceAdmin.SpaceUsage.DB2SpaceUsageController m_controller;

		/// <summary>
		/// Input TRL collection; nothing shown here sets or reads it.
		/// </summary>
		private Quest.Toad.Trl.TrlCollection m_inputtrls;

		/// <summary>
		/// Space-calculation mode flag; it defaults to false and nothing shown here changes it.
		/// </summary>
		private bool m_spacecalcmode;

		private Quest.Toad.Db.ToadObjectType m_objtype;

		/// <summary>
		/// Static, so every instance shares it. It stays null until the first instance is
		/// constructed outside design mode, and later instances reuse it.
		/// </summary>
		private static Quest.Toad.Db.Sql m_tabletsSql;

		/// <summary>
		/// Static and shared like m_tabletsSql, and built at most once by the constructor's null
		/// check.
		/// </summary>
		private static Quest.Toad.Db.Sql m_indextsSql;

		/// <summary>
		/// TRL for partitioned (DPF) database space usage; nothing shown here assigns it.
		/// </summary>
		private Quest.Toad.DB2.Trl.LUWDatabase.DatabaseSpaceUsageDPFTrl m_spaceusageDPFTrl;

		private bool m_bIsPartitioned;

		/// <summary>
		/// Static and shared; it holds the query that reloads one index with its key columns.
		/// </summary>
		private static Quest.Toad.Db.Sql m_reloadindexSql;

		private Quest.Toad.Trl.TrlCollection m_spaceusageTrls;

		private Quest.Toad.Db.IConnection m_conn;

		/// <summary>
		/// Readonly, so it can only be set in the constructor. It stays null when the control is
		/// built in design mode, because the palette is only created outside the designer.
		/// </summary>
		private readonly DevExpress.XtraCharts.Palette m_palette;

		/// <summary>
		/// Readonly and only created outside design mode. Container, table and index page columns
		/// use it directly as their display format.
		/// </summary>
		private readonly Quest.Toad.DB2.SpaceAdmin.SpaceAdminUnitFormatter m_formatter;

		private bool m_buffmonchecked;

		private bool m_bProcessedDPF;

		/// <summary>
		/// Thread field; nothing shown here starts or joins it.
		/// </summary>
		private System.Threading.Thread m_tThread;

		private System.Collections.Generic.List<Quest.Toad.DB2.SpaceAdmin.SpaceAdminTablespace> m_tablespaces;

		private System.Collections.Generic.List<Quest.Toad.DB2.SpaceAdmin.SpaceAdminTablespaceDPF> m_tablespacesDpf;

		/// <summary>
		/// These four page totals are plain ints; nothing shown here fills them.
		/// </summary>
		private int m_iTotalTablePagesSum;

		private int m_iUsedTablePagesSum;

		private int m_iTotalIndexPagesSum;

		private int m_iUsedIndexPagesSum;

		/// <summary>
		/// Four short status codes with distinct values from 0 to 3; nothing shown here compares
		/// against them.
		/// </summary>
		private const short IndRemoved = 0;

		private const short IndNew = 1;

		private const short IndAltered = 2;

		private const short IndAlert = 3;

		/// <summary>
		/// Unset here, unlike m_pieLegendTextPattern, so it stays null until assigned elsewhere.
		/// </summary>
		private string m_pieLabelTextPattern;

		private Quest.Toad.DB2.SpaceAdmin.SpaceUsage.DB2SpaceUsageControl.MenuAction m_menuaction;

		protected DevExpress.XtraCharts.ChartControl TSChart;

		protected DevExpress.XtraCharts.ChartControl TBChart;

		protected DevExpress.XtraCharts.ChartControl IXChart;

		protected DevExpress.XtraCharts.ChartControl CntrChart;

		private System.Windows.Forms.SplitContainer splitMain;

		private DevExpress.XtraTab.XtraTabControl tabcontrolMain;

		private DevExpress.XtraTab.XtraTabPage pageOne;

		private DevExpress.XtraTab.XtraTabPage pageTables;

		private DevExpress.XtraGrid.GridControl gridTables;

		private DevExpress.XtraGrid.Views.Grid.GridView gridviewTables;

		private DevExpress.XtraGrid.Columns.GridColumn colTabSchema;

		private DevExpress.XtraGrid.Columns.GridColumn colTabName;

		private DevExpress.XtraGrid.Columns.GridColumn colCardinality;

		private DevExpress.XtraGrid.Columns.GridColumn colPctFree;

		private DevExpress.XtraGrid.Columns.GridColumn colOverflow;

		private DevExpress.XtraGrid.Columns.GridColumn colCreateTime;

		private DevExpress.XtraGrid.Columns.GridColumn colClustered;

		private DevExpress.XtraGrid.Columns.GridColumn colActiveBlocks;

		private DevExpress.XtraGrid.Columns.GridColumn colStatsTime;

		private DevExpress.XtraGrid.Columns.GridColumn colAvgRowSize;

		private Quest.Toad.Controls.ToadToolTipController toolTipController1;

		private System.Windows.Forms.ContextMenuStrip menustripTableGrid;

		private System.Windows.Forms.ToolStripMenuItem mitmRunstats;

		private System.Windows.Forms.ToolStripMenuItem mitmAlter;

		private DevExpress.XtraTab.XtraTabPage pageIndexes;

		private DevExpress.XtraEditors.SplitterControl splitterControl3;

		private DevExpress.XtraGrid.GridControl gridIndexes;

		private DevExpress.XtraGrid.Views.Grid.GridView gridviewIndexes;

		private DevExpress.XtraGrid.Columns.GridColumn colIxSchema;

		private DevExpress.XtraGrid.Columns.GridColumn colIxName;

		private DevExpress.XtraGrid.Columns.GridColumn colIxTable;

		private DevExpress.XtraGrid.Columns.GridColumn colIxPctFree;

		private DevExpress.XtraGrid.Columns.GridColumn colIxEmptyLeafs;

		private DevExpress.XtraGrid.Columns.GridColumn colIxTotalPages;

		private DevExpress.XtraGrid.Columns.GridColumn colIxUsedPages;

		private DevExpress.XtraGrid.Columns.GridColumn colIxDeletedRids;

		private DevExpress.XtraGrid.Columns.GridColumn colTbTotalPages;

		private DevExpress.XtraGrid.Columns.GridColumn colTbUsedPages;

		private DevExpress.XtraGrid.Columns.GridColumn colIxKeySize;

		private DevExpress.XtraGrid.Columns.GridColumn colIxNumKeys;

		private DevExpress.XtraEditors.SplitterControl splitterControl2;

		private DevExpress.XtraEditors.PanelControl panelGridTables;

		private DevExpress.Utils.ImageCollection imageStatus;

		private DevExpress.XtraEditors.PanelControl panelTSChart;

		private DevExpress.XtraEditors.LabelControl labelTSChartPanel;

		private DevExpress.XtraEditors.PanelControl panelTBChart;

		private DevExpress.XtraEditors.LabelControl labelTBChart;

		private DevExpress.XtraEditors.PanelControl panelIXChart;

		private DevExpress.XtraEditors.LabelControl labelIXChart;

		private DevExpress.XtraEditors.PanelControl panelCntrChart;

		private DevExpress.XtraEditors.LabelControl labelCntrChart;

		private DevExpress.XtraEditors.SplitterControl splitterPageOne;

		private DevExpress.XtraEditors.PanelControl panelTSGrid;

		private DevExpress.XtraEditors.SplitContainerControl splitTop;

		private DevExpress.XtraGrid.GridControl gridTablespaces;

		private DevExpress.XtraGrid.Views.Grid.GridView gridviewTablespaces;

		private DevExpress.XtraGrid.Columns.GridColumn colTSName;

		private DevExpress.XtraGrid.Columns.GridColumn colTSPageSize;

		private DevExpress.XtraGrid.Columns.GridColumn colTSExtentSize;

		private DevExpress.XtraGrid.Columns.GridColumn colTSTotalPages;

		private DevExpress.XtraGrid.Columns.GridColumn colTSUsedPages;

		private DevExpress.XtraGrid.Columns.GridColumn colTSFreePages;

		private DevExpress.XtraGrid.Views.Grid.GridView gridviewTablesShort;

		private DevExpress.XtraGrid.Columns.GridColumn coltbSchema2;

		private DevExpress.XtraGrid.Columns.GridColumn coltbName2;

		private DevExpress.XtraGrid.Columns.GridColumn coltbAvgRow2;

		private DevExpress.XtraGrid.Columns.GridColumn coltbTotalPages2;

		private DevExpress.XtraGrid.Columns.GridColumn coltbUsedPages2;

		private DevExpress.XtraEditors.PanelControl panelTbButtons;

		private DevExpress.XtraEditors.SimpleButton addTableButton;

		private DevExpress.XtraEditors.SimpleButton btnTableReset;

		private DevExpress.XtraEditors.SimpleButton tableInfoButton;

		private DevExpress.XtraEditors.SimpleButton removeTableButton;

		private DevExpress.XtraEditors.PanelControl panelGridIndexes;

		private DevExpress.XtraEditors.PanelControl panelIxButtons;

		private DevExpress.XtraEditors.SimpleButton btnIndexReset;

		private DevExpress.XtraEditors.SimpleButton btnIndexInfo;

		private DevExpress.XtraEditors.SimpleButton btnIndexRemove;

		private DevExpress.XtraEditors.SimpleButton btnIndexAdd;

		private DevExpress.XtraGrid.Views.Grid.GridView gridviewIndexesShort;

		private DevExpress.XtraGrid.Columns.GridColumn colIxSchema2;

		private DevExpress.XtraGrid.Columns.GridColumn colIxName2;

		private DevExpress.XtraGrid.Columns.GridColumn colIxTotalPages2;

		private DevExpress.XtraGrid.Columns.GridColumn colIxUsedPages2;

		private DevExpress.XtraGrid.Columns.GridColumn colIxKeySize2;

		private DevExpress.XtraGrid.Columns.GridColumn colIxNumKeys2;

		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;

		private DevExpress.XtraEditors.SimpleButton btnTableReload;

		private DevExpress.XtraEditors.SimpleButton btnIndexReload;

		private System.Windows.Forms.ToolStripMenuItem mitmReorg;

		private System.Windows.Forms.ContextMenuStrip menustripIndexGrid;

		private System.Windows.Forms.ToolStripMenuItem mitmRunstatsIndex;

		private System.Windows.Forms.ToolStripMenuItem mitmReorgIndex;

		private System.Windows.Forms.ToolStripMenuItem mitmAlterIndex;

		private System.Windows.Forms.ContextMenuStrip menustripTSGrid;

		private System.Windows.Forms.ToolStripMenuItem mitmRunstatsTS;

		private System.Windows.Forms.ToolStripMenuItem mitmReorgTS;

		private System.Windows.Forms.ToolStripMenuItem mitmAlterTS;

		private DevExpress.XtraGrid.Columns.GridColumn colTSType;

		private DevExpress.XtraEditors.PanelControl panelCntrGrid;

		private DevExpress.XtraGrid.GridControl gridContainers;

		private DevExpress.XtraGrid.Views.Grid.GridView gridviewCntr;

		private DevExpress.XtraGrid.Columns.GridColumn colC2ContainerID;

		private DevExpress.XtraGrid.Columns.GridColumn colC2Path;

		private DevExpress.XtraGrid.Columns.GridColumn colC2Stripeset;

		private DevExpress.XtraGrid.Columns.GridColumn colC2TotalPages;

		private DevExpress.XtraGrid.Columns.GridColumn colC2UsablePages;

		private DevExpress.XtraGrid.Columns.GridColumn colC2FreePages;

		private DevExpress.XtraGrid.Columns.GridColumn colC2Partition;

		private DevExpress.XtraGrid.Columns.GridColumn colC2UsedPages;

		private DevExpress.XtraEditors.PanelControl panelCntrButtons;

		private DevExpress.XtraEditors.SimpleButton reloadContainerButton;

		private DevExpress.XtraEditors.SimpleButton resetContainerButton;

		private DevExpress.XtraEditors.SimpleButton removeContainerButton;

		private DevExpress.XtraEditors.SimpleButton addContainerButton;

		private DevExpress.XtraGrid.Columns.GridColumn colMaxRowSize;

		private DevExpress.XtraGrid.Columns.GridColumn coltbCardinality;

		private DevExpress.XtraTab.XtraTabPage pageTablespace;

		private DevExpress.XtraGrid.Columns.GridColumn colTSCalcUsed;

		private DevExpress.XtraGrid.Columns.GridColumn colTSCalcTotal;

		private System.Windows.Forms.ToolStripMenuItem mitmSpaceCalcTS;

		private System.Windows.Forms.ToolStripMenuItem mitmUtilities;

		private System.Windows.Forms.ToolStripMenuItem testToolStripMenuItem;

		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;

		private System.Windows.Forms.ToolStripMenuItem mitmSelectAllIX;

		private System.Windows.Forms.ToolStripMenuItem mitmUnselectAllIX;

		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;

		private System.Windows.Forms.ToolStripMenuItem mitmUtilitiesIndex;

		private System.Windows.Forms.ToolStripMenuItem mitmUtilitiesTS;

		private System.Windows.Forms.ToolStripMenuItem mitmSelectallTB;

		private System.Windows.Forms.ToolStripMenuItem mitmUnselectAllTB;

		private DevExpress.XtraTab.XtraTabPage pageDPF;

		private DevExpress.XtraGrid.GridControl gridControlDPF;

		private DevExpress.XtraGrid.Views.Grid.GridView gridViewDPF;

		private DevExpress.XtraGrid.Columns.GridColumn colDPFPartition;

		private DevExpress.XtraGrid.Columns.GridColumn colDPFTablespace;

		private DevExpress.XtraGrid.Columns.GridColumn colDPFTSContainer;

		private DevExpress.XtraGrid.Columns.GridColumn colDPFContainerType;

		private DevExpress.XtraGrid.Columns.GridColumn colDPFTotalPages;

		private DevExpress.XtraGrid.Columns.GridColumn colDPFUsablePages;

		private DevExpress.XtraGrid.Columns.GridColumn colDPFFSTotalSize;

		private DevExpress.XtraGrid.Columns.GridColumn colDPFFSUsedSize;

		private DevExpress.XtraGrid.Columns.GridColumn colDPFAccessible;

		private DevExpress.XtraGrid.Columns.GridColumn colDPFContainerId;

		private DevExpress.XtraGrid.Columns.GridColumn colDPFFSId;

		private DevExpress.XtraGrid.Columns.GridColumn colDPFTbspId;

		private DevExpress.XtraGrid.Columns.GridColumn colDPFSnapshotTs;

		private DevExpress.XtraGrid.Columns.GridColumn colDPFPageSize;

		private DevExpress.XtraGrid.Columns.GridColumn colDPFCalcTotal;

		private DevExpress.XtraGrid.Columns.GridColumn colDPFCalcUsable;

		private System.Windows.Forms.ContextMenuStrip menustripDPFGrid;

		private System.Windows.Forms.ToolStripMenuItem mitmDPFAlter;

		private System.Windows.Forms.ToolStripMenuItem mitmDPFCalcSpace;

		private System.Windows.Forms.ToolStripMenuItem mitmDPFUtilities;

		private System.Windows.Forms.ToolStripMenuItem mitmDPFUtilitiesReorg;

		private System.Windows.Forms.ToolStripMenuItem mitmDPFUtilitiesRunstats;

		private DevExpress.XtraEditors.SimpleButton editTableButton;

		private DevExpress.XtraEditors.SimpleButton editIndexButton;

		private DevExpress.XtraEditors.SimpleButton editContainerButton;

		private DevExpress.XtraEditors.Repository.RepositoryItemProgressBar freePagesProgressBar;

		private DevExpress.XtraGrid.Columns.GridColumn colUsedPagesPct;

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Starts as "Custom". Outside design mode the constructor replaces it with the name of the
		/// palette it builds, so "Custom" only survives in the designer.
		/// </summary>
		private readonly string m_palettename = "Custom";

		private System.Windows.Forms.ToolStripMenuItem mitmViewSpaceHistoryTS;

		private DevExpress.XtraEditors.SimpleButton btnViewSpaceHistory;

		/// <summary>
		/// Defaults to true before any bufferpool monitor check has run.
		/// </summary>
		private bool m_buffmonenabled = true;

		/// <summary>
		/// DevExpress pattern text where {A} is the series point argument, so by default a pie
		/// legend item shows only its argument.
		/// </summary>
		private string m_pieLegendTextPattern = "{A}";

		/// <summary>
		/// Auto-property with no logic; nothing shown here reads or writes it.
		/// </summary>
		public int TS_IDX
		{
			get;
			set;
		}

		public DB2SpaceUsageControl()
		{
			// This must run first, because every later line touches controls that it creates.
			InitializeComponent();
			// The controller is built before any grid or chart is set up, but after the controls
			// exist, so it can reach them through this control.
			m_controller = new DB2SpaceUsageController(this);
			// Sorting is switched on column by column for the ten tablespace grid columns, which
			// covers all of the tablespace columns shown.
			colTSName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			colTSType.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			colTSPageSize.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			colTSExtentSize.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			colTSTotalPages.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			colTSUsedPages.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			colTSFreePages.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			colTSCalcUsed.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			colTSCalcTotal.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			colUsedPagesPct.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			// In the designer none of the runtime setup below runs. As a result m_palette and
			// m_formatter stay null, the static SQL fields are not built and there is no
			// notification subscription.
			if (!Quest.Toad.Util.Global.InDesignMode)
			{
				// The four chart panel labels are disposed at run time, while the designer keeps
				// them.
				labelTSChartPanel.Dispose();
				labelTBChart.Dispose();
				labelIXChart.Dispose();
				labelCntrChart.Dispose();
				// Lazy one-time setup for the shared static statement; an instance built after the
				// first one skips this block.
				if (m_tabletsSql == null)
				{
					// Base statement tagged for DB2 8.1, with two parameters (schema, table name),
					// returning the table's tablespace. The Add call registers a 9.1-tagged
					// variant. That variant UNIONs three sources: the data-partition tablespaces,
					// the table's index tablespace when it is not null, and long-data tablespaces
					// that differ from the data tablespace. UNION drops duplicate names.
					m_tabletsSql = new Quest.Toad.Db.Sql(typeof(Quest.Toad.Trl.SqlTrl), "SpaceUsageTableTablespace", "Tablespace for table", "\r\nselect sysibm.rtrim(tbspace) as name from syscat.tables where tabschema = ? and tabname = ? for fetch only with ur", "DB2", "8.1");
					m_tabletsSql.Add("\r\nWITH PARAM (schema, name)\r\n     AS (\r\n     SELECT cast (? AS VARCHAR (128)), cast (? AS VARCHAR (128)) FROM sysibm.sysdummy1)\r\n\r\nSELECT cast (TbSpace AS VARCHAR (254)) AS name\r\n  FROM syscat.tablespaces\r\n WHERE tbspaceid IN (SELECT tbspaceid\r\n                       FROM syscat.datapartitions, Param P\r\n                      WHERE tabschema = P.Schema AND tabname = P.Name)\r\nUNION\r\nSELECT cast (Index_TbSpace AS VARCHAR (254)) AS name\r\nFROM Syscat.Tables T, Param P\r\nWHERE     Tabschema = P.Schema\r\n       AND Tabname = P.Name\r\n       AND Index_TbSpace IS NOT NULL\r\nUNION\r\nSELECT cast (ts.tbspace AS VARCHAR (254)) AS name\r\n  FROM syscat.datapartitions dp, syscat.tablespaces ts, Param P\r\n WHERE     dp.long_tbspaceid <> dp.tbspaceid\r\n       AND ts.tbspaceid = dp.long_tbspaceid\r\n       AND dp.tabschema = P.Schema\r\n       AND dp.tabname = P.Name\r\nFOR FETCH ONLY WITH UR", "DB2", "9.1");
				}
				if (m_indextsSql == null)
				{
					// Index tablespace lookup with two parameters (index schema, index name). The
					// 9.7 variant builds a CTE that also takes in per-partition index tablespaces
					// from SYSCAT.INDEXPARTITIONS, then filters that CTE by the same two
					// parameters.
					m_indextsSql = new Quest.Toad.Db.Sql(typeof(Quest.Toad.Trl.SqlTrl), "SpaceUsageIndexTablespace", "Tablespace for index", "select sysibm.rtrim(ts.tbspace) as tbspace from syscat.tablespaces ts where ts.tbspaceid = (select tbspaceid from syscat.indexes where indschema = ? and indname = ?) for fetch only with ur", "DB2", "8.1");
					m_indextsSql.Add("WITH INDEXES (INDSCHEMA, INDNAME, TBSPACE, TBSPACEID) AS ( SELECT I.INDSCHEMA AS INDSCHEMA, CAST(I.INDNAME AS VARCHAR(254)) AS INDNAME, SYSIBM.RTRIM(TS.TBSPACE) AS TBSPACE, TS.TBSPACEID AS TBSPACEID FROM SYSCAT.TABLESPACES TS, SYSCAT.INDEXES I WHERE I.TBSPACEID = TS.TBSPACEID UNION SELECT DISTINCT IP.INDSCHEMA AS INDSCHEMA, CAST(IP.INDNAME AS VARCHAR(254)) AS INDNAME, SYSIBM.RTRIM(TS.TBSPACE) AS TBSPACE, TS.TBSPACEID AS TBSPACEID FROM SYSCAT.TABLESPACES TS, SYSCAT.INDEXPARTITIONS IP WHERE IP.INDPARTITIONTBSPACEID = TS.TBSPACEID ) SELECT INDSCHEMA, INDNAME, TBSPACE FROM INDEXES WHERE INDSCHEMA = ? AND INDNAME = ? FOR FETCH ONLY WITH UR", "DB2", "9.7");
				}
				if (m_reloadindexSql == null)
				{
					// Only an 8.1-tagged text is registered. The joins with indexcoluse and
					// syscolumns return one row per key column, so an index with three key columns
					// comes back as three rows that repeat the index-level values.
					m_reloadindexSql = new Quest.Toad.Db.Sql(typeof(Quest.Toad.Trl.SqlTrl), "SpaceUsageLoadSingleIndex", "Load an individual index", "SELECT SYSIBM.RTRIM(i.indschema) as indschema, SYSIBM.RTRIM(i.indname) as indname, SYSIBM.RTRIM(i.tabschema) as tabschema, SYSIBM.RTRIM(i.tabname) as tabname, SYSIBM.RTRIM(i.uniquerule) as uniquerule, i.colcount, i.unique_colcount, SYSIBM.RTRIM(i.indextype), i.pctfree, i.nleaf, i.nlevels, i.firstkeycard, i.first2keycard, i.first3keycard, i.first4keycard, i.fullkeycard, i.clusterratio, i.clusterfactor, i.user_defined, i.system_required, i.stats_time, i.SEQUENTIAL_PAGES, i.DENSITY, i.NUMRIDS, i.NUMRIDS_DELETED, i.NUM_EMPTY_LEAFS, ic.colseq, ic.colorder, SYSIBM.RTRIM(c.typename), c.length, c.scale, c.avgcollen, c.nulls FROM syscat.indexes i, syscat.indexcoluse ic, sysibm.syscolumns c WHERE i.indname = ic.indname AND i.indschema = ic.indschema AND i.tabschema = c.tbcreator AND i.tabname = c.tbname AND ic.colname = c.name and i.indschema = ? and i.indname = ? for fetch only with ur", "DB2", "8.1");
				}
				// Alter items combine two image indexes into one composite image. Runstats items
				// on the table, index, tablespace and DPF menus all use the same image entry.
				mitmAlter.Image = Quest.Toad.Util.Global.ImageList.Images[Quest.Toad.Controls.CompositeImageManager.CompositeImageIndex(60, 111)];
				mitmRunstats.Image = Quest.Toad.Util.Global.ImageList.Images[491];
				mitmReorg.Image = Quest.Toad.Util.Global.ImageList.Images[492];
				mitmAlterIndex.Image = Quest.Toad.Util.Global.ImageList.Images[Quest.Toad.Controls.CompositeImageManager.CompositeImageIndex(60, 88)];
				mitmRunstatsIndex.Image = Quest.Toad.Util.Global.ImageList.Images[491];
				mitmReorgIndex.Image = Quest.Toad.Util.Global.ImageList.Images[495];
				mitmAlterTS.Image = Quest.Toad.Util.Global.ImageList.Images[Quest.Toad.Controls.CompositeImageManager.CompositeImageIndex(60, 112)];
				mitmRunstatsTS.Image = Quest.Toad.Util.Global.ImageList.Images[491];
				mitmReorgTS.Image = Quest.Toad.Util.Global.ImageList.Images[492];
				mitmSpaceCalcTS.Image = Quest.Toad.Util.Global.ImageList.Images[601];
				mitmViewSpaceHistoryTS.Image = Quest.Toad.Util.Global.ImageList.Images[601];
				// Edit buttons take their image from the control's own imageStatus collection, not
				// from the global image list.
				editContainerButton.Image = imageStatus.Images[2];
				resetContainerButton.Image = Quest.Toad.Util.Global.ImageList.Images[3];
				reloadContainerButton.Image = Quest.Toad.Util.Global.ImageList.Images[12];
				editTableButton.Image = imageStatus.Images[2];
				btnTableReset.Image = Quest.Toad.Util.Global.ImageList.Images[3];
				btnTableReload.Image = Quest.Toad.Util.Global.ImageList.Images[12];
				tableInfoButton.Image = Quest.Toad.Util.Global.ImageList.Images[537];
				// Both info buttons start with Tag set to 1; nothing shown here reads it.
				tableInfoButton.Tag = 1;
				editIndexButton.Image = imageStatus.Images[2];
				btnIndexReset.Image = Quest.Toad.Util.Global.ImageList.Images[3];
				btnIndexReload.Image = Quest.Toad.Util.Global.ImageList.Images[12];
				btnIndexInfo.Image = Quest.Toad.Util.Global.ImageList.Images[537];
				btnIndexInfo.Tag = 1;
				mitmDPFAlter.Image = Quest.Toad.Util.Global.ImageList.Images[Quest.Toad.Controls.CompositeImageManager.CompositeImageIndex(60, 112)];
				// The four DPF menu items (alter, runstats, reorg, calculate space) are wired in
				// code to the single handler DPFMenuItemClickEvent.
				mitmDPFAlter.Click += new System.EventHandler(this.DPFMenuItemClickEvent);
				mitmDPFUtilitiesRunstats.Image = Quest.Toad.Util.Global.ImageList.Images[491];
				mitmDPFUtilitiesRunstats.Click += new System.EventHandler(this.DPFMenuItemClickEvent);
				mitmDPFUtilitiesReorg.Image = Quest.Toad.Util.Global.ImageList.Images[492];
				mitmDPFUtilitiesReorg.Click += new System.EventHandler(this.DPFMenuItemClickEvent);
				mitmDPFCalcSpace.Image = Quest.Toad.Util.Global.ImageList.Images[601];
				mitmDPFCalcSpace.Click += new System.EventHandler(this.DPFMenuItemClickEvent);
				// Both grids start on their short views. The full views stay configured and get
				// the same summary handlers further down, so summaries compute whichever view is
				// active.
				gridTables.MainView = gridviewTablesShort;
				gridIndexes.MainView = gridviewIndexesShort;
				// A palette of twelve fixed colors. Once the palette exists its name replaces the
				// "Custom" default in m_palettename.
				m_palette = new DevExpress.XtraCharts.Palette("SpaceMan");
				m_palette.Add(new DevExpress.XtraCharts.PaletteEntry(System.Drawing.Color.FromArgb(0, 0, 255)));
				m_palette.Add(new DevExpress.XtraCharts.PaletteEntry(System.Drawing.Color.FromArgb(0, 128, 0)));
				m_palette.Add(new DevExpress.XtraCharts.PaletteEntry(System.Drawing.Color.FromArgb(128, 0, 0)));
				m_palette.Add(new DevExpress.XtraCharts.PaletteEntry(System.Drawing.Color.FromArgb(255, 0, 0)));
				m_palette.Add(new DevExpress.XtraCharts.PaletteEntry(System.Drawing.Color.FromArgb(255, 255, 0)));
				m_palette.Add(new DevExpress.XtraCharts.PaletteEntry(System.Drawing.Color.FromArgb(192, 192, 192)));
				m_palette.Add(new DevExpress.XtraCharts.PaletteEntry(System.Drawing.Color.FromArgb(0, 0, 128)));
				m_palette.Add(new DevExpress.XtraCharts.PaletteEntry(System.Drawing.Color.FromArgb(0, 64, 0)));
				m_palette.Add(new DevExpress.XtraCharts.PaletteEntry(System.Drawing.Color.FromArgb(64, 0, 0)));
				m_palette.Add(new DevExpress.XtraCharts.PaletteEntry(System.Drawing.Color.FromArgb(128, 64, 0)));
				m_palette.Add(new DevExpress.XtraCharts.PaletteEntry(System.Drawing.Color.FromArgb(128, 128, 0)));
				m_palette.Add(new DevExpress.XtraCharts.PaletteEntry(System.Drawing.Color.FromArgb(96, 96, 96)));
				m_palettename = m_palette.Name;
				// This call comes after the palette and its name are set.
				CreateTSChart();
				// DPF grid values for unbound columns are supplied by
				// gridviewDPF_CustomUnboundColumnData.
				gridViewDPF.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.gridviewDPF_CustomUnboundColumnData);
				// The DPF page starts hidden; nothing shown here makes it visible.
				pageDPF.PageVisible = false;
				// ForceInitialize makes the DPF and tablespace grids create their views and
				// columns now, before the formats and handlers below are applied.
				gridControlDPF.ForceInitialize();
				gridTablespaces.ForceInitialize();
				m_formatter = new Quest.Toad.DB2.SpaceAdmin.SpaceAdminUnitFormatter();
				// The unit is read from the LUW space admin settings once, at construction.
				Quest.Toad.DB2.Settings.LUW.SpaceAdminSettingsLUW spaceAdminSettings = Quest.Toad.DB2.DB2Settings.Instance.LUWSettings.SpaceAdminSettings;
				m_formatter.Unit = spaceAdminSettings.Unit;
				// Tablespace values for unbound columns are supplied by
				// gridviewTablespaces_CustomUnboundColumnData.
				gridviewTablespaces.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.gridviewTablespaces_CustomUnboundColumnData);
				// The three tablespace page columns go through SetColumnDisplayFormat. Container,
				// table and index page columns are instead given m_formatter directly.
				SetColumnDisplayFormat(colTSTotalPages);
				SetColumnDisplayFormat(colTSUsedPages);
				SetColumnDisplayFormat(colTSFreePages);
				// DPF calculated columns are set to numeric first; SetDPFColFormats then applies
				// the remaining DPF formats.
				colDPFCalcTotal.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
				colDPFCalcUsable.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
				SetDPFColFormats();
				// The container grid gets an unbound-data handler, and its four page columns are
				// all shown through m_formatter.
				gridviewCntr.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.gridviewCntr_CustomUnboundColumnData);
				colC2FreePages.DisplayFormat.Format = m_formatter;
				colC2TotalPages.DisplayFormat.Format = m_formatter;
				colC2UsablePages.DisplayFormat.Format = m_formatter;
				colC2UsedPages.DisplayFormat.Format = m_formatter;
				// Both the full and the short table views format their page columns with the same
				// formatter, so switching views does not change the units shown.
				colTbTotalPages.DisplayFormat.Format = m_formatter;
				coltbTotalPages2.DisplayFormat.Format = m_formatter;
				colTbUsedPages.DisplayFormat.Format = m_formatter;
				coltbUsedPages2.DisplayFormat.Format = m_formatter;
				// One summary handler serves both table views; the index views share a second
				// handler in the same way.
				gridviewTables.CustomSummaryCalculate += new DevExpress.Data.CustomSummaryEventHandler(this.gridViewTables_CustomSummaryCalculate);
				gridviewTablesShort.CustomSummaryCalculate += new DevExpress.Data.CustomSummaryEventHandler(this.gridViewTables_CustomSummaryCalculate);
				colIxTotalPages.DisplayFormat.Format = m_formatter;
				colIxTotalPages2.DisplayFormat.Format = m_formatter;
				colIxUsedPages.DisplayFormat.Format = m_formatter;
				colIxUsedPages2.DisplayFormat.Format = m_formatter;
				gridviewIndexes.CustomSummaryCalculate += new DevExpress.Data.CustomSummaryEventHandler(this.gridViewIndexes_CustomSummaryCalculate);
				gridviewIndexesShort.CustomSummaryCalculate += new DevExpress.Data.CustomSummaryEventHandler(this.gridViewIndexes_CustomSummaryCalculate);
				// AdjustAllGrids runs after all grid configuration so it sees the final columns
				// and views.
				AdjustAllGrids(this);
				// Subscribing is the last step of setup; Dispose removes this subscription.
				Quest.Toad.Notification.NotificationManager.AddSubscriber(this);
			}
		}

		protected override void Dispose(bool disposing)
		{
			// The subscription is removed before the base class disposes the child controls.
			Quest.Toad.Notification.NotificationManager.RemoveSubscriber(this);
			base.Dispose(disposing);
		}

		/// <summary>
		/// Returns the containers grid only, not the tablespace, table or index grids.
		/// </summary>
		public DevExpress.XtraGrid.GridControl Grid
		{
			get { return gridContainers; }
		}

		/// <summary>
		/// On the tablespace page only the tablespace chart is refreshed. On the tables page tables
		/// are loaded and charted. On the indexes page tables are loaded first and then indexes.
		/// Tabs are matched by their Name strings.
		/// </summary>
		public void Process(string tsname)
		{
			tabcontrolMain.Visible = true;
			// The bufferpool monitor switch is checked before any chart or grid is refreshed.
			CheckBufferpoolMonitorSwitch();
			SetTSChart();
			if ((tabcontrolMain.SelectedTabPage).Name == (pageTables).Name || (tabcontrolMain.SelectedTabPage).Name == (pageIndexes).Name)
			{
				// Tables load for both the tables tab and the indexes tab, so the index step
				// always runs after the table load.
				LoadTables();
				SetTableChart();
				if ((tabcontrolMain.SelectedTabPage).Name == (pageIndexes).Name)
				{
					LoadIndexes();
					SetIndexChart();
				}
			}
		}
	}
}
