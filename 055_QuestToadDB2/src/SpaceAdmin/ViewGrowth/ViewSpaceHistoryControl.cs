/*
 * Shows recorded space-usage history for DB2 tablespaces, tables and indexes as grids and charts,
 * with a range control bound to whichever chart is active. The ChartsVisibility property is the
 * central switch: setting it calls ResetRangeSelection, UpdateUI and the three Set*Chart methods
 * in that order, so every mode change redraws all three charts. SetInitialLookByTrlType picks the
 * starting mode from the type of the first input trl and preselects matching grid rows. UpdateUI
 * then lays out splitters, panels and the range control's client for the current mode and selected
 * tab.
 */
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Base;
using Quest.Toad.DB2.Trl.Index;
using Quest.Toad.DB2.Trl.MQTable;
using Quest.Toad.DB2.Trl.Table;
using Quest.Toad.Db;
using Quest.Toad.Notification;
using Quest.Toad.Trl;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

namespace Quest.Toad.DB2.SpaceAdmin.ViewGrowth
{
    public partial class ViewSpaceHistoryControl : Quest.Toad.Controls.BaseUserControl, ISettingsEventSink
    {
        // The input trls
        private Quest.Toad.Trl.TrlCollection m_inputtrls;
        private Thread m_thread;
        private bool m_snapshotsLoaded;

        // The connection
        private Quest.Toad.Db.IConnection m_conn;
        /// <summary>
        /// for TS_IDX
        /// </summary>     
        public int TS_IDX { get; set; }

        /// <summary>
        /// Readonly, so these can only be assigned in a field initializer or a constructor.
        /// </summary>
        private readonly Palette m_palette;
        private readonly SpaceAdminUnitFormatter m_formatter;
        /// <summary>
        /// The TS, TB and IX suffixes on these editors match the chart fields TSChart, TBChart and
        /// IXChart.
        /// </summary>
        private DevExpress.XtraEditors.DateEdit dateEditorTS;
        private DevExpress.XtraEditors.DateEdit dateEditorTB;
        private DevExpress.XtraEditors.DateEdit dateEditorIX;
        /// <summary>
        /// The element types match the casts on gridviewTables.DataSource and
        /// gridviewIndexes.DataSource in SetInitialLookByTrlType, so binding a different collection
        /// type to those grids would make the casts there throw.
        /// </summary>
        private System.Collections.Generic.List<CaptureSpaceTsObject> m_tablespaces;
        private System.Collections.Generic.List<CaptureSpaceTableObject> m_tables;
        private System.Collections.Generic.List<CaptureSpaceIndexObject> m_indexes;
        // Grid status    
        private const System.Int16 IndRemoved = 0;
        /// <summary>
        /// Together with IndRemoved these are four distinct Int16 status codes, 0 to 3, one per row
        /// state.
        /// </summary>
        private const System.Int16 IndNew = 1;
        private const System.Int16 IndAltered = 2;
        private const System.Int16 IndAlert = 3;


        /// <summary>
        /// Two separate option objects, one for pie values and one for pie arguments.
        /// </summary>
        private readonly PiePointOptions m_pieValuesPointOptions;
        private readonly PiePointOptions m_pieArgumentPointOptions;

        private MenuAction m_menuaction;

        /// <summary>
        /// Protected, unlike the private TSChart, so derived controls can reach them; in
        /// Tables_Indexes mode UpdateUI hands one of them to rangeControlUsedData.
        /// </summary>
        protected ChartControl TBChart;
        protected ChartControl IXChart;

        /// <summary>
        /// Starts as Tablespace; writing this field directly skips the refresh that the
        /// ChartsVisibility setter performs.
        /// </summary>
        private EChartsVisibility m_chartsVisibility = EChartsVisibility.Tablespace;

