using System;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using Quest.Toad.Controls;
using Quest.Toad.Controls.Wizard;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.TreeList;
using Quest.Toad.Editor;
using Quest.Toad.Grid;
using DevExpress.XtraEditors;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Gui;

namespace Quest.Toad.DB2.Wizards.DatabaseLUW
{
    public sealed partial class DatabaseWizard : BaseDialogForm
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DatabaseWizard));
            this.catTSSplitContainerControl = new DevExpress.XtraEditors.SplitContainerControl();
            this.btnCatTSRemove = new DevExpress.XtraEditors.SimpleButton();
            this.btnCatTSAdd = new DevExpress.XtraEditors.SimpleButton();
            this.btnCatTSMoveDown = new DevExpress.XtraEditors.SimpleButton();
            this.btnCatTSMoveUp = new DevExpress.XtraEditors.SimpleButton();
            this.lblCatTSContainers = new Quest.Toad.Controls.ToadLabel();
            this.catTSContainerList = new Quest.Toad.TreeList.ToadTreeList();
            this.catTSColumnContainerType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.catTSContainerTypeComboBoxEdit = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.catTSColumnContainerLocation = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.catTSColumnContainerSize = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.catTSContainerSizeButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.catTSPropertyGrid = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.userTSSplitContainerControl = new DevExpress.XtraEditors.SplitContainerControl();
            this.btnUserTSRemove = new DevExpress.XtraEditors.SimpleButton();
            this.btnUserTSAdd = new DevExpress.XtraEditors.SimpleButton();
            this.btnUserTSMoveDown = new DevExpress.XtraEditors.SimpleButton();
            this.btnUserTSMoveUp = new DevExpress.XtraEditors.SimpleButton();
            this.lblUserTSContainers = new Quest.Toad.Controls.ToadLabel();
            this.userTSContainerList = new Quest.Toad.TreeList.ToadTreeList();
            this.userTSColumnContainerType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.userTSContainerTypeComboBoxEdit = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.userTSColumnContainerLocation = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.userTSColumnContainerSize = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.userTSContainerSizeButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.userTSPropertyGrid = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.tempTSSplitContainerContro = new DevExpress.XtraEditors.SplitContainerControl();
            this.btnTempTSRemove = new DevExpress.XtraEditors.SimpleButton();
            this.btnTempTSAdd = new DevExpress.XtraEditors.SimpleButton();
            this.btnTempTSMoveDown = new DevExpress.XtraEditors.SimpleButton();
            this.btnTempTSMoveUp = new DevExpress.XtraEditors.SimpleButton();
            this.lblTempTSContainers = new Quest.Toad.Controls.ToadLabel();
            this.tempTSContainerList = new Quest.Toad.TreeList.ToadTreeList();
            this.tempTSColumnContainerType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tempTSContainerTypeComboBoxEdit = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.tempTSColumnContainerLocation = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tempTSColumnContainerSize = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tempTSContainerSizeButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.tempTSPropertyGrid = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.wizard = new Quest.Toad.Controls.Wizard.Wizard();
            this.pageDBName = new Quest.Toad.Controls.Wizard.WizardPage();
            this.attachProgressBar = new DevExpress.XtraEditors.MarqueeProgressBarControl();
            this.txtCreatePassword = new DevExpress.XtraEditors.TextEdit();
            this.lblCreatePassword = new Quest.Toad.Controls.ToadLabel();
            this.txtCreateUserid = new DevExpress.XtraEditors.TextEdit();
            this.lblCreateUserid = new Quest.Toad.Controls.ToadLabel();
            this.txtCatalogAs = new DevExpress.XtraEditors.TextEdit();
            this.lblAlias = new Quest.Toad.Controls.ToadLabel();
            this.lblDBName = new Quest.Toad.Controls.ToadLabel();
            this.cbxNodes = new DevExpress.XtraEditors.ComboBoxEdit();
            this.txtDBName = new DevExpress.XtraEditors.TextEdit();
            this.lblInstance = new Quest.Toad.Controls.ToadLabel();
            this.pageDBAlias = new Quest.Toad.Controls.Wizard.WizardPage();
            this.ckeDropToadConnections = new DevExpress.XtraEditors.CheckEdit();
            this.txtDropPassword = new DevExpress.XtraEditors.TextEdit();
            this.lblDropPassword = new Quest.Toad.Controls.ToadLabel();
            this.txtDropUserid = new DevExpress.XtraEditors.TextEdit();
            this.lblDropUserid = new Quest.Toad.Controls.ToadLabel();
            this.cbxAliasName = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblDBAlias = new Quest.Toad.Controls.ToadLabel();
            this.pageWelcome = new Quest.Toad.Controls.Wizard.WizardPage();
            this.cbxNoWelcome = new DevExpress.XtraEditors.CheckEdit();
            this.pageComplete = new Quest.Toad.Controls.Wizard.WizardPage();
            this.pageToadConnection = new Quest.Toad.Controls.Wizard.WizardPage();
            this.btnCreateConnection = new DevExpress.XtraEditors.SimpleButton();
            this.ToadConnectionPropertiesControl = new Quest.Toad.ConnectionManager.ConnectionPropertiesControl();
            this.pageScriptResults = new Quest.Toad.Controls.Wizard.WizardPage();
            this.memoScriptResults = new DevExpress.XtraEditors.MemoEdit();
            this.pageScript = new Quest.Toad.Controls.Wizard.WizardPage();
            this.lblScriptExecute = new Quest.Toad.Controls.ToadLabel();
            this.editor = new Quest.Toad.Editor.EditorControl();
            this.scriptProgressBar = new DevExpress.XtraEditors.MarqueeProgressBarControl();
            this.pageDBPermissions = new Quest.Toad.Controls.Wizard.WizardPage();
            this.PermissionsGridControl = new Quest.Toad.Grid.ToadGridControl();
            this.pageDBParms = new Quest.Toad.Controls.Wizard.WizardPage();
            this.autoconfigureGridControl = new Quest.Toad.DB2.Wizards.DatabaseLUW.DatabaseAutoconfigureGridControl();
            this.ckeAutoconfigure = new DevExpress.XtraEditors.CheckEdit();
            this.cbxApply = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblApply = new Quest.Toad.Controls.ToadLabel();
            this.pageDBTS = new Quest.Toad.Controls.Wizard.WizardPage();
            this.TSTabControl = new System.Windows.Forms.TabControl();
            this.tabCatTS = new System.Windows.Forms.TabPage();
            this.tabUserTS = new System.Windows.Forms.TabPage();
            this.tabTempTS = new System.Windows.Forms.TabPage();
            this.pageDBProperties = new Quest.Toad.Controls.Wizard.WizardPage();
            this.cbxCollate = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblCollate = new Quest.Toad.Controls.ToadLabel();
            this.txtTerritory = new DevExpress.XtraEditors.TextEdit();
            this.lblTerritory = new Quest.Toad.Controls.ToadLabel();
            this.txtCodeset = new DevExpress.XtraEditors.TextEdit();
            this.lblCodeset = new Quest.Toad.Controls.ToadLabel();
            this.DatabasePropertyGrid = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.pageDBPaths = new Quest.Toad.Controls.Wizard.WizardPage();
            this.btnRemovePath = new DevExpress.XtraEditors.SimpleButton();
            this.btnAddPath = new DevExpress.XtraEditors.SimpleButton();
            this.btnPathMoveDown = new DevExpress.XtraEditors.SimpleButton();
            this.btnPathMoveUp = new DevExpress.XtraEditors.SimpleButton();
            this.pathList = new Quest.Toad.TreeList.ToadTreeList();
            this.storagePaths = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.fbDBPath = new Quest.Toad.DB2.FTP.FolderBrowserControl();
            this.lblDBPath = new Quest.Toad.Controls.ToadLabel();
            this.ckeAutomaticStorage = new DevExpress.XtraEditors.CheckEdit();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.progressItem = new DevExpress.XtraBars.BarEditItem();
            ((System.ComponentModel.ISupportInitialize)(this.catTSSplitContainerControl)).BeginInit();
            this.catTSSplitContainerControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.catTSContainerList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.catTSContainerTypeComboBoxEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.catTSContainerSizeButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.userTSSplitContainerControl)).BeginInit();
            this.userTSSplitContainerControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.userTSContainerList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.userTSContainerTypeComboBoxEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.userTSContainerSizeButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tempTSSplitContainerContro)).BeginInit();
            this.tempTSSplitContainerContro.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tempTSContainerList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tempTSContainerTypeComboBoxEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tempTSContainerSizeButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.wizard.SuspendLayout();
            this.pageDBName.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.attachProgressBar.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCreatePassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCreateUserid.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCatalogAs.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxNodes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDBName.Properties)).BeginInit();
            this.pageDBAlias.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ckeDropToadConnections.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDropPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDropUserid.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxAliasName.Properties)).BeginInit();
            this.pageWelcome.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbxNoWelcome.Properties)).BeginInit();
            this.pageToadConnection.SuspendLayout();
            this.pageScriptResults.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoScriptResults.Properties)).BeginInit();
            this.pageScript.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scriptProgressBar.Properties)).BeginInit();
            this.pageDBPermissions.SuspendLayout();
            this.pageDBParms.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ckeAutoconfigure.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxApply.Properties)).BeginInit();
            this.pageDBTS.SuspendLayout();
            this.TSTabControl.SuspendLayout();
            this.tabCatTS.SuspendLayout();
            this.tabUserTS.SuspendLayout();
            this.tabTempTS.SuspendLayout();
            this.pageDBProperties.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbxCollate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTerritory.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCodeset.Properties)).BeginInit();
            this.pageDBPaths.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pathList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckeAutomaticStorage.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // toolTip
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // catTSSplitContainerControl
            // 
            resources.ApplyResources(this.catTSSplitContainerControl, "catTSSplitContainerControl");
            this.helpTopicProvider.SetHelpFile(this.catTSSplitContainerControl, "");
            this.helpTopicProvider.SetHelpTopic(this.catTSSplitContainerControl, "");
            this.catTSSplitContainerControl.Horizontal = false;
            this.catTSSplitContainerControl.Name = "catTSSplitContainerControl";
            // 
            // catTSSplitContainerControl.Panel1
            // 
            this.catTSSplitContainerControl.Panel1.Controls.Add(this.btnCatTSRemove);
            this.catTSSplitContainerControl.Panel1.Controls.Add(this.btnCatTSAdd);
            this.catTSSplitContainerControl.Panel1.Controls.Add(this.btnCatTSMoveDown);
            this.catTSSplitContainerControl.Panel1.Controls.Add(this.btnCatTSMoveUp);
            this.catTSSplitContainerControl.Panel1.Controls.Add(this.lblCatTSContainers);
            this.catTSSplitContainerControl.Panel1.Controls.Add(this.catTSContainerList);
            resources.ApplyResources(this.catTSSplitContainerControl.Panel1, "catTSSplitContainerControl.Panel1");
            // 
            // catTSSplitContainerControl.Panel2
            // 
            this.catTSSplitContainerControl.Panel2.Controls.Add(this.catTSPropertyGrid);
            resources.ApplyResources(this.catTSSplitContainerControl.Panel2, "catTSSplitContainerControl.Panel2");
            this.catTSSplitContainerControl.SplitterPosition = 220;
            // 
            // btnCatTSRemove
            // 
            resources.ApplyResources(this.btnCatTSRemove, "btnCatTSRemove");
            this.globalImageListManager.SetGlobalImages(this.btnCatTSRemove, null);
            this.helpTopicProvider.SetHelpFile(this.btnCatTSRemove, "");
            this.helpTopicProvider.SetHelpTopic(this.btnCatTSRemove, "");
            this.btnCatTSRemove.Name = "btnCatTSRemove";
            this.btnCatTSRemove.TabStop = false;
            this.btnCatTSRemove.Click += new System.EventHandler(this.btnCatTSRemove_Click);
            // 
            // btnCatTSAdd
            // 
            resources.ApplyResources(this.btnCatTSAdd, "btnCatTSAdd");
            this.globalImageListManager.SetGlobalImages(this.btnCatTSAdd, null);
            this.helpTopicProvider.SetHelpFile(this.btnCatTSAdd, "");
            this.helpTopicProvider.SetHelpTopic(this.btnCatTSAdd, "");
            this.btnCatTSAdd.Name = "btnCatTSAdd";
            this.btnCatTSAdd.TabStop = false;
            this.btnCatTSAdd.Click += new System.EventHandler(this.btnCatTSAdd_Click);
            // 
            // btnCatTSMoveDown
            // 
            resources.ApplyResources(this.btnCatTSMoveDown, "btnCatTSMoveDown");
            this.globalImageListManager.SetGlobalImages(this.btnCatTSMoveDown, new string[] {
            "ImageList"});
            this.helpTopicProvider.SetHelpFile(this.btnCatTSMoveDown, "");
            this.helpTopicProvider.SetHelpTopic(this.btnCatTSMoveDown, "");
            this.btnCatTSMoveDown.ImageIndex = 26;
            this.btnCatTSMoveDown.Name = "btnCatTSMoveDown";
            this.btnCatTSMoveDown.TabStop = false;
            this.btnCatTSMoveDown.Click += new System.EventHandler(this.btnCatTSMoveDown_Click);
            // 
            // btnCatTSMoveUp
            // 
            resources.ApplyResources(this.btnCatTSMoveUp, "btnCatTSMoveUp");
            this.globalImageListManager.SetGlobalImages(this.btnCatTSMoveUp, new string[] {
            "ImageList"});
            this.helpTopicProvider.SetHelpFile(this.btnCatTSMoveUp, "");
            this.helpTopicProvider.SetHelpTopic(this.btnCatTSMoveUp, "");
            this.btnCatTSMoveUp.ImageIndex = 25;
            this.btnCatTSMoveUp.Name = "btnCatTSMoveUp";
            this.btnCatTSMoveUp.TabStop = false;
            this.btnCatTSMoveUp.ToolTipController = this.toolTip;
            this.btnCatTSMoveUp.Click += new System.EventHandler(this.btnCatTSMoveUp_Click);
            // 
            // lblCatTSContainers
            // 
            this.globalImageListManager.SetGlobalImages(this.lblCatTSContainers, null);
            this.helpTopicProvider.SetHelpFile(this.lblCatTSContainers, "");
            this.helpTopicProvider.SetHelpTopic(this.lblCatTSContainers, "");
            resources.ApplyResources(this.lblCatTSContainers, "lblCatTSContainers");
            this.lblCatTSContainers.Name = "lblCatTSContainers";
            // 
            // catTSContainerList
            // 
            resources.ApplyResources(this.catTSContainerList, "catTSContainerList");
            this.catTSContainerList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.catTSColumnContainerType,
            this.catTSColumnContainerLocation,
            this.catTSColumnContainerSize});
            this.catTSContainerList.CustomizationFormBounds = new System.Drawing.Rectangle(496, 296, 208, 158);
            this.globalImageListManager.SetGlobalImages(this.catTSContainerList, null);
            this.helpTopicProvider.SetHelpFile(this.catTSContainerList, "");
            this.helpTopicProvider.SetHelpTopic(this.catTSContainerList, "");
            this.catTSContainerList.Name = "catTSContainerList";
            this.catTSContainerList.OptionsBehavior.AllowIncrementalSearch = true;
            this.catTSContainerList.OptionsBehavior.AutoNodeHeight = false;
            this.catTSContainerList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.catTSContainerList.OptionsView.ShowIndicator = false;
            this.catTSContainerList.OptionsView.ShowRoot = false;
            this.catTSContainerList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.catTSContainerSizeButtonEdit,
            this.catTSContainerTypeComboBoxEdit});
            this.catTSContainerList.TabStop = false;
            this.catTSContainerList.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Percent50;
            this.catTSContainerList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.catTSContainerList_FocusedNodeChanged);
            // 
            // catTSColumnContainerType
            // 
            resources.ApplyResources(this.catTSColumnContainerType, "catTSColumnContainerType");
            this.catTSColumnContainerType.ColumnEdit = this.catTSContainerTypeComboBoxEdit;
            this.catTSColumnContainerType.FieldName = "Type";
            this.catTSColumnContainerType.Name = "catTSColumnContainerType";
            // 
            // catTSContainerTypeComboBoxEdit
            // 
            resources.ApplyResources(this.catTSContainerTypeComboBoxEdit, "catTSContainerTypeComboBoxEdit");
            this.catTSContainerTypeComboBoxEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("catTSContainerTypeComboBoxEdit.Buttons"))))});
            this.catTSContainerTypeComboBoxEdit.Items.AddRange(new object[] {
            resources.GetString("catTSContainerTypeComboBoxEdit.Items"),
            resources.GetString("catTSContainerTypeComboBoxEdit.Items1")});
            this.catTSContainerTypeComboBoxEdit.Name = "catTSContainerTypeComboBoxEdit";
            this.catTSContainerTypeComboBoxEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // catTSColumnContainerLocation
            // 
            resources.ApplyResources(this.catTSColumnContainerLocation, "catTSColumnContainerLocation");
            this.catTSColumnContainerLocation.FieldName = "Location";
            this.catTSColumnContainerLocation.Name = "catTSColumnContainerLocation";
            // 
            // catTSColumnContainerSize
            // 
            resources.ApplyResources(this.catTSColumnContainerSize, "catTSColumnContainerSize");
            this.catTSColumnContainerSize.ColumnEdit = this.catTSContainerSizeButtonEdit;
            this.catTSColumnContainerSize.FieldName = "Size";
            this.catTSColumnContainerSize.Name = "catTSColumnContainerSize";
            // 
            // catTSContainerSizeButtonEdit
            // 
            resources.ApplyResources(this.catTSContainerSizeButtonEdit, "catTSContainerSizeButtonEdit");
            this.catTSContainerSizeButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.catTSContainerSizeButtonEdit.Name = "catTSContainerSizeButtonEdit";
            this.catTSContainerSizeButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.containerSize_ButtonClick);
            // 
            // catTSPropertyGrid
            // 
            resources.ApplyResources(this.catTSPropertyGrid, "catTSPropertyGrid");
            this.helpTopicProvider.SetHelpFile(this.catTSPropertyGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.catTSPropertyGrid, "");
            this.catTSPropertyGrid.Name = "catTSPropertyGrid";
            this.catTSPropertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.catTSPropertyGrid.TabStop = false;
            // 
            // userTSSplitContainerControl
            // 
            resources.ApplyResources(this.userTSSplitContainerControl, "userTSSplitContainerControl");
            this.helpTopicProvider.SetHelpFile(this.userTSSplitContainerControl, "");
            this.helpTopicProvider.SetHelpTopic(this.userTSSplitContainerControl, "");
            this.userTSSplitContainerControl.Horizontal = false;
            this.userTSSplitContainerControl.Name = "userTSSplitContainerControl";
            // 
            // userTSSplitContainerControl.Panel1
            // 
            this.userTSSplitContainerControl.Panel1.Controls.Add(this.btnUserTSRemove);
            this.userTSSplitContainerControl.Panel1.Controls.Add(this.btnUserTSAdd);
            this.userTSSplitContainerControl.Panel1.Controls.Add(this.btnUserTSMoveDown);
            this.userTSSplitContainerControl.Panel1.Controls.Add(this.btnUserTSMoveUp);
            this.userTSSplitContainerControl.Panel1.Controls.Add(this.lblUserTSContainers);
            this.userTSSplitContainerControl.Panel1.Controls.Add(this.userTSContainerList);
            resources.ApplyResources(this.userTSSplitContainerControl.Panel1, "userTSSplitContainerControl.Panel1");
            // 
            // userTSSplitContainerControl.Panel2
            // 
            this.userTSSplitContainerControl.Panel2.Controls.Add(this.userTSPropertyGrid);
            resources.ApplyResources(this.userTSSplitContainerControl.Panel2, "userTSSplitContainerControl.Panel2");
            this.userTSSplitContainerControl.SplitterPosition = 250;
            // 
            // btnUserTSRemove
            // 
            resources.ApplyResources(this.btnUserTSRemove, "btnUserTSRemove");
            this.globalImageListManager.SetGlobalImages(this.btnUserTSRemove, null);
            this.helpTopicProvider.SetHelpFile(this.btnUserTSRemove, "");
            this.helpTopicProvider.SetHelpTopic(this.btnUserTSRemove, "");
            this.btnUserTSRemove.Name = "btnUserTSRemove";
            this.btnUserTSRemove.TabStop = false;
            this.btnUserTSRemove.Click += new System.EventHandler(this.btnUserTSRemove_Click);
            // 
            // btnUserTSAdd
            // 
            resources.ApplyResources(this.btnUserTSAdd, "btnUserTSAdd");
            this.globalImageListManager.SetGlobalImages(this.btnUserTSAdd, null);
            this.helpTopicProvider.SetHelpFile(this.btnUserTSAdd, "");
            this.helpTopicProvider.SetHelpTopic(this.btnUserTSAdd, "");
            this.btnUserTSAdd.Name = "btnUserTSAdd";
            this.btnUserTSAdd.TabStop = false;
            this.btnUserTSAdd.Click += new System.EventHandler(this.btnUserTSAdd_Click);
            // 
            // btnUserTSMoveDown
            // 
            resources.ApplyResources(this.btnUserTSMoveDown, "btnUserTSMoveDown");
            this.globalImageListManager.SetGlobalImages(this.btnUserTSMoveDown, new string[] {
            "ImageList"});
            this.helpTopicProvider.SetHelpFile(this.btnUserTSMoveDown, "");
            this.helpTopicProvider.SetHelpTopic(this.btnUserTSMoveDown, "");
            this.btnUserTSMoveDown.ImageIndex = 26;
            this.btnUserTSMoveDown.Name = "btnUserTSMoveDown";
            this.btnUserTSMoveDown.TabStop = false;
            this.btnUserTSMoveDown.Click += new System.EventHandler(this.btnUserTSMoveDown_Click);
            // 
            // btnUserTSMoveUp
            // 
            resources.ApplyResources(this.btnUserTSMoveUp, "btnUserTSMoveUp");
            this.globalImageListManager.SetGlobalImages(this.btnUserTSMoveUp, new string[] {
            "ImageList"});
            this.helpTopicProvider.SetHelpFile(this.btnUserTSMoveUp, "");
            this.helpTopicProvider.SetHelpTopic(this.btnUserTSMoveUp, "");
            this.btnUserTSMoveUp.ImageIndex = 25;
            this.btnUserTSMoveUp.Name = "btnUserTSMoveUp";
            this.btnUserTSMoveUp.TabStop = false;
            this.btnUserTSMoveUp.ToolTipController = this.toolTip;
            this.btnUserTSMoveUp.Click += new System.EventHandler(this.btnUserTSMoveUp_Click);
            // 
            // lblUserTSContainers
            // 
            this.globalImageListManager.SetGlobalImages(this.lblUserTSContainers, null);
            this.helpTopicProvider.SetHelpFile(this.lblUserTSContainers, "");
            this.helpTopicProvider.SetHelpTopic(this.lblUserTSContainers, "");
            resources.ApplyResources(this.lblUserTSContainers, "lblUserTSContainers");
            this.lblUserTSContainers.Name = "lblUserTSContainers";
            // 
            // userTSContainerList
            // 
            resources.ApplyResources(this.userTSContainerList, "userTSContainerList");
            this.userTSContainerList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.userTSColumnContainerType,
            this.userTSColumnContainerLocation,
            this.userTSColumnContainerSize});
            this.userTSContainerList.CustomizationFormBounds = new System.Drawing.Rectangle(496, 296, 208, 158);
            this.globalImageListManager.SetGlobalImages(this.userTSContainerList, null);
            this.helpTopicProvider.SetHelpFile(this.userTSContainerList, "");
            this.helpTopicProvider.SetHelpTopic(this.userTSContainerList, "");
            this.userTSContainerList.Name = "userTSContainerList";
            this.userTSContainerList.OptionsBehavior.AllowIncrementalSearch = true;
            this.userTSContainerList.OptionsBehavior.AutoNodeHeight = false;
            this.userTSContainerList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.userTSContainerList.OptionsView.ShowIndicator = false;
            this.userTSContainerList.OptionsView.ShowRoot = false;
            this.userTSContainerList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.userTSContainerSizeButtonEdit,
            this.userTSContainerTypeComboBoxEdit});
            this.userTSContainerList.TabStop = false;
            this.userTSContainerList.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Percent50;
            this.userTSContainerList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.userTSContainerList_FocusedNodeChanged);
            // 
            // userTSColumnContainerType
            // 
            resources.ApplyResources(this.userTSColumnContainerType, "userTSColumnContainerType");
            this.userTSColumnContainerType.ColumnEdit = this.userTSContainerTypeComboBoxEdit;
            this.userTSColumnContainerType.FieldName = "Type";
            this.userTSColumnContainerType.Name = "userTSColumnContainerType";
            // 
            // userTSContainerTypeComboBoxEdit
            // 
            resources.ApplyResources(this.userTSContainerTypeComboBoxEdit, "userTSContainerTypeComboBoxEdit");
            this.userTSContainerTypeComboBoxEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("userTSContainerTypeComboBoxEdit.Buttons"))))});
            this.userTSContainerTypeComboBoxEdit.Items.AddRange(new object[] {
            resources.GetString("userTSContainerTypeComboBoxEdit.Items"),
            resources.GetString("userTSContainerTypeComboBoxEdit.Items1")});
            this.userTSContainerTypeComboBoxEdit.Name = "userTSContainerTypeComboBoxEdit";
            this.userTSContainerTypeComboBoxEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // userTSColumnContainerLocation
            // 
            resources.ApplyResources(this.userTSColumnContainerLocation, "userTSColumnContainerLocation");
            this.userTSColumnContainerLocation.FieldName = "Location";
            this.userTSColumnContainerLocation.Name = "userTSColumnContainerLocation";
            // 
            // userTSColumnContainerSize
            // 
            resources.ApplyResources(this.userTSColumnContainerSize, "userTSColumnContainerSize");
            this.userTSColumnContainerSize.ColumnEdit = this.userTSContainerSizeButtonEdit;
            this.userTSColumnContainerSize.FieldName = "Size";
            this.userTSColumnContainerSize.Name = "userTSColumnContainerSize";
            // 
            // userTSContainerSizeButtonEdit
            // 
            resources.ApplyResources(this.userTSContainerSizeButtonEdit, "userTSContainerSizeButtonEdit");
            this.userTSContainerSizeButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.userTSContainerSizeButtonEdit.Name = "userTSContainerSizeButtonEdit";
            this.userTSContainerSizeButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.containerSize_ButtonClick);
            // 
            // userTSPropertyGrid
            // 
            resources.ApplyResources(this.userTSPropertyGrid, "userTSPropertyGrid");
            this.helpTopicProvider.SetHelpFile(this.userTSPropertyGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.userTSPropertyGrid, "");
            this.userTSPropertyGrid.Name = "userTSPropertyGrid";
            this.userTSPropertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.userTSPropertyGrid.TabStop = false;
            // 
            // tempTSSplitContainerContro
            // 
            resources.ApplyResources(this.tempTSSplitContainerContro, "tempTSSplitContainerContro");
            this.helpTopicProvider.SetHelpFile(this.tempTSSplitContainerContro, "");
            this.helpTopicProvider.SetHelpTopic(this.tempTSSplitContainerContro, "");
            this.tempTSSplitContainerContro.Horizontal = false;
            this.tempTSSplitContainerContro.Name = "tempTSSplitContainerContro";
            // 
            // tempTSSplitContainerContro.Panel1
            // 
            this.tempTSSplitContainerContro.Panel1.Controls.Add(this.btnTempTSRemove);
            this.tempTSSplitContainerContro.Panel1.Controls.Add(this.btnTempTSAdd);
            this.tempTSSplitContainerContro.Panel1.Controls.Add(this.btnTempTSMoveDown);
            this.tempTSSplitContainerContro.Panel1.Controls.Add(this.btnTempTSMoveUp);
            this.tempTSSplitContainerContro.Panel1.Controls.Add(this.lblTempTSContainers);
            this.tempTSSplitContainerContro.Panel1.Controls.Add(this.tempTSContainerList);
            resources.ApplyResources(this.tempTSSplitContainerContro.Panel1, "tempTSSplitContainerContro.Panel1");
            // 
            // tempTSSplitContainerContro.Panel2
            // 
            this.tempTSSplitContainerContro.Panel2.Controls.Add(this.tempTSPropertyGrid);
            resources.ApplyResources(this.tempTSSplitContainerContro.Panel2, "tempTSSplitContainerContro.Panel2");
            this.tempTSSplitContainerContro.SplitterPosition = 250;
            // 
            // btnTempTSRemove
            // 
            resources.ApplyResources(this.btnTempTSRemove, "btnTempTSRemove");
            this.globalImageListManager.SetGlobalImages(this.btnTempTSRemove, null);
            this.helpTopicProvider.SetHelpFile(this.btnTempTSRemove, "");
            this.helpTopicProvider.SetHelpTopic(this.btnTempTSRemove, "");
            this.btnTempTSRemove.Name = "btnTempTSRemove";
            this.btnTempTSRemove.TabStop = false;
            this.btnTempTSRemove.Click += new System.EventHandler(this.btnTempTSRemove_Click);
            // 
            // btnTempTSAdd
            // 
            resources.ApplyResources(this.btnTempTSAdd, "btnTempTSAdd");
            this.globalImageListManager.SetGlobalImages(this.btnTempTSAdd, null);
            this.helpTopicProvider.SetHelpFile(this.btnTempTSAdd, "");
            this.helpTopicProvider.SetHelpTopic(this.btnTempTSAdd, "");
            this.btnTempTSAdd.Name = "btnTempTSAdd";
            this.btnTempTSAdd.TabStop = false;
            this.btnTempTSAdd.Click += new System.EventHandler(this.btnTempTSAdd_Click);
            // 
            // btnTempTSMoveDown
            // 
            resources.ApplyResources(this.btnTempTSMoveDown, "btnTempTSMoveDown");
            this.globalImageListManager.SetGlobalImages(this.btnTempTSMoveDown, new string[] {
            "ImageList"});
            this.helpTopicProvider.SetHelpFile(this.btnTempTSMoveDown, "");
            this.helpTopicProvider.SetHelpTopic(this.btnTempTSMoveDown, "");
            this.btnTempTSMoveDown.ImageIndex = 26;
            this.btnTempTSMoveDown.Name = "btnTempTSMoveDown";
            this.btnTempTSMoveDown.TabStop = false;
            this.btnTempTSMoveDown.Click += new System.EventHandler(this.btnTempTSMoveDown_Click);
            // 
            // btnTempTSMoveUp
            // 
            resources.ApplyResources(this.btnTempTSMoveUp, "btnTempTSMoveUp");
            this.globalImageListManager.SetGlobalImages(this.btnTempTSMoveUp, new string[] {
            "ImageList"});
            this.helpTopicProvider.SetHelpFile(this.btnTempTSMoveUp, "");
            this.helpTopicProvider.SetHelpTopic(this.btnTempTSMoveUp, "");
            this.btnTempTSMoveUp.ImageIndex = 25;
            this.btnTempTSMoveUp.Name = "btnTempTSMoveUp";
            this.btnTempTSMoveUp.TabStop = false;
            this.btnTempTSMoveUp.ToolTipController = this.toolTip;
            this.btnTempTSMoveUp.Click += new System.EventHandler(this.btnTempTSMoveUp_Click);
            // 
            // lblTempTSContainers
            // 
            this.globalImageListManager.SetGlobalImages(this.lblTempTSContainers, null);
            this.helpTopicProvider.SetHelpFile(this.lblTempTSContainers, "");
            this.helpTopicProvider.SetHelpTopic(this.lblTempTSContainers, "");
            resources.ApplyResources(this.lblTempTSContainers, "lblTempTSContainers");
            this.lblTempTSContainers.Name = "lblTempTSContainers";
            // 
            // tempTSContainerList
            // 
            resources.ApplyResources(this.tempTSContainerList, "tempTSContainerList");
            this.tempTSContainerList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tempTSColumnContainerType,
            this.tempTSColumnContainerLocation,
            this.tempTSColumnContainerSize});
            this.tempTSContainerList.CustomizationFormBounds = new System.Drawing.Rectangle(496, 296, 208, 158);
            this.globalImageListManager.SetGlobalImages(this.tempTSContainerList, null);
            this.helpTopicProvider.SetHelpFile(this.tempTSContainerList, "");
            this.helpTopicProvider.SetHelpTopic(this.tempTSContainerList, "");
            this.tempTSContainerList.Name = "tempTSContainerList";
            this.tempTSContainerList.OptionsBehavior.AllowIncrementalSearch = true;
            this.tempTSContainerList.OptionsBehavior.AutoNodeHeight = false;
            this.tempTSContainerList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.tempTSContainerList.OptionsView.ShowIndicator = false;
            this.tempTSContainerList.OptionsView.ShowRoot = false;
            this.tempTSContainerList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.tempTSContainerSizeButtonEdit,
            this.tempTSContainerTypeComboBoxEdit});
            this.tempTSContainerList.TabStop = false;
            this.tempTSContainerList.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Percent50;
            this.tempTSContainerList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.tempTSContainerList_FocusedNodeChanged);
            // 
            // tempTSColumnContainerType
            // 
            resources.ApplyResources(this.tempTSColumnContainerType, "tempTSColumnContainerType");
            this.tempTSColumnContainerType.ColumnEdit = this.tempTSContainerTypeComboBoxEdit;
            this.tempTSColumnContainerType.FieldName = "Type";
            this.tempTSColumnContainerType.Name = "tempTSColumnContainerType";
            // 
            // tempTSContainerTypeComboBoxEdit
            // 
            resources.ApplyResources(this.tempTSContainerTypeComboBoxEdit, "tempTSContainerTypeComboBoxEdit");
            this.tempTSContainerTypeComboBoxEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("tempTSContainerTypeComboBoxEdit.Buttons"))))});
            this.tempTSContainerTypeComboBoxEdit.Items.AddRange(new object[] {
            resources.GetString("tempTSContainerTypeComboBoxEdit.Items"),
            resources.GetString("tempTSContainerTypeComboBoxEdit.Items1")});
            this.tempTSContainerTypeComboBoxEdit.Name = "tempTSContainerTypeComboBoxEdit";
            this.tempTSContainerTypeComboBoxEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // tempTSColumnContainerLocation
            // 
            resources.ApplyResources(this.tempTSColumnContainerLocation, "tempTSColumnContainerLocation");
            this.tempTSColumnContainerLocation.FieldName = "Location";
            this.tempTSColumnContainerLocation.Name = "tempTSColumnContainerLocation";
            // 
            // tempTSColumnContainerSize
            // 
            resources.ApplyResources(this.tempTSColumnContainerSize, "tempTSColumnContainerSize");
            this.tempTSColumnContainerSize.ColumnEdit = this.tempTSContainerSizeButtonEdit;
            this.tempTSColumnContainerSize.FieldName = "Size";
            this.tempTSColumnContainerSize.Name = "tempTSColumnContainerSize";
            // 
            // tempTSContainerSizeButtonEdit
            // 
            resources.ApplyResources(this.tempTSContainerSizeButtonEdit, "tempTSContainerSizeButtonEdit");
            this.tempTSContainerSizeButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.tempTSContainerSizeButtonEdit.Name = "tempTSContainerSizeButtonEdit";
            this.tempTSContainerSizeButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.containerSize_ButtonClick);
            // 
            // tempTSPropertyGrid
            // 
            resources.ApplyResources(this.tempTSPropertyGrid, "tempTSPropertyGrid");
            this.helpTopicProvider.SetHelpFile(this.tempTSPropertyGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.tempTSPropertyGrid, "");
            this.tempTSPropertyGrid.Name = "tempTSPropertyGrid";
            this.tempTSPropertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.tempTSPropertyGrid.TabStop = false;
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // wizard
            // 
            this.wizard.Appearance.Options.UseImage = true;
            this.wizard.Controls.Add(this.pageToadConnection);
            this.wizard.Controls.Add(this.pageScriptResults);
            this.wizard.Controls.Add(this.pageScript);
            this.wizard.Controls.Add(this.pageDBPermissions);
            this.wizard.Controls.Add(this.pageDBParms);
            this.wizard.Controls.Add(this.pageDBTS);
            this.wizard.Controls.Add(this.pageDBProperties);
            this.wizard.Controls.Add(this.pageDBPaths);
            this.wizard.Controls.Add(this.pageDBName);
            this.wizard.Controls.Add(this.pageDBAlias);
            this.wizard.Controls.Add(this.pageWelcome);
            this.wizard.Controls.Add(this.pageComplete);
            resources.ApplyResources(this.wizard, "wizard");
            this.helpTopicProvider.SetHelpFile(this.wizard, "");
            this.helpTopicProvider.SetHelpTopic(this.wizard, "");
            this.wizard.Name = "wizard";
            this.wizard.Pages.AddRange(new Quest.Toad.Controls.Wizard.WizardPage[] {
            this.pageWelcome,
            this.pageDBAlias,
            this.pageDBName,
            this.pageDBPaths,
            this.pageDBProperties,
            this.pageDBTS,
            this.pageDBParms,
            this.pageDBPermissions,
            this.pageScript,
            this.pageScriptResults,
            this.pageToadConnection,
            this.pageComplete});
            this.wizard.CloseFromCancel += new System.ComponentModel.CancelEventHandler(this.CreateDatabaseWizard_CloseFromCancel);
            // 
            // pageDBName
            // 
            this.pageDBName.Controls.Add(this.attachProgressBar);
            this.pageDBName.Controls.Add(this.txtCreatePassword);
            this.pageDBName.Controls.Add(this.lblCreatePassword);
            this.pageDBName.Controls.Add(this.txtCreateUserid);
            this.pageDBName.Controls.Add(this.lblCreateUserid);
            this.pageDBName.Controls.Add(this.txtCatalogAs);
            this.pageDBName.Controls.Add(this.lblAlias);
            this.pageDBName.Controls.Add(this.lblDBName);
            this.pageDBName.Controls.Add(this.cbxNodes);
            this.pageDBName.Controls.Add(this.txtDBName);
            this.pageDBName.Controls.Add(this.lblInstance);
            resources.ApplyResources(this.pageDBName, "pageDBName");
            this.helpTopicProvider.SetHelpFile(this.pageDBName, "");
            this.helpTopicProvider.SetHelpTopic(this.pageDBName, "");
            this.pageDBName.Name = "pageDBName";
            this.pageDBName.CloseFromNext += new Quest.Toad.Controls.Wizard.PageEventHandler(this.pageDBName_CloseFromNext);
            this.pageDBName.CloseFromBack += new Quest.Toad.Controls.Wizard.PageEventHandler(this.pageDBName_CloseFromBack);
            this.pageDBName.ShowFromBack += new System.EventHandler(this.pageDBName_ShowFromBack);
            this.pageDBName.ShowFromNext += new System.EventHandler(this.pageDBName_ShowFromNext);
            // 
            // attachProgressBar
            // 
            resources.ApplyResources(this.attachProgressBar, "attachProgressBar");
            this.helpTopicProvider.SetHelpFile(this.attachProgressBar, "");
            this.helpTopicProvider.SetHelpTopic(this.attachProgressBar, "");
            this.attachProgressBar.Name = "attachProgressBar";
            this.attachProgressBar.Properties.ReadOnly = true;
            this.attachProgressBar.Properties.ShowTitle = true;
            this.attachProgressBar.Properties.Stopped = true;
            // 
            // txtCreatePassword
            // 
            resources.ApplyResources(this.txtCreatePassword, "txtCreatePassword");
            this.helpTopicProvider.SetHelpFile(this.txtCreatePassword, "");
            this.helpTopicProvider.SetHelpTopic(this.txtCreatePassword, "");
            this.txtCreatePassword.Name = "txtCreatePassword";
            // 
            // lblCreatePassword
            // 
            this.globalImageListManager.SetGlobalImages(this.lblCreatePassword, null);
            this.helpTopicProvider.SetHelpFile(this.lblCreatePassword, "");
            this.helpTopicProvider.SetHelpTopic(this.lblCreatePassword, "");
            resources.ApplyResources(this.lblCreatePassword, "lblCreatePassword");
            this.lblCreatePassword.Name = "lblCreatePassword";
            // 
            // txtCreateUserid
            // 
            resources.ApplyResources(this.txtCreateUserid, "txtCreateUserid");
            this.helpTopicProvider.SetHelpFile(this.txtCreateUserid, "");
            this.helpTopicProvider.SetHelpTopic(this.txtCreateUserid, "");
            this.txtCreateUserid.Name = "txtCreateUserid";
            // 
            // lblCreateUserid
            // 
            this.globalImageListManager.SetGlobalImages(this.lblCreateUserid, null);
            this.helpTopicProvider.SetHelpFile(this.lblCreateUserid, "");
            this.helpTopicProvider.SetHelpTopic(this.lblCreateUserid, "");
            resources.ApplyResources(this.lblCreateUserid, "lblCreateUserid");
            this.lblCreateUserid.Name = "lblCreateUserid";
            // 
            // txtCatalogAs
            // 
            resources.ApplyResources(this.txtCatalogAs, "txtCatalogAs");
            this.helpTopicProvider.SetHelpFile(this.txtCatalogAs, "");
            this.helpTopicProvider.SetHelpTopic(this.txtCatalogAs, "");
            this.txtCatalogAs.Name = "txtCatalogAs";
            this.txtCatalogAs.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("txtCatalogAs.Properties.Mask.BeepOnError")));
            this.txtCatalogAs.Properties.Mask.EditMask = resources.GetString("txtCatalogAs.Properties.Mask.EditMask");
            this.txtCatalogAs.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtCatalogAs.Properties.Mask.MaskType")));
            // 
            // lblAlias
            // 
            this.globalImageListManager.SetGlobalImages(this.lblAlias, null);
            this.helpTopicProvider.SetHelpFile(this.lblAlias, "");
            this.helpTopicProvider.SetHelpTopic(this.lblAlias, "");
            resources.ApplyResources(this.lblAlias, "lblAlias");
            this.lblAlias.Name = "lblAlias";
            // 
            // lblDBName
            // 
            this.globalImageListManager.SetGlobalImages(this.lblDBName, null);
            this.helpTopicProvider.SetHelpFile(this.lblDBName, "");
            this.helpTopicProvider.SetHelpTopic(this.lblDBName, "");
            resources.ApplyResources(this.lblDBName, "lblDBName");
            this.lblDBName.Name = "lblDBName";
            // 
            // cbxNodes
            // 
            resources.ApplyResources(this.cbxNodes, "cbxNodes");
            this.helpTopicProvider.SetHelpFile(this.cbxNodes, "");
            this.helpTopicProvider.SetHelpTopic(this.cbxNodes, "");
            this.cbxNodes.Name = "cbxNodes";
            this.cbxNodes.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxNodes.Properties.Buttons"))))});
            this.cbxNodes.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // txtDBName
            // 
            resources.ApplyResources(this.txtDBName, "txtDBName");
            this.helpTopicProvider.SetHelpFile(this.txtDBName, "");
            this.helpTopicProvider.SetHelpTopic(this.txtDBName, "");
            this.txtDBName.Name = "txtDBName";
            this.txtDBName.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("txtDBName.Properties.Mask.BeepOnError")));
            this.txtDBName.Properties.Mask.EditMask = resources.GetString("txtDBName.Properties.Mask.EditMask");
            this.txtDBName.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtDBName.Properties.Mask.MaskType")));
            this.txtDBName.TextChanged += new System.EventHandler(this.txtDBName_TextChanged);
            // 
            // lblInstance
            // 
            this.globalImageListManager.SetGlobalImages(this.lblInstance, null);
            this.helpTopicProvider.SetHelpFile(this.lblInstance, "");
            this.helpTopicProvider.SetHelpTopic(this.lblInstance, "");
            resources.ApplyResources(this.lblInstance, "lblInstance");
            this.lblInstance.Name = "lblInstance";
            // 
            // pageDBAlias
            // 
            this.pageDBAlias.Controls.Add(this.ckeDropToadConnections);
            this.pageDBAlias.Controls.Add(this.txtDropPassword);
            this.pageDBAlias.Controls.Add(this.lblDropPassword);
            this.pageDBAlias.Controls.Add(this.txtDropUserid);
            this.pageDBAlias.Controls.Add(this.lblDropUserid);
            this.pageDBAlias.Controls.Add(this.cbxAliasName);
            this.pageDBAlias.Controls.Add(this.lblDBAlias);
            resources.ApplyResources(this.pageDBAlias, "pageDBAlias");
            this.helpTopicProvider.SetHelpFile(this.pageDBAlias, "");
            this.helpTopicProvider.SetHelpTopic(this.pageDBAlias, "");
            this.pageDBAlias.Name = "pageDBAlias";
            this.pageDBAlias.CloseFromNext += new Quest.Toad.Controls.Wizard.PageEventHandler(this.pageDBAlias_CloseFromNext);
            this.pageDBAlias.CloseFromBack += new Quest.Toad.Controls.Wizard.PageEventHandler(this.pageDBAlias_CloseFromBack);
            this.pageDBAlias.ShowFromNext += new System.EventHandler(this.pageDBAlias_ShowFromNext);
            // 
            // ckeDropToadConnections
            // 
            this.helpTopicProvider.SetHelpFile(this.ckeDropToadConnections, "");
            this.helpTopicProvider.SetHelpTopic(this.ckeDropToadConnections, "");
            resources.ApplyResources(this.ckeDropToadConnections, "ckeDropToadConnections");
            this.ckeDropToadConnections.Name = "ckeDropToadConnections";
            this.ckeDropToadConnections.Properties.Caption = resources.GetString("ckeDropToadConnections.Properties.Caption");
            // 
            // txtDropPassword
            // 
            resources.ApplyResources(this.txtDropPassword, "txtDropPassword");
            this.helpTopicProvider.SetHelpFile(this.txtDropPassword, "");
            this.helpTopicProvider.SetHelpTopic(this.txtDropPassword, "");
            this.txtDropPassword.Name = "txtDropPassword";
            // 
            // lblDropPassword
            // 
            this.globalImageListManager.SetGlobalImages(this.lblDropPassword, null);
            this.helpTopicProvider.SetHelpFile(this.lblDropPassword, "");
            this.helpTopicProvider.SetHelpTopic(this.lblDropPassword, "");
            resources.ApplyResources(this.lblDropPassword, "lblDropPassword");
            this.lblDropPassword.Name = "lblDropPassword";
            // 
            // txtDropUserid
            // 
            resources.ApplyResources(this.txtDropUserid, "txtDropUserid");
            this.helpTopicProvider.SetHelpFile(this.txtDropUserid, "");
            this.helpTopicProvider.SetHelpTopic(this.txtDropUserid, "");
            this.txtDropUserid.Name = "txtDropUserid";
            // 
            // lblDropUserid
            // 
            this.globalImageListManager.SetGlobalImages(this.lblDropUserid, null);
            this.helpTopicProvider.SetHelpFile(this.lblDropUserid, "");
            this.helpTopicProvider.SetHelpTopic(this.lblDropUserid, "");
            resources.ApplyResources(this.lblDropUserid, "lblDropUserid");
            this.lblDropUserid.Name = "lblDropUserid";
            // 
            // cbxAliasName
            // 
            resources.ApplyResources(this.cbxAliasName, "cbxAliasName");
            this.helpTopicProvider.SetHelpFile(this.cbxAliasName, "");
            this.helpTopicProvider.SetHelpTopic(this.cbxAliasName, "");
            this.cbxAliasName.Name = "cbxAliasName";
            this.cbxAliasName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxAliasName.Properties.Buttons"))))});
            this.cbxAliasName.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // lblDBAlias
            // 
            this.globalImageListManager.SetGlobalImages(this.lblDBAlias, null);
            this.helpTopicProvider.SetHelpFile(this.lblDBAlias, "");
            this.helpTopicProvider.SetHelpTopic(this.lblDBAlias, "");
            resources.ApplyResources(this.lblDBAlias, "lblDBAlias");
            this.lblDBAlias.Name = "lblDBAlias";
            // 
            // pageWelcome
            // 
            this.pageWelcome.Controls.Add(this.cbxNoWelcome);
            resources.ApplyResources(this.pageWelcome, "pageWelcome");
            this.helpTopicProvider.SetHelpFile(this.pageWelcome, "");
            this.helpTopicProvider.SetHelpTopic(this.pageWelcome, "");
            this.pageWelcome.Name = "pageWelcome";
            this.pageWelcome.PageStyle = Quest.Toad.Controls.Wizard.WizardPageStyle.Welcome;
            this.pageWelcome.CloseFromNext += new Quest.Toad.Controls.Wizard.PageEventHandler(this.pageWelcome_CloseFromNext);
            // 
            // cbxNoWelcome
            // 
            resources.ApplyResources(this.cbxNoWelcome, "cbxNoWelcome");
            this.helpTopicProvider.SetHelpFile(this.cbxNoWelcome, "");
            this.helpTopicProvider.SetHelpTopic(this.cbxNoWelcome, "");
            this.cbxNoWelcome.Name = "cbxNoWelcome";
            this.cbxNoWelcome.Properties.Appearance.BackColor = System.Drawing.Color.White;
            this.cbxNoWelcome.Properties.Appearance.Options.UseBackColor = true;
            this.cbxNoWelcome.Properties.Caption = resources.GetString("cbxNoWelcome.Properties.Caption");
            this.cbxNoWelcome.CheckedChanged += new System.EventHandler(this.cbxNoWelcome_CheckedChanged);
            // 
            // pageComplete
            // 
            resources.ApplyResources(this.pageComplete, "pageComplete");
            this.helpTopicProvider.SetHelpFile(this.pageComplete, "");
            this.helpTopicProvider.SetHelpTopic(this.pageComplete, "");
            this.pageComplete.Name = "pageComplete";
            this.pageComplete.PageStyle = Quest.Toad.Controls.Wizard.WizardPageStyle.Completion;
            this.pageComplete.ShowFromNext += new System.EventHandler(this.pageComplete_ShowFromNext);
            // 
            // pageToadConnection
            // 
            this.pageToadConnection.Controls.Add(this.btnCreateConnection);
            this.pageToadConnection.Controls.Add(this.ToadConnectionPropertiesControl);
            resources.ApplyResources(this.pageToadConnection, "pageToadConnection");
            this.helpTopicProvider.SetHelpFile(this.pageToadConnection, "");
            this.helpTopicProvider.SetHelpTopic(this.pageToadConnection, "");
            this.pageToadConnection.Name = "pageToadConnection";
            this.pageToadConnection.CloseFromNext += new Quest.Toad.Controls.Wizard.PageEventHandler(this.pageToadConnection_CloseFromNext);
            this.pageToadConnection.ShowFromBack += new System.EventHandler(this.pageToadConnection_ShowFromBack);
            this.pageToadConnection.ShowFromNext += new System.EventHandler(this.pageToadConnection_ShowFromNext);
            // 
            // btnCreateConnection
            // 
            this.globalImageListManager.SetGlobalImages(this.btnCreateConnection, null);
            this.helpTopicProvider.SetHelpFile(this.btnCreateConnection, "");
            this.helpTopicProvider.SetHelpTopic(this.btnCreateConnection, "");
            resources.ApplyResources(this.btnCreateConnection, "btnCreateConnection");
            this.btnCreateConnection.Name = "btnCreateConnection";
            this.btnCreateConnection.TabStop = false;
            this.btnCreateConnection.Click += new System.EventHandler(this.btnCreateConnection_Click);
            // 
            // ToadConnectionPropertiesControl
            // 
            resources.ApplyResources(this.ToadConnectionPropertiesControl, "ToadConnectionPropertiesControl");
            this.ToadConnectionPropertiesControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.helpTopicProvider.SetHelpFile(this.ToadConnectionPropertiesControl, "");
            this.helpTopicProvider.SetHelpTopic(this.ToadConnectionPropertiesControl, "");
            this.ToadConnectionPropertiesControl.Name = "ToadConnectionPropertiesControl";
            // 
            // pageScriptResults
            // 
            this.pageScriptResults.Controls.Add(this.memoScriptResults);
            resources.ApplyResources(this.pageScriptResults, "pageScriptResults");
            this.helpTopicProvider.SetHelpFile(this.pageScriptResults, "");
            this.helpTopicProvider.SetHelpTopic(this.pageScriptResults, "");
            this.pageScriptResults.Name = "pageScriptResults";
            this.pageScriptResults.CloseFromNext += new Quest.Toad.Controls.Wizard.PageEventHandler(this.pageScriptResults_CloseFromNext);
            this.pageScriptResults.CloseFromBack += new Quest.Toad.Controls.Wizard.PageEventHandler(this.pageScriptResults_CloseFromBack);
            this.pageScriptResults.ShowFromNext += new System.EventHandler(this.pageScriptResults_ShowFromNext);
            // 
            // memoScriptResults
            // 
            resources.ApplyResources(this.memoScriptResults, "memoScriptResults");
            this.helpTopicProvider.SetHelpFile(this.memoScriptResults, "");
            this.helpTopicProvider.SetHelpTopic(this.memoScriptResults, "");
            this.memoScriptResults.Name = "memoScriptResults";
            this.memoScriptResults.Properties.ReadOnly = true;
            // 
            // pageScript
            // 
            this.pageScript.Controls.Add(this.lblScriptExecute);
            this.pageScript.Controls.Add(this.editor);
            this.pageScript.Controls.Add(this.scriptProgressBar);
            resources.ApplyResources(this.pageScript, "pageScript");
            this.helpTopicProvider.SetHelpFile(this.pageScript, "");
            this.helpTopicProvider.SetHelpTopic(this.pageScript, "");
            this.pageScript.Name = "pageScript";
            this.pageScript.CloseFromNext += new Quest.Toad.Controls.Wizard.PageEventHandler(this.pageScript_CloseFromNext);
            this.pageScript.CloseFromBack += new Quest.Toad.Controls.Wizard.PageEventHandler(this.pageScript_CloseFromBack);
            this.pageScript.ShowFromNext += new System.EventHandler(this.pageScript_ShowFromNext);
            // 
            // lblScriptExecute
            // 
            resources.ApplyResources(this.lblScriptExecute, "lblScriptExecute");
            this.globalImageListManager.SetGlobalImages(this.lblScriptExecute, null);
            this.helpTopicProvider.SetHelpFile(this.lblScriptExecute, "");
            this.helpTopicProvider.SetHelpTopic(this.lblScriptExecute, "");
            this.lblScriptExecute.Name = "lblScriptExecute";
            // 
            // editor
            // 
            this.editor.AllowDrop = true;
            resources.ApplyResources(this.editor, "editor");
            this.editor.Appearance.BackColor = System.Drawing.Color.WhiteSmoke;
            this.editor.Appearance.Options.UseBackColor = true;
            this.editor.AutoList = true;
            this.editor.EditorForm = null;
            this.editor.Encoding = null;
            this.helpTopicProvider.SetHelpFile(this.editor, "");
            this.helpTopicProvider.SetHelpTopic(this.editor, "");
            this.editor.HighPerformanceMode = false;
            this.editor.Name = "editor";
            this.editor.ReadOnly = true;
            // 
            // scriptProgressBar
            // 
            resources.ApplyResources(this.scriptProgressBar, "scriptProgressBar");
            this.helpTopicProvider.SetHelpFile(this.scriptProgressBar, "");
            this.helpTopicProvider.SetHelpTopic(this.scriptProgressBar, "");
            this.scriptProgressBar.Name = "scriptProgressBar";
            this.scriptProgressBar.Properties.ReadOnly = true;
            this.scriptProgressBar.Properties.ShowTitle = true;
            this.scriptProgressBar.Properties.Stopped = true;
            // 
            // pageDBPermissions
            // 
            this.pageDBPermissions.Controls.Add(this.PermissionsGridControl);
            resources.ApplyResources(this.pageDBPermissions, "pageDBPermissions");
            this.helpTopicProvider.SetHelpFile(this.pageDBPermissions, "");
            this.helpTopicProvider.SetHelpTopic(this.pageDBPermissions, "");
            this.pageDBPermissions.Name = "pageDBPermissions";
            this.pageDBPermissions.CloseFromNext += new Quest.Toad.Controls.Wizard.PageEventHandler(this.pageDBPermissions_CloseFromNext);
            // 
            // PermissionsGridControl
            // 
            this.PermissionsGridControl.AllowCardView = false;
            this.PermissionsGridControl.AllowInsertRow = false;
            resources.ApplyResources(this.PermissionsGridControl, "PermissionsGridControl");
            this.PermissionsGridControl.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.PermissionsGridControl.ColumnAutoWidth = false;
            this.PermissionsGridControl.ConfirmationRowDeletion = true;
            this.PermissionsGridControl.Connection = null;
            this.helpTopicProvider.SetHelpFile(this.PermissionsGridControl, "");
            this.helpTopicProvider.SetHelpTopic(this.PermissionsGridControl, "");
            this.PermissionsGridControl.Name = "PermissionsGridControl";
            this.PermissionsGridControl.ShowContextMenu = false;
            this.PermissionsGridControl.ShowNavigatorPanelEditButtons = true;
            this.PermissionsGridControl.UseEmbeddedNavigator = false;
            // 
            // pageDBParms
            // 
            this.pageDBParms.Controls.Add(this.autoconfigureGridControl);
            this.pageDBParms.Controls.Add(this.ckeAutoconfigure);
            this.pageDBParms.Controls.Add(this.cbxApply);
            this.pageDBParms.Controls.Add(this.lblApply);
            resources.ApplyResources(this.pageDBParms, "pageDBParms");
            this.helpTopicProvider.SetHelpFile(this.pageDBParms, "");
            this.helpTopicProvider.SetHelpTopic(this.pageDBParms, "");
            this.pageDBParms.Name = "pageDBParms";
            this.pageDBParms.CloseFromNext += new Quest.Toad.Controls.Wizard.PageEventHandler(this.pageDBParms_CloseFromNext);
            // 
            // autoconfigureGridControl
            // 
            resources.ApplyResources(this.autoconfigureGridControl, "autoconfigureGridControl");
            this.helpTopicProvider.SetHelpFile(this.autoconfigureGridControl, "");
            this.helpTopicProvider.SetHelpTopic(this.autoconfigureGridControl, "");
            this.autoconfigureGridControl.Name = "autoconfigureGridControl";
            // 
            // ckeAutoconfigure
            // 
            this.helpTopicProvider.SetHelpFile(this.ckeAutoconfigure, "");
            this.helpTopicProvider.SetHelpTopic(this.ckeAutoconfigure, "");
            resources.ApplyResources(this.ckeAutoconfigure, "ckeAutoconfigure");
            this.ckeAutoconfigure.Name = "ckeAutoconfigure";
            this.ckeAutoconfigure.Properties.Caption = resources.GetString("ckeAutoconfigure.Properties.Caption");
            this.ckeAutoconfigure.CheckedChanged += new System.EventHandler(this.ckeAutconfigure_CheckedChanged);
            // 
            // cbxApply
            // 
            resources.ApplyResources(this.cbxApply, "cbxApply");
            this.helpTopicProvider.SetHelpFile(this.cbxApply, "");
            this.helpTopicProvider.SetHelpTopic(this.cbxApply, "");
            this.cbxApply.Name = "cbxApply";
            this.cbxApply.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxApply.Properties.Buttons"))))});
            this.cbxApply.Properties.Items.AddRange(new object[] {
            resources.GetString("cbxApply.Properties.Items"),
            resources.GetString("cbxApply.Properties.Items1"),
            resources.GetString("cbxApply.Properties.Items2")});
            this.cbxApply.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // lblApply
            // 
            this.globalImageListManager.SetGlobalImages(this.lblApply, null);
            this.helpTopicProvider.SetHelpFile(this.lblApply, "");
            this.helpTopicProvider.SetHelpTopic(this.lblApply, "");
            resources.ApplyResources(this.lblApply, "lblApply");
            this.lblApply.Name = "lblApply";
            // 
            // pageDBTS
            // 
            this.pageDBTS.Controls.Add(this.TSTabControl);
            resources.ApplyResources(this.pageDBTS, "pageDBTS");
            this.helpTopicProvider.SetHelpFile(this.pageDBTS, "");
            this.helpTopicProvider.SetHelpTopic(this.pageDBTS, "");
            this.pageDBTS.Name = "pageDBTS";
            this.pageDBTS.CloseFromNext += new Quest.Toad.Controls.Wizard.PageEventHandler(this.pageDBTS_CloseFromNext);
            // 
            // TSTabControl
            // 
            this.TSTabControl.Controls.Add(this.tabCatTS);
            this.TSTabControl.Controls.Add(this.tabUserTS);
            this.TSTabControl.Controls.Add(this.tabTempTS);
            resources.ApplyResources(this.TSTabControl, "TSTabControl");
            this.globalImageListManager.SetGlobalImages(this.TSTabControl, null);
            this.helpTopicProvider.SetHelpFile(this.TSTabControl, "");
            this.helpTopicProvider.SetHelpTopic(this.TSTabControl, "");
            this.TSTabControl.Name = "TSTabControl";
            this.TSTabControl.SelectedIndex = 0;
            this.toolTip.SetToolTip(this.TSTabControl, resources.GetString("TSTabControl.ToolTip"));
            this.TSTabControl.SelectedIndexChanged += new System.EventHandler(this.TSTabControl_SelectedIndexChanged);
            // 
            // tabCatTS
            // 
            this.tabCatTS.Controls.Add(this.catTSSplitContainerControl);
            this.helpTopicProvider.SetHelpFile(this.tabCatTS, "");
            this.helpTopicProvider.SetHelpTopic(this.tabCatTS, "");
            resources.ApplyResources(this.tabCatTS, "tabCatTS");
            this.tabCatTS.Name = "tabCatTS";
            this.toolTip.SetToolTip(this.tabCatTS, resources.GetString("tabCatTS.ToolTip"));
            this.tabCatTS.UseVisualStyleBackColor = true;
            // 
            // tabUserTS
            // 
            this.tabUserTS.Controls.Add(this.userTSSplitContainerControl);
            this.helpTopicProvider.SetHelpFile(this.tabUserTS, "");
            this.helpTopicProvider.SetHelpTopic(this.tabUserTS, "");
            resources.ApplyResources(this.tabUserTS, "tabUserTS");
            this.tabUserTS.Name = "tabUserTS";
            this.toolTip.SetToolTip(this.tabUserTS, resources.GetString("tabUserTS.ToolTip"));
            this.tabUserTS.UseVisualStyleBackColor = true;
            // 
            // tabTempTS
            // 
            this.tabTempTS.Controls.Add(this.tempTSSplitContainerContro);
            this.helpTopicProvider.SetHelpFile(this.tabTempTS, "");
            this.helpTopicProvider.SetHelpTopic(this.tabTempTS, "");
            resources.ApplyResources(this.tabTempTS, "tabTempTS");
            this.tabTempTS.Name = "tabTempTS";
            this.toolTip.SetToolTip(this.tabTempTS, resources.GetString("tabTempTS.ToolTip"));
            this.tabTempTS.UseVisualStyleBackColor = true;
            // 
            // pageDBProperties
            // 
            this.pageDBProperties.Controls.Add(this.cbxCollate);
            this.pageDBProperties.Controls.Add(this.lblCollate);
            this.pageDBProperties.Controls.Add(this.txtTerritory);
            this.pageDBProperties.Controls.Add(this.lblTerritory);
            this.pageDBProperties.Controls.Add(this.txtCodeset);
            this.pageDBProperties.Controls.Add(this.lblCodeset);
            this.pageDBProperties.Controls.Add(this.DatabasePropertyGrid);
            resources.ApplyResources(this.pageDBProperties, "pageDBProperties");
            this.helpTopicProvider.SetHelpFile(this.pageDBProperties, "");
            this.helpTopicProvider.SetHelpTopic(this.pageDBProperties, "");
            this.pageDBProperties.Name = "pageDBProperties";
            this.pageDBProperties.CloseFromNext += new Quest.Toad.Controls.Wizard.PageEventHandler(this.pageDBProperties_CloseFromNext);
            this.pageDBProperties.ShowFromNext += new System.EventHandler(this.pageDBProperties_ShowFromNext);
            // 
            // cbxCollate
            // 
            resources.ApplyResources(this.cbxCollate, "cbxCollate");
            this.helpTopicProvider.SetHelpFile(this.cbxCollate, "");
            this.helpTopicProvider.SetHelpTopic(this.cbxCollate, "");
            this.cbxCollate.Name = "cbxCollate";
            this.cbxCollate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxCollate.Properties.Buttons"))))});
            this.cbxCollate.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // lblCollate
            // 
            this.globalImageListManager.SetGlobalImages(this.lblCollate, null);
            this.helpTopicProvider.SetHelpFile(this.lblCollate, "");
            this.helpTopicProvider.SetHelpTopic(this.lblCollate, "");
            resources.ApplyResources(this.lblCollate, "lblCollate");
            this.lblCollate.Name = "lblCollate";
            // 
            // txtTerritory
            // 
            resources.ApplyResources(this.txtTerritory, "txtTerritory");
            this.helpTopicProvider.SetHelpFile(this.txtTerritory, "");
            this.helpTopicProvider.SetHelpTopic(this.txtTerritory, "");
            this.txtTerritory.Name = "txtTerritory";
            // 
            // lblTerritory
            // 
            this.globalImageListManager.SetGlobalImages(this.lblTerritory, null);
            this.helpTopicProvider.SetHelpFile(this.lblTerritory, "");
            this.helpTopicProvider.SetHelpTopic(this.lblTerritory, "");
            resources.ApplyResources(this.lblTerritory, "lblTerritory");
            this.lblTerritory.Name = "lblTerritory";
            // 
            // txtCodeset
            // 
            resources.ApplyResources(this.txtCodeset, "txtCodeset");
            this.helpTopicProvider.SetHelpFile(this.txtCodeset, "");
            this.helpTopicProvider.SetHelpTopic(this.txtCodeset, "");
            this.txtCodeset.Name = "txtCodeset";
            this.txtCodeset.TextChanged += new System.EventHandler(this.txtCodeset_TextChanged);
            // 
            // lblCodeset
            // 
            this.globalImageListManager.SetGlobalImages(this.lblCodeset, null);
            this.helpTopicProvider.SetHelpFile(this.lblCodeset, "");
            this.helpTopicProvider.SetHelpTopic(this.lblCodeset, "");
            resources.ApplyResources(this.lblCodeset, "lblCodeset");
            this.lblCodeset.Name = "lblCodeset";
            // 
            // DatabasePropertyGrid
            // 
            resources.ApplyResources(this.DatabasePropertyGrid, "DatabasePropertyGrid");
            this.helpTopicProvider.SetHelpFile(this.DatabasePropertyGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.DatabasePropertyGrid, "");
            this.DatabasePropertyGrid.Name = "DatabasePropertyGrid";
            this.DatabasePropertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.DatabasePropertyGrid.TabStop = false;
            // 
            // pageDBPaths
            // 
            this.pageDBPaths.Controls.Add(this.btnRemovePath);
            this.pageDBPaths.Controls.Add(this.btnAddPath);
            this.pageDBPaths.Controls.Add(this.btnPathMoveDown);
            this.pageDBPaths.Controls.Add(this.btnPathMoveUp);
            this.pageDBPaths.Controls.Add(this.pathList);
            this.pageDBPaths.Controls.Add(this.fbDBPath);
            this.pageDBPaths.Controls.Add(this.lblDBPath);
            this.pageDBPaths.Controls.Add(this.ckeAutomaticStorage);
            resources.ApplyResources(this.pageDBPaths, "pageDBPaths");
            this.helpTopicProvider.SetHelpFile(this.pageDBPaths, "");
            this.helpTopicProvider.SetHelpTopic(this.pageDBPaths, "");
            this.pageDBPaths.Name = "pageDBPaths";
            this.pageDBPaths.CloseFromNext += new Quest.Toad.Controls.Wizard.PageEventHandler(this.pageDBPaths_CloseFromNext);
            // 
            // btnRemovePath
            // 
            resources.ApplyResources(this.btnRemovePath, "btnRemovePath");
            this.globalImageListManager.SetGlobalImages(this.btnRemovePath, null);
            this.helpTopicProvider.SetHelpFile(this.btnRemovePath, "");
            this.helpTopicProvider.SetHelpTopic(this.btnRemovePath, "");
            this.btnRemovePath.Name = "btnRemovePath";
            this.btnRemovePath.TabStop = false;
            this.btnRemovePath.Click += new System.EventHandler(this.btnRemovePath_Click);
            // 
            // btnAddPath
            // 
            resources.ApplyResources(this.btnAddPath, "btnAddPath");
            this.globalImageListManager.SetGlobalImages(this.btnAddPath, null);
            this.helpTopicProvider.SetHelpFile(this.btnAddPath, "");
            this.helpTopicProvider.SetHelpTopic(this.btnAddPath, "");
            this.btnAddPath.Name = "btnAddPath";
            this.btnAddPath.TabStop = false;
            this.btnAddPath.Click += new System.EventHandler(this.btnAddPath_Click);
            // 
            // btnPathMoveDown
            // 
            resources.ApplyResources(this.btnPathMoveDown, "btnPathMoveDown");
            this.globalImageListManager.SetGlobalImages(this.btnPathMoveDown, new string[] {
            "ImageList"});
            this.helpTopicProvider.SetHelpFile(this.btnPathMoveDown, "");
            this.helpTopicProvider.SetHelpTopic(this.btnPathMoveDown, "");
            this.btnPathMoveDown.ImageIndex = 26;
            this.btnPathMoveDown.Name = "btnPathMoveDown";
            this.btnPathMoveDown.TabStop = false;
            this.btnPathMoveDown.Click += new System.EventHandler(this.btnPathMoveDown_Click);
            // 
            // btnPathMoveUp
            // 
            resources.ApplyResources(this.btnPathMoveUp, "btnPathMoveUp");
            this.globalImageListManager.SetGlobalImages(this.btnPathMoveUp, new string[] {
            "ImageList"});
            this.helpTopicProvider.SetHelpFile(this.btnPathMoveUp, "");
            this.helpTopicProvider.SetHelpTopic(this.btnPathMoveUp, "");
            this.btnPathMoveUp.ImageIndex = 25;
            this.btnPathMoveUp.Name = "btnPathMoveUp";
            this.btnPathMoveUp.TabStop = false;
            this.btnPathMoveUp.ToolTipController = this.toolTip;
            this.btnPathMoveUp.Click += new System.EventHandler(this.btnPathMoveUp_Click);
            // 
            // pathList
            // 
            resources.ApplyResources(this.pathList, "pathList");
            this.pathList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.storagePaths});
            this.pathList.CustomizationFormBounds = new System.Drawing.Rectangle(496, 296, 208, 158);
            this.globalImageListManager.SetGlobalImages(this.pathList, null);
            this.helpTopicProvider.SetHelpFile(this.pathList, "");
            this.helpTopicProvider.SetHelpTopic(this.pathList, "");
            this.pathList.KeyFieldName = "";
            this.pathList.Name = "pathList";
            this.pathList.OptionsBehavior.AllowIncrementalSearch = true;
            this.pathList.OptionsBehavior.AutoNodeHeight = false;
            this.pathList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.pathList.OptionsView.ShowIndicator = false;
            this.pathList.OptionsView.ShowRoot = false;
            this.pathList.TabStop = false;
            this.pathList.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Percent50;
            this.pathList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.pathList_FocusedNodeChanged);
            // 
            // storagePaths
            // 
            resources.ApplyResources(this.storagePaths, "storagePaths");
            this.storagePaths.FieldName = "Storage Paths";
            this.storagePaths.Name = "storagePaths";
            this.storagePaths.OptionsColumn.AllowSort = false;
            // 
            // fbDBPath
            // 
            resources.ApplyResources(this.fbDBPath, "fbDBPath");
            this.fbDBPath.FTPConnection = null;
            this.helpTopicProvider.SetHelpFile(this.fbDBPath, "");
            this.helpTopicProvider.SetHelpTopic(this.fbDBPath, "");
            this.fbDBPath.HostName = "";
            this.fbDBPath.IsWindows = false;
            this.fbDBPath.LastFTPDirectory = null;
            this.fbDBPath.LastWindowsDirectory = null;
            this.fbDBPath.Name = "fbDBPath";
            this.fbDBPath.Password = "";
            this.fbDBPath.UserID = "";
            // 
            // lblDBPath
            // 
            this.globalImageListManager.SetGlobalImages(this.lblDBPath, null);
            this.helpTopicProvider.SetHelpFile(this.lblDBPath, "");
            this.helpTopicProvider.SetHelpTopic(this.lblDBPath, "");
            resources.ApplyResources(this.lblDBPath, "lblDBPath");
            this.lblDBPath.Name = "lblDBPath";
            // 
            // ckeAutomaticStorage
            // 
            resources.ApplyResources(this.ckeAutomaticStorage, "ckeAutomaticStorage");
            this.helpTopicProvider.SetHelpFile(this.ckeAutomaticStorage, "");
            this.helpTopicProvider.SetHelpTopic(this.ckeAutomaticStorage, "");
            this.ckeAutomaticStorage.Name = "ckeAutomaticStorage";
            this.ckeAutomaticStorage.Properties.Caption = resources.GetString("ckeAutomaticStorage.Properties.Caption");
            this.ckeAutomaticStorage.CheckedChanged += new System.EventHandler(this.ckeAutomaticStorage_CheckedChanged);
            // 
            // barDockControlRight
            // 
            this.helpTopicProvider.SetHelpFile(this.barDockControlRight, "");
            this.helpTopicProvider.SetHelpTopic(this.barDockControlRight, "");
            // 
            // progressItem
            // 
            this.progressItem.CanOpenEdit = false;
            this.progressItem.Edit = null;
            this.progressItem.EditValue = "";
            this.progressItem.Id = 127;
            this.progressItem.MergeOrder = 190;
            this.progressItem.Name = "progressItem";
            this.progressItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            resources.ApplyResources(this.progressItem, "progressItem");
            // 
            // DatabaseWizard
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.wizard);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.MaximizeBox = true;
            this.MinimizeBox = true;
            this.Name = "DatabaseWizard";
            this.ShowInTaskbar = true;
            this.Load += new System.EventHandler(this.CreateDatabaseWizard_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CreateDatabaseWizard_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.catTSSplitContainerControl)).EndInit();
            this.catTSSplitContainerControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.catTSContainerList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.catTSContainerTypeComboBoxEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.catTSContainerSizeButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.userTSSplitContainerControl)).EndInit();
            this.userTSSplitContainerControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.userTSContainerList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.userTSContainerTypeComboBoxEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.userTSContainerSizeButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tempTSSplitContainerContro)).EndInit();
            this.tempTSSplitContainerContro.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tempTSContainerList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tempTSContainerTypeComboBoxEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tempTSContainerSizeButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.wizard.ResumeLayout(false);
            this.pageDBName.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.attachProgressBar.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCreatePassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCreateUserid.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCatalogAs.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxNodes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDBName.Properties)).EndInit();
            this.pageDBAlias.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ckeDropToadConnections.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDropPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDropUserid.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxAliasName.Properties)).EndInit();
            this.pageWelcome.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbxNoWelcome.Properties)).EndInit();
            this.pageToadConnection.ResumeLayout(false);
            this.pageScriptResults.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.memoScriptResults.Properties)).EndInit();
            this.pageScript.ResumeLayout(false);
            this.pageScript.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scriptProgressBar.Properties)).EndInit();
            this.pageDBPermissions.ResumeLayout(false);
            this.pageDBParms.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ckeAutoconfigure.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxApply.Properties)).EndInit();
            this.pageDBTS.ResumeLayout(false);
            this.TSTabControl.ResumeLayout(false);
            this.tabCatTS.ResumeLayout(false);
            this.tabUserTS.ResumeLayout(false);
            this.tabTempTS.ResumeLayout(false);
            this.pageDBProperties.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbxCollate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTerritory.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCodeset.Properties)).EndInit();
            this.pageDBPaths.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pathList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckeAutomaticStorage.Properties)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
