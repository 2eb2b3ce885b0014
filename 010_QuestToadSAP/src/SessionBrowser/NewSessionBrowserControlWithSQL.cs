/*
 * A Windows Forms user control that shows four charts above a collapsible bottom panel. The panel
 * has three tabs: a read-only details grid, an SQL editor with its own toolbar, and a query plan
 * view. The Connection setter hands the connection to the editor. The plan is computed only when
 * its tab is selected, from the editor text against SelectedDatabase, or "master" when that is
 * unset. The toolbar buttons pass the editor text either to a new editor document or to the
 * optimizer launcher. Charts 3 and 4 start hidden, and AddChartData and RefreshCharts fan out to
 * all four charts.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quest.Toad.ExplainPlan;
using Quest.Toad.ExceptionHandling;
using Quest.Toad.ConnectionEditor;
using Quest.Toad.Db;
using DevExpress.XtraTab;
using Quest.Toad.Util;
using NJFLib.Reflection;
using Quest.Toad.SAP.SQLOptimizer;
using Quest.Toad.UserControls;
using DevExpress.XtraBars;

namespace Quest.Toad.SAP.SessionBrowser {
	public class NewSessionBrowserControlWithSQL : Quest.Toad.Controls.BaseUserImageListControl {
		private Connection _connection;
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraTab.XtraTabControl detailsTabControl;
		private DevExpress.XtraTab.XtraTabPage detailsTab;
		private DevExpress.XtraGrid.GridControl _mainGrid;
		private DevExpress.XtraGrid.Views.Grid.GridView _mainView;
		private DevExpress.XtraTab.XtraTabPage sqlTab;
		private DevExpress.XtraTab.XtraTabPage queryPlanTab;
		private Quest.Toad.ExplainPlan.ExplainPlanControl explainPlanControl1;
		private DevExpress.XtraBars.BarManager barManager1;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private DevExpress.XtraLayout.LayoutControl layoutControl1;
		private ChartWithCombo chartWithCombo4;
		private ChartWithCombo chartWithCombo3;
		private ChartWithCombo chartWithCombo2;
		private ChartWithCombo chartWithCombo1;
		private DevExpress.XtraLayout.LayoutControlGroup chartLayoutGroup;
		private DevExpress.XtraLayout.LayoutControlItem ChartControl1;
		private DevExpress.XtraLayout.LayoutControlItem ChartControl2;
		private DevExpress.XtraLayout.LayoutControlItem ChartControl3;
		private DevExpress.XtraLayout.LayoutControlItem ChartControl4;
		private NJFLib.Controls.CollapsibleSplitter collapsibleSplitter1;
		private DevExpress.XtraBars.BarButtonItem barButtonItem1;
		private DevExpress.XtraBars.BarButtonItem barButtonItem2;
		private Quest.Toad.Editor.EditorControl editorControl1;
		private DevExpress.XtraBars.StandaloneBarDockControl standaloneBarDockControl1;
		private DevExpress.XtraBars.Bar bar1;
		private DevExpress.XtraBars.Bar bar2;
		#region Constructors and Destructor

		public NewSessionBrowserControlWithSQL() {
			InitializeComponent();
		}

		#endregion

		#region Exposed Properties

		public Quest.Toad.Db.Connection Connection {
			get { return _connection; }
			set {
				// The editor gets the same object cast to IConnection, while the query plan tab
				// later reads it back through the Connection property.
				editorControl1.Connection = (IConnection)value;
				_connection = value;
			}
		}

		/// <summary>
		/// Redraws all four charts in order, including any whose layout item is hidden.
		/// </summary>
		public void RefreshCharts() {
			ChartCombo1.RefreshChart();
			ChartCombo2.RefreshChart();
			ChartCombo3.RefreshChart();
			ChartCombo4.RefreshChart();
		}

		public DevExpress.XtraGrid.GridControl MainGrid {
			get { return _mainGrid; }
		}

		public DevExpress.XtraGrid.Views.Grid.GridView MainView {
			get { return _mainView; }
		}

		public Quest.Toad.Editor.EditorControl EditControl {
			get { return editorControl1; }
		}

		public ExplainPlanControl ExplainPlanControl {
			get { return explainPlanControl1; }
		}

		public ChartWithCombo ChartCombo1 { get {
				return chartWithCombo1;
			}
		}

		public ChartWithCombo ChartCombo2 {
			get {
				return chartWithCombo2;
			}
		}

		public ChartWithCombo ChartCombo3 {
			get {
				return chartWithCombo3;
			}
		}

		public ChartWithCombo ChartCombo4 {
			get {
				return chartWithCombo4;
			}
		}

		public DevExpress.XtraLayout.LayoutControl LayoutControl {
			get {
				return layoutControl1;
			}
		}

		/// <summary>
		/// The same ChartData instance goes to every chart, hidden or not.
		/// </summary>
		public void AddChartData(ChartData value) {
			ChartCombo1.AddChartData(value);
			ChartCombo2.AddChartData(value);
			ChartCombo3.AddChartData(value);
			ChartCombo4.AddChartData(value);
		}
				
		/// <summary>
		/// Only removes the layout item from view; the chart still receives AddChartData and
		/// RefreshChart calls.
		/// </summary>
		public void HideChart1() {
			layoutControl1.HideItem(this.ChartControl1);
		}

		public void HideChart2() {
			layoutControl1.HideItem(this.ChartControl2);
		}
		public void HideChart3() {
			layoutControl1.HideItem(this.ChartControl3);
		}
		public void HideChart4() {
			layoutControl1.HideItem(this.ChartControl4);
		}

		/// <summary>
		/// Database name for the query plan; a null or empty value falls back to "master" in the
		/// tab handler.
		/// </summary>
		public string SelectedDatabase { get; set; }
		#endregion

		#region Event Handlers

		/// <summary>
		/// Every switch onto the query plan tab re-runs Explain with the current editor text, so
		/// the plan always reflects the latest SQL. An empty editor leaves the previous plan shown.
		/// </summary>
		private void detailsTabControl_SelectedPageChanged(object sender, TabPageChangedEventArgs e) {
			string database = "master";
			if (!String.IsNullOrEmpty(SelectedDatabase)) {
				database = SelectedDatabase;
			}

			//if tab is queryplan tab and there is SQL text entered, update query plan
			if (((object)e.Page).Equals((object)queryPlanTab) && !String.IsNullOrEmpty(editorControl1.Editor.Text)) {
				this.explainPlanControl1.Explain(Connection, editorControl1.Editor.Text, database, null);
			}
		}

		/// <summary>
		/// Opens a new editor document holding a copy of the current text; nothing happens when the
		/// editor is empty.
		/// </summary>
		private void barButtonItem1_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
			//open SQL in editor
			if (!String.IsNullOrEmpty(editorControl1.Editor.Text)) {
				Quest.Toad.Editor.EditorForm form = new Quest.Toad.Editor.EditorForm();
				form.ReceiveSql(editorControl1.Editor.Text);
				Global.MainForm.AddDocument(form);
			}
		}

		private void barButtonItem2_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
			//Send SQL to Sybase Optimizer
			if (!String.IsNullOrEmpty(editorControl1.Editor.Text)) {
				// Takes the database from the editor's own SelectedDatabase, not this control's
				// property, and always passes "dbo" as the schema.
				SQLOptimizer.SQLOptimizer.LaunchSybaseOptimizerWStmt_1(editorControl1.Editor.Text, editorControl1.SelectedDatabase, "dbo");
			}
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			// Components are released only on an explicit dispose, not from a finalizer path.
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// bar1 is docked into standaloneBarDockControl1, so the toolbar sits inside the SQL tab
		/// rather than on the control's edges. The splitter collapses detailsTabControl.
		/// ChartControl3 and ChartControl4 go into HiddenItems, so only charts 1 and 2 are laid out
		/// at first.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.detailsTabControl = new DevExpress.XtraTab.XtraTabControl();
			this.detailsTab = new DevExpress.XtraTab.XtraTabPage();
			this._mainGrid = new DevExpress.XtraGrid.GridControl();
			this._mainView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.sqlTab = new DevExpress.XtraTab.XtraTabPage();
			this.editorControl1 = new Quest.Toad.Editor.EditorControl();
			this.standaloneBarDockControl1 = new DevExpress.XtraBars.StandaloneBarDockControl();
			this.queryPlanTab = new DevExpress.XtraTab.XtraTabPage();
			this.explainPlanControl1 = new Quest.Toad.ExplainPlan.ExplainPlanControl();
			this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
			this.bar1 = new DevExpress.XtraBars.Bar();
			this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.collapsibleSplitter1 = new NJFLib.Controls.CollapsibleSplitter();
			this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
			this.chartWithCombo4 = new ChartWithCombo();
			this.chartWithCombo3 = new ChartWithCombo();
			this.chartWithCombo2 = new ChartWithCombo();
			this.chartWithCombo1 = new ChartWithCombo();
			this.chartLayoutGroup = new DevExpress.XtraLayout.LayoutControlGroup();
			this.ChartControl1 = new DevExpress.XtraLayout.LayoutControlItem();
			this.ChartControl2 = new DevExpress.XtraLayout.LayoutControlItem();
			this.ChartControl3 = new DevExpress.XtraLayout.LayoutControlItem();
			this.ChartControl4 = new DevExpress.XtraLayout.LayoutControlItem();
			this.bar2 = new DevExpress.XtraBars.Bar();
			((System.ComponentModel.ISupportInitialize)(this.detailsTabControl)).BeginInit();
			this.detailsTabControl.SuspendLayout();
			this.detailsTab.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._mainGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._mainView)).BeginInit();
			this.sqlTab.SuspendLayout();
			this.queryPlanTab.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
			this.layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.chartLayoutGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ChartControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ChartControl2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ChartControl3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ChartControl4)).BeginInit();
			this.SuspendLayout();
			// 
			// detailsTabControl
			// 
			this.detailsTabControl.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.globalImageListManager.SetGlobalImages(this.detailsTabControl, null);
			this.helpTopicProvider.SetHelpFile(this.detailsTabControl, "");
			this.helpTopicProvider.SetHelpTopic(this.detailsTabControl, "");
			this.detailsTabControl.Location = new System.Drawing.Point(0, 456);
			this.detailsTabControl.Name = "detailsTabControl";
			this.detailsTabControl.SelectedTabPage = this.detailsTab;
			this.detailsTabControl.Size = new System.Drawing.Size(1054, 178);
			this.detailsTabControl.TabIndex = 8;
			this.detailsTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.detailsTab,
            this.sqlTab,
            this.queryPlanTab});
			this.detailsTabControl.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.detailsTabControl_SelectedPageChanged);
			// 
			// detailsTab
			// 
			this.detailsTab.Controls.Add(this._mainGrid);
			this.helpTopicProvider.SetHelpFile(this.detailsTab, "");
			this.helpTopicProvider.SetHelpTopic(this.detailsTab, "");
			this.detailsTab.Name = "detailsTab";
			this.detailsTab.Size = new System.Drawing.Size(1048, 151);
			this.detailsTab.Text = "Details";
			// 
			// _mainGrid
			// 
			this._mainGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpTopicProvider.SetHelpFile(this._mainGrid, "");
			this.helpTopicProvider.SetHelpTopic(this._mainGrid, "");
			this._mainGrid.Location = new System.Drawing.Point(0, 0);
			this._mainGrid.MainView = this._mainView;
			this._mainGrid.Name = "_mainGrid";
			this._mainGrid.Size = new System.Drawing.Size(1048, 151);
			this._mainGrid.TabIndex = 9;
			this._mainGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this._mainView});
			// 
			// _mainView
			// 
			this.globalImageListManager.SetGlobalImages(this._mainView, null);
			this._mainView.GridControl = this._mainGrid;
			this._mainView.Name = "_mainView";
			this._mainView.OptionsBehavior.Editable = false;
			this._mainView.OptionsBehavior.KeepFocusedRowOnUpdate = false;
			this._mainView.OptionsBehavior.ReadOnly = true;
			this._mainView.OptionsSelection.EnableAppearanceFocusedCell = false;
			this._mainView.OptionsView.ColumnAutoWidth = false;
			this._mainView.OptionsView.ShowGroupPanel = false;
			// 
			// sqlTab
			// 
			this.sqlTab.Controls.Add(this.editorControl1);
			this.sqlTab.Controls.Add(this.standaloneBarDockControl1);
			this.helpTopicProvider.SetHelpFile(this.sqlTab, "");
			this.helpTopicProvider.SetHelpTopic(this.sqlTab, "");
			this.sqlTab.Name = "sqlTab";
			this.sqlTab.Size = new System.Drawing.Size(1048, 151);
			this.sqlTab.Text = "SQL Text";
			// 
			// editorControl1
			// 
			this.editorControl1.AllowDrop = true;
			this.editorControl1.AutoList = true;
			this.editorControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.editorControl1.EditorForm = null;
			this.editorControl1.Encoding = null;
			this.helpTopicProvider.SetHelpFile(this.editorControl1, "");
			this.helpTopicProvider.SetHelpTopic(this.editorControl1, "");
			this.editorControl1.HighlightDateRangeLabels = false;
			this.editorControl1.HighPerformanceMode = false;
			this.editorControl1.Location = new System.Drawing.Point(0, 23);
			this.editorControl1.Name = "editorControl1";
			this.editorControl1.ReadOnly = false;
			this.editorControl1.Size = new System.Drawing.Size(1048, 128);
			this.editorControl1.TabIndex = 3;
			// 
			// standaloneBarDockControl1
			// 
			this.standaloneBarDockControl1.CausesValidation = false;
			this.standaloneBarDockControl1.Dock = System.Windows.Forms.DockStyle.Top;
			this.helpTopicProvider.SetHelpFile(this.standaloneBarDockControl1, "");
			this.helpTopicProvider.SetHelpTopic(this.standaloneBarDockControl1, "");
			this.standaloneBarDockControl1.Location = new System.Drawing.Point(0, 0);
			this.standaloneBarDockControl1.Name = "standaloneBarDockControl1";
			this.standaloneBarDockControl1.Size = new System.Drawing.Size(1048, 23);
			this.standaloneBarDockControl1.Text = "standaloneBarDockControl1";
			// 
			// queryPlanTab
			// 
			this.queryPlanTab.Controls.Add(this.explainPlanControl1);
			this.helpTopicProvider.SetHelpFile(this.queryPlanTab, "");
			this.helpTopicProvider.SetHelpTopic(this.queryPlanTab, "");
			this.queryPlanTab.Name = "queryPlanTab";
			this.queryPlanTab.Size = new System.Drawing.Size(1048, 151);
			this.queryPlanTab.Text = "Query Plan";
			// 
			// explainPlanControl1
			// 
			this.explainPlanControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpTopicProvider.SetHelpFile(this.explainPlanControl1, "");
			this.helpTopicProvider.SetHelpTopic(this.explainPlanControl1, "");
			this.explainPlanControl1.Location = new System.Drawing.Point(0, 0);
			this.explainPlanControl1.Name = "explainPlanControl1";
			this.explainPlanControl1.Size = new System.Drawing.Size(1048, 151);
			this.explainPlanControl1.TabIndex = 0;
			// 
			// barManager1
			// 
			this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
			this.barManager1.DockControls.Add(this.barDockControlTop);
			this.barManager1.DockControls.Add(this.barDockControlBottom);
			this.barManager1.DockControls.Add(this.barDockControlLeft);
			this.barManager1.DockControls.Add(this.barDockControlRight);
			this.barManager1.DockControls.Add(this.standaloneBarDockControl1);
			this.barManager1.Form = this;
			this.globalImageListManager.SetGlobalImages(this.barManager1, new string[] {
            "Images"});
			this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItem1,
            this.barButtonItem2});
			this.barManager1.MaxItemId = 4;
			// 
			// bar1
			// 
			this.bar1.BarName = "SQLToolbar";
			this.bar1.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Top;
			this.bar1.DockCol = 0;
			this.bar1.DockRow = 0;
			this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.bar1.FloatLocation = new System.Drawing.Point(153, 635);
			this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem1),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem2)});
			this.bar1.OptionsBar.AllowQuickCustomization = false;
			this.bar1.OptionsBar.AllowRename = true;
			this.bar1.OptionsBar.DisableClose = true;
			this.bar1.OptionsBar.DisableCustomization = true;
			this.bar1.OptionsBar.DrawDragBorder = false;
			this.bar1.OptionsBar.UseWholeRow = true;
			this.bar1.StandaloneBarDockControl = this.standaloneBarDockControl1;
			this.bar1.Text = "SQLToolbar";
			// 
			// barButtonItem1
			// 
			this.barButtonItem1.Caption = "btnEditor";
			this.barButtonItem1.Id = 0;
			this.barButtonItem1.ImageIndex = 278;
            this.barButtonItem1.Hint = "Open in editor";
            this.barButtonItem1.Name = "barButtonItem1";
			this.barButtonItem1.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			this.barButtonItem1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem1_ItemClick);
			// 
			// barButtonItem2
			// 
			this.barButtonItem2.Caption = "btnSQLOptimizer";
            this.barButtonItem2.Hint = "Send to SQL Optimizer";
            this.barButtonItem2.Id = 1;
			this.barButtonItem2.ImageIndex = 121;
			this.barButtonItem2.Name = "barButtonItem2";
			this.barButtonItem2.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem2_ItemClick);
			// 
			// barDockControlTop
			// 
			this.barDockControlTop.CausesValidation = false;
			this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.helpTopicProvider.SetHelpFile(this.barDockControlTop, "");
			this.helpTopicProvider.SetHelpTopic(this.barDockControlTop, "");
			this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
			this.barDockControlTop.Size = new System.Drawing.Size(1054, 0);
			// 
			// barDockControlBottom
			// 
			this.barDockControlBottom.CausesValidation = false;
			this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.helpTopicProvider.SetHelpFile(this.barDockControlBottom, "");
			this.helpTopicProvider.SetHelpTopic(this.barDockControlBottom, "");
			this.barDockControlBottom.Location = new System.Drawing.Point(0, 634);
			this.barDockControlBottom.Size = new System.Drawing.Size(1054, 0);
			// 
			// barDockControlLeft
			// 
			this.barDockControlLeft.CausesValidation = false;
			this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.helpTopicProvider.SetHelpFile(this.barDockControlLeft, "");
			this.helpTopicProvider.SetHelpTopic(this.barDockControlLeft, "");
			this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
			this.barDockControlLeft.Size = new System.Drawing.Size(0, 634);
			// 
			// barDockControlRight
			// 
			this.barDockControlRight.CausesValidation = false;
			this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.helpTopicProvider.SetHelpFile(this.barDockControlRight, "");
			this.helpTopicProvider.SetHelpTopic(this.barDockControlRight, "");
			this.barDockControlRight.Location = new System.Drawing.Point(1054, 0);
			this.barDockControlRight.Size = new System.Drawing.Size(0, 634);
			// 
			// collapsibleSplitter1
			// 
			this.collapsibleSplitter1.AnimationDelay = 20;
			this.collapsibleSplitter1.AnimationStep = 20;
			this.collapsibleSplitter1.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
			this.collapsibleSplitter1.ControlToHide = this.detailsTabControl;
			this.collapsibleSplitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.collapsibleSplitter1.ExpandParentForm = false;
			this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter1, "");
			this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter1, "");
			this.collapsibleSplitter1.HotColor = System.Drawing.Color.Lavender;
			this.collapsibleSplitter1.Location = new System.Drawing.Point(0, 447);
			this.collapsibleSplitter1.Name = "collapsibleSplitter1";
			this.collapsibleSplitter1.TabIndex = 16;
			this.collapsibleSplitter1.TabStop = false;
			this.collapsibleSplitter1.UseAnimations = false;
			this.collapsibleSplitter1.VisualStyle = NJFLib.Controls.VisualStyles.Mozilla;
			// 
			// layoutControl1
			// 
			this.layoutControl1.Controls.Add(this.chartWithCombo4);
			this.layoutControl1.Controls.Add(this.chartWithCombo3);
			this.layoutControl1.Controls.Add(this.chartWithCombo2);
			this.layoutControl1.Controls.Add(this.chartWithCombo1);
			this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.globalImageListManager.SetGlobalImages(this.layoutControl1, null);
			this.helpTopicProvider.SetHelpFile(this.layoutControl1, "");
			this.helpTopicProvider.SetHelpTopic(this.layoutControl1, "");
			this.layoutControl1.HiddenItems.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.ChartControl4,
            this.ChartControl3});
			this.layoutControl1.Location = new System.Drawing.Point(0, 0);
			this.layoutControl1.Name = "layoutControl1";
			this.layoutControl1.Root = this.chartLayoutGroup;
			this.layoutControl1.Size = new System.Drawing.Size(1054, 447);
			this.layoutControl1.TabIndex = 17;
			this.layoutControl1.Text = "layoutControl1";
			// 
			// chartWithCombo4
			// 
			this.helpTopicProvider.SetHelpFile(this.chartWithCombo4, "");
			this.helpTopicProvider.SetHelpTopic(this.chartWithCombo4, "");
			this.chartWithCombo4.Location = new System.Drawing.Point(529, 210);
			this.chartWithCombo4.Name = "chartWithCombo4";
			this.chartWithCombo4.Padding = new System.Windows.Forms.Padding(10);
			this.chartWithCombo4.Size = new System.Drawing.Size(513, 225);
			this.chartWithCombo4.TabIndex = 9;
			this.chartWithCombo4.Title = null;
			// 
			// chartWithCombo3
			// 
			this.helpTopicProvider.SetHelpFile(this.chartWithCombo3, "");
			this.helpTopicProvider.SetHelpTopic(this.chartWithCombo3, "");
			this.chartWithCombo3.Location = new System.Drawing.Point(12, 210);
			this.chartWithCombo3.Name = "chartWithCombo3";
			this.chartWithCombo3.Padding = new System.Windows.Forms.Padding(10);
			this.chartWithCombo3.Size = new System.Drawing.Size(1030, 225);
			this.chartWithCombo3.TabIndex = 8;
			this.chartWithCombo3.Title = null;
			// 
			// chartWithCombo2
			// 
			this.helpTopicProvider.SetHelpFile(this.chartWithCombo2, "");
			this.helpTopicProvider.SetHelpTopic(this.chartWithCombo2, "");
			this.chartWithCombo2.Location = new System.Drawing.Point(529, 12);
			this.chartWithCombo2.Name = "chartWithCombo2";
			this.chartWithCombo2.Padding = new System.Windows.Forms.Padding(10);
			this.chartWithCombo2.Size = new System.Drawing.Size(513, 423);
			this.chartWithCombo2.TabIndex = 7;
			this.chartWithCombo2.Title = null;
			// 
			// chartWithCombo1
			// 
			this.helpTopicProvider.SetHelpFile(this.chartWithCombo1, "");
			this.helpTopicProvider.SetHelpTopic(this.chartWithCombo1, "");
			this.chartWithCombo1.Location = new System.Drawing.Point(12, 12);
			this.chartWithCombo1.Name = "chartWithCombo1";
			this.chartWithCombo1.Padding = new System.Windows.Forms.Padding(10);
			this.chartWithCombo1.Size = new System.Drawing.Size(513, 423);
			this.chartWithCombo1.TabIndex = 6;
			this.chartWithCombo1.Title = null;
			// 
			// chartLayoutGroup
			// 
			this.chartLayoutGroup.CustomizationFormText = "layoutControlGroup1";
			this.chartLayoutGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
			this.chartLayoutGroup.ExpandOnDoubleClick = true;
			this.chartLayoutGroup.GroupBordersVisible = false;
			this.chartLayoutGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.ChartControl1,
            this.ChartControl2});
			this.chartLayoutGroup.Location = new System.Drawing.Point(0, 0);
			this.chartLayoutGroup.Name = "chartLayoutGroup";
			this.chartLayoutGroup.ShowTabPageCloseButton = true;
			this.chartLayoutGroup.Size = new System.Drawing.Size(1054, 447);
			this.chartLayoutGroup.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.chartLayoutGroup.Text = "chartLayoutGroup";
			// 
			// ChartControl1
			// 
			this.ChartControl1.Control = this.chartWithCombo1;
			this.ChartControl1.CustomizationFormText = "ChartControl1";
			this.globalImageListManager.SetGlobalImages(this.ChartControl1, null);
			this.ChartControl1.Location = new System.Drawing.Point(0, 0);
			this.ChartControl1.Name = "ChartControl1";
			this.ChartControl1.Size = new System.Drawing.Size(517, 427);
			this.ChartControl1.Text = "ChartControl1";
			this.ChartControl1.TextSize = new System.Drawing.Size(0, 0);
			this.ChartControl1.TextToControlDistance = 0;
			this.ChartControl1.TextVisible = false;
			// 
			// ChartControl2
			// 
			this.ChartControl2.Control = this.chartWithCombo2;
			this.ChartControl2.CustomizationFormText = "ChartControl2";
			this.globalImageListManager.SetGlobalImages(this.ChartControl2, null);
			this.ChartControl2.Location = new System.Drawing.Point(517, 0);
			this.ChartControl2.Name = "ChartControl2";
			this.ChartControl2.Size = new System.Drawing.Size(517, 427);
			this.ChartControl2.Text = "ChartControl2";
			this.ChartControl2.TextSize = new System.Drawing.Size(0, 0);
			this.ChartControl2.TextToControlDistance = 0;
			this.ChartControl2.TextVisible = false;
			// 
			// ChartControl3
			// 
			this.ChartControl3.Control = this.chartWithCombo3;
			this.ChartControl3.CustomizationFormText = "ChartControl3";
			this.globalImageListManager.SetGlobalImages(this.ChartControl3, null);
			this.ChartControl3.Location = new System.Drawing.Point(0, 198);
			this.ChartControl3.Name = "ChartControl3";
			this.ChartControl3.Size = new System.Drawing.Size(1034, 229);
			this.ChartControl3.Text = "ChartControl3";
			this.ChartControl3.TextSize = new System.Drawing.Size(0, 0);
			this.ChartControl3.TextToControlDistance = 0;
			this.ChartControl3.TextVisible = false;
			// 
			// ChartControl4
			// 
			this.ChartControl4.Control = this.chartWithCombo4;
			this.ChartControl4.CustomizationFormText = "ChartControl4";
			this.globalImageListManager.SetGlobalImages(this.ChartControl4, null);
			this.ChartControl4.Location = new System.Drawing.Point(517, 198);
			this.ChartControl4.Name = "ChartControl4";
			this.ChartControl4.Size = new System.Drawing.Size(517, 229);
			this.ChartControl4.Text = "ChartControl4";
			this.ChartControl4.TextSize = new System.Drawing.Size(0, 0);
			this.ChartControl4.TextToControlDistance = 0;
			this.ChartControl4.TextVisible = false;
			// 
			// bar2
			// 
			this.bar2.BarName = "Custom 4";
			this.bar2.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Top;
			this.bar2.DockCol = 0;
			this.bar2.DockRow = 0;
			this.bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.bar2.FloatLocation = new System.Drawing.Point(104, 589);
			this.bar2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem1),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem2)});
			this.bar2.OptionsBar.AllowQuickCustomization = false;
			this.bar2.OptionsBar.DisableCustomization = true;
			this.bar2.OptionsBar.DrawDragBorder = false;
			this.bar2.OptionsBar.UseWholeRow = true;
			this.bar2.Text = "Custom 4";
			// 
			// NewSessionBrowserControlWithSQL
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.layoutControl1);
			this.Controls.Add(this.collapsibleSplitter1);
			this.Controls.Add(this.detailsTabControl);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			this.Name = "NewSessionBrowserControlWithSQL";
			this.Size = new System.Drawing.Size(1054, 634);
			((System.ComponentModel.ISupportInitialize)(this.detailsTabControl)).EndInit();
			this.detailsTabControl.ResumeLayout(false);
			this.detailsTab.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._mainGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._mainView)).EndInit();
			this.sqlTab.ResumeLayout(false);
			this.queryPlanTab.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
			this.layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.chartLayoutGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ChartControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ChartControl2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ChartControl3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ChartControl4)).EndInit();
			this.ResumeLayout(false);

		}}
	#endregion
}
