using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;
using Quest.Toad.Doe.Base;
using System.Collections.Specialized;
using System.ComponentModel;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using System.Windows.Forms;
using Quest.Toad.Controls;

namespace Quest.Toad.Oracle.Doe.Privileges
{
   partial class PrivilegesEditForm
   {
      /// <summary> 
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

      #region Windows Form Designer generated code

      /// <summary> 
      /// Required method for Designer support - do not modify 
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrivilegesEditForm));
         this.doePageControlPrivileges = new Quest.Toad.Doe.Base.DoePageControl();
         this.gridControlPrivileges = new DevExpress.XtraGrid.GridControl();
         this.gridViewPrivileges = new DevExpress.XtraGrid.Views.Grid.GridView();
         this.gridColumnType = new DevExpress.XtraGrid.Columns.GridColumn();
         this.repositoryItemImageComboBoxPrivilegesUserOrRole = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
         this.gridColumnName = new DevExpress.XtraGrid.Columns.GridColumn();
         this.gridColumnUserRelation = new DevExpress.XtraGrid.Columns.GridColumn();
         this.gridColumnSelect = new DevExpress.XtraGrid.Columns.GridColumn();
         this.repositoryItemCheckEditGrant = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
         this.gridColumnDelete = new DevExpress.XtraGrid.Columns.GridColumn();
         this.gridColumnInsert = new DevExpress.XtraGrid.Columns.GridColumn();
         this.gridColumnUpdate = new DevExpress.XtraGrid.Columns.GridColumn();
         this.gridColumnAlter = new DevExpress.XtraGrid.Columns.GridColumn();
         this.gridColumnReferences = new DevExpress.XtraGrid.Columns.GridColumn();
         this.gridColumnIndex = new DevExpress.XtraGrid.Columns.GridColumn();
         this.gridColumnOnCommitRefresh = new DevExpress.XtraGrid.Columns.GridColumn();
         this.gridColumnQueryRewrite = new DevExpress.XtraGrid.Columns.GridColumn();
         this.gridColumnDebug = new DevExpress.XtraGrid.Columns.GridColumn();
         this.gridColumnFlashback = new DevExpress.XtraGrid.Columns.GridColumn();
         this.gridColumnExecute = new DevExpress.XtraGrid.Columns.GridColumn();
         this.gridColumnJava = new DevExpress.XtraGrid.Columns.GridColumn();
         this.gridColumnQueue = new DevExpress.XtraGrid.Columns.GridColumn();
         this.gridColumnRead = new DevExpress.XtraGrid.Columns.GridColumn();
         this.gridColumnWrite = new DevExpress.XtraGrid.Columns.GridColumn();
         this.panelControlMoveButtons = new DevExpress.XtraEditors.PanelControl();
         this.simpleButtonRemoveAll = new DevExpress.XtraEditors.SimpleButton();
         this.simpleButtonAddAll = new DevExpress.XtraEditors.SimpleButton();
         this.simpleButtonRemove = new DevExpress.XtraEditors.SimpleButton();
         this.simpleButtonAdd = new DevExpress.XtraEditors.SimpleButton();
         this.panelUserOrRole = new System.Windows.Forms.Panel();
         this.gridControlUsersOrRoles = new DevExpress.XtraGrid.GridControl();
         this.gridViewUsersOrRoles = new DevExpress.XtraGrid.Views.Grid.GridView();
         this.gridColumnUserOrRoleType = new DevExpress.XtraGrid.Columns.GridColumn();
         this.repositoryItemImageComboBoxUserOrRole = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
         this.gridColumnUserOrRole = new DevExpress.XtraGrid.Columns.GridColumn();
         this.criteriaEdit = new DevExpress.XtraEditors.ButtonEdit();
         this.barManager = new DevExpress.XtraBars.BarManager();
         this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
         this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
         this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
         this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
         this.barButtonItemRevokeAll = new DevExpress.XtraBars.BarButtonItem();
         this.barButtonItemAdd = new DevExpress.XtraBars.BarButtonItem();
         this.barButtonItemRemove = new DevExpress.XtraBars.BarButtonItem();
         this.barButtonItemAddAll = new DevExpress.XtraBars.BarButtonItem();
         this.barButtonItemRemoveAll = new DevExpress.XtraBars.BarButtonItem();
         this.doePageControlPrivileges.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.gridControlPrivileges)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.gridViewPrivileges)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxPrivilegesUserOrRole)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditGrant)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.panelControlMoveButtons)).BeginInit();
         this.panelControlMoveButtons.SuspendLayout();
         this.panelUserOrRole.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.gridControlUsersOrRoles)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.gridViewUsersOrRoles)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxUserOrRole)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.criteriaEdit.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
         this.SuspendLayout();
         this.toolTip.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTip_GetActiveObjectInfo);
         // 
         // doePageControlPrivileges
         // 
         this.doePageControlPrivileges.Controls.Add(this.gridControlPrivileges);
         this.doePageControlPrivileges.Controls.Add(this.panelControlMoveButtons);
         this.doePageControlPrivileges.Controls.Add(this.panelUserOrRole);
         resources.ApplyResources(this.doePageControlPrivileges, "doePageControlPrivileges");
         this.helpTopicProvider.SetHelpFile(this.doePageControlPrivileges, "");
         this.helpTopicProvider.SetHelpTopic(this.doePageControlPrivileges, "");
         this.doePageControlPrivileges.ImageIndex = 44;
         this.doePageControlPrivileges.Name = "doePageControlPrivileges";
         this.doePageControlPrivileges.ShowLabel = false;
         this.doePageControlPrivileges.ShowPage = true;
         // 
         // gridControlPrivileges
         // 
         this.gridControlPrivileges.AllowDrop = true;
         resources.ApplyResources(this.gridControlPrivileges, "gridControlPrivileges");
         this.gridControlPrivileges.EmbeddedNavigator.Name = "";
         this.helpTopicProvider.SetHelpFile(this.gridControlPrivileges, "");
         this.helpTopicProvider.SetHelpTopic(this.gridControlPrivileges, "");
         this.gridControlPrivileges.MainView = this.gridViewPrivileges;
         this.gridControlPrivileges.Name = "gridControlPrivileges";
         this.gridControlPrivileges.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {this.repositoryItemImageComboBoxPrivilegesUserOrRole, this.repositoryItemCheckEditGrant});
         this.gridControlPrivileges.ToolTipController = this.toolTip;
         this.gridControlPrivileges.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {this.gridViewPrivileges});
         this.gridControlPrivileges.DragDrop += new System.Windows.Forms.DragEventHandler(this.gridControl_DragDrop);
         this.gridControlPrivileges.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gridContro_MouseMove);
         this.gridControlPrivileges.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridControl_MouseDown);
         this.gridControlPrivileges.DragOver += new System.Windows.Forms.DragEventHandler(this.gridControl_DragOver);
         // 
         // gridViewPrivileges
         // 
         this.gridViewPrivileges.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnType,
            this.gridColumnName,
            this.gridColumnUserRelation,
            this.gridColumnSelect,
            this.gridColumnDelete,
            this.gridColumnInsert,
            this.gridColumnUpdate,
            this.gridColumnAlter,
            this.gridColumnReferences,
            this.gridColumnIndex,
            this.gridColumnOnCommitRefresh,
            this.gridColumnQueryRewrite,
            this.gridColumnDebug,
            this.gridColumnFlashback,
            this.gridColumnExecute,
            this.gridColumnJava,
            this.gridColumnQueue,
            this.gridColumnRead,
            this.gridColumnWrite});
         this.globalImageListManager.SetGlobalImageList(this.gridViewPrivileges, (System.Collections.Specialized.StringCollection)(resources.GetObject("gridViewPrivileges.GlobalImageList")));
         this.gridViewPrivileges.GridControl = this.gridControlPrivileges;
         this.gridViewPrivileges.Name = "gridViewPrivileges";
         this.gridViewPrivileges.OptionsCustomization.AllowGroup = false;
         this.gridViewPrivileges.OptionsNavigation.UseTabKey = false;
         this.gridViewPrivileges.OptionsView.ColumnAutoWidth = false;
         this.gridViewPrivileges.OptionsView.ShowGroupPanel = false;
         this.gridViewPrivileges.OptionsView.ShowIndicator = false;
         this.gridViewPrivileges.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.gridViewPrivileges_ShowingEditor);
         this.gridViewPrivileges.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridViewPrivileges_CustomDrawCell);
         // 
         // gridColumnType
         // 
         resources.ApplyResources(this.gridColumnType, "gridColumnType");
         this.gridColumnType.ColumnEdit = this.repositoryItemImageComboBoxPrivilegesUserOrRole;
         this.gridColumnType.Name = "gridColumnType";
         this.gridColumnType.OptionsColumn.AllowEdit = false;
         this.gridColumnType.OptionsColumn.AllowFocus = false;
         this.gridColumnType.OptionsColumn.ShowCaption = false;
         this.gridColumnType.OptionsFilter.AllowAutoFilter = false;
         this.gridColumnType.OptionsFilter.AllowFilter = false;
         // 
         // repositoryItemImageComboBoxPrivilegesUserOrRole
         // 
         resources.ApplyResources(this.repositoryItemImageComboBoxPrivilegesUserOrRole, "repositoryItemImageComboBoxPrivilegesUserOrRole");
         this.repositoryItemImageComboBoxPrivilegesUserOrRole.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
         this.globalImageListManager.SetGlobalImageList(this.repositoryItemImageComboBoxPrivilegesUserOrRole, (System.Collections.Specialized.StringCollection)(resources.GetObject("repositoryItemImageComboBoxPrivilegesUserOrRole.GlobalImageList")));
         this.repositoryItemImageComboBoxPrivilegesUserOrRole.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("User", "User", 114),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Role", "Role", 104)});
         this.repositoryItemImageComboBoxPrivilegesUserOrRole.Name = "repositoryItemImageComboBoxPrivilegesUserOrRole";
         // 
         // gridColumnName
         // 
         resources.ApplyResources(this.gridColumnName, "gridColumnName");
         this.gridColumnName.Name = "gridColumnName";
         this.gridColumnName.OptionsColumn.AllowEdit = false;
         this.gridColumnName.OptionsColumn.AllowFocus = false;
         this.gridColumnName.OptionsFilter.AllowAutoFilter = false;
         this.gridColumnName.OptionsFilter.AllowFilter = false;
         // 
         // gridColumnUserRelation
         // 
         resources.ApplyResources(this.gridColumnUserRelation, "gridColumnUserRelation");
         this.gridColumnUserRelation.Name = "gridColumnUserRelation";
         this.gridColumnUserRelation.OptionsColumn.AllowEdit = false;
         this.gridColumnUserRelation.OptionsColumn.AllowFocus = false;
         this.gridColumnUserRelation.OptionsFilter.AllowAutoFilter = false;
         this.gridColumnUserRelation.OptionsFilter.AllowFilter = false;
         // 
         // gridColumnSelect
         // 
         resources.ApplyResources(this.gridColumnSelect, "gridColumnSelect");
         this.gridColumnSelect.ColumnEdit = this.repositoryItemCheckEditGrant;
         this.gridColumnSelect.Name = "gridColumnSelect";
         this.gridColumnSelect.OptionsFilter.AllowAutoFilter = false;
         this.gridColumnSelect.OptionsFilter.AllowFilter = false;
         // 
         // repositoryItemCheckEditGrant
         // 
         this.repositoryItemCheckEditGrant.AllowGrayed = true;
         resources.ApplyResources(this.repositoryItemCheckEditGrant, "repositoryItemCheckEditGrant");
         this.repositoryItemCheckEditGrant.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
         this.repositoryItemCheckEditGrant.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Style14;
         this.repositoryItemCheckEditGrant.Name = "repositoryItemCheckEditGrant";
         this.repositoryItemCheckEditGrant.ValueChecked = "Yes";
         this.repositoryItemCheckEditGrant.ValueGrayed = "Yes - Grant";
         this.repositoryItemCheckEditGrant.ValueUnchecked = "No";
         // 
         // gridColumnDelete
         // 
         resources.ApplyResources(this.gridColumnDelete, "gridColumnDelete");
         this.gridColumnDelete.ColumnEdit = this.repositoryItemCheckEditGrant;
         this.gridColumnDelete.Name = "gridColumnDelete";
         this.gridColumnDelete.OptionsFilter.AllowAutoFilter = false;
         this.gridColumnDelete.OptionsFilter.AllowFilter = false;
         // 
         // gridColumnInsert
         // 
         resources.ApplyResources(this.gridColumnInsert, "gridColumnInsert");
         this.gridColumnInsert.ColumnEdit = this.repositoryItemCheckEditGrant;
         this.gridColumnInsert.Name = "gridColumnInsert";
         this.gridColumnInsert.OptionsFilter.AllowAutoFilter = false;
         this.gridColumnInsert.OptionsFilter.AllowFilter = false;
         // 
         // gridColumnUpdate
         // 
         resources.ApplyResources(this.gridColumnUpdate, "gridColumnUpdate");
         this.gridColumnUpdate.ColumnEdit = this.repositoryItemCheckEditGrant;
         this.gridColumnUpdate.Name = "gridColumnUpdate";
         this.gridColumnUpdate.OptionsFilter.AllowAutoFilter = false;
         this.gridColumnUpdate.OptionsFilter.AllowFilter = false;
         // 
         // gridColumnAlter
         // 
         resources.ApplyResources(this.gridColumnAlter, "gridColumnAlter");
         this.gridColumnAlter.ColumnEdit = this.repositoryItemCheckEditGrant;
         this.gridColumnAlter.Name = "gridColumnAlter";
         this.gridColumnAlter.OptionsFilter.AllowAutoFilter = false;
         this.gridColumnAlter.OptionsFilter.AllowFilter = false;
         // 
         // gridColumnReferences
         // 
         resources.ApplyResources(this.gridColumnReferences, "gridColumnReferences");
         this.gridColumnReferences.ColumnEdit = this.repositoryItemCheckEditGrant;
         this.gridColumnReferences.Name = "gridColumnReferences";
         this.gridColumnReferences.OptionsFilter.AllowAutoFilter = false;
         this.gridColumnReferences.OptionsFilter.AllowFilter = false;
         // 
         // gridColumnIndex
         // 
         resources.ApplyResources(this.gridColumnIndex, "gridColumnIndex");
         this.gridColumnIndex.ColumnEdit = this.repositoryItemCheckEditGrant;
         this.gridColumnIndex.Name = "gridColumnIndex";
         this.gridColumnIndex.OptionsFilter.AllowAutoFilter = false;
         this.gridColumnIndex.OptionsFilter.AllowFilter = false;
         // 
         // gridColumnOnCommitRefresh
         // 
         resources.ApplyResources(this.gridColumnOnCommitRefresh, "gridColumnOnCommitRefresh");
         this.gridColumnOnCommitRefresh.ColumnEdit = this.repositoryItemCheckEditGrant;
         this.gridColumnOnCommitRefresh.Name = "gridColumnOnCommitRefresh";
         this.gridColumnOnCommitRefresh.OptionsFilter.AllowAutoFilter = false;
         this.gridColumnOnCommitRefresh.OptionsFilter.AllowFilter = false;
         // 
         // gridColumnQueryRewrite
         // 
         resources.ApplyResources(this.gridColumnQueryRewrite, "gridColumnQueryRewrite");
         this.gridColumnQueryRewrite.ColumnEdit = this.repositoryItemCheckEditGrant;
         this.gridColumnQueryRewrite.Name = "gridColumnQueryRewrite";
         this.gridColumnQueryRewrite.OptionsFilter.AllowAutoFilter = false;
         this.gridColumnQueryRewrite.OptionsFilter.AllowFilter = false;
         // 
         // gridColumnDebug
         // 
         resources.ApplyResources(this.gridColumnDebug, "gridColumnDebug");
         this.gridColumnDebug.ColumnEdit = this.repositoryItemCheckEditGrant;
         this.gridColumnDebug.Name = "gridColumnDebug";
         this.gridColumnDebug.OptionsFilter.AllowAutoFilter = false;
         this.gridColumnDebug.OptionsFilter.AllowFilter = false;
         // 
         // gridColumnFlashback
         // 
         resources.ApplyResources(this.gridColumnFlashback, "gridColumnFlashback");
         this.gridColumnFlashback.ColumnEdit = this.repositoryItemCheckEditGrant;
         this.gridColumnFlashback.Name = "gridColumnFlashback";
         this.gridColumnFlashback.OptionsFilter.AllowAutoFilter = false;
         this.gridColumnFlashback.OptionsFilter.AllowFilter = false;
         // 
         // gridColumnExecute
         // 
         resources.ApplyResources(this.gridColumnExecute, "gridColumnExecute");
         this.gridColumnExecute.ColumnEdit = this.repositoryItemCheckEditGrant;
         this.gridColumnExecute.Name = "gridColumnExecute";
         this.gridColumnExecute.OptionsFilter.AllowAutoFilter = false;
         this.gridColumnExecute.OptionsFilter.AllowFilter = false;
         // 
         // gridColumnJava
         // 
         resources.ApplyResources(this.gridColumnJava, "gridColumnJava");
         this.gridColumnJava.ColumnEdit = this.repositoryItemCheckEditGrant;
         this.gridColumnJava.Name = "gridColumnJava";
         this.gridColumnJava.OptionsFilter.AllowAutoFilter = false;
         this.gridColumnJava.OptionsFilter.AllowFilter = false;
         // 
         // gridColumnQueue
         // 
         resources.ApplyResources(this.gridColumnQueue, "gridColumnQueue");
         this.gridColumnQueue.ColumnEdit = this.repositoryItemCheckEditGrant;
         this.gridColumnQueue.Name = "gridColumnQueue";
         this.gridColumnQueue.OptionsFilter.AllowAutoFilter = false;
         this.gridColumnQueue.OptionsFilter.AllowFilter = false;
         // 
         // gridColumnRead
         // 
         resources.ApplyResources(this.gridColumnRead, "gridColumnRead");
         this.gridColumnRead.ColumnEdit = this.repositoryItemCheckEditGrant;
         this.gridColumnRead.Name = "gridColumnRead";
         // 
         // gridColumnWrite
         // 
         resources.ApplyResources(this.gridColumnWrite, "gridColumnWrite");
         this.gridColumnWrite.ColumnEdit = this.repositoryItemCheckEditGrant;
         this.gridColumnWrite.Name = "gridColumnWrite";
         // 
         // panelControlMoveButtons
         // 
         this.panelControlMoveButtons.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
         this.panelControlMoveButtons.Controls.Add(this.simpleButtonRemoveAll);
         this.panelControlMoveButtons.Controls.Add(this.simpleButtonAddAll);
         this.panelControlMoveButtons.Controls.Add(this.simpleButtonRemove);
         this.panelControlMoveButtons.Controls.Add(this.simpleButtonAdd);
         resources.ApplyResources(this.panelControlMoveButtons, "panelControlMoveButtons");
         this.helpTopicProvider.SetHelpFile(this.panelControlMoveButtons, "");
         this.helpTopicProvider.SetHelpTopic(this.panelControlMoveButtons, "");
         this.panelControlMoveButtons.Name = "panelControlMoveButtons";
         this.panelControlMoveButtons.TabStop = true;
         // 
         // simpleButtonRemoveAll
         // 
         resources.ApplyResources(this.simpleButtonRemoveAll, "simpleButtonRemoveAll");
         this.globalImageListManager.SetGlobalImageList(this.simpleButtonRemoveAll, (System.Collections.Specialized.StringCollection)(resources.GetObject("simpleButtonRemoveAll.GlobalImageList")));
         this.helpTopicProvider.SetHelpFile(this.simpleButtonRemoveAll, "");
         this.helpTopicProvider.SetHelpTopic(this.simpleButtonRemoveAll, "");
         this.simpleButtonRemoveAll.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
         this.simpleButtonRemoveAll.ImageIndex = 373;
         this.simpleButtonRemoveAll.Name = "simpleButtonRemoveAll";
         this.simpleButtonRemoveAll.ToolTipController = this.toolTip;
         this.simpleButtonRemoveAll.Click += new System.EventHandler(this.simpleButtonRemoveAll_Click);
         // 
         // simpleButtonAddAll
         // 
         resources.ApplyResources(this.simpleButtonAddAll, "simpleButtonAddAll");
         this.globalImageListManager.SetGlobalImageList(this.simpleButtonAddAll, (System.Collections.Specialized.StringCollection)(resources.GetObject("simpleButtonAddAll.GlobalImageList")));
         this.helpTopicProvider.SetHelpFile(this.simpleButtonAddAll, "");
         this.helpTopicProvider.SetHelpTopic(this.simpleButtonAddAll, "");
         this.simpleButtonAddAll.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
         this.simpleButtonAddAll.ImageIndex = 375;
         this.simpleButtonAddAll.Name = "simpleButtonAddAll";
         this.simpleButtonAddAll.ToolTipController = this.toolTip;
         this.simpleButtonAddAll.Click += new System.EventHandler(this.simpleButtonAddAll_Click);
         // 
         // simpleButtonRemove
         // 
         resources.ApplyResources(this.simpleButtonRemove, "simpleButtonRemove");
         this.globalImageListManager.SetGlobalImageList(this.simpleButtonRemove, (System.Collections.Specialized.StringCollection)(resources.GetObject("simpleButtonRemove.GlobalImageList")));
         this.helpTopicProvider.SetHelpFile(this.simpleButtonRemove, "");
         this.helpTopicProvider.SetHelpTopic(this.simpleButtonRemove, "");
         this.simpleButtonRemove.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
         this.simpleButtonRemove.ImageIndex = 379;
         this.simpleButtonRemove.Name = "simpleButtonRemove";
         this.simpleButtonRemove.ToolTipController = this.toolTip;
         this.simpleButtonRemove.Click += new System.EventHandler(this.simpleButtonRemove_Click);
         // 
         // simpleButtonAdd
         // 
         resources.ApplyResources(this.simpleButtonAdd, "simpleButtonAdd");
         this.globalImageListManager.SetGlobalImageList(this.simpleButtonAdd, (System.Collections.Specialized.StringCollection)(resources.GetObject("simpleButtonAdd.GlobalImageList")));
         this.helpTopicProvider.SetHelpFile(this.simpleButtonAdd, "");
         this.helpTopicProvider.SetHelpTopic(this.simpleButtonAdd, "");
         this.simpleButtonAdd.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
         this.simpleButtonAdd.ImageIndex = 374;
         this.simpleButtonAdd.Name = "simpleButtonAdd";
         this.simpleButtonAdd.ToolTipController = this.toolTip;
         this.simpleButtonAdd.Click += new System.EventHandler(this.simpleButtonAdd_Click);
         // 
         // panelUserOrRole
         // 
         this.panelUserOrRole.Controls.Add(this.gridControlUsersOrRoles);
         this.panelUserOrRole.Controls.Add(this.criteriaEdit);
         resources.ApplyResources(this.panelUserOrRole, "panelUserOrRole");
         this.helpTopicProvider.SetHelpFile(this.panelUserOrRole, "");
         this.helpTopicProvider.SetHelpTopic(this.panelUserOrRole, "");
         this.panelUserOrRole.Name = "panelUserOrRole";
         this.panelUserOrRole.TabStop = true;
         // 
         // gridControlUsersOrRoles
         // 
         this.gridControlUsersOrRoles.AllowDrop = true;
         resources.ApplyResources(this.gridControlUsersOrRoles, "gridControlUsersOrRoles");
         this.gridControlUsersOrRoles.EmbeddedNavigator.Name = "";
         this.helpTopicProvider.SetHelpFile(this.gridControlUsersOrRoles, "");
         this.helpTopicProvider.SetHelpTopic(this.gridControlUsersOrRoles, "");
         this.gridControlUsersOrRoles.MainView = this.gridViewUsersOrRoles;
         this.gridControlUsersOrRoles.Name = "gridControlUsersOrRoles";
         this.gridControlUsersOrRoles.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemImageComboBoxUserOrRole});
         this.gridControlUsersOrRoles.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewUsersOrRoles});
         this.gridControlUsersOrRoles.DragDrop += new System.Windows.Forms.DragEventHandler(this.gridControl_DragDrop);
         this.gridControlUsersOrRoles.DoubleClick += new System.EventHandler(this.simpleButtonAdd_Click);
         this.gridControlUsersOrRoles.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gridContro_MouseMove);
         this.gridControlUsersOrRoles.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridControl_MouseDown);
         this.gridControlUsersOrRoles.DragOver += new System.Windows.Forms.DragEventHandler(this.gridControl_DragOver);
         // 
         // gridViewUsersOrRoles
         // 
         this.gridViewUsersOrRoles.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnUserOrRoleType,
            this.gridColumnUserOrRole});
         this.globalImageListManager.SetGlobalImageList(this.gridViewUsersOrRoles, (System.Collections.Specialized.StringCollection)(resources.GetObject("gridViewUsersOrRoles.GlobalImageList")));
         this.gridViewUsersOrRoles.GridControl = this.gridControlUsersOrRoles;
         this.gridViewUsersOrRoles.GroupRowHeight = 0;
         this.gridViewUsersOrRoles.Name = "gridViewUsersOrRoles";
         this.gridViewUsersOrRoles.OptionsCustomization.AllowGroup = false;
         this.gridViewUsersOrRoles.OptionsView.ShowGroupPanel = false;
         this.gridViewUsersOrRoles.OptionsView.ShowIndicator = false;
         // 
         // gridColumnUserOrRoleType
         // 
         resources.ApplyResources(this.gridColumnUserOrRoleType, "gridColumnUserOrRoleType");
         this.gridColumnUserOrRoleType.ColumnEdit = this.repositoryItemImageComboBoxUserOrRole;
         this.gridColumnUserOrRoleType.Name = "gridColumnUserOrRoleType";
         this.gridColumnUserOrRoleType.OptionsColumn.AllowEdit = false;
         this.gridColumnUserOrRoleType.OptionsColumn.AllowFocus = false;
         this.gridColumnUserOrRoleType.OptionsColumn.ShowCaption = false;
         // 
         // repositoryItemImageComboBoxUserOrRole
         // 
         resources.ApplyResources(this.repositoryItemImageComboBoxUserOrRole, "repositoryItemImageComboBoxUserOrRole");
         this.repositoryItemImageComboBoxUserOrRole.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
         this.globalImageListManager.SetGlobalImageList(this.repositoryItemImageComboBoxUserOrRole, (System.Collections.Specialized.StringCollection)(resources.GetObject("repositoryItemImageComboBoxUserOrRole.GlobalImageList")));
         this.repositoryItemImageComboBoxUserOrRole.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("User", "User", 114),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Role", "Role", 104)});
         this.repositoryItemImageComboBoxUserOrRole.Name = "repositoryItemImageComboBoxUserOrRole";
         // 
         // gridColumnUserOrRole
         // 
         resources.ApplyResources(this.gridColumnUserOrRole, "gridColumnUserOrRole");
         this.gridColumnUserOrRole.Name = "gridColumnUserOrRole";
         this.gridColumnUserOrRole.OptionsColumn.AllowEdit = false;
         this.gridColumnUserOrRole.OptionsColumn.AllowFocus = false;
         // 
         // criteriaEdit
         // 
         resources.ApplyResources(this.criteriaEdit, "criteriaEdit");
         this.helpTopicProvider.SetHelpFile(this.criteriaEdit, "");
         this.helpTopicProvider.SetHelpTopic(this.criteriaEdit, "");
         this.criteriaEdit.Name = "criteriaEdit";
         this.criteriaEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)});
         this.criteriaEdit.Properties.ValidateOnEnterKey = true;
         this.criteriaEdit.ToolTipController = this.toolTip;
         this.criteriaEdit.Leave += new System.EventHandler(this.criteriaEdit_Leave);
         this.criteriaEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.criteriaEdit_ButtonClick);
         this.criteriaEdit.Validated += new System.EventHandler(this.criteriaEdit_Leave);
         this.criteriaEdit.Enter += new System.EventHandler(this.criteriaEdit_Enter);
         this.criteriaEdit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.criteriaEdit_KeyPress);
         // 
         // barManager
         // 
         this.barManager.DockControls.Add(this.barDockControlTop);
         this.barManager.DockControls.Add(this.barDockControlBottom);
         this.barManager.DockControls.Add(this.barDockControlLeft);
         this.barManager.DockControls.Add(this.barDockControlRight);
         this.barManager.Form = this;
         this.globalImageListManager.SetGlobalImageList(this.barManager, (System.Collections.Specialized.StringCollection)(resources.GetObject("barManager.GlobalImageList")));
         this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItemRevokeAll,
            this.barButtonItemAdd,
            this.barButtonItemRemove,
            this.barButtonItemAddAll,
            this.barButtonItemRemoveAll});
         this.barManager.MaxItemId = 5;
         this.helpTopicProvider.SetHelpFile(this.barDockControlTop, "");
         this.helpTopicProvider.SetHelpTopic(this.barDockControlTop, "");
         this.helpTopicProvider.SetHelpFile(this.barDockControlBottom, "");
         this.helpTopicProvider.SetHelpTopic(this.barDockControlBottom, "");
         this.helpTopicProvider.SetHelpFile(this.barDockControlLeft, "");
         this.helpTopicProvider.SetHelpTopic(this.barDockControlLeft, "");
         this.helpTopicProvider.SetHelpFile(this.barDockControlRight, "");
         this.helpTopicProvider.SetHelpTopic(this.barDockControlRight, "");
         // 
         // barButtonItemRevokeAll
         // 
         resources.ApplyResources(this.barButtonItemRevokeAll, "barButtonItemRevokeAll");
         this.barButtonItemRevokeAll.Id = 0;
         this.barButtonItemRevokeAll.ImageIndex = 385;
         this.barButtonItemRevokeAll.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A));
         this.barButtonItemRevokeAll.Name = "barButtonItemRevokeAll";
         this.barButtonItemRevokeAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemRevokeAll_ItemClick);
         // 
         // barButtonItemAdd
         // 
         resources.ApplyResources(this.barButtonItemAdd, "barButtonItemAdd");
         this.barButtonItemAdd.Id = 1;
         this.barButtonItemAdd.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.MButton | System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Control));
         this.barButtonItemAdd.Name = "barButtonItemAdd";
         this.barButtonItemAdd.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemAdd_ItemClick);
         // 
         // barButtonItemRemove
         // 
         resources.ApplyResources(this.barButtonItemRemove, "barButtonItemRemove");
         this.barButtonItemRemove.Id = 2;
         this.barButtonItemRemove.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.MButton | System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Control));
         this.barButtonItemRemove.Name = "barButtonItemRemove";
         this.barButtonItemRemove.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemRemove_ItemClick);
         // 
         // barButtonItemAddAll
         // 
         resources.ApplyResources(this.barButtonItemAddAll, "barButtonItemAddAll");
         this.barButtonItemAddAll.Id = 3;
         this.barButtonItemAddAll.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.MButton | System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control));
         this.barButtonItemAddAll.Name = "barButtonItemAddAll";
         this.barButtonItemAddAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemAddAll_ItemClick);
         // 
         // barButtonItemRemoveAll
         // 
         resources.ApplyResources(this.barButtonItemRemoveAll, "barButtonItemRemoveAll");
         this.barButtonItemRemoveAll.Id = 4;
         this.barButtonItemRemoveAll.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.MButton | System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control));
         this.barButtonItemRemoveAll.Name = "barButtonItemRemoveAll";
         this.barButtonItemRemoveAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemRemoveAll_ItemClick);
         // 
         // PrivilegesEditForm
         // 
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.doePageControlPrivileges);
         this.Controls.Add(this.barDockControlLeft);
         this.Controls.Add(this.barDockControlRight);
         this.Controls.Add(this.barDockControlBottom);
         this.Controls.Add(this.barDockControlTop);
         this.helpTopicProvider.SetHelpFile(this, "");
         this.helpTopicProvider.SetHelpTopic(this, "");
         this.KeyPreview = false;
         this.Name = "PrivilegesEditForm";
         this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doePageControlPrivileges});
         this.ShowSqlPage = true;
         this.Shown += new System.EventHandler(this.PrivilegesEditForm_Shown);
         this.Controls.SetChildIndex(this.barDockControlTop, 0);
         this.Controls.SetChildIndex(this.barDockControlBottom, 0);
         this.Controls.SetChildIndex(this.barDockControlRight, 0);
         this.Controls.SetChildIndex(this.barDockControlLeft, 0);
         this.Controls.SetChildIndex(this.doePageControlPrivileges, 0);
         this.doePageControlPrivileges.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.gridControlPrivileges)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.gridViewPrivileges)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxPrivilegesUserOrRole)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditGrant)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.panelControlMoveButtons)).EndInit();
         this.panelControlMoveButtons.ResumeLayout(false);
         this.panelUserOrRole.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.gridControlUsersOrRoles)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.gridViewUsersOrRoles)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxUserOrRole)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.criteriaEdit.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
         this.ResumeLayout(false);

      }

      #endregion

      private DoePageControl doePageControlPrivileges;
      private GridControl gridControlPrivileges;
      private GridView gridViewPrivileges;
      private GridColumn gridColumnName;
      private GridColumn gridColumnType;
      private GridColumn gridColumnSelect;
      private GridColumn gridColumnDelete;
      private GridColumn gridColumnInsert;
      private GridColumn gridColumnUpdate;
      private GridColumn gridColumnAlter;
      private GridColumn gridColumnReferences;
      private GridColumn gridColumnIndex;
      private GridColumn gridColumnOnCommitRefresh;
      private GridColumn gridColumnQueryRewrite;
      private GridColumn gridColumnDebug;
      private GridColumn gridColumnFlashback;
      private GridControl gridControlUsersOrRoles;
      private GridView gridViewUsersOrRoles;
      private GridColumn gridColumnUserOrRole;
      private GridColumn gridColumnUserOrRoleType;
      private PanelControl panelControlMoveButtons;
      private SimpleButton simpleButtonRemoveAll;
      private SimpleButton simpleButtonAddAll;
      private SimpleButton simpleButtonRemove;
      private SimpleButton simpleButtonAdd;
      private DevExpress.XtraBars.BarManager barManager;
      private DevExpress.XtraBars.BarDockControl barDockControlTop;
      private DevExpress.XtraBars.BarDockControl barDockControlBottom;
      private DevExpress.XtraBars.BarDockControl barDockControlLeft;
      private DevExpress.XtraBars.BarDockControl barDockControlRight;
      private DevExpress.XtraGrid.Columns.GridColumn gridColumnUserRelation;
      private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBoxPrivilegesUserOrRole;
      private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBoxUserOrRole;
      private DevExpress.XtraBars.BarButtonItem barButtonItemRevokeAll;
      private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEditGrant;
      private DevExpress.XtraGrid.Columns.GridColumn gridColumnExecute;
      private DevExpress.XtraGrid.Columns.GridColumn gridColumnJava;
      private DevExpress.XtraGrid.Columns.GridColumn gridColumnQueue;
      private Panel panelUserOrRole;
      private ButtonEdit criteriaEdit;
      private DevExpress.XtraBars.BarButtonItem barButtonItemAdd;
      private DevExpress.XtraBars.BarButtonItem barButtonItemRemove;
      private DevExpress.XtraBars.BarButtonItem barButtonItemAddAll;
      private DevExpress.XtraBars.BarButtonItem barButtonItemRemoveAll;
      private GridColumn gridColumnRead;
      private GridColumn gridColumnWrite;

   }
}