        /// <summary>
        /// The range selection is reset before UpdateUI may reassign rangeControlUsedData.Client,
        /// and the charts are set after the layout. There is no equality check, so assigning the
        /// current value repeats the full refresh.
        /// </summary>
        public EChartsVisibility ChartsVisibility
        {
            get { return m_chartsVisibility; }
            set
            {
                m_chartsVisibility = value;

                ResetRangeSelection();
                UpdateUI();
                SetTsChart();
                SetTableChart();
                SetIndexChart();
            }
        }
        /// <summary>
        /// Decides the mode from trls[0] only, so a mixed collection is judged by its first
        /// element. A null collection leaves the mode unchanged and only reruns UpdateUI.
        /// </summary>
        private void SetInitialLookByTrlType(Quest.Toad.Trl.TrlCollection trls)
        {
            if (trls != null)
            {
                // Tablespace is the fallback for any first trl that is not a table, MQ table or
                // index trl. Each assignment runs the full setter refresh, so the table and index
                // branches refresh twice.
                ChartsVisibility = EChartsVisibility.Tablespace;
                // Both TableTrl and MQTableTrl use the tables grid. For each grid row the i-th
                // item of the bound list is read, and the row is selected if any input trl has the
                // same Name and a Parser.Schema equal to the item's Schema.
                if (trls[0] is TableTrl || trls[0] is MQTableTrl)
                {
                    ChartsVisibility = EChartsVisibility.Tables_Indexes;
                    gridviewTables.ClearSelection();
                    int selectionCount = 0;
                    for (int i = 0; i < gridviewTables.RowCount; i++)
                    {
                        CaptureSpaceTableObject tempObj = ((System.Collections.Generic.List<CaptureSpaceTableObject>)gridviewTables.DataSource)[i];
                        if (trls.Exists(t => t.Name == tempObj.Name && t.Parser.Schema == tempObj.Schema))
                        {
                            gridviewTables.SelectRow(i);
                            selectionCount++;
                            // Stops at 17 matches. With 20 matching tables, only the first 17 in
                            // row order are selected and the remaining rows are not checked.
                            if (selectionCount == 17)
                                break;
                        }
                    }
                }
                else if (trls[0] is IndexTrl)
                {
                    ChartsVisibility = EChartsVisibility.Tables_Indexes;
                    // The index tab is selected after the setter's own UpdateUI has already run.
                    // The final UpdateUI call below is what moves the range control to IXChart.
                    tabcontrolMain.SelectedTabPage = pageIndexes;
                    gridviewIndexes.ClearSelection();

                    int selectionCount = 0;
                    for (int i = 0; i < gridviewIndexes.RowCount; i++)
                    {
                        CaptureSpaceIndexObject tempObj = ((System.Collections.Generic.List<CaptureSpaceIndexObject>)gridviewIndexes.DataSource)[i];
                        if (trls.Exists(t => t.Name == tempObj.Name && t.Parser.Schema == tempObj.Schema))
                        {
                            gridviewIndexes.SelectRow(i);
                            selectionCount++;
                            if (selectionCount == 17)
                                break;
                        }
                    }

                }

            }

            // Runs even when trls is null, and runs after any tab switch, so the range client
            // reflects the tab that is now selected.
            UpdateUI();
        }


        /// <summary>
        /// Applies the Tablespace layout as defaults and then overrides it for the other modes, so
        /// each call sets the whole layout without depending on the previous mode.
        /// </summary>
        private void UpdateUI()
        {
            // Tables_Indexes is shown as "Tables, Indexes"; names without underscores, such as
            // Tablespace, are shown unchanged.
            dropDownChartsVisibility.Text = ChartsVisibility.ToString().Replace("_", ", ");

            rangeControlUsedData.Client = TSChart;

            splitContainerGraph.Panel2Collapsed = false;
            splitMain.SplitterDistance = 448;
            splitMain.Panel2Collapsed = false;

            panelTSprediction.Visible = true;

            // Here the range control follows the visible tab: TBChart by default, IXChart when
            // pageIndexes is selected. splitContainerGraph's second panel is collapsed, the
            // prediction panel is hidden, and the splitter moves from 448 to 140.
            if (ChartsVisibility == EChartsVisibility.Tables_Indexes)
            {

                rangeControlUsedData.Client = TBChart;
                if (tabcontrolMain.SelectedTabPage == pageIndexes)
                {
                    rangeControlUsedData.Client = IXChart;
                }
                splitContainerGraph.Panel2Collapsed = true;
                splitMain.SplitterDistance = 140;
                panelTSprediction.Visible = false;
            }
            // None keeps the Tablespace defaults set above, including TSChart as the range client,
            // and only collapses splitMain's second panel.
            if (ChartsVisibility == EChartsVisibility.None)
            {
                splitMain.Panel2Collapsed = true;
            }
        }

