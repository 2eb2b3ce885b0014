namespace Quest.Toad.Oracle.SessionInfo
{
  public sealed partial class SessionInfoControl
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
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SessionInfoControl));
      this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
      this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
      this.SystemPrivGridControl = new Quest.Toad.Grid.ToadGridControl();
      this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
      this.ObjectPrivGridControl = new Quest.Toad.Grid.ToadGridControl();
      this.xtraTabPage3 = new DevExpress.XtraTab.XtraTabPage();
      this.OracleInfoGridControl = new Quest.Toad.Grid.ToadGridControl();
      this.xtraTabPage4 = new DevExpress.XtraTab.XtraTabPage();
      this.roleGridControl = new Quest.Toad.Grid.ToadGridControl();
      this.collapsibleSplitter1 = new NJFLib.Controls.CollapsibleSplitter();
      this.rolePrivGridControl = new Quest.Toad.Grid.ToadGridControl();
      this.xtraTabPage5 = new DevExpress.XtraTab.XtraTabPage();
      this.regTreeList = new DevExpress.XtraTreeList.TreeList();
      this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
      this.treeListColumn2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
      this.xtraTabPage6 = new DevExpress.XtraTab.XtraTabPage();
      this.sessionGridControl = new Quest.Toad.Grid.ToadGridControl();
      this.collapsibleSplitter3 = new NJFLib.Controls.CollapsibleSplitter();
      this.instanceGridControl = new Quest.Toad.Grid.ToadGridControl();
      this.collapsibleSplitter2 = new NJFLib.Controls.CollapsibleSplitter();
      this.databaseGridControl = new Quest.Toad.Grid.ToadGridControl();
      this.xtraTabPage7 = new DevExpress.XtraTab.XtraTabPage();
      this.vparameterGridControl = new Quest.Toad.Grid.ToadGridControl();
      ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
      this.xtraTabControl1.SuspendLayout();
      this.xtraTabPage1.SuspendLayout();
      this.xtraTabPage2.SuspendLayout();
      this.xtraTabPage3.SuspendLayout();
      this.xtraTabPage4.SuspendLayout();
      this.xtraTabPage5.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.regTreeList)).BeginInit();
      this.xtraTabPage6.SuspendLayout();
      this.xtraTabPage7.SuspendLayout();
      this.SuspendLayout();
      // 
      // xtraTabControl1
      // 
      resources.ApplyResources(this.xtraTabControl1, "xtraTabControl1");
      this.helpTopicProvider.SetHelpFile(this.xtraTabControl1, "");
      this.helpTopicProvider.SetHelpTopic(this.xtraTabControl1, "");
      this.xtraTabControl1.Name = "xtraTabControl1";
      this.xtraTabControl1.SelectedTabPage = this.xtraTabPage1;
      this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2,
            this.xtraTabPage3,
            this.xtraTabPage4,
            this.xtraTabPage5,
            this.xtraTabPage6,
            this.xtraTabPage7});
      // 
      // xtraTabPage1
      // 
      this.xtraTabPage1.Controls.Add(this.SystemPrivGridControl);
      this.helpTopicProvider.SetHelpFile(this.xtraTabPage1, "");
      this.helpTopicProvider.SetHelpTopic(this.xtraTabPage1, "");
      this.xtraTabPage1.Name = "xtraTabPage1";
      resources.ApplyResources(this.xtraTabPage1, "xtraTabPage1");
      // 
      // SystemPrivGridControl
      // 
      this.SystemPrivGridControl.AllowCardView = true;
      this.SystemPrivGridControl.AllowFilter = Quest.Toad.Grid.SettingOverride.No;
      this.SystemPrivGridControl.AllowFooter = Quest.Toad.Grid.SettingOverride.Yes;
      this.SystemPrivGridControl.AllowGridView = true;
      this.SystemPrivGridControl.AllowGroup = Quest.Toad.Grid.SettingOverride.Yes;
      this.SystemPrivGridControl.AllowOpenInReportDesigner = true;
      this.SystemPrivGridControl.AllowOpenInTableBrowser = true;
      this.SystemPrivGridControl.AllowSaveToXSD = true;
      this.SystemPrivGridControl.AllowSort = Quest.Toad.Grid.SettingOverride.No;
      this.SystemPrivGridControl.AutoBestFit = Quest.Toad.Grid.SettingOverride.No;
      this.SystemPrivGridControl.AutoPopulateColumns = true;
      resources.ApplyResources(this.SystemPrivGridControl, "SystemPrivGridControl");
      this.SystemPrivGridControl.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
      this.SystemPrivGridControl.ColumnAutoWidth = true;
      this.SystemPrivGridControl.Connection = null;
      this.SystemPrivGridControl.DataSource = null;
      this.SystemPrivGridControl.Editable = false;
      this.SystemPrivGridControl.ForceReadAll = false;
      this.helpTopicProvider.SetHelpFile(this.SystemPrivGridControl, "");
      this.helpTopicProvider.SetHelpTopic(this.SystemPrivGridControl, "");
      this.SystemPrivGridControl.Name = "SystemPrivGridControl";
      this.SystemPrivGridControl.ShowContextMenu = true;
      this.SystemPrivGridControl.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.Yes;
      this.SystemPrivGridControl.ShowNavigatorPanelEditButtons = false;
      this.SystemPrivGridControl.UseEmbeddedNavigator = false;
      this.SystemPrivGridControl.Load += new System.EventHandler(this.SystemPrivGridControl_Load);
      // 
      // xtraTabPage2
      // 
      this.xtraTabPage2.Controls.Add(this.ObjectPrivGridControl);
      this.helpTopicProvider.SetHelpFile(this.xtraTabPage2, "");
      this.helpTopicProvider.SetHelpTopic(this.xtraTabPage2, "");
      this.xtraTabPage2.Name = "xtraTabPage2";
      resources.ApplyResources(this.xtraTabPage2, "xtraTabPage2");
      // 
      // ObjectPrivGridControl
      // 
      this.ObjectPrivGridControl.AllowCardView = true;
      this.ObjectPrivGridControl.AllowFilter = Quest.Toad.Grid.SettingOverride.Auto;
      this.ObjectPrivGridControl.AllowFooter = Quest.Toad.Grid.SettingOverride.Yes;
      this.ObjectPrivGridControl.AllowGridView = true;
      this.ObjectPrivGridControl.AllowGroup = Quest.Toad.Grid.SettingOverride.Yes;
      this.ObjectPrivGridControl.AllowOpenInReportDesigner = true;
      this.ObjectPrivGridControl.AllowOpenInTableBrowser = true;
      this.ObjectPrivGridControl.AllowSaveToXSD = true;
      this.ObjectPrivGridControl.AllowSort = Quest.Toad.Grid.SettingOverride.Auto;
      this.ObjectPrivGridControl.AutoBestFit = Quest.Toad.Grid.SettingOverride.Auto;
      this.ObjectPrivGridControl.AutoPopulateColumns = true;
      this.ObjectPrivGridControl.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
      this.ObjectPrivGridControl.ColumnAutoWidth = true;
      this.ObjectPrivGridControl.Connection = null;
      this.ObjectPrivGridControl.DataSource = null;
      resources.ApplyResources(this.ObjectPrivGridControl, "ObjectPrivGridControl");
      this.ObjectPrivGridControl.Editable = false;
      this.ObjectPrivGridControl.ForceReadAll = false;
      this.helpTopicProvider.SetHelpFile(this.ObjectPrivGridControl, "");
      this.helpTopicProvider.SetHelpTopic(this.ObjectPrivGridControl, "");
      this.ObjectPrivGridControl.Name = "ObjectPrivGridControl";
      this.ObjectPrivGridControl.ShowContextMenu = true;
      this.ObjectPrivGridControl.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.Yes;
      this.ObjectPrivGridControl.ShowNavigatorPanelEditButtons = true;
      this.ObjectPrivGridControl.UseEmbeddedNavigator = false;
      // 
      // xtraTabPage3
      // 
      this.xtraTabPage3.Controls.Add(this.OracleInfoGridControl);
      this.helpTopicProvider.SetHelpFile(this.xtraTabPage3, "");
      this.helpTopicProvider.SetHelpTopic(this.xtraTabPage3, "");
      this.xtraTabPage3.Name = "xtraTabPage3";
      resources.ApplyResources(this.xtraTabPage3, "xtraTabPage3");
      // 
      // OracleInfoGridControl
      // 
      this.OracleInfoGridControl.AllowCardView = true;
      this.OracleInfoGridControl.AllowFilter = Quest.Toad.Grid.SettingOverride.Auto;
      this.OracleInfoGridControl.AllowFooter = Quest.Toad.Grid.SettingOverride.Yes;
      this.OracleInfoGridControl.AllowGridView = true;
      this.OracleInfoGridControl.AllowGroup = Quest.Toad.Grid.SettingOverride.Yes;
      this.OracleInfoGridControl.AllowOpenInReportDesigner = true;
      this.OracleInfoGridControl.AllowOpenInTableBrowser = true;
      this.OracleInfoGridControl.AllowSaveToXSD = true;
      this.OracleInfoGridControl.AllowSort = Quest.Toad.Grid.SettingOverride.Auto;
      this.OracleInfoGridControl.AutoBestFit = Quest.Toad.Grid.SettingOverride.Auto;
      this.OracleInfoGridControl.AutoPopulateColumns = true;
      this.OracleInfoGridControl.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
      this.OracleInfoGridControl.ColumnAutoWidth = true;
      this.OracleInfoGridControl.Connection = null;
      this.OracleInfoGridControl.DataSource = null;
      resources.ApplyResources(this.OracleInfoGridControl, "OracleInfoGridControl");
      this.OracleInfoGridControl.Editable = false;
      this.OracleInfoGridControl.ForceReadAll = false;
      this.helpTopicProvider.SetHelpFile(this.OracleInfoGridControl, "");
      this.helpTopicProvider.SetHelpTopic(this.OracleInfoGridControl, "");
      this.OracleInfoGridControl.Name = "OracleInfoGridControl";
      this.OracleInfoGridControl.ShowContextMenu = true;
      this.OracleInfoGridControl.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.Yes;
      this.OracleInfoGridControl.ShowNavigatorPanelEditButtons = false;
      this.OracleInfoGridControl.UseEmbeddedNavigator = false;
      // 
      // xtraTabPage4
      // 
      this.xtraTabPage4.Controls.Add(this.roleGridControl);
      this.xtraTabPage4.Controls.Add(this.collapsibleSplitter1);
      this.xtraTabPage4.Controls.Add(this.rolePrivGridControl);
      this.helpTopicProvider.SetHelpFile(this.xtraTabPage4, "");
      this.helpTopicProvider.SetHelpTopic(this.xtraTabPage4, "");
      this.xtraTabPage4.Name = "xtraTabPage4";
      resources.ApplyResources(this.xtraTabPage4, "xtraTabPage4");
      // 
      // roleGridControl
      // 
      this.roleGridControl.AllowCardView = true;
      this.roleGridControl.AllowFilter = Quest.Toad.Grid.SettingOverride.Auto;
      this.roleGridControl.AllowFooter = Quest.Toad.Grid.SettingOverride.Yes;
      this.roleGridControl.AllowGridView = true;
      this.roleGridControl.AllowGroup = Quest.Toad.Grid.SettingOverride.Yes;
      this.roleGridControl.AllowOpenInReportDesigner = true;
      this.roleGridControl.AllowOpenInTableBrowser = true;
      this.roleGridControl.AllowSaveToXSD = true;
      this.roleGridControl.AllowSort = Quest.Toad.Grid.SettingOverride.Auto;
      this.roleGridControl.AutoBestFit = Quest.Toad.Grid.SettingOverride.Auto;
      this.roleGridControl.AutoPopulateColumns = true;
      this.roleGridControl.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
      this.roleGridControl.ColumnAutoWidth = true;
      this.roleGridControl.Connection = null;
      this.roleGridControl.DataSource = null;
      resources.ApplyResources(this.roleGridControl, "roleGridControl");
      this.roleGridControl.Editable = false;
      this.roleGridControl.ForceReadAll = false;
      this.helpTopicProvider.SetHelpFile(this.roleGridControl, "");
      this.helpTopicProvider.SetHelpTopic(this.roleGridControl, "");
      this.roleGridControl.Name = "roleGridControl";
      this.roleGridControl.ShowContextMenu = true;
      this.roleGridControl.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.Yes;
      this.roleGridControl.ShowNavigatorPanelEditButtons = false;
      this.roleGridControl.UseEmbeddedNavigator = false;
      // 
      // collapsibleSplitter1
      // 
      this.collapsibleSplitter1.AnimationDelay = 20;
      this.collapsibleSplitter1.AnimationStep = 20;
      this.collapsibleSplitter1.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
      this.collapsibleSplitter1.ControlToHide = this.rolePrivGridControl;
      resources.ApplyResources(this.collapsibleSplitter1, "collapsibleSplitter1");
      this.collapsibleSplitter1.ExpandParentForm = false;
      this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter1, "");
      this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter1, "");
      this.collapsibleSplitter1.HotColor = System.Drawing.Color.Lavender;
      this.collapsibleSplitter1.Name = "collapsibleSplitter1";
      this.collapsibleSplitter1.TabStop = false;
      this.collapsibleSplitter1.UseAnimations = false;
      this.collapsibleSplitter1.VisualStyle = NJFLib.Controls.VisualStyles.XP;
      // 
      // rolePrivGridControl
      // 
      this.rolePrivGridControl.AllowCardView = true;
      this.rolePrivGridControl.AllowFilter = Quest.Toad.Grid.SettingOverride.Auto;
      this.rolePrivGridControl.AllowFooter = Quest.Toad.Grid.SettingOverride.Yes;
      this.rolePrivGridControl.AllowGridView = true;
      this.rolePrivGridControl.AllowGroup = Quest.Toad.Grid.SettingOverride.Yes;
      this.rolePrivGridControl.AllowOpenInReportDesigner = true;
      this.rolePrivGridControl.AllowOpenInTableBrowser = true;
      this.rolePrivGridControl.AllowSaveToXSD = true;
      this.rolePrivGridControl.AllowSort = Quest.Toad.Grid.SettingOverride.Auto;
      this.rolePrivGridControl.AutoBestFit = Quest.Toad.Grid.SettingOverride.Auto;
      this.rolePrivGridControl.AutoPopulateColumns = true;
      this.rolePrivGridControl.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
      this.rolePrivGridControl.ColumnAutoWidth = true;
      this.rolePrivGridControl.Connection = null;
      this.rolePrivGridControl.DataSource = null;
      resources.ApplyResources(this.rolePrivGridControl, "rolePrivGridControl");
      this.rolePrivGridControl.Editable = false;
      this.rolePrivGridControl.ForceReadAll = false;
      this.helpTopicProvider.SetHelpFile(this.rolePrivGridControl, "");
      this.helpTopicProvider.SetHelpTopic(this.rolePrivGridControl, "");
      this.rolePrivGridControl.Name = "rolePrivGridControl";
      this.rolePrivGridControl.ShowContextMenu = true;
      this.rolePrivGridControl.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.Yes;
      this.rolePrivGridControl.ShowNavigatorPanelEditButtons = false;
      this.rolePrivGridControl.UseEmbeddedNavigator = false;
      // 
      // xtraTabPage5
      // 
      this.xtraTabPage5.Controls.Add(this.regTreeList);
      this.helpTopicProvider.SetHelpFile(this.xtraTabPage5, "");
      this.helpTopicProvider.SetHelpTopic(this.xtraTabPage5, "");
      this.xtraTabPage5.Name = "xtraTabPage5";
      resources.ApplyResources(this.xtraTabPage5, "xtraTabPage5");
      // 
      // regTreeList
      // 
      this.regTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn1,
            this.treeListColumn2});
      resources.ApplyResources(this.regTreeList, "regTreeList");
      this.helpTopicProvider.SetHelpFile(this.regTreeList, "");
      this.helpTopicProvider.SetHelpTopic(this.regTreeList, "");
      this.regTreeList.Name = "regTreeList";
      // 
      // treeListColumn1
      // 
      resources.ApplyResources(this.treeListColumn1, "treeListColumn1");
      this.treeListColumn1.Name = "treeListColumn1";
      this.treeListColumn1.OptionsColumn.AllowEdit = false;
      this.treeListColumn1.OptionsColumn.AllowMove = false;
      this.treeListColumn1.OptionsColumn.ReadOnly = true;
      // 
      // treeListColumn2
      // 
      resources.ApplyResources(this.treeListColumn2, "treeListColumn2");
      this.treeListColumn2.Name = "treeListColumn2";
      // 
      // xtraTabPage6
      // 
      this.xtraTabPage6.Controls.Add(this.sessionGridControl);
      this.xtraTabPage6.Controls.Add(this.collapsibleSplitter3);
      this.xtraTabPage6.Controls.Add(this.instanceGridControl);
      this.xtraTabPage6.Controls.Add(this.collapsibleSplitter2);
      this.xtraTabPage6.Controls.Add(this.databaseGridControl);
      this.helpTopicProvider.SetHelpFile(this.xtraTabPage6, "");
      this.helpTopicProvider.SetHelpTopic(this.xtraTabPage6, "");
      this.xtraTabPage6.Name = "xtraTabPage6";
      resources.ApplyResources(this.xtraTabPage6, "xtraTabPage6");
      // 
      // sessionGridControl
      // 
      this.sessionGridControl.AllowCardView = true;
      this.sessionGridControl.AllowFilter = Quest.Toad.Grid.SettingOverride.Auto;
      this.sessionGridControl.AllowFooter = Quest.Toad.Grid.SettingOverride.Yes;
      this.sessionGridControl.AllowGridView = true;
      this.sessionGridControl.AllowGroup = Quest.Toad.Grid.SettingOverride.Yes;
      this.sessionGridControl.AllowOpenInReportDesigner = true;
      this.sessionGridControl.AllowOpenInTableBrowser = true;
      this.sessionGridControl.AllowSaveToXSD = true;
      this.sessionGridControl.AllowSort = Quest.Toad.Grid.SettingOverride.Auto;
      this.sessionGridControl.AutoBestFit = Quest.Toad.Grid.SettingOverride.Auto;
      this.sessionGridControl.AutoPopulateColumns = true;
      this.sessionGridControl.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
      this.sessionGridControl.ColumnAutoWidth = true;
      this.sessionGridControl.Connection = null;
      this.sessionGridControl.DataSource = null;
      resources.ApplyResources(this.sessionGridControl, "sessionGridControl");
      this.sessionGridControl.Editable = false;
      this.sessionGridControl.ForceReadAll = false;
      this.helpTopicProvider.SetHelpFile(this.sessionGridControl, "");
      this.helpTopicProvider.SetHelpTopic(this.sessionGridControl, "");
      this.sessionGridControl.Name = "sessionGridControl";
      this.sessionGridControl.ShowContextMenu = true;
      this.sessionGridControl.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.Yes;
      this.sessionGridControl.ShowNavigatorPanelEditButtons = false;
      this.sessionGridControl.UseEmbeddedNavigator = false;
      // 
      // collapsibleSplitter3
      // 
      this.collapsibleSplitter3.AnimationDelay = 20;
      this.collapsibleSplitter3.AnimationStep = 20;
      this.collapsibleSplitter3.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
      this.collapsibleSplitter3.ControlToHide = this.instanceGridControl;
      resources.ApplyResources(this.collapsibleSplitter3, "collapsibleSplitter3");
      this.collapsibleSplitter3.ExpandParentForm = false;
      this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter3, "");
      this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter3, "");
      this.collapsibleSplitter3.HotColor = System.Drawing.Color.Lavender;
      this.collapsibleSplitter3.Name = "collapsibleSplitter3";
      this.collapsibleSplitter3.TabStop = false;
      this.collapsibleSplitter3.UseAnimations = false;
      this.collapsibleSplitter3.VisualStyle = NJFLib.Controls.VisualStyles.XP;
      // 
      // instanceGridControl
      // 
      this.instanceGridControl.AllowCardView = true;
      this.instanceGridControl.AllowFilter = Quest.Toad.Grid.SettingOverride.Auto;
      this.instanceGridControl.AllowFooter = Quest.Toad.Grid.SettingOverride.Yes;
      this.instanceGridControl.AllowGridView = true;
      this.instanceGridControl.AllowGroup = Quest.Toad.Grid.SettingOverride.Yes;
      this.instanceGridControl.AllowOpenInReportDesigner = true;
      this.instanceGridControl.AllowOpenInTableBrowser = true;
      this.instanceGridControl.AllowSaveToXSD = true;
      this.instanceGridControl.AllowSort = Quest.Toad.Grid.SettingOverride.Auto;
      this.instanceGridControl.AutoBestFit = Quest.Toad.Grid.SettingOverride.Auto;
      this.instanceGridControl.AutoPopulateColumns = true;
      this.instanceGridControl.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
      this.instanceGridControl.ColumnAutoWidth = true;
      this.instanceGridControl.Connection = null;
      this.instanceGridControl.DataSource = null;
      resources.ApplyResources(this.instanceGridControl, "instanceGridControl");
      this.instanceGridControl.Editable = false;
      this.instanceGridControl.ForceReadAll = false;
      this.helpTopicProvider.SetHelpFile(this.instanceGridControl, "");
      this.helpTopicProvider.SetHelpTopic(this.instanceGridControl, "");
      this.instanceGridControl.Name = "instanceGridControl";
      this.instanceGridControl.ShowContextMenu = true;
      this.instanceGridControl.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.Yes;
      this.instanceGridControl.ShowNavigatorPanelEditButtons = false;
      this.instanceGridControl.UseEmbeddedNavigator = false;
      // 
      // collapsibleSplitter2
      // 
      this.collapsibleSplitter2.AnimationDelay = 20;
      this.collapsibleSplitter2.AnimationStep = 20;
      this.collapsibleSplitter2.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
      this.collapsibleSplitter2.ControlToHide = this.databaseGridControl;
      resources.ApplyResources(this.collapsibleSplitter2, "collapsibleSplitter2");
      this.collapsibleSplitter2.ExpandParentForm = false;
      this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter2, "");
      this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter2, "");
      this.collapsibleSplitter2.HotColor = System.Drawing.Color.Lavender;
      this.collapsibleSplitter2.Name = "collapsibleSplitter2";
      this.collapsibleSplitter2.TabStop = false;
      this.collapsibleSplitter2.UseAnimations = false;
      this.collapsibleSplitter2.VisualStyle = NJFLib.Controls.VisualStyles.XP;
      // 
      // databaseGridControl
      // 
      this.databaseGridControl.AllowCardView = true;
      this.databaseGridControl.AllowFilter = Quest.Toad.Grid.SettingOverride.Auto;
      this.databaseGridControl.AllowFooter = Quest.Toad.Grid.SettingOverride.Yes;
      this.databaseGridControl.AllowGridView = true;
      this.databaseGridControl.AllowGroup = Quest.Toad.Grid.SettingOverride.Yes;
      this.databaseGridControl.AllowOpenInReportDesigner = true;
      this.databaseGridControl.AllowOpenInTableBrowser = true;
      this.databaseGridControl.AllowSaveToXSD = true;
      this.databaseGridControl.AllowSort = Quest.Toad.Grid.SettingOverride.Auto;
      this.databaseGridControl.AutoBestFit = Quest.Toad.Grid.SettingOverride.Auto;
      this.databaseGridControl.AutoPopulateColumns = true;
      this.databaseGridControl.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
      this.databaseGridControl.ColumnAutoWidth = true;
      this.databaseGridControl.Connection = null;
      this.databaseGridControl.DataSource = null;
      resources.ApplyResources(this.databaseGridControl, "databaseGridControl");
      this.databaseGridControl.Editable = false;
      this.databaseGridControl.ForceReadAll = false;
      this.helpTopicProvider.SetHelpFile(this.databaseGridControl, "");
      this.helpTopicProvider.SetHelpTopic(this.databaseGridControl, "");
      this.databaseGridControl.Name = "databaseGridControl";
      this.databaseGridControl.ShowContextMenu = true;
      this.databaseGridControl.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.Yes;
      this.databaseGridControl.ShowNavigatorPanelEditButtons = false;
      this.databaseGridControl.UseEmbeddedNavigator = false;
      // 
      // xtraTabPage7
      // 
      this.xtraTabPage7.Controls.Add(this.vparameterGridControl);
      this.helpTopicProvider.SetHelpFile(this.xtraTabPage7, "");
      this.helpTopicProvider.SetHelpTopic(this.xtraTabPage7, "");
      this.xtraTabPage7.Name = "xtraTabPage7";
      resources.ApplyResources(this.xtraTabPage7, "xtraTabPage7");
      // 
      // vparameterGridControl
      // 
      this.vparameterGridControl.AllowCardView = true;
      this.vparameterGridControl.AllowFilter = Quest.Toad.Grid.SettingOverride.Auto;
      this.vparameterGridControl.AllowFooter = Quest.Toad.Grid.SettingOverride.Yes;
      this.vparameterGridControl.AllowGridView = true;
      this.vparameterGridControl.AllowGroup = Quest.Toad.Grid.SettingOverride.Yes;
      this.vparameterGridControl.AllowOpenInReportDesigner = true;
      this.vparameterGridControl.AllowOpenInTableBrowser = true;
      this.vparameterGridControl.AllowSaveToXSD = true;
      this.vparameterGridControl.AllowSort = Quest.Toad.Grid.SettingOverride.Auto;
      this.vparameterGridControl.AutoBestFit = Quest.Toad.Grid.SettingOverride.Auto;
      this.vparameterGridControl.AutoPopulateColumns = true;
      this.vparameterGridControl.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
      this.vparameterGridControl.ColumnAutoWidth = true;
      this.vparameterGridControl.Connection = null;
      this.vparameterGridControl.DataSource = null;
      resources.ApplyResources(this.vparameterGridControl, "vparameterGridControl");
      this.vparameterGridControl.Editable = false;
      this.vparameterGridControl.ForceReadAll = false;
      this.helpTopicProvider.SetHelpFile(this.vparameterGridControl, "");
      this.helpTopicProvider.SetHelpTopic(this.vparameterGridControl, "");
      this.vparameterGridControl.Name = "vparameterGridControl";
      this.vparameterGridControl.ShowContextMenu = true;
      this.vparameterGridControl.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.Yes;
      this.vparameterGridControl.ShowNavigatorPanelEditButtons = false;
      this.vparameterGridControl.UseEmbeddedNavigator = false;
      // 
      // SessionInfoControl
      // 
      resources.ApplyResources(this, "$this");
      this.Controls.Add(this.xtraTabControl1);
      this.helpTopicProvider.SetHelpFile(this, "");
      this.helpTopicProvider.SetHelpTopic(this, "");
      this.Name = "SessionInfoControl";
      ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
      this.xtraTabControl1.ResumeLayout(false);
      this.xtraTabPage1.ResumeLayout(false);
      this.xtraTabPage2.ResumeLayout(false);
      this.xtraTabPage3.ResumeLayout(false);
      this.xtraTabPage4.ResumeLayout(false);
      this.xtraTabPage5.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.regTreeList)).EndInit();
      this.xtraTabPage6.ResumeLayout(false);
      this.xtraTabPage7.ResumeLayout(false);
      this.ResumeLayout(false);

    }
		#endregion

    private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
    private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
    private Quest.Toad.Grid.ToadGridControl SystemPrivGridControl;
    private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
    private Quest.Toad.Grid.ToadGridControl ObjectPrivGridControl;
    private DevExpress.XtraTab.XtraTabPage xtraTabPage3;
    private Quest.Toad.Grid.ToadGridControl OracleInfoGridControl;
    private DevExpress.XtraTab.XtraTabPage xtraTabPage4;
    private Quest.Toad.Grid.ToadGridControl roleGridControl;
    private NJFLib.Controls.CollapsibleSplitter collapsibleSplitter1;
    private Quest.Toad.Grid.ToadGridControl rolePrivGridControl;
    private DevExpress.XtraTab.XtraTabPage xtraTabPage5;
    private DevExpress.XtraTab.XtraTabPage xtraTabPage6;
    private DevExpress.XtraTab.XtraTabPage xtraTabPage7;
    private Quest.Toad.Grid.ToadGridControl databaseGridControl;
    private Quest.Toad.Grid.ToadGridControl instanceGridControl;
    private NJFLib.Controls.CollapsibleSplitter collapsibleSplitter2;
    private Quest.Toad.Grid.ToadGridControl sessionGridControl;
    private NJFLib.Controls.CollapsibleSplitter collapsibleSplitter3;
    private Quest.Toad.Grid.ToadGridControl vparameterGridControl;
    private DevExpress.XtraTreeList.TreeList regTreeList;
    private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
    private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn2;
  }
}
