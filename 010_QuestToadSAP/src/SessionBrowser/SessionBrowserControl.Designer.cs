namespace Quest.Toad.SAP.SessionBrowser
{
    partial class SessionBrowserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mainTabControl = new DevExpress.XtraTab.XtraTabControl();
            this.sessionTab = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.sessionSubPage = new DevExpress.XtraTab.XtraTabPage();
            this.sessionInfoGrid = new DevExpress.XtraGrid.GridControl();
            this.sessionInfoView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.processTab = new DevExpress.XtraTab.XtraTabPage();
            this.processInfoGrid = new DevExpress.XtraGrid.GridControl();
            this.processInfoView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.ioTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.ioInfoGrid = new DevExpress.XtraGrid.GridControl();
            this.ioInfoView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.waitsTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.waitInfoGrid = new DevExpress.XtraGrid.GridControl();
            this.waitInfoView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.currentStatementTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabControl2 = new DevExpress.XtraTab.XtraTabControl();
            this.sqlStatementTab = new DevExpress.XtraTab.XtraTabPage();
            this.editorControl1 = new Quest.Toad.Editor.EditorControl();
            this.standaloneBarDockControl1 = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.explainTab = new DevExpress.XtraTab.XtraTabPage();
            this.explainPlanControl1 = new Quest.Toad.ExplainPlan.ExplainPlanControl();
            this.accessTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.accessInfoGrid = new DevExpress.XtraGrid.GridControl();
            this.accessInfoView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.locksTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.locksInfoGrid = new DevExpress.XtraGrid.GridControl();
            this.locksInfoView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.collapsibleSplitter1 = new NJFLib.Controls.CollapsibleSplitter();
            this.sessionGrid = new DevExpress.XtraGrid.GridControl();
            this.sessionView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.locksTab = new DevExpress.XtraTab.XtraTabPage();
            this.allLocksGrid = new DevExpress.XtraGrid.GridControl();
            this.allLocksView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.waitsTab = new DevExpress.XtraTab.XtraTabPage();
            this.allWaitsGrid = new DevExpress.XtraGrid.GridControl();
            this.allWaitsView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
            this.bar3 = new DevExpress.XtraBars.Bar();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.btnSendtoEditor = new DevExpress.XtraBars.BarButtonItem();
            this.btnSendToOptimizer = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).BeginInit();
            this.mainTabControl.SuspendLayout();
            this.sessionTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.sessionSubPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sessionInfoGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sessionInfoView)).BeginInit();
            this.processTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.processInfoGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.processInfoView)).BeginInit();
            this.ioTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ioInfoGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ioInfoView)).BeginInit();
            this.waitsTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.waitInfoGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.waitInfoView)).BeginInit();
            this.currentStatementTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl2)).BeginInit();
            this.xtraTabControl2.SuspendLayout();
            this.sqlStatementTab.SuspendLayout();
            this.explainTab.SuspendLayout();
            this.accessTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.accessInfoGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accessInfoView)).BeginInit();
            this.locksTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.locksInfoGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.locksInfoView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sessionGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sessionView)).BeginInit();
            this.locksTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.allLocksGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.allLocksView)).BeginInit();
            this.waitsTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.allWaitsGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.allWaitsView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // mainTabControl
            // 
            this.mainTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.globalImageListManager.SetGlobalImages(this.mainTabControl, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(this.mainTabControl, "");
            this.helpTopicProvider.SetHelpTopic(this.mainTabControl, "");
            this.mainTabControl.Location = new System.Drawing.Point(0, 0);
            this.mainTabControl.Name = "mainTabControl";
            this.mainTabControl.SelectedTabPage = this.sessionTab;
            this.mainTabControl.Size = new System.Drawing.Size(797, 472);
            this.mainTabControl.TabIndex = 0;
            this.mainTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.sessionTab,
            this.locksTab,
            this.waitsTab});
            // 
            // sessionTab
            // 
            this.sessionTab.Controls.Add(this.xtraTabControl1);
            this.sessionTab.Controls.Add(this.collapsibleSplitter1);
            this.sessionTab.Controls.Add(this.sessionGrid);
            this.helpTopicProvider.SetHelpFile(this.sessionTab, "");
            this.helpTopicProvider.SetHelpTopic(this.sessionTab, "");
            this.sessionTab.Name = "sessionTab";
            this.sessionTab.Size = new System.Drawing.Size(791, 444);
            this.sessionTab.Text = "Sessions";
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.globalImageListManager.SetGlobalImages(this.xtraTabControl1, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(this.xtraTabControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabControl1, "");
            this.xtraTabControl1.Location = new System.Drawing.Point(441, 0);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.sessionSubPage;
            this.xtraTabControl1.Size = new System.Drawing.Size(350, 444);
            this.xtraTabControl1.TabIndex = 2;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.sessionSubPage,
            this.processTab,
            this.ioTabPage,
            this.waitsTabPage,
            this.currentStatementTabPage,
            this.accessTabPage,
            this.locksTabPage});
            // 
            // sessionSubPage
            // 
            this.sessionSubPage.Controls.Add(this.sessionInfoGrid);
            this.helpTopicProvider.SetHelpFile(this.sessionSubPage, "");
            this.helpTopicProvider.SetHelpTopic(this.sessionSubPage, "");
            this.sessionSubPage.Name = "sessionSubPage";
            this.sessionSubPage.Size = new System.Drawing.Size(344, 416);
            this.sessionSubPage.Text = "Session";
            // 
            // sessionInfoGrid
            // 
            this.sessionInfoGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.sessionInfoGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.sessionInfoGrid, "");
            this.sessionInfoGrid.Location = new System.Drawing.Point(0, 0);
            this.sessionInfoGrid.MainView = this.sessionInfoView;
            this.sessionInfoGrid.Name = "sessionInfoGrid";
            this.sessionInfoGrid.Size = new System.Drawing.Size(344, 416);
            this.sessionInfoGrid.TabIndex = 0;
            this.sessionInfoGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.sessionInfoView});
            // 
            // sessionInfoView
            // 
            this.globalImageListManager.SetGlobalImages(this.sessionInfoView, ((string[])(null)));
            this.sessionInfoView.GridControl = this.sessionInfoGrid;
            this.sessionInfoView.Name = "sessionInfoView";
            this.sessionInfoView.OptionsBehavior.Editable = false;
            this.sessionInfoView.OptionsBehavior.KeepFocusedRowOnUpdate = false;
            this.sessionInfoView.OptionsBehavior.ReadOnly = true;
            this.sessionInfoView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.sessionInfoView.OptionsView.ColumnAutoWidth = false;
            this.sessionInfoView.OptionsView.ShowGroupPanel = false;
            // 
            // processTab
            // 
            this.processTab.Controls.Add(this.processInfoGrid);
            this.helpTopicProvider.SetHelpFile(this.processTab, "");
            this.helpTopicProvider.SetHelpTopic(this.processTab, "");
            this.processTab.Name = "processTab";
            this.processTab.Size = new System.Drawing.Size(344, 417);
            this.processTab.Text = "Process";
            // 
            // processInfoGrid
            // 
            this.processInfoGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.processInfoGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.processInfoGrid, "");
            this.processInfoGrid.Location = new System.Drawing.Point(0, 0);
            this.processInfoGrid.MainView = this.processInfoView;
            this.processInfoGrid.Name = "processInfoGrid";
            this.processInfoGrid.Size = new System.Drawing.Size(344, 417);
            this.processInfoGrid.TabIndex = 1;
            this.processInfoGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.processInfoView});
            // 
            // processInfoView
            // 
            this.globalImageListManager.SetGlobalImages(this.processInfoView, ((string[])(null)));
            this.processInfoView.GridControl = this.processInfoGrid;
            this.processInfoView.Name = "processInfoView";
            this.processInfoView.OptionsBehavior.Editable = false;
            this.processInfoView.OptionsBehavior.KeepFocusedRowOnUpdate = false;
            this.processInfoView.OptionsBehavior.ReadOnly = true;
            this.processInfoView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.processInfoView.OptionsView.ColumnAutoWidth = false;
            this.processInfoView.OptionsView.ShowGroupPanel = false;
            // 
            // ioTabPage
            // 
            this.ioTabPage.Controls.Add(this.ioInfoGrid);
            this.helpTopicProvider.SetHelpFile(this.ioTabPage, "");
            this.helpTopicProvider.SetHelpTopic(this.ioTabPage, "");
            this.ioTabPage.Name = "ioTabPage";
            this.ioTabPage.Size = new System.Drawing.Size(344, 417);
            this.ioTabPage.Text = "IO";
            // 
            // ioInfoGrid
            // 
            this.ioInfoGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.ioInfoGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.ioInfoGrid, "");
            this.ioInfoGrid.Location = new System.Drawing.Point(0, 0);
            this.ioInfoGrid.MainView = this.ioInfoView;
            this.ioInfoGrid.Name = "ioInfoGrid";
            this.ioInfoGrid.Size = new System.Drawing.Size(344, 417);
            this.ioInfoGrid.TabIndex = 1;
            this.ioInfoGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.ioInfoView});
            // 
            // ioInfoView
            // 
            this.globalImageListManager.SetGlobalImages(this.ioInfoView, ((string[])(null)));
            this.ioInfoView.GridControl = this.ioInfoGrid;
            this.ioInfoView.Name = "ioInfoView";
            this.ioInfoView.OptionsBehavior.Editable = false;
            this.ioInfoView.OptionsBehavior.KeepFocusedRowOnUpdate = false;
            this.ioInfoView.OptionsBehavior.ReadOnly = true;
            this.ioInfoView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.ioInfoView.OptionsView.ColumnAutoWidth = false;
            this.ioInfoView.OptionsView.ShowGroupPanel = false;
            // 
            // waitsTabPage
            // 
            this.waitsTabPage.Controls.Add(this.waitInfoGrid);
            this.helpTopicProvider.SetHelpFile(this.waitsTabPage, "");
            this.helpTopicProvider.SetHelpTopic(this.waitsTabPage, "");
            this.waitsTabPage.Name = "waitsTabPage";
            this.waitsTabPage.Size = new System.Drawing.Size(344, 417);
            this.waitsTabPage.Text = "Waits";
            // 
            // waitInfoGrid
            // 
            this.waitInfoGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.waitInfoGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.waitInfoGrid, "");
            this.waitInfoGrid.Location = new System.Drawing.Point(0, 0);
            this.waitInfoGrid.MainView = this.waitInfoView;
            this.waitInfoGrid.Name = "waitInfoGrid";
            this.waitInfoGrid.Size = new System.Drawing.Size(344, 417);
            this.waitInfoGrid.TabIndex = 1;
            this.waitInfoGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.waitInfoView});
            // 
            // waitInfoView
            // 
            this.globalImageListManager.SetGlobalImages(this.waitInfoView, ((string[])(null)));
            this.waitInfoView.GridControl = this.waitInfoGrid;
            this.waitInfoView.Name = "waitInfoView";
            this.waitInfoView.OptionsBehavior.Editable = false;
            this.waitInfoView.OptionsBehavior.KeepFocusedRowOnUpdate = false;
            this.waitInfoView.OptionsBehavior.ReadOnly = true;
            this.waitInfoView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.waitInfoView.OptionsView.ColumnAutoWidth = false;
            this.waitInfoView.OptionsView.ShowGroupPanel = false;
            // 
            // currentStatementTabPage
            // 
            this.currentStatementTabPage.Controls.Add(this.xtraTabControl2);
            this.helpTopicProvider.SetHelpFile(this.currentStatementTabPage, "");
            this.helpTopicProvider.SetHelpTopic(this.currentStatementTabPage, "");
            this.currentStatementTabPage.Name = "currentStatementTabPage";
            this.currentStatementTabPage.Size = new System.Drawing.Size(344, 417);
            this.currentStatementTabPage.Text = "Current Statement";
            // 
            // xtraTabControl2
            // 
            this.xtraTabControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.globalImageListManager.SetGlobalImages(this.xtraTabControl2, ((string[])(null)));
            this.xtraTabControl2.HeaderLocation = DevExpress.XtraTab.TabHeaderLocation.Bottom;
            this.helpTopicProvider.SetHelpFile(this.xtraTabControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabControl2, "");
            this.xtraTabControl2.Location = new System.Drawing.Point(0, 0);
            this.xtraTabControl2.Name = "xtraTabControl2";
            this.xtraTabControl2.SelectedTabPage = this.sqlStatementTab;
            this.xtraTabControl2.Size = new System.Drawing.Size(344, 417);
            this.xtraTabControl2.TabIndex = 0;
            this.xtraTabControl2.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.sqlStatementTab,
            this.explainTab});
            this.xtraTabControl2.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.xtraTabControl2_SelectedPageChanged);
            // 
            // sqlStatementTab
            // 
            this.sqlStatementTab.Controls.Add(this.editorControl1);
            this.sqlStatementTab.Controls.Add(this.standaloneBarDockControl1);
            this.helpTopicProvider.SetHelpFile(this.sqlStatementTab, "");
            this.helpTopicProvider.SetHelpTopic(this.sqlStatementTab, "");
            this.sqlStatementTab.Name = "sqlStatementTab";
            this.sqlStatementTab.Size = new System.Drawing.Size(338, 389);
            this.sqlStatementTab.Text = "SQL Statement";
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
            this.editorControl1.Size = new System.Drawing.Size(338, 366);
            this.editorControl1.TabIndex = 2;
            // 
            // standaloneBarDockControl1
            // 
            this.standaloneBarDockControl1.CausesValidation = false;
            this.standaloneBarDockControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.standaloneBarDockControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.standaloneBarDockControl1, "");
            this.standaloneBarDockControl1.Location = new System.Drawing.Point(0, 0);
            this.standaloneBarDockControl1.Name = "standaloneBarDockControl1";
            this.standaloneBarDockControl1.Size = new System.Drawing.Size(338, 23);
            this.standaloneBarDockControl1.Text = "standaloneBarDockControl1";
            // 
            // explainTab
            // 
            this.explainTab.Controls.Add(this.explainPlanControl1);
            this.helpTopicProvider.SetHelpFile(this.explainTab, "");
            this.helpTopicProvider.SetHelpTopic(this.explainTab, "");
            this.explainTab.Name = "explainTab";
            this.explainTab.Size = new System.Drawing.Size(338, 389);
            this.explainTab.Text = "Query Plan";
            // 
            // explainPlanControl1
            // 
            this.explainPlanControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.explainPlanControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.explainPlanControl1, "");
            this.explainPlanControl1.Location = new System.Drawing.Point(0, 0);
            this.explainPlanControl1.Name = "explainPlanControl1";
            this.explainPlanControl1.Size = new System.Drawing.Size(338, 389);
            this.explainPlanControl1.TabIndex = 0;
            // 
            // accessTabPage
            // 
            this.accessTabPage.Controls.Add(this.accessInfoGrid);
            this.helpTopicProvider.SetHelpFile(this.accessTabPage, "");
            this.helpTopicProvider.SetHelpTopic(this.accessTabPage, "");
            this.accessTabPage.Name = "accessTabPage";
            this.accessTabPage.Size = new System.Drawing.Size(344, 417);
            this.accessTabPage.Text = "Access";
            // 
            // accessInfoGrid
            // 
            this.accessInfoGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.accessInfoGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.accessInfoGrid, "");
            this.accessInfoGrid.Location = new System.Drawing.Point(0, 0);
            this.accessInfoGrid.MainView = this.accessInfoView;
            this.accessInfoGrid.Name = "accessInfoGrid";
            this.accessInfoGrid.Size = new System.Drawing.Size(344, 417);
            this.accessInfoGrid.TabIndex = 1;
            this.accessInfoGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.accessInfoView});
            // 
            // accessInfoView
            // 
            this.globalImageListManager.SetGlobalImages(this.accessInfoView, ((string[])(null)));
            this.accessInfoView.GridControl = this.accessInfoGrid;
            this.accessInfoView.Name = "accessInfoView";
            this.accessInfoView.OptionsBehavior.Editable = false;
            this.accessInfoView.OptionsBehavior.KeepFocusedRowOnUpdate = false;
            this.accessInfoView.OptionsBehavior.ReadOnly = true;
            this.accessInfoView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.accessInfoView.OptionsView.ColumnAutoWidth = false;
            this.accessInfoView.OptionsView.ShowGroupPanel = false;
            // 
            // locksTabPage
            // 
            this.locksTabPage.Controls.Add(this.locksInfoGrid);
            this.helpTopicProvider.SetHelpFile(this.locksTabPage, "");
            this.helpTopicProvider.SetHelpTopic(this.locksTabPage, "");
            this.locksTabPage.Name = "locksTabPage";
            this.locksTabPage.Size = new System.Drawing.Size(344, 417);
            this.locksTabPage.Text = "Locks";
            // 
            // locksInfoGrid
            // 
            this.locksInfoGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.locksInfoGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.locksInfoGrid, "");
            this.locksInfoGrid.Location = new System.Drawing.Point(0, 0);
            this.locksInfoGrid.MainView = this.locksInfoView;
            this.locksInfoGrid.Name = "locksInfoGrid";
            this.locksInfoGrid.Size = new System.Drawing.Size(344, 417);
            this.locksInfoGrid.TabIndex = 1;
            this.locksInfoGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.locksInfoView});
            // 
            // locksInfoView
            // 
            this.globalImageListManager.SetGlobalImages(this.locksInfoView, ((string[])(null)));
            this.locksInfoView.GridControl = this.locksInfoGrid;
            this.locksInfoView.Name = "locksInfoView";
            this.locksInfoView.OptionsBehavior.Editable = false;
            this.locksInfoView.OptionsBehavior.KeepFocusedRowOnUpdate = false;
            this.locksInfoView.OptionsBehavior.ReadOnly = true;
            this.locksInfoView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.locksInfoView.OptionsView.ColumnAutoWidth = false;
            this.locksInfoView.OptionsView.ShowGroupPanel = false;
            // 
            // collapsibleSplitter1
            // 
            this.collapsibleSplitter1.AnimationDelay = 20;
            this.collapsibleSplitter1.AnimationStep = 20;
            this.collapsibleSplitter1.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
            this.collapsibleSplitter1.ControlToHide = this.sessionGrid;
            this.collapsibleSplitter1.ExpandParentForm = false;
            this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter1, "");
            this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter1, "");
            this.collapsibleSplitter1.HotColor = System.Drawing.Color.Lavender;
            this.collapsibleSplitter1.Location = new System.Drawing.Point(431, 0);
            this.collapsibleSplitter1.Name = "collapsibleSplitter1";
            this.collapsibleSplitter1.TabIndex = 1;
            this.collapsibleSplitter1.TabStop = false;
            this.collapsibleSplitter1.UseAnimations = false;
            this.collapsibleSplitter1.VisualStyle = NJFLib.Controls.VisualStyles.Mozilla;
            // 
            // sessionGrid
            // 
            this.sessionGrid.Dock = System.Windows.Forms.DockStyle.Left;
            this.helpTopicProvider.SetHelpFile(this.sessionGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.sessionGrid, "");
            this.sessionGrid.Location = new System.Drawing.Point(0, 0);
            this.sessionGrid.MainView = this.sessionView;
            this.sessionGrid.Name = "sessionGrid";
            this.sessionGrid.Size = new System.Drawing.Size(431, 444);
            this.sessionGrid.TabIndex = 0;
            this.sessionGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.sessionView});
            // 
            // sessionView
            // 
            this.globalImageListManager.SetGlobalImages(this.sessionView, ((string[])(null)));
            this.sessionView.GridControl = this.sessionGrid;
            this.sessionView.Name = "sessionView";
            this.sessionView.OptionsBehavior.Editable = false;
            this.sessionView.OptionsBehavior.KeepFocusedRowOnUpdate = false;
            this.sessionView.OptionsBehavior.ReadOnly = true;
            this.sessionView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.sessionView.OptionsSelection.MultiSelect = true;
            this.sessionView.OptionsView.ColumnAutoWidth = false;
            this.sessionView.OptionsView.ShowGroupPanel = false;
            this.sessionView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.sessionView_SelectionChanged);
            this.sessionView.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.sessionView_PopupMenuShowing);
            // 
            // locksTab
            // 
            this.locksTab.Controls.Add(this.allLocksGrid);
            this.helpTopicProvider.SetHelpFile(this.locksTab, "");
            this.helpTopicProvider.SetHelpTopic(this.locksTab, "");
            this.locksTab.Name = "locksTab";
            this.locksTab.Size = new System.Drawing.Size(791, 444);
            this.locksTab.Text = "Locks";
            // 
            // allLocksGrid
            // 
            this.allLocksGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.allLocksGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.allLocksGrid, "");
            this.allLocksGrid.Location = new System.Drawing.Point(0, 0);
            this.allLocksGrid.MainView = this.allLocksView;
            this.allLocksGrid.Name = "allLocksGrid";
            this.allLocksGrid.Size = new System.Drawing.Size(791, 444);
            this.allLocksGrid.TabIndex = 0;
            this.allLocksGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.allLocksView});
            // 
            // allLocksView
            // 
            this.globalImageListManager.SetGlobalImages(this.allLocksView, ((string[])(null)));
            this.allLocksView.GridControl = this.allLocksGrid;
            this.allLocksView.Name = "allLocksView";
            this.allLocksView.OptionsBehavior.Editable = false;
            this.allLocksView.OptionsBehavior.KeepFocusedRowOnUpdate = false;
            this.allLocksView.OptionsBehavior.ReadOnly = true;
            this.allLocksView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.allLocksView.OptionsView.ShowGroupPanel = false;
            // 
            // waitsTab
            // 
            this.waitsTab.Controls.Add(this.allWaitsGrid);
            this.helpTopicProvider.SetHelpFile(this.waitsTab, "");
            this.helpTopicProvider.SetHelpTopic(this.waitsTab, "");
            this.waitsTab.Name = "waitsTab";
            this.waitsTab.Size = new System.Drawing.Size(791, 444);
            this.waitsTab.Text = "Waits";
            // 
            // allWaitsGrid
            // 
            this.allWaitsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.allWaitsGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.allWaitsGrid, "");
            this.allWaitsGrid.Location = new System.Drawing.Point(0, 0);
            this.allWaitsGrid.MainView = this.allWaitsView;
            this.allWaitsGrid.Name = "allWaitsGrid";
            this.allWaitsGrid.Size = new System.Drawing.Size(791, 444);
            this.allWaitsGrid.TabIndex = 0;
            this.allWaitsGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.allWaitsView});
            // 
            // allWaitsView
            // 
            this.globalImageListManager.SetGlobalImages(this.allWaitsView, ((string[])(null)));
            this.allWaitsView.GridControl = this.allWaitsGrid;
            this.allWaitsView.Name = "allWaitsView";
            this.allWaitsView.OptionsBehavior.Editable = false;
            this.allWaitsView.OptionsBehavior.KeepFocusedRowOnUpdate = false;
            this.allWaitsView.OptionsBehavior.ReadOnly = true;
            this.allWaitsView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.allWaitsView.OptionsView.ShowGroupPanel = false;
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1,
            this.bar3});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.DockControls.Add(this.standaloneBarDockControl1);
            this.barManager1.Form = this;
            this.globalImageListManager.SetGlobalImages(this.barManager1, new string[] {
            "Images"});
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnSendtoEditor,
            this.btnSendToOptimizer,
            this.barButtonItem1,
            this.barButtonItem2});
            this.barManager1.MaxItemId = 4;
            this.barManager1.StatusBar = this.bar3;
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
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem1),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem2)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DisableClose = true;
            this.bar1.OptionsBar.DisableCustomization = true;
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.OptionsBar.UseWholeRow = true;
            this.bar1.StandaloneBarDockControl = this.standaloneBarDockControl1;
            this.bar1.Text = "Tools";
            // 
            // barButtonItem1
            // 
            this.barButtonItem1.Caption = "Send to Editor";
            this.barButtonItem1.Id = 2;
            this.barButtonItem1.ImageIndex = 278;
            this.barButtonItem1.Name = "barButtonItem1";
            this.barButtonItem1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem1_ItemClick);
            // 
            // barButtonItem2
            // 
            this.barButtonItem2.Caption = "Optimize SQL Statement";
            this.barButtonItem2.Id = 3;
            this.barButtonItem2.ImageIndex = 121;
            this.barButtonItem2.Name = "barButtonItem2";
            this.barButtonItem2.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem2_ItemClick);
            // 
            // bar3
            // 
            this.bar3.BarName = "Status bar";
            this.bar3.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.bar3.DockCol = 0;
            this.bar3.DockRow = 0;
            this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.bar3.OptionsBar.AllowQuickCustomization = false;
            this.bar3.OptionsBar.DrawDragBorder = false;
            this.bar3.OptionsBar.UseWholeRow = true;
            this.bar3.Text = "Status bar";
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.barDockControlTop, "");
            this.helpTopicProvider.SetHelpTopic(this.barDockControlTop, "");
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(797, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.helpTopicProvider.SetHelpFile(this.barDockControlBottom, "");
            this.helpTopicProvider.SetHelpTopic(this.barDockControlBottom, "");
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 472);
            this.barDockControlBottom.Size = new System.Drawing.Size(797, 23);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.helpTopicProvider.SetHelpFile(this.barDockControlLeft, "");
            this.helpTopicProvider.SetHelpTopic(this.barDockControlLeft, "");
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 472);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.helpTopicProvider.SetHelpFile(this.barDockControlRight, "");
            this.helpTopicProvider.SetHelpTopic(this.barDockControlRight, "");
            this.barDockControlRight.Location = new System.Drawing.Point(797, 0);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 472);
            // 
            // btnSendtoEditor
            // 
            this.btnSendtoEditor.Caption = "barButtonItem1";
            this.btnSendtoEditor.Id = 0;
            this.btnSendtoEditor.Name = "btnSendtoEditor";
            // 
            // btnSendToOptimizer
            // 
            this.btnSendToOptimizer.Caption = "opt";
            this.btnSendToOptimizer.Id = 1;
            this.btnSendToOptimizer.Name = "btnSendToOptimizer";
            // 
            // SessionBrowserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainTabControl);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "SessionBrowserControl";
            this.Size = new System.Drawing.Size(797, 495);
            ((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).EndInit();
            this.mainTabControl.ResumeLayout(false);
            this.sessionTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.sessionSubPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sessionInfoGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sessionInfoView)).EndInit();
            this.processTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.processInfoGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.processInfoView)).EndInit();
            this.ioTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ioInfoGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ioInfoView)).EndInit();
            this.waitsTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.waitInfoGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.waitInfoView)).EndInit();
            this.currentStatementTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl2)).EndInit();
            this.xtraTabControl2.ResumeLayout(false);
            this.sqlStatementTab.ResumeLayout(false);
            this.explainTab.ResumeLayout(false);
            this.accessTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.accessInfoGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accessInfoView)).EndInit();
            this.locksTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.locksInfoGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.locksInfoView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sessionGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sessionView)).EndInit();
            this.locksTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.allLocksGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.allLocksView)).EndInit();
            this.waitsTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.allWaitsGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.allWaitsView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraTab.XtraTabControl mainTabControl;
        private DevExpress.XtraTab.XtraTabPage sessionTab;
        private DevExpress.XtraTab.XtraTabPage locksTab;
        private DevExpress.XtraTab.XtraTabPage waitsTab;
        private DevExpress.XtraGrid.GridControl sessionGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView sessionView;
        private NJFLib.Controls.CollapsibleSplitter collapsibleSplitter1;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage sessionSubPage;
        private DevExpress.XtraTab.XtraTabPage processTab;
        private DevExpress.XtraTab.XtraTabPage ioTabPage;
        private DevExpress.XtraTab.XtraTabPage waitsTabPage;
        private DevExpress.XtraTab.XtraTabPage currentStatementTabPage;
        private DevExpress.XtraTab.XtraTabPage accessTabPage;
        private DevExpress.XtraTab.XtraTabPage locksTabPage;
        private DevExpress.XtraGrid.GridControl allLocksGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView allLocksView;
        private DevExpress.XtraGrid.GridControl allWaitsGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView allWaitsView;
        private DevExpress.XtraGrid.GridControl sessionInfoGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView sessionInfoView;
        private DevExpress.XtraGrid.GridControl processInfoGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView processInfoView;
        private DevExpress.XtraGrid.GridControl ioInfoGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView ioInfoView;
        private DevExpress.XtraGrid.GridControl waitInfoGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView waitInfoView;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl2;
        private DevExpress.XtraTab.XtraTabPage sqlStatementTab;
        private DevExpress.XtraBars.StandaloneBarDockControl standaloneBarDockControl1;
        private DevExpress.XtraTab.XtraTabPage explainTab;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.Bar bar3;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private Quest.Toad.Editor.EditorControl editorControl1;
        private Quest.Toad.ExplainPlan.ExplainPlanControl explainPlanControl1;
        private DevExpress.XtraBars.BarButtonItem btnSendtoEditor;
        private DevExpress.XtraGrid.GridControl accessInfoGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView accessInfoView;
        private DevExpress.XtraGrid.GridControl locksInfoGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView locksInfoView;
        private DevExpress.XtraBars.BarButtonItem btnSendToOptimizer;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem2;
    }
}
