/*
 * Displays the connected client applications held in a DataSet3: a top grid of clients, and tabs
 * beneath it with general, lock, statement, unit-of-work and SQL detail rows for the focused
 * client. Data comes from a ShowClientApplicationsTrl assigned through the Trl property. Its
 * Updated event and each assignment push a fresh DataSet3 through CurrDataSet into SetUpGrids,
 * which rebinds every grid and restores the previously focused agent. A one-second WinForms timer
 * compares the time of the last fetch with the interval in the spin edit. When the interval has
 * passed, RefreshView builds a new Trl. Static action handlers reach the control through
 * UIActionEntry, and the SQL tab's toolbar and context menu send the selected statements to the
 * optimizer or a new editor.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

using Quest.Toad;
using Quest.Toad.ActionManagement;
using Quest.Toad.Controls;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2.Trl.LUWDatabase;
using Quest.Toad.Db;
using Quest.Toad.Grid;
using Quest.Toad.ObjView;
using Quest.Toad.Trl;
using Quest.Toad.UI.Ob;
using Quest.Toad.Util;
using Quest.Toad.Notification;

using DevExpress.XtraBars;
using SqlDocument = Quest.Toad.Gui.SqlDocument;

namespace Quest.Toad.DB2.Dov {
  /// <summary>
  /// A view control and action-manager host; the properties at the end of the class supply the
  /// invocation point, popup menu and Trl objects that the action framework queries.
  /// </summary>
  public sealed class ClientApplicationsViewControl : BaseObjectViewControl, IExtendedSimpleExtensible {

    #region Private Vars
    private DataView dataViewDetails;
    private DataSet3 dataSet31;
    private TabControl tabControl1;
    private TabPage tabGeneral;
    private TabPage tabLocks;
    private TabPage tabStmts;
    private TabPage tabUOW;
    private DevExpress.XtraGrid.GridControl gridControlGeneral;
    private DevExpress.XtraGrid.Views.Grid.GridView gridViewGeneral;
    private DevExpress.XtraGrid.GridControl gridControlLocks;
    private DevExpress.XtraGrid.Views.Grid.GridView gridViewLocks;
    private DevExpress.XtraGrid.Views.Grid.GridView gridViewStmts;
    private DevExpress.XtraGrid.GridControl gridControlUOW;
    private DevExpress.XtraGrid.Views.Grid.GridView gridViewUOW;
    private DataView dataViewGeneral;
    private DataView dataViewLocks;
    private DataView dataViewStmts;
    private DataView dataViewUOW;
    private DevExpress.XtraGrid.GridControl gridControlStmts;
    private DevExpress.XtraGrid.Columns.GridColumn colAGENT_ID1;
    private DevExpress.XtraGrid.Columns.GridColumn colCommAddress;
    private DevExpress.XtraGrid.Columns.GridColumn colLogSpace;
    private DevExpress.XtraGrid.Columns.GridColumn colRowsRead;
    private DevExpress.XtraGrid.Columns.GridColumn colRowsWritten;
    private DevExpress.XtraGrid.Columns.GridColumn colDirectReads;
    private DevExpress.XtraGrid.Columns.GridColumn colDirectWrites;
    private DevExpress.XtraGrid.Columns.GridColumn colSorts;
    private DevExpress.XtraGrid.Columns.GridColumn colSortTime;
    private DevExpress.XtraGrid.Columns.GridColumn colAGENT_ID2;
    private DevExpress.XtraGrid.Columns.GridColumn colCommitStmts;
    private DevExpress.XtraGrid.Columns.GridColumn colRollbackStmts;
    private DevExpress.XtraGrid.Columns.GridColumn colDynamicStmts;
    private DevExpress.XtraGrid.Columns.GridColumn colStaticStmts;
    private DevExpress.XtraGrid.Columns.GridColumn colFailedStmts;
    private DevExpress.XtraGrid.Columns.GridColumn colSelectStmts;
    private DevExpress.XtraGrid.Columns.GridColumn colDDLStmts;
    private DevExpress.XtraGrid.Columns.GridColumn colUIDStmts;
    private DevExpress.XtraGrid.Columns.GridColumn colAGENT_ID3;
    private DevExpress.XtraGrid.Columns.GridColumn colUOWComStatus;
    private DevExpress.XtraGrid.Columns.GridColumn colUOWStart;
    private DevExpress.XtraGrid.Columns.GridColumn colUOWStop;
    private DevExpress.XtraGrid.Columns.GridColumn colPreviousUOWStop;
    private DevExpress.XtraGrid.Columns.GridColumn colAGENT_ID4;
    private DevExpress.XtraGrid.Columns.GridColumn colLockWaits;
    private DevExpress.XtraGrid.Columns.GridColumn colLockWaitTime;
    private DevExpress.XtraGrid.Columns.GridColumn colLockEscals;
    private DevExpress.XtraGrid.Columns.GridColumn colXLockEscals;
    private DevExpress.XtraGrid.Columns.GridColumn colDeadlocks;
    private IContainer components;
    private DevExpress.XtraBars.BarManager SQLBarManager;
    private DevExpress.XtraBars.BarDockControl barDockControlTop;
    private DevExpress.XtraBars.BarDockControl barDockControlBottom;
    private DevExpress.XtraBars.BarDockControl barDockControlLeft;
    private DevExpress.XtraBars.BarDockControl barDockControlRight;
    private DevExpress.XtraBars.Bar SQLBar;
    private DevExpress.XtraBars.PopupMenu SQLPopupMenu;
    private readonly BarButtonItem SQLOptimizerButton;
    private readonly BarButtonItem OpenInEditorButton;
    #endregion

    #region Properties/Accessors
    private Quest.Toad.Db.IConnection conn;
    private TabPage tabSQL;
    private DevExpress.XtraGrid.GridControl gridControlSQL;
    private DataView dataViewSQL;
    private DevExpress.XtraGrid.Views.Grid.GridView gridViewSQL;
    private DevExpress.XtraGrid.Columns.GridColumn colSQLStmt;
    private DevExpress.XtraGrid.Columns.GridColumn colSQLAgent_ID;
    private DevExpress.XtraEditors.SplitContainerControl splitContainerControl;
    private DevExpress.XtraEditors.PanelControl refreshPanel;
    private DevExpress.XtraEditors.LabelControl lblRefreshInterval;
    private DevExpress.XtraEditors.LabelControl lblRefreshTime;
    private System.Windows.Forms.Timer refreshTimer;
    private ToadGridControl gridClients;
    /// <summary>
    /// Seconds between automatic refreshes; refreshTimer_Tick adds it to refreshTime, and any value
    /// of zero or less stops the timer.
    /// </summary>
    private int refreshInterval = 30;
    private Quest.Toad.DB2.Trl.LUWDatabase.ShowClientApplicationsTrl trl;
    /// <summary>
    /// Guards RefreshView so that only one refresh runs at a time; a caller that cannot take it at
    /// once skips its refresh instead of waiting.
    /// </summary>
    private readonly object refreshSync = new object();
    /// <summary>
    /// Serialises swaps of the trl field in the Trl setter.
    /// </summary>
    private readonly object trlSync = new object();
    /// <summary>
    /// Local time of the last data fetch; the timer measures the refresh interval from here.
    /// </summary>
    private DateTime refreshTime;
    private Quest.Toad.Controls.ToadSpinEdit edtRefreshInterval;
    private DevExpress.XtraGrid.Columns.GridColumn colSQLOperation;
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
    /// <summary>
    /// AGENT_ID of the focused client row, kept as text so that SetUpGrids can refocus the same
    /// client after the grids are rebound.
    /// </summary>
    private string focusedAgent = string.Empty;

    /// <summary>
    /// Clears the rows of the outgoing dataset before replacing it, then rebinds all grids to the
    /// new one; the old object is not reused afterwards.
    /// </summary>
    private DataSet3 CurrDataSet {
      set {
        dataSet31.Clear();
        dataSet31 = value;
        SetUpGrids();
      }
    }

    /// <summary>
    /// Swapping the Trl moves the Updated subscription to the new object, so only one source can
    /// push data into this view at a time.
    /// </summary>
    public Quest.Toad.DB2.Trl.LUWDatabase.ShowClientApplicationsTrl Trl {
      get { return trl; }
      set {
        lock (trlSync) {
          if (trl != value) {
            if (trl != null) {
              trl.Updated -= new EventHandler(TrlUpdated);
            }
            // When the new Trl equals the old one, as on a refresh of the same source, it takes
            // over the existing ApplicationMonitor rather than starting with its own.
            if (trl != null && value != null && trl.Equals(value)) {
              value.ApplicationMonitor = trl.ApplicationMonitor;
            }
            DataSet3 currData = null;
            trl = value;
            conn = null;
            if (trl != null) {
              trl.Updated += new EventHandler(TrlUpdated);
              conn = trl.Connection;
              currData = trl.Data as DataSet3;
            }
            // If the new Trl has no data yet, the timer stays off; TrlUpdated switches it back on
            // once data arrives.
            if (trl != null && currData != null) {
              refreshTime = DateTime.Now;
              lblRefreshTime.Text = Global.GetString("Data fetched at: ") + refreshTime.ToLocalTime().ToString();
              CurrDataSet = currData;
              refreshTimer.Enabled = refreshInterval > 0;
            } else {
              refreshTimer.Enabled = false;
            }
          }
        }
      }
    }

    /// <summary>
    /// Fires while the Trl is loading too, so it returns early while Processing is set and acts
    /// only on a finished update.
    /// </summary>
    private void TrlUpdated(object sender, EventArgs e) {
      if (trl != null && trl.Processing) {
        return;
      }
      DataSet3 currData = null;
      if (trl != null && (currData = trl.Data as DataSet3) != null) {
        refreshTime = DateTime.Now;
        lblRefreshTime.Text = Global.GetString("Data fetched at: ") +
                              refreshTime.ToLocalTime().ToString();
        CurrDataSet = currData;
        // Monitor switches are refreshed only here, not in the Trl setter, so the labels change
        // only after an Updated event.
        SetFormMonitorSwitches(trl.MonitorSwitches);
        refreshTimer.Enabled = refreshInterval > 0;
      } else {
        refreshTimer.Enabled = false;
      }
    }

    public DateTime RefreshTime {
      get { return refreshTime; }
      set { refreshTime = value; }
    }

    public int RefreshInterval {
      get { return refreshInterval; }
    }
    #endregion

    #region Constructors
    public ClientApplicationsViewControl() {
      InitializeComponent();

      // The designer runs the constructor too, so grid setup, styling and the SQL menu are built
      // only at run time.
      if (!Global.InDesignMode) {
        edtRefreshInterval.Text = refreshInterval.ToString();
        gridClients.GridControl.ForceInitialize();
        gridControlGeneral.ForceInitialize();
        gridControlLocks.ForceInitialize();
        gridControlUOW.ForceInitialize();
        gridControlStmts.ForceInitialize();
        gridControlSQL.ForceInitialize();
        GridSettings settings = GridSettings.Instance;
        GridStyleSchemeManager.ApplyStyle(settings.StyleScheme, gridViewGeneral);
        GridStyleSchemeManager.ApplyStyle(settings.StyleScheme, gridViewLocks);
        GridStyleSchemeManager.ApplyStyle(settings.StyleScheme, gridViewStmts);
        GridStyleSchemeManager.ApplyStyle(settings.StyleScheme, gridViewUOW);
        GridStyleSchemeManager.ApplyStyle(settings.StyleScheme, gridViewSQL);
        gridClients.GridView.FocusedRowChanged +=
          new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(GridClientView_FocusedRowChanged);

        /* SQL Context Menu */
        SQLBarManager.Images = Global.ImageList;
        // Both buttons are created here in code rather than in InitializeComponent, and the same
        // items are added to the SQL toolbar and to the grid's context menu, so enabling or
        // disabling one affects both places.
        SQLOptimizerButton = new BarButtonItem(SQLBarManager, Global.GetString("Send to &SQL Optimizer..."), (int)Actions.ActionType.SQLOptimizer);
        SQLOptimizerButton.Hint = Global.GetString("Launch SQL Optimizer for selected statements...");
        SQLOptimizerButton.Category = SQLBarManager.Categories["SQL"];
        SQLOptimizerButton.ItemClick += new ItemClickEventHandler(SQLOptimizerButton_ItemClick);
        OpenInEditorButton = new BarButtonItem(SQLBarManager, Global.GetString("&Open in SQL Editor"), (int)Actions.ActionType.SendToSqlWindow);
        OpenInEditorButton.Hint = Global.GetString("Open selected statements in SQL Editor");
        OpenInEditorButton.Category = SQLBarManager.Categories["SQL"];
        OpenInEditorButton.ItemClick += new ItemClickEventHandler(OpenInEditorButton_ItemClick);

        BarItem[] barItemCollection = new BarItem[] { SQLOptimizerButton, OpenInEditorButton };

        SQLBar.AddItems(barItemCollection);
        SQLPopupMenu.AddItems(barItemCollection);

        // Attaches the popup menu to the SQL grid only; SQLBarManager_QueryShowPopupMenu decides
        // for each click whether it opens.
        SQLBarManager.SetPopupContextMenu(gridControlSQL, SQLPopupMenu);
        /* End SQL Context Menu */
      }
    }
    #endregion

    #region Destructors
    protected override void Dispose(bool disposing) {
      if (disposing) {
        // Unhooks the focus handler before disposal, because a late FocusedRowChanged event would
        // reach a disposed control.
        if (gridClients.GridView != null) {
          gridClients.GridView.FocusedRowChanged -=
            new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(GridClientView_FocusedRowChanged);
        }
        // Assigning null through the setter detaches TrlUpdated from the Trl and stops the refresh
        // timer.
        this.Trl = null;
        if (components != null) {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }
    #endregion

    #region Windows Form Designer generated code
    /// <summary>
    /// Lays out a vertical split with the client grid and refresh panel on top and the detail tabs
    /// with the SQL bar docked below; the timer is given a 1000 ms tick here, and the refresh
    /// interval is applied in its Tick handler.
    /// </summary>
    private void InitializeComponent() {
      components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClientApplicationsViewControl));
      this.splitContainerControl = new DevExpress.XtraEditors.SplitContainerControl();
      this.gridClients = new Quest.Toad.Grid.ToadGridControl();
      this.dataSet31 = new Quest.Toad.DB2.Dov.DataSet3();
      this.refreshPanel = new DevExpress.XtraEditors.PanelControl();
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
      this.tabControl1 = new System.Windows.Forms.TabControl();
      this.tabGeneral = new System.Windows.Forms.TabPage();
      this.gridControlGeneral = new DevExpress.XtraGrid.GridControl();
      this.dataViewGeneral = new System.Data.DataView();
      this.gridViewGeneral = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.colAGENT_ID1 = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colCommAddress = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colLogSpace = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colRowsRead = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colRowsWritten = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colDirectReads = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colDirectWrites = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colSorts = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colSortTime = new DevExpress.XtraGrid.Columns.GridColumn();
      this.tabLocks = new System.Windows.Forms.TabPage();
      this.gridControlLocks = new DevExpress.XtraGrid.GridControl();
      this.dataViewLocks = new System.Data.DataView();
      this.gridViewLocks = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.colAGENT_ID4 = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colLockWaits = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colLockWaitTime = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colLockEscals = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colXLockEscals = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colDeadlocks = new DevExpress.XtraGrid.Columns.GridColumn();
      this.tabStmts = new System.Windows.Forms.TabPage();
      this.gridControlStmts = new DevExpress.XtraGrid.GridControl();
      this.dataViewStmts = new System.Data.DataView();
      this.gridViewStmts = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.colAGENT_ID2 = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colCommitStmts = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colRollbackStmts = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colDynamicStmts = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colStaticStmts = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colFailedStmts = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colSelectStmts = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colDDLStmts = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colUIDStmts = new DevExpress.XtraGrid.Columns.GridColumn();
      this.tabUOW = new System.Windows.Forms.TabPage();
      this.gridControlUOW = new DevExpress.XtraGrid.GridControl();
      this.dataViewUOW = new System.Data.DataView();
      this.gridViewUOW = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.colAGENT_ID3 = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colUOWComStatus = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colUOWStart = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colUOWStop = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colPreviousUOWStop = new DevExpress.XtraGrid.Columns.GridColumn();
      this.tabSQL = new System.Windows.Forms.TabPage();
      this.gridControlSQL = new DevExpress.XtraGrid.GridControl();
      this.dataViewSQL = new System.Data.DataView();
      this.gridViewSQL = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.colSQLAgent_ID = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colSQLOperation = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colSQLStmt = new DevExpress.XtraGrid.Columns.GridColumn();
      this.dataViewDetails = new System.Data.DataView();
      this.refreshTimer = new System.Windows.Forms.Timer(this.components);
      this.SQLBarManager = new DevExpress.XtraBars.BarManager(this.components);
      this.SQLBar = new DevExpress.XtraBars.Bar();
      this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
      this.SQLPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
      ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).BeginInit();
      this.splitContainerControl.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dataSet31)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.refreshPanel)).BeginInit();
      this.refreshPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.edtRefreshInterval.Properties)).BeginInit();
      this.tabControl1.SuspendLayout();
      this.tabGeneral.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gridControlGeneral)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataViewGeneral)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridViewGeneral)).BeginInit();
      this.tabLocks.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gridControlLocks)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataViewLocks)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridViewLocks)).BeginInit();
      this.tabStmts.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gridControlStmts)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataViewStmts)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridViewStmts)).BeginInit();
      this.tabUOW.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gridControlUOW)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataViewUOW)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridViewUOW)).BeginInit();
      this.tabSQL.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gridControlSQL)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataViewSQL)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridViewSQL)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataViewDetails)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.SQLBarManager)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.SQLPopupMenu)).BeginInit();
      this.SuspendLayout();
      // 
      // splitContainerControl
      // 
      resources.ApplyResources(this.splitContainerControl, "splitContainerControl");
      this.splitContainerControl.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.None;
      this.helpTopicProvider.SetHelpFile(this.splitContainerControl, "");
      this.helpTopicProvider.SetHelpTopic(this.splitContainerControl, "");
      this.splitContainerControl.Horizontal = false;
      this.splitContainerControl.Name = "splitContainerControl";
      this.splitContainerControl.Panel1.Controls.Add(this.gridClients);
      this.splitContainerControl.Panel1.Controls.Add(this.refreshPanel);
      resources.ApplyResources(this.splitContainerControl.Panel1, "splitContainerControl.Panel1");
      this.splitContainerControl.Panel2.Controls.Add(this.tabControl1);
      this.splitContainerControl.Panel2.Controls.Add(this.barDockControlLeft);
      this.splitContainerControl.Panel2.Controls.Add(this.barDockControlRight);
      this.splitContainerControl.Panel2.Controls.Add(this.barDockControlBottom);
      this.splitContainerControl.Panel2.Controls.Add(this.barDockControlTop);
      resources.ApplyResources(this.splitContainerControl.Panel2, "splitContainerControl.Panel2");
      this.splitContainerControl.SplitterPosition = 422;
      // 
      // gridClients
      // 
      this.gridClients.AllowCardView = false;
      this.gridClients.AllowDeleteRow = false;
      this.gridClients.AllowInsertRow = false;
      this.gridClients.AllowOpenInReportDesigner = true;
      this.gridClients.AllowSendToLocalStorage = true;
      this.gridClients.AllowSendToVisualization = true;
      this.gridClients.AllowTransformAndCleanse = true;
      resources.ApplyResources(this.gridClients, "gridClients");
      this.gridClients.AutoBestFit = Quest.Toad.Grid.SettingOverride.Yes;
      this.gridClients.AutoPopulateColumns = false;
      this.gridClients.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
      this.gridClients.ColumnAutoWidth = false;
      this.gridClients.CommandResult = null;
      this.gridClients.ConfirmationRowDeletion = true;
      this.gridClients.DataSource = this.dataSet31;
      this.gridClients.Editable = false;
      this.helpTopicProvider.SetHelpFile(this.gridClients, "");
      this.helpTopicProvider.SetHelpTopic(this.gridClients, "");
      this.gridClients.IsProfilingMenuItemVisible = false;
      this.gridClients.IsPublishingMenuItemVisible = false;
      this.gridClients.IsToadDimensionalItemVisible = false;
      this.gridClients.Name = "gridClients";
      this.gridClients.ShowContextMenu = false;
      this.gridClients.ShowNavigatorPanelEditButtons = true;
      this.gridClients.UseEmbeddedNavigator = false;
      // 
      // dataSet31
      // 
      this.dataSet31.DataSetName = "DataSet3";
      this.dataSet31.Locale = new System.Globalization.CultureInfo("en-US");
      this.dataSet31.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
      // 
      // refreshPanel
      // 
      resources.ApplyResources(this.refreshPanel, "refreshPanel");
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
      this.helpTopicProvider.SetHelpFile(this.refreshPanel, "");
      this.helpTopicProvider.SetHelpTopic(this.refreshPanel, "");
      this.refreshPanel.Name = "refreshPanel";
      // 
      // lblUOWOnOff
      // 
      this.lblUOWOnOff.Appearance.ForeColor = System.Drawing.Color.Red;
      this.lblUOWOnOff.Appearance.Options.UseForeColor = true;
      resources.ApplyResources(this.lblUOWOnOff, "lblUOWOnOff");
      this.helpTopicProvider.SetHelpFile(this.lblUOWOnOff, "");
      this.helpTopicProvider.SetHelpTopic(this.lblUOWOnOff, "");
      this.lblUOWOnOff.Name = "lblUOWOnOff";
      // 
      // lblTSOnOff
      // 
      this.lblTSOnOff.Appearance.ForeColor = System.Drawing.Color.Red;
      this.lblTSOnOff.Appearance.Options.UseForeColor = true;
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
      this.lblStmtOnOff.Appearance.ForeColor = System.Drawing.Color.Red;
      this.lblStmtOnOff.Appearance.Options.UseForeColor = true;
      resources.ApplyResources(this.lblStmtOnOff, "lblStmtOnOff");
      this.helpTopicProvider.SetHelpFile(this.lblStmtOnOff, "");
      this.helpTopicProvider.SetHelpTopic(this.lblStmtOnOff, "");
      this.lblStmtOnOff.Name = "lblStmtOnOff";
      // 
      // lblSortOnOff
      // 
      this.lblSortOnOff.Appearance.ForeColor = System.Drawing.Color.Red;
      this.lblSortOnOff.Appearance.Options.UseForeColor = true;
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
      this.lblLockOnOff.Appearance.ForeColor = System.Drawing.Color.Red;
      this.lblLockOnOff.Appearance.Options.UseForeColor = true;
      resources.ApplyResources(this.lblLockOnOff, "lblLockOnOff");
      this.helpTopicProvider.SetHelpFile(this.lblLockOnOff, "");
      this.helpTopicProvider.SetHelpTopic(this.lblLockOnOff, "");
      this.lblLockOnOff.Name = "lblLockOnOff";
      // 
      // lblBPOnOff
      // 
      this.lblBPOnOff.Appearance.ForeColor = System.Drawing.Color.Red;
      this.lblBPOnOff.Appearance.Options.UseForeColor = true;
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
      this.edtRefreshInterval.EditValueChanged += new System.EventHandler(this.edtRefreshInterval_EditValueChanged);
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
      // tabControl1
      // 
      this.tabControl1.Controls.Add(this.tabGeneral);
      this.tabControl1.Controls.Add(this.tabLocks);
      this.tabControl1.Controls.Add(this.tabStmts);
      this.tabControl1.Controls.Add(this.tabUOW);
      this.tabControl1.Controls.Add(this.tabSQL);
      resources.ApplyResources(this.tabControl1, "tabControl1");
      this.helpTopicProvider.SetHelpFile(this.tabControl1, "");
      this.helpTopicProvider.SetHelpTopic(this.tabControl1, "");
      this.tabControl1.Name = "tabControl1";
      this.tabControl1.SelectedIndex = 0;
      this.toolTip.SetToolTip(this.tabControl1, resources.GetString("tabControl1.ToolTip"));
      this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
      // 
      // tabGeneral
      // 
      this.tabGeneral.Controls.Add(this.gridControlGeneral);
      this.helpTopicProvider.SetHelpFile(this.tabGeneral, "");
      this.helpTopicProvider.SetHelpTopic(this.tabGeneral, "");
      resources.ApplyResources(this.tabGeneral, "tabGeneral");
      this.tabGeneral.Name = "tabGeneral";
      this.toolTip.SetToolTip(this.tabGeneral, resources.GetString("tabGeneral.ToolTip"));
      this.tabGeneral.UseVisualStyleBackColor = true;
      // 
      // gridControlGeneral
      // 
      this.gridControlGeneral.DataSource = this.dataViewGeneral;
      resources.ApplyResources(this.gridControlGeneral, "gridControlGeneral");
      this.helpTopicProvider.SetHelpFile(this.gridControlGeneral, "");
      this.helpTopicProvider.SetHelpTopic(this.gridControlGeneral, "");
      this.gridControlGeneral.MainView = this.gridViewGeneral;
      this.gridControlGeneral.Name = "gridControlGeneral";
      this.gridControlGeneral.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewGeneral});
      // 
      // dataViewGeneral
      // 
      this.dataViewGeneral.AllowEdit = false;
      this.dataViewGeneral.Table = this.dataSet31.General;
      // 
      // gridViewGeneral
      // 
      this.gridViewGeneral.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colAGENT_ID1,
            this.colCommAddress,
            this.colLogSpace,
            this.colRowsRead,
            this.colRowsWritten,
            this.colDirectReads,
            this.colDirectWrites,
            this.colSorts,
            this.colSortTime});
      this.gridViewGeneral.GridControl = this.gridControlGeneral;
      this.gridViewGeneral.Name = "gridViewGeneral";
      this.gridViewGeneral.OptionsBehavior.AutoPopulateColumns = false;
      this.gridViewGeneral.OptionsView.ColumnAutoWidth = false;
      // 
      // colAGENT_ID1
      // 
      resources.ApplyResources(this.colAGENT_ID1, "colAGENT_ID1");
      this.colAGENT_ID1.FieldName = "AGENT_ID";
      this.colAGENT_ID1.Name = "colAGENT_ID1";
      // 
      // colCommAddress
      // 
      resources.ApplyResources(this.colCommAddress, "colCommAddress");
      this.colCommAddress.FieldName = "Comm Address";
      this.colCommAddress.Name = "colCommAddress";
      // 
      // colLogSpace
      // 
      resources.ApplyResources(this.colLogSpace, "colLogSpace");
      this.colLogSpace.FieldName = "Log Space";
      this.colLogSpace.Name = "colLogSpace";
      // 
      // colRowsRead
      // 
      resources.ApplyResources(this.colRowsRead, "colRowsRead");
      this.colRowsRead.FieldName = "Rows Read";
      this.colRowsRead.Name = "colRowsRead";
      // 
      // colRowsWritten
      // 
      resources.ApplyResources(this.colRowsWritten, "colRowsWritten");
      this.colRowsWritten.FieldName = "Rows Written";
      this.colRowsWritten.Name = "colRowsWritten";
      // 
      // colDirectReads
      // 
      resources.ApplyResources(this.colDirectReads, "colDirectReads");
      this.colDirectReads.FieldName = "Direct Reads";
      this.colDirectReads.Name = "colDirectReads";
      // 
      // colDirectWrites
      // 
      resources.ApplyResources(this.colDirectWrites, "colDirectWrites");
      this.colDirectWrites.FieldName = "Direct Writes";
      this.colDirectWrites.Name = "colDirectWrites";
      // 
      // colSorts
      // 
      resources.ApplyResources(this.colSorts, "colSorts");
      this.colSorts.FieldName = "Sorts";
      this.colSorts.Name = "colSorts";
      // 
      // colSortTime
      // 
      resources.ApplyResources(this.colSortTime, "colSortTime");
      this.colSortTime.FieldName = "Sort Time";
      this.colSortTime.Name = "colSortTime";
      // 
      // tabLocks
      // 
      this.tabLocks.Controls.Add(this.gridControlLocks);
      this.helpTopicProvider.SetHelpFile(this.tabLocks, "");
      this.helpTopicProvider.SetHelpTopic(this.tabLocks, "");
      resources.ApplyResources(this.tabLocks, "tabLocks");
      this.tabLocks.Name = "tabLocks";
      this.toolTip.SetToolTip(this.tabLocks, resources.GetString("tabLocks.ToolTip"));
      this.tabLocks.UseVisualStyleBackColor = true;
      // 
      // gridControlLocks
      // 
      this.gridControlLocks.DataSource = this.dataViewLocks;
      resources.ApplyResources(this.gridControlLocks, "gridControlLocks");
      this.helpTopicProvider.SetHelpFile(this.gridControlLocks, "");
      this.helpTopicProvider.SetHelpTopic(this.gridControlLocks, "");
      this.gridControlLocks.MainView = this.gridViewLocks;
      this.gridControlLocks.Name = "gridControlLocks";
      this.gridControlLocks.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewLocks});
      // 
      // dataViewLocks
      // 
      this.dataViewLocks.AllowEdit = false;
      this.dataViewLocks.Table = this.dataSet31.Locks;
      // 
      // gridViewLocks
      // 
      this.gridViewLocks.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colAGENT_ID4,
            this.colLockWaits,
            this.colLockWaitTime,
            this.colLockEscals,
            this.colXLockEscals,
            this.colDeadlocks});
      this.gridViewLocks.GridControl = this.gridControlLocks;
      this.gridViewLocks.Name = "gridViewLocks";
      this.gridViewLocks.OptionsBehavior.AutoPopulateColumns = false;
      this.gridViewLocks.OptionsView.ColumnAutoWidth = false;
      // 
      // colAGENT_ID4
      // 
      resources.ApplyResources(this.colAGENT_ID4, "colAGENT_ID4");
      this.colAGENT_ID4.FieldName = "AGENT_ID";
      this.colAGENT_ID4.Name = "colAGENT_ID4";
      // 
      // colLockWaits
      // 
      resources.ApplyResources(this.colLockWaits, "colLockWaits");
      this.colLockWaits.FieldName = "Lock Waits";
      this.colLockWaits.Name = "colLockWaits";
      // 
      // colLockWaitTime
      // 
      resources.ApplyResources(this.colLockWaitTime, "colLockWaitTime");
      this.colLockWaitTime.FieldName = "Lock Wait Time";
      this.colLockWaitTime.Name = "colLockWaitTime";
      // 
      // colLockEscals
      // 
      resources.ApplyResources(this.colLockEscals, "colLockEscals");
      this.colLockEscals.FieldName = "Lock Escals";
      this.colLockEscals.Name = "colLockEscals";
      // 
      // colXLockEscals
      // 
      resources.ApplyResources(this.colXLockEscals, "colXLockEscals");
      this.colXLockEscals.FieldName = "X Lock Escals";
      this.colXLockEscals.Name = "colXLockEscals";
      // 
      // colDeadlocks
      // 
      resources.ApplyResources(this.colDeadlocks, "colDeadlocks");
      this.colDeadlocks.FieldName = "Deadlocks";
      this.colDeadlocks.Name = "colDeadlocks";
      // 
      // tabStmts
      // 
      this.tabStmts.Controls.Add(this.gridControlStmts);
      this.helpTopicProvider.SetHelpFile(this.tabStmts, "");
      this.helpTopicProvider.SetHelpTopic(this.tabStmts, "");
      resources.ApplyResources(this.tabStmts, "tabStmts");
      this.tabStmts.Name = "tabStmts";
      this.toolTip.SetToolTip(this.tabStmts, resources.GetString("tabStmts.ToolTip"));
      this.tabStmts.UseVisualStyleBackColor = true;
      // 
      // gridControlStmts
      // 
      this.gridControlStmts.DataSource = this.dataViewStmts;
      resources.ApplyResources(this.gridControlStmts, "gridControlStmts");
      this.helpTopicProvider.SetHelpFile(this.gridControlStmts, "");
      this.helpTopicProvider.SetHelpTopic(this.gridControlStmts, "");
      this.gridControlStmts.MainView = this.gridViewStmts;
      this.gridControlStmts.Name = "gridControlStmts";
      this.gridControlStmts.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewStmts});
      // 
      // dataViewStmts
      // 
      this.dataViewStmts.AllowEdit = false;
      this.dataViewStmts.Table = this.dataSet31.Stmts;
      // 
      // gridViewStmts
      // 
      this.gridViewStmts.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colAGENT_ID2,
            this.colCommitStmts,
            this.colRollbackStmts,
            this.colDynamicStmts,
            this.colStaticStmts,
            this.colFailedStmts,
            this.colSelectStmts,
            this.colDDLStmts,
            this.colUIDStmts});
      this.gridViewStmts.GridControl = this.gridControlStmts;
      this.gridViewStmts.Name = "gridViewStmts";
      this.gridViewStmts.OptionsBehavior.AutoPopulateColumns = false;
      this.gridViewStmts.OptionsView.ColumnAutoWidth = false;
      // 
      // colAGENT_ID2
      // 
      resources.ApplyResources(this.colAGENT_ID2, "colAGENT_ID2");
      this.colAGENT_ID2.FieldName = "AGENT_ID";
      this.colAGENT_ID2.Name = "colAGENT_ID2";
      // 
      // colCommitStmts
      // 
      resources.ApplyResources(this.colCommitStmts, "colCommitStmts");
      this.colCommitStmts.FieldName = "Commit Stmts";
      this.colCommitStmts.Name = "colCommitStmts";
      // 
      // colRollbackStmts
      // 
      resources.ApplyResources(this.colRollbackStmts, "colRollbackStmts");
      this.colRollbackStmts.FieldName = "Rollback Stmts";
      this.colRollbackStmts.Name = "colRollbackStmts";
      // 
      // colDynamicStmts
      // 
      resources.ApplyResources(this.colDynamicStmts, "colDynamicStmts");
      this.colDynamicStmts.FieldName = "Dynamic Stmts";
      this.colDynamicStmts.Name = "colDynamicStmts";
      // 
      // colStaticStmts
      // 
      resources.ApplyResources(this.colStaticStmts, "colStaticStmts");
      this.colStaticStmts.FieldName = "Static Stmts";
      this.colStaticStmts.Name = "colStaticStmts";
      // 
      // colFailedStmts
      // 
      resources.ApplyResources(this.colFailedStmts, "colFailedStmts");
      this.colFailedStmts.FieldName = "Failed Stmts";
      this.colFailedStmts.Name = "colFailedStmts";
      // 
      // colSelectStmts
      // 
      resources.ApplyResources(this.colSelectStmts, "colSelectStmts");
      this.colSelectStmts.FieldName = "Select Stmts";
      this.colSelectStmts.Name = "colSelectStmts";
      // 
      // colDDLStmts
      // 
      resources.ApplyResources(this.colDDLStmts, "colDDLStmts");
      this.colDDLStmts.FieldName = "DDL Stmts";
      this.colDDLStmts.Name = "colDDLStmts";
      // 
      // colUIDStmts
      // 
      resources.ApplyResources(this.colUIDStmts, "colUIDStmts");
      this.colUIDStmts.FieldName = "UID Stmts";
      this.colUIDStmts.Name = "colUIDStmts";
      // 
      // tabUOW
      // 
      this.tabUOW.Controls.Add(this.gridControlUOW);
      this.helpTopicProvider.SetHelpFile(this.tabUOW, "");
      this.helpTopicProvider.SetHelpTopic(this.tabUOW, "");
      resources.ApplyResources(this.tabUOW, "tabUOW");
      this.tabUOW.Name = "tabUOW";
      this.toolTip.SetToolTip(this.tabUOW, resources.GetString("tabUOW.ToolTip"));
      this.tabUOW.UseVisualStyleBackColor = true;
      // 
      // gridControlUOW
      // 
      this.gridControlUOW.DataSource = this.dataViewUOW;
      resources.ApplyResources(this.gridControlUOW, "gridControlUOW");
      this.helpTopicProvider.SetHelpFile(this.gridControlUOW, "");
      this.helpTopicProvider.SetHelpTopic(this.gridControlUOW, "");
      this.gridControlUOW.MainView = this.gridViewUOW;
      this.gridControlUOW.Name = "gridControlUOW";
      this.gridControlUOW.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewUOW});
      // 
      // dataViewUOW
      // 
      this.dataViewUOW.AllowEdit = false;
      this.dataViewUOW.Table = this.dataSet31.UOW;
      // 
      // gridViewUOW
      // 
      this.gridViewUOW.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colAGENT_ID3,
            this.colUOWComStatus,
            this.colUOWStart,
            this.colUOWStop,
            this.colPreviousUOWStop});
      this.gridViewUOW.GridControl = this.gridControlUOW;
      this.gridViewUOW.Name = "gridViewUOW";
      this.gridViewUOW.OptionsBehavior.AutoPopulateColumns = false;
      this.gridViewUOW.OptionsView.ColumnAutoWidth = false;
      // 
      // colAGENT_ID3
      // 
      resources.ApplyResources(this.colAGENT_ID3, "colAGENT_ID3");
      this.colAGENT_ID3.FieldName = "AGENT_ID";
      this.colAGENT_ID3.Name = "colAGENT_ID3";
      // 
      // colUOWComStatus
      // 
      resources.ApplyResources(this.colUOWComStatus, "colUOWComStatus");
      this.colUOWComStatus.FieldName = "UOW Com Status";
      this.colUOWComStatus.Name = "colUOWComStatus";
      // 
      // colUOWStart
      // 
      resources.ApplyResources(this.colUOWStart, "colUOWStart");
      this.colUOWStart.FieldName = "UOW Start";
      this.colUOWStart.Name = "colUOWStart";
      // 
      // colUOWStop
      // 
      resources.ApplyResources(this.colUOWStop, "colUOWStop");
      this.colUOWStop.FieldName = "UOW Stop";
      this.colUOWStop.Name = "colUOWStop";
      // 
      // colPreviousUOWStop
      // 
      resources.ApplyResources(this.colPreviousUOWStop, "colPreviousUOWStop");
      this.colPreviousUOWStop.FieldName = "Previous UOW Stop";
      this.colPreviousUOWStop.Name = "colPreviousUOWStop";
      // 
      // tabSQL
      // 
      this.tabSQL.Controls.Add(this.gridControlSQL);
      this.helpTopicProvider.SetHelpFile(this.tabSQL, "");
      this.helpTopicProvider.SetHelpTopic(this.tabSQL, "");
      resources.ApplyResources(this.tabSQL, "tabSQL");
      this.tabSQL.Name = "tabSQL";
      this.toolTip.SetToolTip(this.tabSQL, resources.GetString("tabSQL.ToolTip"));
      this.tabSQL.UseVisualStyleBackColor = true;
      // 
      // gridControlSQL
      // 
      this.gridControlSQL.DataSource = this.dataViewSQL;
      resources.ApplyResources(this.gridControlSQL, "gridControlSQL");
      this.helpTopicProvider.SetHelpFile(this.gridControlSQL, "");
      this.helpTopicProvider.SetHelpTopic(this.gridControlSQL, "");
      this.gridControlSQL.MainView = this.gridViewSQL;
      this.gridControlSQL.Name = "gridControlSQL";
      this.gridControlSQL.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewSQL});
      // 
      // dataViewSQL
      // 
      this.dataViewSQL.AllowEdit = false;
      this.dataViewSQL.Table = this.dataSet31.Stmts;
      // 
      // gridViewSQL
      // 
      this.gridViewSQL.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colSQLAgent_ID,
            this.colSQLOperation,
            this.colSQLStmt});
      this.gridViewSQL.GridControl = this.gridControlSQL;
      this.gridViewSQL.Name = "gridViewSQL";
      this.gridViewSQL.OptionsBehavior.AutoPopulateColumns = false;
      this.gridViewSQL.OptionsSelection.MultiSelect = true;
      this.gridViewSQL.OptionsView.ColumnAutoWidth = false;
      this.gridViewSQL.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gridViewSQL_SelectionChanged);
      // 
      // colSQLAgent_ID
      // 
      resources.ApplyResources(this.colSQLAgent_ID, "colSQLAgent_ID");
      this.colSQLAgent_ID.FieldName = "AGENT_ID";
      this.colSQLAgent_ID.Name = "colSQLAgent_ID";
      // 
      // colSQLOperation
      // 
      resources.ApplyResources(this.colSQLOperation, "colSQLOperation");
      this.colSQLOperation.FieldName = "Operation";
      this.colSQLOperation.Name = "colSQLOperation";
      // 
      // colSQLStmt
      // 
      resources.ApplyResources(this.colSQLStmt, "colSQLStmt");
      this.colSQLStmt.FieldName = "Statement";
      this.colSQLStmt.Name = "colSQLStmt";
      // 
      // dataViewDetails
      // 
      this.dataViewDetails.Table = this.dataSet31.Details;
      // 
      // refreshTimer
      // 
      this.refreshTimer.Interval = 1000;
      this.refreshTimer.Tick += new System.EventHandler(this.refreshTimer_Tick);
      // 
      // SQLBarManager
      // 
      this.SQLBarManager.AllowCustomization = false;
      this.SQLBarManager.AllowMoveBarOnToolbar = false;
      this.SQLBarManager.AllowQuickCustomization = false;
      this.SQLBarManager.AllowShowToolbarsPopup = false;
      this.SQLBarManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.SQLBar});
      this.SQLBarManager.DockControls.Add(this.barDockControlTop);
      this.SQLBarManager.DockControls.Add(this.barDockControlBottom);
      this.SQLBarManager.DockControls.Add(this.barDockControlLeft);
      this.SQLBarManager.DockControls.Add(this.barDockControlRight);
      this.SQLBarManager.Form = this.splitContainerControl.Panel2;
      this.SQLBarManager.ShowFullMenus = true;
      this.SQLBarManager.QueryShowPopupMenu += new DevExpress.XtraBars.QueryShowPopupMenuEventHandler(this.SQLBarManager_QueryShowPopupMenu);
      // 
      // SQLBar
      // 
      this.SQLBar.BarName = "Application statements";
      this.SQLBar.DockCol = 0;
      this.SQLBar.DockRow = 0;
      this.SQLBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
      this.SQLBar.OptionsBar.AllowQuickCustomization = false;
      this.SQLBar.OptionsBar.DisableClose = true;
      this.SQLBar.OptionsBar.DisableCustomization = true;
      this.SQLBar.OptionsBar.DrawDragBorder = false;
      this.SQLBar.OptionsBar.UseWholeRow = true;
      resources.ApplyResources(this.SQLBar, "SQLBar");
      this.SQLBar.Visible = false;
      // 
      // barDockControlTop
      // 
      this.barDockControlTop.CausesValidation = false;
      resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
      this.helpTopicProvider.SetHelpFile(this.barDockControlTop, "");
      this.helpTopicProvider.SetHelpTopic(this.barDockControlTop, "");
      this.barDockControlTop.Manager = this.SQLBarManager;
      // 
      // barDockControlBottom
      // 
      this.barDockControlBottom.CausesValidation = false;
      resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
      this.helpTopicProvider.SetHelpFile(this.barDockControlBottom, "");
      this.helpTopicProvider.SetHelpTopic(this.barDockControlBottom, "");
      this.barDockControlBottom.Manager = this.SQLBarManager;
      // 
      // barDockControlLeft
      // 
      this.barDockControlLeft.CausesValidation = false;
      resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
      this.helpTopicProvider.SetHelpFile(this.barDockControlLeft, "");
      this.helpTopicProvider.SetHelpTopic(this.barDockControlLeft, "");
      this.barDockControlLeft.Manager = this.SQLBarManager;
      // 
      // barDockControlRight
      // 
      this.barDockControlRight.CausesValidation = false;
      resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
      this.helpTopicProvider.SetHelpFile(this.barDockControlRight, "");
      this.helpTopicProvider.SetHelpTopic(this.barDockControlRight, "");
      this.barDockControlRight.Manager = this.SQLBarManager;
      // 
      // SQLPopupMenu
      // 
      this.SQLPopupMenu.Manager = this.SQLBarManager;
      this.SQLPopupMenu.Name = "SQLPopupMenu";
      // 
      // ClientApplicationsViewControl
      // 
      this.Controls.Add(this.splitContainerControl);
      this.helpTopicProvider.SetHelpFile(this, "");
      this.helpTopicProvider.SetHelpTopic(this, "");
      this.Name = "ClientApplicationsViewControl";
      resources.ApplyResources(this, "$this");
      this.VisibleChanged += new System.EventHandler(this.ClientApplicationsViewControl_VisibleChanged);
      ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).EndInit();
      this.splitContainerControl.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.dataSet31)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.refreshPanel)).EndInit();
      this.refreshPanel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.edtRefreshInterval.Properties)).EndInit();
      this.tabControl1.ResumeLayout(false);
      this.tabGeneral.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gridControlGeneral)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataViewGeneral)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridViewGeneral)).EndInit();
      this.tabLocks.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gridControlLocks)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataViewLocks)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridViewLocks)).EndInit();
      this.tabStmts.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gridControlStmts)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataViewStmts)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridViewStmts)).EndInit();
      this.tabUOW.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gridControlUOW)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataViewUOW)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridViewUOW)).EndInit();
      this.tabSQL.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gridControlSQL)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataViewSQL)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridViewSQL)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dataViewDetails)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.SQLBarManager)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.SQLPopupMenu)).EndInit();
      this.ResumeLayout(false);
    }
    #endregion

    #region Winforms Event Handlers
    /// <summary>
    /// A null row, for example a negative handle when no row is focused, leaves the current filters
    /// in place.
    /// </summary>
    private void GridClientView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e) {
      DataRow row = gridClients.GridView.GetDataRow(e.FocusedRowHandle);
      if (row != null) {
        this.focusedAgent = row["AGENT_ID"].ToString();
        // The agent id is quoted as a string literal in the filter; focusing agent 42 gives
        // "AGENT_ID = '42'" on all five detail views.
        this.dataViewGeneral.RowFilter = "AGENT_ID = '" + focusedAgent + "'";
        this.dataViewLocks.RowFilter = "AGENT_ID = '" + focusedAgent + "'";
        this.dataViewStmts.RowFilter = "AGENT_ID = '" + focusedAgent + "'";
        this.dataViewUOW.RowFilter = "AGENT_ID = '" + focusedAgent + "'";
        this.dataViewSQL.RowFilter = "AGENT_ID = '" + focusedAgent + "'";
      }
    }

    /// <summary>
    /// Runs on every data swap: it points each detail view at the matching table of the new
    /// dataset, then rebinds the client grid inside BeginUpdate/EndUpdate so the grid redraws once.
    /// </summary>
    private void SetUpGrids() {
      gridControlGeneral.DataSource = dataViewGeneral;
      gridControlLocks.DataSource = dataViewLocks;
      gridControlStmts.DataSource = dataViewStmts;
      gridControlUOW.DataSource = dataViewUOW;
      gridControlSQL.DataSource = dataViewSQL;
      dataViewGeneral.Table = dataSet31.General;
      dataViewLocks.Table = dataSet31.Locks;
      dataViewStmts.Table = dataSet31.Stmts;
      dataViewUOW.Table = dataSet31.UOW;
      dataViewSQL.Table = dataSet31.SQL;
      gridClients.GridView.BeginUpdate();
      // Rebinding the client grid fires FocusedRowChanged, which overwrites focusedAgent with the
      // first row's id, so the earlier value must be copied first.
      string oldFocusedAgent = focusedAgent; // save agent... this will be lost below and cause crash
      gridClients.GridControl.DataSource = dataSet31;
      gridClients.GridControl.DataMember = "Clients";
      // MoveLast followed by MoveFirst leaves focus on the first row whatever the previous
      // position was, giving a known starting point for the search below.
      gridClients.GridView.MoveLast();
      gridClients.GridView.MoveFirst();
      // restore client from table
      if (!string.IsNullOrEmpty(oldFocusedAgent)) {
        // The position in the Clients table is used as the grid row handle; if agent 7 sits third
        // in the table, index 2 is selected and focused.
        int index = 0;
        foreach (DataRow row in dataSet31.Clients) {
          if (row["AGENT_ID"].ToString().Equals(oldFocusedAgent)) {
            // A match at position 0 is already focused by MoveFirst, so nothing changes.
            if (index == 0) {
              break;
            }
            gridClients.GridView.UnselectRow(0);
            gridClients.GridView.SelectRow(index); /* will raise RowChanged event */
            gridClients.GridView.FocusedRowHandle = index;
            break;
          }
          index++;
        }
      }
      gridClients.GridView.EndUpdate();
      // The SQL rows may have changed with the new data, so the state of the SQL buttons is
      // checked again.
      gridViewSQL_SelectionChanged(null, null);
    }
    #endregion

    #region Menu Event Handlers
    /// <summary>
    /// Static action handler: it gathers the AGENT_ID of each selected client row that parses as an
    /// unsigned integer and passes them to ApplicationMonitor.ForceApplication in a single call.
    /// </summary>
    public static void ForceApplication(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
      UIActionEntry entry = UIActionEntry.GetUIActionEntry(e.Item);
      ClientApplicationsViewControl clientAppsViewCtl = entry.Instance as ClientApplicationsViewControl;

      if (clientAppsViewCtl != null) {
        bool agentSelected = false;
        List<uint> appHandleCollection = new List<uint>();
        foreach (int rowId in clientAppsViewCtl.gridClients.GridView.GetSelectedRows()) {
          uint agentId = 0;
          System.Data.DataRowView dataRow = clientAppsViewCtl.gridClients.GridView.GetRow(rowId) as System.Data.DataRowView;
          // Ids that do not parse are skipped without error; selected ids "17", "x" and "23"
          // produce the array [17, 23].
          if (UInt32.TryParse(dataRow.Row["AGENT_ID"].ToString(), out agentId)) {
            agentSelected = true;
            appHandleCollection.Add(agentId);
          }
        }
        // With no parsable id, neither the monitor nor the notification manager is called.
        if (agentSelected) {
          clientAppsViewCtl.trl.ApplicationMonitor.ForceApplication(appHandleCollection.ToArray());
          /* Notify DB Object Alert Manager */
          ShowClientApplicationsTrl trl = clientAppsViewCtl.trl;
          if (trl != null) {
            // After forcing, an alert goes out to the notification manager with the DBMaintenance
            // activity for this Trl.
            NotificationManager.DBObjectAlert(sender, trl, Quest.Toad.Notification.ObjectActivity.DBMaintenance, null);
          }
        }
      }
    }

    /* Refresh Data */
    public static void Refresh(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
      UIActionEntry entry = UIActionEntry.GetUIActionEntry(e.Item);
      ClientApplicationsViewControl clientAppsViewCtl = entry.Instance as ClientApplicationsViewControl;

      if (clientAppsViewCtl != null) {
        RefreshView(clientAppsViewCtl);
      }
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// A null dictionary leaves all labels as they are; a key that is missing leaves only its own
    /// label unchanged.
    /// </summary>
    private void SetFormMonitorSwitches(Dictionary<string, bool> monSw) {
      if (monSw == null) {
        return;
      }
      bool bpValue;
      if (monSw.TryGetValue("dft_mon_bufpool", out bpValue)) {
        MonitorSwitchOnOff(lblBPOnOff, bpValue);
      }
      bool lockValue;
      if (monSw.TryGetValue("dft_mon_lock", out lockValue)) {
        MonitorSwitchOnOff(lblLockOnOff, lockValue);
      }
      bool sortValue;
      if (monSw.TryGetValue("dft_mon_sort", out sortValue)) {
        MonitorSwitchOnOff(lblSortOnOff, sortValue);
      }
      bool stmtValue;
      if (monSw.TryGetValue("dft_mon_stmt", out stmtValue)) {
        MonitorSwitchOnOff(lblStmtOnOff, stmtValue);
      }
      bool tsValue;
      if (monSw.TryGetValue("dft_mon_timestamp", out tsValue)) {
        MonitorSwitchOnOff(lblTSOnOff, tsValue);
      }
      bool uowValue;
      if (monSw.TryGetValue("dft_mon_uow", out uowValue)) {
        MonitorSwitchOnOff(lblUOWOnOff, uowValue);
      }
    }

    /// <summary>
    /// Green On and red Off; the designer starts every on/off label in red.
    /// </summary>
    private void MonitorSwitchOnOff(DevExpress.XtraEditors.LabelControl label, bool on) {
      if (on) {
        label.Text = GlobalString.On;
        label.ForeColor = Color.Green;
      } else {
        label.Text = GlobalString.Off;
        label.ForeColor = Color.Red;
      }
    }

    /// <summary>
    /// Builds a new Trl from the same Trl text and connection after invalidating the cached data,
    /// then assigns it through the setter so that the Updated subscription and the
    /// ApplicationMonitor are carried over.
    /// </summary>
    private static void RefreshView(ClientApplicationsViewControl control) {
      // TryEnter does not block, so a timer tick or menu click during a running refresh returns at
      // once.
      if (!Monitor.TryEnter(control.refreshSync)) {
        return;
      }
      try {
        Quest.Toad.DB2.Trl.LUWDatabase.ShowClientApplicationsTrl trl = control.Trl;
        if (trl != null) {
          trl.InvalidateCache();
          control.Trl = new Quest.Toad.DB2.Trl.LUWDatabase.ShowClientApplicationsTrl(trl.Parser.Trl,
                                                                                      trl.Connection);
        }
      } finally {
        Monitor.Exit(control.refreshSync);
      }
    }
    #endregion

    #region Control Event Handlers
    /// <summary>
    /// Empty text keeps the current interval, but text that fails to parse makes TryParse return 0,
    /// which switches the timer off.
    /// </summary>
    private void edtRefreshInterval_EditValueChanged(object sender, EventArgs e) {
      int newSecs = this.refreshInterval;
      if (!string.IsNullOrEmpty(edtRefreshInterval.Text)) {
        Int32.TryParse(edtRefreshInterval.Text, out newSecs);
      }
      this.refreshInterval = newSecs;
      // The timer is not started while the Trl is still loading; TrlUpdated restarts it when
      // loading ends.
      refreshTimer.Enabled = trl != null && !trl.Processing && refreshInterval > 0;
    }

    /// <summary>
    /// Runs every second but refreshes only once the interval has elapsed: with a fetch at 10:00:00
    /// and 30 seconds, the first tick at or after 10:00:30 triggers RefreshView.
    /// </summary>
    private void refreshTimer_Tick(object sender, EventArgs e) {
      if (Global.IsVisible(this)) {
        if (trl != null && refreshInterval > 0) {
          DateTime now = DateTime.Now;
          DateTime refreshAt = refreshTime.AddSeconds(refreshInterval);
          if (DateTime.Compare(now, refreshAt) >= 0) {
            RefreshView(this);
          }
        }
      } else {
        // A hidden view stops its own timer; ClientApplicationsViewControl_VisibleChanged starts
        // it again when the view is shown.
        refreshTimer.Enabled = false;
      }
    }

    private void ClientApplicationsViewControl_VisibleChanged(object sender, EventArgs e) {
      if (Global.IsVisible(this)) {
        refreshTimer.Enabled = (trl != null) && !trl.Processing && refreshInterval > 0;
      } else {
        refreshTimer.Enabled = false;
      }
    }

    private void tabControl1_SelectedIndexChanged(object sender, EventArgs e) {
      // The SQL toolbar is shown only while the SQL tab is selected.
      SQLBar.Visible = tabControl1.SelectedTab == tabSQL;
      gridViewSQL_SelectionChanged(null, null);
    }

    /// <summary>
    /// Also called directly with null arguments, which it never reads; both buttons are enabled
    /// only when the SQL view has visible rows and at least one row is selected.
    /// </summary>
    private void gridViewSQL_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e) {
      bool enabled = false;
      if (dataViewSQL != null && dataViewSQL.Count > 0 && gridViewSQL.SelectedRowsCount > 0) {
        enabled = true;
      }
      SQLOptimizerButton.Enabled = OpenInEditorButton.Enabled = enabled;
      // An open context menu is closed once its items become disabled, so that no dead menu stays
      // on screen.
      if (!enabled && SQLPopupMenu.Opened) {
        SQLBarManager.CloseMenus();
      }
    }

    /// <summary>
    /// Joins the non-empty Statement values of the selected rows, each followed by the configured
    /// terminator and a newline; with terminator ";" the statements "A" and "B" become "A;\nB;\n".
    /// </summary>
    private void SQLOptimizerButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
      int[] rowIndexes = gridViewSQL.GetSelectedRows();
      if (rowIndexes.Length >= 1) {
        string statements = string.Empty;
        string statement;
        string terminator = DB2Settings.Instance.StatementTerminator + Environment.NewLine;
        foreach (int index in rowIndexes) {
          DataRowView view = gridViewSQL.GetRow(index) as DataRowView;
          if (view != null) {
            statement = view["Statement"].ToString();
            if (!string.IsNullOrEmpty(statement)) {
              statements += statement + terminator;
            }
          }
        }
        // If every selected statement is empty, the optimizer is not launched.
        if (!string.IsNullOrEmpty(statements)) {
          SQLOptimizer.SQLOptimizer.LaunchDB2UDBOptimizerWStmt(statements, string.Empty);
        }
      }
    }

    /// <summary>
    /// Builds the same text as the optimizer action but adds a blank line after each terminator,
    /// then sends it to a newly created SQL document.
    /// </summary>
    private void OpenInEditorButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
      int[] rowIndexes = gridViewSQL.GetSelectedRows();
      if (rowIndexes.Length >= 1) {
        string statements = string.Empty;
        string statement;
        string terminator = DB2Settings.Instance.StatementTerminator + Environment.NewLine + Environment.NewLine;
        foreach (int index in rowIndexes) {
          DataRowView view = gridViewSQL.GetRow(index) as DataRowView;
          if (view != null) {
            statement = view["Statement"].ToString();
            if (!string.IsNullOrEmpty(statement)) {
              statements += statement + terminator;
            }
          }
        }
        if (!string.IsNullOrEmpty(statements)) {
          SqlDocument.NewSqlDocument().ReceiveSql(statements);
        }
      }
    }

    private void SQLBarManager_QueryShowPopupMenu(object sender, DevExpress.XtraBars.QueryShowPopupMenuEventArgs e) {
      // The menu is allowed only on the SQL tab with a selection; it is then cancelled for clicks
      // on a grid element that is neither a row nor a row cell, such as a column header.
      if (sender is BarManager && sender == SQLBarManager && tabControl1.SelectedTab == tabSQL && gridViewSQL.SelectedRowsCount > 0) {
        DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hitInfo = gridViewSQL.CalcHitInfo(gridControlSQL.PointToClient(e.Position));
        e.Cancel = (hitInfo.HitTest != DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest.None &&
                    (!hitInfo.InRow && !hitInfo.InRowCell));
      } else {
        e.Cancel = true;
      }
    }
    #endregion

    #region Action Manager Interfaces
    /// <summary>
    /// No toolbar or bar manager is exposed to the action framework; the client grid's own popup
    /// menu is offered instead.
    /// </summary>
    public Bar Toolbar {
      get { return null; }
    }

    public PopupMenu PopupMenu {
      get { return gridClients.PopupMenu; }
    }

    public DevExpress.XtraBars.BarManager BarManager {
      get { return null; }
    }

    public string InvocationPoint {
      get { return "DB2.APPLICATIONS"; }
    }

    public string ModuleName {
      get { return "DatabaseBrowser"; }
    }

    /// <summary>
    /// Always reports one selected object, whatever the number of grid rows selected.
    /// </summary>
    public int GetSelCount() {
      return 1;
    }

    /// <summary>
    /// Returns a one-element array holding the current Trl, which is null when none is set.
    /// </summary>
    public Quest.Toad.Trl.ITrl[] GetDataTrls() {
      return new Quest.Toad.Trl.ITrl[] { trl };
    }

    public Control MainControl {
      get { return this; }
    }

    /// <summary>
    /// Copies the current Trl through a parser with its Extra part cleared and builds a new Trl on
    /// the same connection.
    /// </summary>
    public Quest.Toad.Trl.ITrl GetContextTrl() {
      Quest.Toad.Trl.TrlParser parser = new Quest.Toad.Trl.TrlParser(trl);
      parser.Extra = null;
      Quest.Toad.Trl.ITrl contextTrl = Quest.Toad.Trl.TrlScheme.CreateTrl(parser.Trl, trl.Connection);
      return contextTrl;
    }

    #endregion
  }
}