        #region Rendering Controls
        /// <summary>
        /// UpdateUI sets splitMain's SplitterDistance and Panel2Collapsed on every call, so values
        /// set elsewhere are overwritten on the next mode change.
        /// </summary>
        private System.Windows.Forms.SplitContainer splitMain;
        private DevExpress.XtraTab.XtraTabControl tabcontrolMain;
        private DevExpress.XtraTab.XtraTabPage pageTables;
        private DevExpress.XtraGrid.GridControl gridTables;
        private DevExpress.XtraGrid.Views.Grid.GridView gridviewTables;
        private DevExpress.XtraGrid.Columns.GridColumn colTabSchema;
        private DevExpress.XtraGrid.Columns.GridColumn colTabName;
        private System.Windows.Forms.ContextMenuStrip menustripTableGrid;
        private System.Windows.Forms.ToolStripMenuItem mitmRunstats;
        private System.Windows.Forms.ToolStripMenuItem mitmAlter;
        private DevExpress.XtraTab.XtraTabPage pageIndexes;
        private DevExpress.XtraEditors.SplitterControl splitterControl3;
        private DevExpress.XtraGrid.GridControl gridIndexes;
        private DevExpress.XtraGrid.Views.Grid.GridView gridviewIndexes;
        private DevExpress.XtraGrid.Columns.GridColumn colIxSchema;
        private DevExpress.XtraGrid.Columns.GridColumn colIxName;
        private DevExpress.XtraEditors.SplitterControl splitterControl2;
        private DevExpress.XtraEditors.PanelControl panelGridTables;
        private System.ComponentModel.IContainer components;
        private DevExpress.Utils.ImageCollection imageStatus;
        private DevExpress.XtraGrid.GridControl gridTablespaces;
        private DevExpress.XtraGrid.Views.Grid.GridView gridviewTablespaces;
        private DevExpress.XtraGrid.Columns.GridColumn colTSName;
        private DevExpress.XtraGrid.Columns.GridColumn colTSPageSize;
        private DevExpress.XtraEditors.PanelControl panelGridIndexes;
        private System.Windows.Forms.ToolStripMenuItem mitmReorg;
        private System.Windows.Forms.ContextMenuStrip menustripIndexGrid;
        private System.Windows.Forms.ToolStripMenuItem mitmRunstatsIndex;
        private System.Windows.Forms.ToolStripMenuItem mitmReorgIndex;
        private System.Windows.Forms.ToolStripMenuItem mitmAlterIndex;
        private System.Windows.Forms.ContextMenuStrip menustripTSGrid;
        private System.Windows.Forms.ToolStripMenuItem mitmRunstatsTS;
        private System.Windows.Forms.ToolStripMenuItem mitmReorgTS;
        private System.Windows.Forms.ToolStripMenuItem mitmAlterTS;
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
        private System.Windows.Forms.ToolStripMenuItem mitmSpaceCalcTS;
        private DevExpress.XtraEditors.PanelControl panelStatus;
        private DevExpress.XtraEditors.SimpleButton btnAbortThread;
        private DevExpress.XtraEditors.MarqueeProgressBarControl progbarMain;
        private DevExpress.XtraEditors.LabelControl lblStatus;
        private DevExpress.XtraGrid.Columns.GridColumn colTSMember;
        private DevExpress.XtraGrid.Columns.GridColumn colIxPartition;
        private DevExpress.XtraGrid.Columns.GridColumn colTabPartition;
        private DevExpress.XtraGrid.Columns.GridColumn colTabDataPartitionId;
        private DevExpress.XtraGrid.Columns.GridColumn colIxTabSchema;
        private DevExpress.XtraGrid.Columns.GridColumn colIxTabName;
        private DevExpress.XtraGrid.Columns.GridColumn DataPartitionId;
        private DevExpress.XtraGrid.Columns.GridColumn colTSHistCount;
        private Quest.Toad.Controls.ToadSpinEdit edtTsZoomPercent;
        private System.Windows.Forms.Label lblType;
        private DevExpress.XtraEditors.ComboBoxEdit cmbTsChartStyle;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private Quest.Toad.Controls.ToadSpinEdit edtTbZoomPercent;
        private System.Windows.Forms.Label label4;
        private DevExpress.XtraEditors.ComboBoxEdit cmbTbChartStyle;
        private DevExpress.XtraEditors.PanelControl panelTbGrowthChart;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private DevExpress.XtraEditors.PanelControl panelControl3;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private DevExpress.XtraEditors.ComboBoxEdit cmbIxChartStyle;
        private DevExpress.XtraEditors.PanelControl panelIxGrowthChart;
        private System.Windows.Forms.Label labelTimeUnit;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxTsTimeUnit;
        private DevExpress.XtraGrid.Columns.GridColumn colTSType;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxTsMetric;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxTbMetric;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxTbTimeUnit;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxIxMetric;
        private System.Windows.Forms.Label label6;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxIxTimeUnit;
        private System.Windows.Forms.Label label11;
        private DevExpress.XtraEditors.ComboBoxEdit cmbIndexChartStyle;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem mitmCaptureHistoryTS;
        private System.Windows.Forms.ToolStripMenuItem mitmCaptureHistoryTB;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem mitmCaptureSpaceIX;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private CheckEdit chkTSShowPrediction;
        private LabelControl lblTSPredictionLimit;
        private ComboBoxEdit cmbTSPredictionLimit;
        private TextEdit txtTSPredictionLimit;
        private LabelControl lblTSMB;
        private System.Windows.Forms.Panel panelTSPredictionLimit;

