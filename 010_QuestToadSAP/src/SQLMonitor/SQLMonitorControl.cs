/*
 * A Windows Forms user control for inspecting monitored SQL. It shows rows in a main grid. When a
 * row gets focus, it joins the SQLText of every row with the same SPID and BatchID, formats the
 * result and places it in an embedded editor. A bottom tab area holds that editor, a details grid
 * and a query plan tab. Selecting the plan tab explains the editor text against a database read
 * from the details data. The main grid's row menu exports the grid, and two toolbar buttons pass
 * the editor text to a new editor document or to the SQL optimizer.
 */
using System;
using System.IO;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Quest.Toad.Controls;
using Quest.Toad.Db;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;


namespace Quest.Toad.SAP.SQLMonitor
{
	public class SQLMonitorControl : Quest.Toad.Controls.BaseUserImageListControl
	{
        /// <summary>
        /// Backing field for Connection; it is the same object the embedded editor receives.
        /// </summary>
        private IConnection _connection;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage sqlTextPage;
        private DevExpress.XtraTab.XtraTabPage queryPlanTab;
        private NJFLib.Controls.CollapsibleSplitter collapsibleSplitter1;
        private Quest.Toad.ExplainPlan.ExplainPlanControl explainPlanControl1;
        private DevExpress.XtraGrid.GridControl sqlInspectGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView sqlInspectView;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraTab.XtraTabPage detailsTab;
        private DevExpress.XtraGrid.GridControl detailsGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView detailsView;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
        private Quest.Toad.Editor.EditorControl editorControl1;
        private DevExpress.XtraBars.StandaloneBarDockControl standaloneBarDockControl1;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem5;
        private DevExpress.XtraBars.BarButtonItem barButtonItem3;
        private DevExpress.XtraBars.BarButtonItem barButtonItem4;
        private DevExpress.XtraBars.BarButtonItem barButtonItem6;
    


        public SQLMonitorControl()
		{
			InitializeComponent();
		}


        /// <summary>
        /// The setter assigns the field and the editor's connection in one expression, so both
        /// always hold the same object. Both handlers that use the connection cast it to
        /// Quest.Toad.Db.Connection, so any other IConnection implementation makes them throw
        /// InvalidCastException.
        /// </summary>
        public IConnection Connection { get { return _connection; }
            set { editorControl1.Connection  = _connection = value; }
        }

        /// <summary>
        /// These four properties expose the inner grids and views so callers can bind data to them;
        /// nothing in this class assigns their data sources.
        /// </summary>
        public DevExpress.XtraGrid.GridControl MainGrid
        {
            get { return sqlInspectGrid; }
        }

        public DevExpress.XtraGrid.Views.Grid.GridView MainView
        {
            get { return sqlInspectView; }
        }

        public DevExpress.XtraGrid.GridControl DetailsGrid
        {
            get { return detailsGrid; }
        }

        public DevExpress.XtraGrid.Views.Grid.GridView DetailsView
        {
            get { return detailsView; }
        }


		/// <summary>
		/// Rebuilds the full statement for the focused row, because one statement can be split
		/// across several rows of the same batch.
		/// </summary>
		private void sqlInspectView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
            var currentRow = sqlInspectView.GetFocusedDataRow();
            if (currentRow != null)
            {
                // If a cell is DBNull or non-numeric, TryParse stores 0 instead of keeping -1, so
                // the filter then matches rows whose id is 0.
                int spid2 = -1;
                int batchId = -1;
                int.TryParse(currentRow["SPID"].ToString(), out spid2);
                int.TryParse(currentRow["BatchID"].ToString(), out batchId);


                // For SPID 53 and BatchID 2 the filter is "SPID = 53 and BatchID = 2". Select runs
                // on the whole underlying table, not just the rows visible in the view, and orders
                // the pieces by SequenceInBatch.
                var query = string.Format("SPID = {0} and BatchID = {1}", spid2, batchId);
                var sort = "SequenceInBatch ASC";
                DataRow[] foundRows = currentRow.Table.Select(query, sort);
                


                // Joins the pieces with no separator, so "SELECT * FR" followed by "OM t" gives
                // "SELECT * FROM t". DBNull cells add an empty string.
                var sql = foundRows.Aggregate(string.Empty, (current, dataRow) => current + dataRow["SQLText"]?.ToString());
                // Leaves the editor unchanged when its trimmed text equals the trimmed joined
                // text.
                if (!sql.Trim().Equals(editorControl1.Editor.Text.Trim()))

                {
                    // The formatter needs the parser of the concrete Connection, which this line
                    // reads through a cast.
                    editorControl1.Editor.Text = Quest.Toad.Formatting.SqlFormatter.FormatText(((Quest.Toad.Db.Connection)Connection).Parser, sql).Trim();
                }
            }

		}

        /// <summary>
        /// Runs a new explain every time the Query Plan tab is selected, using whatever text the
        /// editor holds at that moment.
        /// </summary>
        private void xtraTabControl1_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            if (e.Page.Equals(queryPlanTab))
            {
                // Defaults to "master". It is replaced by the DBName of the first row in the
                // details table, when that column exists and is not DBNull. The row comes from the
                // underlying table, so the view's sorting has no effect.
                var database = "master";
                if (detailsView.DataSource != null)
                {
                  
                        // Assumes the details view is bound to a DataView; any other data source
                        // type throws InvalidCastException here.
                        var dataSource = (DataView)detailsView.DataSource;
                        var table = dataSource.Table;
                        if (table.Rows.Count > 0 && table.Columns.Contains("DBName") &&
                            table.Rows[0]["DBName"] != DBNull.Value)
                        {
                            database = table.Rows[0]["DBName"].ToString();
                        }
                    
                }
                explainPlanControl1.Explain((Quest.Toad.Db.Connection)_connection, editorControl1.Editor.Text, database, null);
            }
        }

        private void sqlInspectView_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            // Adds the export submenu only to a row menu that arrives empty, so a menu that
            // already has items is left unchanged.
            if (e.MenuType == GridMenuType.Row)
            {
                if (e.Menu.Items.Count == 0)
                {
                    e.Menu.Items.Clear();

                    // Each item's caption selects the export call in ExportData, and its Tag
                    // supplies the file extension. For example, caption "Text" with Tag "txt"
                    // gives the filter "Text File (*.txt)|*.txt".
                    var exportMenu = new DevExpress.Utils.Menu.DXSubMenuItem("Save as  ");
                    var HTML = new DevExpress.Utils.Menu.DXMenuItem("HTML", new EventHandler(ExportData)) { Tag = "HTML" };
                    var MHT = new DevExpress.Utils.Menu.DXMenuItem("MHT", new EventHandler(ExportData)) { Tag = "MHT" };
                    var PDF = new DevExpress.Utils.Menu.DXMenuItem("PDF", new EventHandler(ExportData)) { Tag = "PDF" };
                    var RTF = new DevExpress.Utils.Menu.DXMenuItem("RTF", new EventHandler(ExportData)) { Tag = "RTF" };
                    var TXT = new DevExpress.Utils.Menu.DXMenuItem("Text", new EventHandler(ExportData)) { Tag = "txt" };
                    var XLS = new DevExpress.Utils.Menu.DXMenuItem("XLS", new EventHandler(ExportData)) { Tag = "xls" };
                    var XLSX = new DevExpress.Utils.Menu.DXMenuItem("XLSX", new EventHandler(ExportData)) { Tag = "xlsx" };

                    exportMenu.Items.Add(HTML);
                    exportMenu.Items.Add(MHT);
                    exportMenu.Items.Add(PDF);
                    exportMenu.Items.Add(RTF);
                    exportMenu.Items.Add(TXT);
                    exportMenu.Items.Add(XLS);
                    exportMenu.Items.Add(XLSX);

                    e.Menu.Items.Add(exportMenu);
                }
            }
        }

        /// <summary>
        /// Always exports sqlInspectView, the main grid, whichever row was clicked. The switch
        /// matches on Caption, so a caption with no case shows the dialog but writes no file.
        /// </summary>
        private void ExportData(object sender, EventArgs e)
        {
            var menu = (DevExpress.Utils.Menu.DXMenuItem)sender;

            // AddExtension appends the filter's extension when the user types a file name without
            // one.
            SaveFileDialog fileDialog = new SaveFileDialog { AddExtension = true };
            fileDialog.Filter = string.Format("{0} File (*.{1})|*.{1}", menu.Caption, menu.Tag.ToString());

            if (fileDialog.ShowDialog().Equals(DialogResult.OK))
            {
                switch (menu.Caption)
                {
                    case "HTML": sqlInspectView.ExportToHtml(fileDialog.FileName); break;
                    case "MHT": sqlInspectView.ExportToMht(fileDialog.FileName); break;
                    case "PDF": sqlInspectView.ExportToPdf(fileDialog.FileName); break;
                    case "RTF": sqlInspectView.ExportToRtf(fileDialog.FileName); break;
                    case "Text": sqlInspectView.ExportToText(fileDialog.FileName); break;
                    case "XLS": sqlInspectView.ExportToXls(fileDialog.FileName); break;
                    case "XLSX": sqlInspectView.ExportToXlsx(fileDialog.FileName); break;
                }
            }
        }

        /// <summary>
        /// Opens the editor text as a new document in the main form; does nothing when the editor
        /// is empty.
        /// </summary>
        private void barButtonItem5_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (!string.IsNullOrEmpty(editorControl1.Editor.Text))
            {
                var xx = new Quest.Toad.Editor.EditorForm();
                xx.ReceiveSql(editorControl1.Editor.Text);
                Quest.Toad.Util.Global.MainForm.AddDocument(xx);
            }

        }

        /// <summary>
        /// Sends the editor text, the editor's selected database and the fixed owner "dbo" to the
        /// optimizer; does nothing when the editor is empty.
        /// </summary>
        private void barButtonItem6_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (!string.IsNullOrEmpty(editorControl1.Editor.Text))
            {
                SQLOptimizer.SQLOptimizer.LaunchSybaseOptimizerWStmt(editorControl1.Editor.Text, editorControl1.SelectedDatabase, "dbo");
            }
        }

        /// <summary>
        /// barManager1 is created inside the components container, so disposing components also
        /// releases the bar manager.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The main grid fills the top, the splitter collapses the bottom tab
        /// control, and the toolbar's bar manager is hosted on the SQL Text tab. The bar manager
        /// registers and wires only barButtonItem5 and barButtonItem6.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.sqlTextPage = new DevExpress.XtraTab.XtraTabPage();
            this.detailsTab = new DevExpress.XtraTab.XtraTabPage();
            this.detailsGrid = new DevExpress.XtraGrid.GridControl();
            this.detailsView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.queryPlanTab = new DevExpress.XtraTab.XtraTabPage();
            this.explainPlanControl1 = new Quest.Toad.ExplainPlan.ExplainPlanControl();
            this.collapsibleSplitter1 = new NJFLib.Controls.CollapsibleSplitter();
            this.sqlInspectGrid = new DevExpress.XtraGrid.GridControl();
            this.sqlInspectView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.standaloneBarDockControl1 = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.editorControl1 = new Quest.Toad.Editor.EditorControl();
            this.barButtonItem3 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem4 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem5 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem6 = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.sqlTextPage.SuspendLayout();
            this.detailsTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.detailsGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.detailsView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).BeginInit();
            this.queryPlanTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sqlInspectGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sqlInspectView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.globalImageListManager.SetGlobalImages(this.xtraTabControl1, null);
            this.helpTopicProvider.SetHelpFile(this.xtraTabControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabControl1, "");
            this.xtraTabControl1.Location = new System.Drawing.Point(0, 189);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.sqlTextPage;
            this.xtraTabControl1.Size = new System.Drawing.Size(608, 188);
            this.xtraTabControl1.TabIndex = 2;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.sqlTextPage,
            this.detailsTab,
            this.queryPlanTab});
            this.xtraTabControl1.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.xtraTabControl1_SelectedPageChanged);
            // 
            // sqlTextPage
            // 
            this.sqlTextPage.Controls.Add(this.editorControl1);
            this.sqlTextPage.Controls.Add(this.standaloneBarDockControl1);
            this.sqlTextPage.Controls.Add(this.barDockControlLeft);
            this.sqlTextPage.Controls.Add(this.barDockControlRight);
            this.sqlTextPage.Controls.Add(this.barDockControlBottom);
            this.sqlTextPage.Controls.Add(this.barDockControlTop);
            this.helpTopicProvider.SetHelpFile(this.sqlTextPage, "");
            this.helpTopicProvider.SetHelpTopic(this.sqlTextPage, "");
            this.sqlTextPage.Name = "sqlTextPage";
            this.sqlTextPage.Size = new System.Drawing.Size(602, 161);
            this.sqlTextPage.Text = "SQL Text";
            // 
            // detailsTab
            // 
            this.detailsTab.Controls.Add(this.detailsGrid);
            this.helpTopicProvider.SetHelpFile(this.detailsTab, "");
            this.helpTopicProvider.SetHelpTopic(this.detailsTab, "");
            this.detailsTab.Name = "detailsTab";
            this.detailsTab.Size = new System.Drawing.Size(602, 161);
            this.detailsTab.Text = "Details";
            // 
            // detailsGrid
            // 
            this.detailsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.detailsGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.detailsGrid, "");
            this.detailsGrid.Location = new System.Drawing.Point(0, 0);
            this.detailsGrid.MainView = this.detailsView;
            this.detailsGrid.Name = "detailsGrid";
            this.detailsGrid.Size = new System.Drawing.Size(602, 161);
            this.detailsGrid.TabIndex = 5;
            this.detailsGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.detailsView,
            this.gridView3});
            // 
            // detailsView
            // 
            this.globalImageListManager.SetGlobalImages(this.detailsView, null);
            this.detailsView.GridControl = this.detailsGrid;
            this.detailsView.Name = "detailsView";
            this.detailsView.OptionsBehavior.Editable = false;
            this.detailsView.OptionsBehavior.KeepFocusedRowOnUpdate = false;
            this.detailsView.OptionsBehavior.ReadOnly = true;
            this.detailsView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.detailsView.OptionsView.ColumnAutoWidth = false;
            this.detailsView.OptionsView.ShowGroupPanel = false;
            // 
            // gridView3
            // 
            this.globalImageListManager.SetGlobalImages(this.gridView3, null);
            this.gridView3.GridControl = this.detailsGrid;
            this.gridView3.Name = "gridView3";
            // 
            // queryPlanTab
            // 
            this.queryPlanTab.Controls.Add(this.explainPlanControl1);
            this.helpTopicProvider.SetHelpFile(this.queryPlanTab, "");
            this.helpTopicProvider.SetHelpTopic(this.queryPlanTab, "");
            this.queryPlanTab.Name = "queryPlanTab";
            this.queryPlanTab.Size = new System.Drawing.Size(602, 161);
            this.queryPlanTab.Text = "Query Plan";
            // 
            // explainPlanControl1
            // 
            this.explainPlanControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.explainPlanControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.explainPlanControl1, "");
            this.explainPlanControl1.Location = new System.Drawing.Point(0, 0);
            this.explainPlanControl1.Name = "explainPlanControl1";
            this.explainPlanControl1.Size = new System.Drawing.Size(602, 161);
            this.explainPlanControl1.TabIndex = 0;
            // 
            // collapsibleSplitter1
            // 
            this.collapsibleSplitter1.AnimationDelay = 20;
            this.collapsibleSplitter1.AnimationStep = 20;
            this.collapsibleSplitter1.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
            this.collapsibleSplitter1.ControlToHide = this.xtraTabControl1;
            this.collapsibleSplitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.collapsibleSplitter1.ExpandParentForm = false;
            this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter1, "");
            this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter1, "");
            this.collapsibleSplitter1.HotColor = System.Drawing.Color.Lavender;
            this.collapsibleSplitter1.Location = new System.Drawing.Point(0, 180);
            this.collapsibleSplitter1.Name = "collapsibleSplitter1";
            this.collapsibleSplitter1.TabIndex = 3;
            this.collapsibleSplitter1.TabStop = false;
            this.collapsibleSplitter1.UseAnimations = false;
            this.collapsibleSplitter1.VisualStyle = NJFLib.Controls.VisualStyles.Mozilla;
            // 
            // sqlInspectGrid
            // 
            this.sqlInspectGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.sqlInspectGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.sqlInspectGrid, "");
            this.sqlInspectGrid.Location = new System.Drawing.Point(0, 0);
            this.sqlInspectGrid.MainView = this.sqlInspectView;
            this.sqlInspectGrid.Name = "sqlInspectGrid";
            this.sqlInspectGrid.Size = new System.Drawing.Size(608, 180);
            this.sqlInspectGrid.TabIndex = 4;
            this.sqlInspectGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.sqlInspectView,
            this.gridView2});
            // 
            // sqlInspectView
            // 
            this.globalImageListManager.SetGlobalImages(this.sqlInspectView, null);
            this.sqlInspectView.GridControl = this.sqlInspectGrid;
            this.sqlInspectView.Name = "sqlInspectView";
            this.sqlInspectView.OptionsBehavior.Editable = false;
            this.sqlInspectView.OptionsBehavior.KeepFocusedRowOnUpdate = false;
            this.sqlInspectView.OptionsBehavior.ReadOnly = true;
            this.sqlInspectView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.sqlInspectView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.sqlInspectView_FocusedRowChanged);
            this.sqlInspectView.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.sqlInspectView_PopupMenuShowing);
            // 
            // gridView2
            // 
            this.globalImageListManager.SetGlobalImages(this.gridView2, null);
            this.gridView2.GridControl = this.sqlInspectGrid;
            this.gridView2.Name = "gridView2";
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
            this.barManager1.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
            new DevExpress.XtraBars.BarManagerCategory("Tools", new System.Guid("08be137b-d103-48a5-8bb7-f8207d68618a"))});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.DockControls.Add(this.standaloneBarDockControl1);
            this.barManager1.Form = this.sqlTextPage;
            this.globalImageListManager.SetGlobalImages(this.barManager1, new string[] {
            "Images"});
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItem5,
            this.barButtonItem6});
            this.barManager1.MainMenu = this.bar1;
            this.barManager1.MaxItemId = 6;
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Standalone;
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this.bar1.FloatLocation = new System.Drawing.Point(709, 271);
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem5),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem6)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DisableClose = true;
            this.bar1.OptionsBar.DisableCustomization = true;
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.OptionsBar.MultiLine = true;
            this.bar1.OptionsBar.UseWholeRow = true;
            this.bar1.StandaloneBarDockControl = this.standaloneBarDockControl1;
            this.bar1.Text = "Tools";
            // 
            // standaloneBarDockControl1
            // 
            this.standaloneBarDockControl1.CausesValidation = false;
            this.standaloneBarDockControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.standaloneBarDockControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.standaloneBarDockControl1, "");
            this.standaloneBarDockControl1.Location = new System.Drawing.Point(0, 0);
            this.standaloneBarDockControl1.Name = "standaloneBarDockControl1";
            this.standaloneBarDockControl1.Size = new System.Drawing.Size(602, 24);
            this.standaloneBarDockControl1.Text = "standaloneBarDockControl1";
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.barDockControlTop, "");
            this.helpTopicProvider.SetHelpTopic(this.barDockControlTop, "");
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(602, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.helpTopicProvider.SetHelpFile(this.barDockControlBottom, "");
            this.helpTopicProvider.SetHelpTopic(this.barDockControlBottom, "");
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 161);
            this.barDockControlBottom.Size = new System.Drawing.Size(602, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.helpTopicProvider.SetHelpFile(this.barDockControlLeft, "");
            this.helpTopicProvider.SetHelpTopic(this.barDockControlLeft, "");
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 161);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.helpTopicProvider.SetHelpFile(this.barDockControlRight, "");
            this.helpTopicProvider.SetHelpTopic(this.barDockControlRight, "");
            this.barDockControlRight.Location = new System.Drawing.Point(602, 0);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 161);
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
            this.editorControl1.Location = new System.Drawing.Point(0, 24);
            this.editorControl1.Name = "editorControl1";
            this.editorControl1.ReadOnly = false;
            this.editorControl1.Size = new System.Drawing.Size(602, 137);
            this.editorControl1.TabIndex = 11;
            // 
            // barButtonItem3
            // 
            this.barButtonItem3.Caption = "Optimize SQL Statement";
            this.barButtonItem3.Id = 3;
            this.barButtonItem3.ImageIndex = 121;
            this.barButtonItem3.Name = "barButtonItem3";
            // 
            // barButtonItem4
            // 
            this.barButtonItem4.Caption = "Send to Editor";
            this.barButtonItem4.Id = 2;
            this.barButtonItem4.ImageIndex = 278;
            this.barButtonItem4.Name = "barButtonItem4";
            // 
            // barButtonItem5
            // 
            this.barButtonItem5.Caption = "Send to editor";
            this.barButtonItem5.Id = 4;
            this.barButtonItem5.ImageIndex = 278;
            this.barButtonItem5.Name = "barButtonItem5";
            this.barButtonItem5.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem5_ItemClick);
            // 
            // barButtonItem6
            // 
            this.barButtonItem6.Caption = "Send to SQLOpt";
            this.barButtonItem6.Id = 5;
            this.barButtonItem6.ImageIndex = 121;
            this.barButtonItem6.Name = "barButtonItem6";
            this.barButtonItem6.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem6_ItemClick);
            // 
            // SQLMonitorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.sqlInspectGrid);
            this.Controls.Add(this.collapsibleSplitter1);
            this.Controls.Add(this.xtraTabControl1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "SQLMonitorControl";
            this.Size = new System.Drawing.Size(608, 377);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.sqlTextPage.ResumeLayout(false);
            this.detailsTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.detailsGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.detailsView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).EndInit();
            this.queryPlanTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sqlInspectGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sqlInspectView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