        private CheckEdit chkTBShowPrediction;
        private PanelControl panelTBPredictionLimit;
        private TextEdit txtTBPredictionLimit;
        private LabelControl lblTBMB;
        private ComboBoxEdit cmbTBPredictionLimit;
        private LabelControl lblTBPredictionLimit;

        private CheckEdit chkIXShowPrediction;
        private PanelControl panelIXPredictionLimit;
        private TextEdit txtIXPredictionLimit;
        private LabelControl lblIXMB;
        private ComboBoxEdit cmbIXPredictionLimit;
        private LabelControl lblIXPredictionLimit;
        /// <summary>
        /// Private, unlike TBChart and IXChart; UpdateUI makes it the default client of
        /// rangeControlUsedData.
        /// </summary>
        private ChartControl TSChart;
        private SplitContainer splitContainerGraph;
        /// <summary>
        /// UpdateUI reassigns its Client on every call, to TSChart, TBChart or IXChart depending on
        /// the mode and tab.
        /// </summary>
        private RangeControl rangeControlUsedData;
        private PopupContainerEdit popupContainerEdit1;
        private Label label3;
        private PopupContainerControl popupContainerControl1;
        private TablespacesList tablespacesList1;
        /// <summary>
        /// UpdateUI rewrites its Text from ChartsVisibility each time.
        /// </summary>
        private DropDownButton dropDownChartsVisibility;
        private PopupMenu popupMenuChartsVisibility;
        private BarManager barManager1;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private BarButtonItem barButtonItemTStablesIndexes;
        private BarButtonItem barButtonItemTablespace;
        private BarButtonItem barButtonItemTablesIndexes;
        private Label lblChartsVisibility;
        /// <summary>
        /// Visible only outside Tables_Indexes mode; UpdateUI sets it visible first and then hides
        /// it in that mode.
        /// </summary>
        private System.Windows.Forms.Panel panelTSprediction;
        private CheckEdit chkLinearRegression;
        private SimpleButton simpleButtonResetRange;
        private LabelControl lblErrorMessageTB;
        private LabelControl lblErrorMessageIX;
        /// <summary>
        /// One error label per chart family, matching the TB, IX and TS naming of the charts.
        /// </summary>
        private LabelControl lblErrorMessageTS;
        private Panel panel2;
        private Panel panel1;
        private Panel panel3;
   
        #endregion
    }
}
