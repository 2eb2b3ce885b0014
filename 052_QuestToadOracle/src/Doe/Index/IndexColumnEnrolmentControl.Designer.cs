namespace Quest.Toad.Oracle.Doe.Index
{
	partial class IndexColumnEnrolmentControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IndexColumnEnrolmentControl));
			this.panelControlLeft = new DevExpress.XtraEditors.PanelControl();
			this.gridControlUnselectedColumns = new DevExpress.XtraGrid.GridControl();
			this.gridViewUnselectedColumns = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumnName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnDatatype = new DevExpress.XtraGrid.Columns.GridColumn();
			this.toadLabelTableColumns = new Quest.Toad.Controls.ToadLabel();
			this.panelControlMoveButtons = new DevExpress.XtraEditors.PanelControl();
			this.simpleButtonRemoveAll = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonAddAll = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonRemove = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonAdd = new DevExpress.XtraEditors.SimpleButton();
			this.panelControlRight = new DevExpress.XtraEditors.PanelControl();
			this.gridControlSelectedColumns = new DevExpress.XtraGrid.GridControl();
			this.gridViewSelectedColumns = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumnIndexColumnName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnIndexColumnDatatype = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnIndexColumnOrder = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemCheckEditDescending = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.repositoryItemRadioGroupColumnSort = new DevExpress.XtraEditors.Repository.RepositoryItemRadioGroup();
			this.toadLabelIndexColumns = new Quest.Toad.Controls.ToadLabel();
			this.panelControlPositionButtons = new DevExpress.XtraEditors.PanelControl();
			this.simpleButtonAddFunction = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonMoveDown = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonMoveUp = new DevExpress.XtraEditors.SimpleButton();
			this.globalImageListManager = new Quest.Toad.Controls.GlobalImageListManager(this.components);
			this.barManager = new DevExpress.XtraBars.BarManager();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.barButtonItemAddFunction = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemAdd = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemRemove = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemAddAll = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemRemoveAll = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemMoveUp = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemMoveDown = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemTableColumns = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemIndexColumns = new DevExpress.XtraBars.BarButtonItem();
			this.popupMenu = new DevExpress.XtraBars.PopupMenu();
			((System.ComponentModel.ISupportInitialize)(this.panelControlLeft)).BeginInit();
			this.panelControlLeft.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlUnselectedColumns)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewUnselectedColumns)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControlMoveButtons)).BeginInit();
			this.panelControlMoveButtons.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControlRight)).BeginInit();
			this.panelControlRight.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlSelectedColumns)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewSelectedColumns)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditDescending)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemRadioGroupColumnSort)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControlPositionButtons)).BeginInit();
			this.panelControlPositionButtons.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenu)).BeginInit();
			this.SuspendLayout();
			// 
			// panelControlLeft
			// 
			this.panelControlLeft.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelControlLeft.Controls.Add(this.gridControlUnselectedColumns);
			this.panelControlLeft.Controls.Add(this.toadLabelTableColumns);
			this.panelControlLeft.Controls.Add(this.panelControlMoveButtons);
			resources.ApplyResources(this.panelControlLeft, "panelControlLeft");
			this.helpTopicProvider.SetHelpFile(this.panelControlLeft, "");
			this.helpTopicProvider.SetHelpTopic(this.panelControlLeft, "");
			this.panelControlLeft.Name = "panelControlLeft";
			// 
			// gridControlUnselectedColumns
			// 
			this.gridControlUnselectedColumns.AllowDrop = true;
			resources.ApplyResources(this.gridControlUnselectedColumns, "gridControlUnselectedColumns");
			this.gridControlUnselectedColumns.EmbeddedNavigator.Name = "";
			this.helpTopicProvider.SetHelpFile(this.gridControlUnselectedColumns, "");
			this.helpTopicProvider.SetHelpTopic(this.gridControlUnselectedColumns, "");
			this.gridControlUnselectedColumns.MainView = this.gridViewUnselectedColumns;
			this.gridControlUnselectedColumns.Name = "gridControlUnselectedColumns";
			this.gridControlUnselectedColumns.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.gridViewUnselectedColumns});
			this.gridControlUnselectedColumns.DragDrop += new System.Windows.Forms.DragEventHandler(this.gridControl_DragDrop);
			this.gridControlUnselectedColumns.DoubleClick += new System.EventHandler(this.gridControl_DoubleClick);
			this.gridControlUnselectedColumns.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gridContro_MouseMove);
			this.gridControlUnselectedColumns.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridControl_MouseDown);
			this.gridControlUnselectedColumns.DragOver += new System.Windows.Forms.DragEventHandler(this.gridControl_DragOver);
			// 
			// gridViewUnselectedColumns
			// 
			this.gridViewUnselectedColumns.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
			this.gridColumnName,
			this.gridColumnDatatype});
			this.gridViewUnselectedColumns.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
			this.gridViewUnselectedColumns.GridControl = this.gridControlUnselectedColumns;
			this.gridViewUnselectedColumns.Name = "gridViewUnselectedColumns";
			this.gridViewUnselectedColumns.OptionsBehavior.Editable = false;
			this.gridViewUnselectedColumns.OptionsCustomization.AllowColumnMoving = false;
			this.gridViewUnselectedColumns.OptionsCustomization.AllowFilter = false;
			this.gridViewUnselectedColumns.OptionsCustomization.AllowGroup = false;
			this.gridViewUnselectedColumns.OptionsCustomization.AllowRowSizing = true;
			this.gridViewUnselectedColumns.OptionsCustomization.AllowSort = false;
			this.gridViewUnselectedColumns.OptionsNavigation.UseTabKey = false;
			this.gridViewUnselectedColumns.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.gridViewUnselectedColumns.OptionsSelection.UseIndicatorForSelection = false;
			this.gridViewUnselectedColumns.OptionsView.ShowGroupPanel = false;
			this.gridViewUnselectedColumns.OptionsView.ShowIndicator = false;
			this.gridViewUnselectedColumns.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView_FocusedRowChanged);
			// 
			// gridColumnName
			// 
			resources.ApplyResources(this.gridColumnName, "gridColumnName");
			this.gridColumnName.Name = "gridColumnName";
			// 
			// gridColumnDatatype
			// 
			resources.ApplyResources(this.gridColumnDatatype, "gridColumnDatatype");
			this.gridColumnDatatype.Name = "gridColumnDatatype";
			// 
			// toadLabelTableColumns
			// 
			resources.ApplyResources(this.toadLabelTableColumns, "toadLabelTableColumns");
			this.helpTopicProvider.SetHelpFile(this.toadLabelTableColumns, "");
			this.helpTopicProvider.SetHelpTopic(this.toadLabelTableColumns, "");
			this.toadLabelTableColumns.Name = "toadLabelTableColumns";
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
			// 
			// simpleButtonRemoveAll
			// 
			resources.ApplyResources(this.simpleButtonRemoveAll, "simpleButtonRemoveAll");
			this.globalImageListManager.SetGlobalImageList(this.simpleButtonRemoveAll, ((System.Collections.Specialized.StringCollection)(resources.GetObject("simpleButtonRemoveAll.GlobalImageList"))));
			this.helpTopicProvider.SetHelpFile(this.simpleButtonRemoveAll, "");
			this.helpTopicProvider.SetHelpTopic(this.simpleButtonRemoveAll, "");
			this.simpleButtonRemoveAll.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.simpleButtonRemoveAll.ImageIndex = 373;
			this.simpleButtonRemoveAll.Name = "simpleButtonRemoveAll";
			this.simpleButtonRemoveAll.ToolTipController = this.toolTip;
			this.simpleButtonRemoveAll.Click += new System.EventHandler(this.moveButtont_Click);
			// 
			// simpleButtonAddAll
			// 
			resources.ApplyResources(this.simpleButtonAddAll, "simpleButtonAddAll");
			this.globalImageListManager.SetGlobalImageList(this.simpleButtonAddAll, ((System.Collections.Specialized.StringCollection)(resources.GetObject("simpleButtonAddAll.GlobalImageList"))));
			this.helpTopicProvider.SetHelpFile(this.simpleButtonAddAll, "");
			this.helpTopicProvider.SetHelpTopic(this.simpleButtonAddAll, "");
			this.simpleButtonAddAll.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.simpleButtonAddAll.ImageIndex = 375;
			this.simpleButtonAddAll.Name = "simpleButtonAddAll";
			this.simpleButtonAddAll.ToolTipController = this.toolTip;
			this.simpleButtonAddAll.Click += new System.EventHandler(this.moveButtont_Click);
			// 
			// simpleButtonRemove
			// 
			resources.ApplyResources(this.simpleButtonRemove, "simpleButtonRemove");
			this.globalImageListManager.SetGlobalImageList(this.simpleButtonRemove, ((System.Collections.Specialized.StringCollection)(resources.GetObject("simpleButtonRemove.GlobalImageList"))));
			this.helpTopicProvider.SetHelpFile(this.simpleButtonRemove, "");
			this.helpTopicProvider.SetHelpTopic(this.simpleButtonRemove, "");
			this.simpleButtonRemove.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.simpleButtonRemove.ImageIndex = 379;
			this.simpleButtonRemove.Name = "simpleButtonRemove";
			this.simpleButtonRemove.ToolTipController = this.toolTip;
			this.simpleButtonRemove.Click += new System.EventHandler(this.moveButtont_Click);
			// 
			// simpleButtonAdd
			// 
			resources.ApplyResources(this.simpleButtonAdd, "simpleButtonAdd");
			this.globalImageListManager.SetGlobalImageList(this.simpleButtonAdd, ((System.Collections.Specialized.StringCollection)(resources.GetObject("simpleButtonAdd.GlobalImageList"))));
			this.helpTopicProvider.SetHelpFile(this.simpleButtonAdd, "");
			this.helpTopicProvider.SetHelpTopic(this.simpleButtonAdd, "");
			this.simpleButtonAdd.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.simpleButtonAdd.ImageIndex = 374;
			this.simpleButtonAdd.Name = "simpleButtonAdd";
			this.simpleButtonAdd.ToolTipController = this.toolTip;
			this.simpleButtonAdd.Click += new System.EventHandler(this.moveButtont_Click);
			// 
			// panelControlRight
			// 
			this.panelControlRight.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelControlRight.Controls.Add(this.gridControlSelectedColumns);
			this.panelControlRight.Controls.Add(this.toadLabelIndexColumns);
			this.panelControlRight.Controls.Add(this.panelControlPositionButtons);
			resources.ApplyResources(this.panelControlRight, "panelControlRight");
			this.helpTopicProvider.SetHelpFile(this.panelControlRight, "");
			this.helpTopicProvider.SetHelpTopic(this.panelControlRight, "");
			this.panelControlRight.Name = "panelControlRight";
			// 
			// gridControlSelectedColumns
			// 
			this.gridControlSelectedColumns.AllowDrop = true;
			resources.ApplyResources(this.gridControlSelectedColumns, "gridControlSelectedColumns");
			this.gridControlSelectedColumns.EmbeddedNavigator.Name = "";
			this.helpTopicProvider.SetHelpFile(this.gridControlSelectedColumns, "");
			this.helpTopicProvider.SetHelpTopic(this.gridControlSelectedColumns, "");
			this.gridControlSelectedColumns.MainView = this.gridViewSelectedColumns;
			this.gridControlSelectedColumns.Name = "gridControlSelectedColumns";
			this.gridControlSelectedColumns.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
			this.repositoryItemRadioGroupColumnSort,
			this.repositoryItemCheckEditDescending});
			this.gridControlSelectedColumns.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.gridViewSelectedColumns});
			this.gridControlSelectedColumns.DragDrop += new System.Windows.Forms.DragEventHandler(this.gridControl_DragDrop);
			this.gridControlSelectedColumns.DoubleClick += new System.EventHandler(this.gridControl_DoubleClick);
			this.gridControlSelectedColumns.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gridContro_MouseMove);
			this.gridControlSelectedColumns.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridControl_MouseDown);
			this.gridControlSelectedColumns.DragOver += new System.Windows.Forms.DragEventHandler(this.gridControl_DragOver);
			// 
			// gridViewSelectedColumns
			// 
			this.gridViewSelectedColumns.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
			this.gridColumnIndexColumnName,
			this.gridColumnIndexColumnDatatype,
			this.gridColumnIndexColumnOrder});
			this.gridViewSelectedColumns.GridControl = this.gridControlSelectedColumns;
			this.gridViewSelectedColumns.Name = "gridViewSelectedColumns";
			this.gridViewSelectedColumns.OptionsCustomization.AllowColumnMoving = false;
			this.gridViewSelectedColumns.OptionsCustomization.AllowFilter = false;
			this.gridViewSelectedColumns.OptionsCustomization.AllowGroup = false;
			this.gridViewSelectedColumns.OptionsCustomization.AllowRowSizing = true;
			this.gridViewSelectedColumns.OptionsCustomization.AllowSort = false;
			this.gridViewSelectedColumns.OptionsNavigation.UseTabKey = false;
			this.gridViewSelectedColumns.OptionsView.ShowGroupPanel = false;
			this.gridViewSelectedColumns.OptionsView.ShowIndicator = false;
			this.gridViewSelectedColumns.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView_FocusedRowChanged);
			this.gridViewSelectedColumns.GotFocus += new System.EventHandler(this.gridViewSelectedColumns_GotFocus);
			// 
			// gridColumnIndexColumnName
			// 
			resources.ApplyResources(this.gridColumnIndexColumnName, "gridColumnIndexColumnName");
			this.gridColumnIndexColumnName.Name = "gridColumnIndexColumnName";
			this.gridColumnIndexColumnName.OptionsColumn.AllowEdit = false;
			this.gridColumnIndexColumnName.OptionsColumn.AllowFocus = false;
			this.gridColumnIndexColumnName.OptionsColumn.ReadOnly = true;
			// 
			// gridColumnIndexColumnDatatype
			// 
			resources.ApplyResources(this.gridColumnIndexColumnDatatype, "gridColumnIndexColumnDatatype");
			this.gridColumnIndexColumnDatatype.Name = "gridColumnIndexColumnDatatype";
			this.gridColumnIndexColumnDatatype.OptionsColumn.AllowEdit = false;
			this.gridColumnIndexColumnDatatype.OptionsColumn.AllowFocus = false;
			this.gridColumnIndexColumnDatatype.OptionsColumn.ReadOnly = true;
			// 
			// gridColumnIndexColumnOrder
			// 
			resources.ApplyResources(this.gridColumnIndexColumnOrder, "gridColumnIndexColumnOrder");
			this.gridColumnIndexColumnOrder.ColumnEdit = this.repositoryItemCheckEditDescending;
			this.gridColumnIndexColumnOrder.Name = "gridColumnIndexColumnOrder";
			this.gridColumnIndexColumnOrder.UnboundType = DevExpress.Data.UnboundColumnType.Boolean;
			// 
			// repositoryItemCheckEditDescending
			// 
			resources.ApplyResources(this.repositoryItemCheckEditDescending, "repositoryItemCheckEditDescending");
			this.repositoryItemCheckEditDescending.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
			this.repositoryItemCheckEditDescending.Name = "repositoryItemCheckEditDescending";
			this.repositoryItemCheckEditDescending.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Grayed;
			// 
			// repositoryItemRadioGroupColumnSort
			// 
			this.repositoryItemRadioGroupColumnSort.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
			new DevExpress.XtraEditors.Controls.RadioGroupItem(true, "Ascending"),
			new DevExpress.XtraEditors.Controls.RadioGroupItem(false, "Descending")});
			this.repositoryItemRadioGroupColumnSort.Name = "repositoryItemRadioGroupColumnSort";
			// 
			// toadLabelIndexColumns
			// 
			resources.ApplyResources(this.toadLabelIndexColumns, "toadLabelIndexColumns");
			this.helpTopicProvider.SetHelpFile(this.toadLabelIndexColumns, "");
			this.helpTopicProvider.SetHelpTopic(this.toadLabelIndexColumns, "");
			this.toadLabelIndexColumns.Name = "toadLabelIndexColumns";
			// 
			// panelControlPositionButtons
			// 
			this.panelControlPositionButtons.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelControlPositionButtons.Controls.Add(this.simpleButtonAddFunction);
			this.panelControlPositionButtons.Controls.Add(this.simpleButtonMoveDown);
			this.panelControlPositionButtons.Controls.Add(this.simpleButtonMoveUp);
			resources.ApplyResources(this.panelControlPositionButtons, "panelControlPositionButtons");
			this.helpTopicProvider.SetHelpFile(this.panelControlPositionButtons, "");
			this.helpTopicProvider.SetHelpTopic(this.panelControlPositionButtons, "");
			this.panelControlPositionButtons.Name = "panelControlPositionButtons";
			// 
			// simpleButtonAddFunction
			// 
			resources.ApplyResources(this.simpleButtonAddFunction, "simpleButtonAddFunction");
			this.globalImageListManager.SetGlobalImageList(this.simpleButtonAddFunction, ((System.Collections.Specialized.StringCollection)(resources.GetObject("simpleButtonAddFunction.GlobalImageList"))));
			this.helpTopicProvider.SetHelpFile(this.simpleButtonAddFunction, "");
			this.helpTopicProvider.SetHelpTopic(this.simpleButtonAddFunction, "");
			this.simpleButtonAddFunction.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.simpleButtonAddFunction.ImageIndex = 408;
			this.simpleButtonAddFunction.Name = "simpleButtonAddFunction";
			this.simpleButtonAddFunction.ToolTipController = this.toolTip;
			this.simpleButtonAddFunction.Click += new System.EventHandler(this.moveButtont_Click);
			// 
			// simpleButtonMoveDown
			// 
			resources.ApplyResources(this.simpleButtonMoveDown, "simpleButtonMoveDown");
			this.globalImageListManager.SetGlobalImageList(this.simpleButtonMoveDown, ((System.Collections.Specialized.StringCollection)(resources.GetObject("simpleButtonMoveDown.GlobalImageList"))));
			this.helpTopicProvider.SetHelpFile(this.simpleButtonMoveDown, "");
			this.helpTopicProvider.SetHelpTopic(this.simpleButtonMoveDown, "");
			this.simpleButtonMoveDown.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.simpleButtonMoveDown.ImageIndex = 376;
			this.simpleButtonMoveDown.Name = "simpleButtonMoveDown";
			this.simpleButtonMoveDown.ToolTipController = this.toolTip;
			this.simpleButtonMoveDown.Click += new System.EventHandler(this.moveButtont_Click);
			// 
			// simpleButtonMoveUp
			// 
			resources.ApplyResources(this.simpleButtonMoveUp, "simpleButtonMoveUp");
			this.globalImageListManager.SetGlobalImageList(this.simpleButtonMoveUp, ((System.Collections.Specialized.StringCollection)(resources.GetObject("simpleButtonMoveUp.GlobalImageList"))));
			this.helpTopicProvider.SetHelpFile(this.simpleButtonMoveUp, "");
			this.helpTopicProvider.SetHelpTopic(this.simpleButtonMoveUp, "");
			this.simpleButtonMoveUp.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.simpleButtonMoveUp.ImageIndex = 377;
			this.simpleButtonMoveUp.Name = "simpleButtonMoveUp";
			this.simpleButtonMoveUp.ToolTipController = this.toolTip;
			this.simpleButtonMoveUp.Click += new System.EventHandler(this.moveButtont_Click);
			// 
			// barManager
			// 
			this.barManager.DockControls.Add(this.barDockControlTop);
			this.barManager.DockControls.Add(this.barDockControlBottom);
			this.barManager.DockControls.Add(this.barDockControlLeft);
			this.barManager.DockControls.Add(this.barDockControlRight);
			this.barManager.Form = this;
			this.globalImageListManager.SetGlobalImageList(this.barManager, ((System.Collections.Specialized.StringCollection)(resources.GetObject("barManager.GlobalImageList"))));
			this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
			this.barButtonItemAddFunction,
			this.barButtonItemAdd,
			this.barButtonItemRemove,
			this.barButtonItemAddAll,
			this.barButtonItemRemoveAll,
			this.barButtonItemMoveUp,
			this.barButtonItemMoveDown,
			this.barButtonItemTableColumns,
			this.barButtonItemIndexColumns});
			this.barManager.MaxItemId = 9;
			// 
			// barDockControlTop
			// 
			this.helpTopicProvider.SetHelpFile(this.barDockControlTop, "");
			this.helpTopicProvider.SetHelpTopic(this.barDockControlTop, "");
			// 
			// barDockControlBottom
			// 
			this.helpTopicProvider.SetHelpFile(this.barDockControlBottom, "");
			this.helpTopicProvider.SetHelpTopic(this.barDockControlBottom, "");
			// 
			// barDockControlLeft
			// 
			this.helpTopicProvider.SetHelpFile(this.barDockControlLeft, "");
			this.helpTopicProvider.SetHelpTopic(this.barDockControlLeft, "");
			// 
			// barDockControlRight
			// 
			this.helpTopicProvider.SetHelpFile(this.barDockControlRight, "");
			this.helpTopicProvider.SetHelpTopic(this.barDockControlRight, "");
			// 
			// barButtonItemAddFunction
			// 
			resources.ApplyResources(this.barButtonItemAddFunction, "barButtonItemAddFunction");
			this.barButtonItemAddFunction.Id = 0;
			this.barButtonItemAddFunction.ImageIndex = 408;
			this.barButtonItemAddFunction.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.F));
			this.barButtonItemAddFunction.Name = "barButtonItemAddFunction";
			this.barButtonItemAddFunction.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemAddFunction_ItemClick);
			// 
			// barButtonItemAdd
			// 
			resources.ApplyResources(this.barButtonItemAdd, "barButtonItemAdd");
			this.barButtonItemAdd.Id = 1;
			this.barButtonItemAdd.ImageIndex = 374;
			this.barButtonItemAdd.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Right));
			this.barButtonItemAdd.Name = "barButtonItemAdd";
			this.barButtonItemAdd.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemAdd_ItemClick);
			// 
			// barButtonItemRemove
			// 
			resources.ApplyResources(this.barButtonItemRemove, "barButtonItemRemove");
			this.barButtonItemRemove.Id = 2;
			this.barButtonItemRemove.ImageIndex = 379;
			this.barButtonItemRemove.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Left));
			this.barButtonItemRemove.Name = "barButtonItemRemove";
			this.barButtonItemRemove.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemRemove_ItemClick);
			// 
			// barButtonItemAddAll
			// 
			resources.ApplyResources(this.barButtonItemAddAll, "barButtonItemAddAll");
			this.barButtonItemAddAll.Id = 3;
			this.barButtonItemAddAll.ImageIndex = 375;
			this.barButtonItemAddAll.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) | System.Windows.Forms.Keys.Right)));
			this.barButtonItemAddAll.Name = "barButtonItemAddAll";
			this.barButtonItemAddAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemAddAll_ItemClick);
			// 
			// barButtonItemRemoveAll
			// 
			resources.ApplyResources(this.barButtonItemRemoveAll, "barButtonItemRemoveAll");
			this.barButtonItemRemoveAll.Id = 4;
			this.barButtonItemRemoveAll.ImageIndex = 373;
			this.barButtonItemRemoveAll.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) | System.Windows.Forms.Keys.Left)));
			this.barButtonItemRemoveAll.Name = "barButtonItemRemoveAll";
			this.barButtonItemRemoveAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemRemoveAll_ItemClick);
			// 
			// barButtonItemMoveUp
			// 
			resources.ApplyResources(this.barButtonItemMoveUp, "barButtonItemMoveUp");
			this.barButtonItemMoveUp.Id = 5;
			this.barButtonItemMoveUp.ImageIndex = 377;
			this.barButtonItemMoveUp.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Up));
			this.barButtonItemMoveUp.Name = "barButtonItemMoveUp";
			this.barButtonItemMoveUp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemMoveUp_ItemClick);
			// 
			// barButtonItemMoveDown
			// 
			resources.ApplyResources(this.barButtonItemMoveDown, "barButtonItemMoveDown");
			this.barButtonItemMoveDown.Id = 6;
			this.barButtonItemMoveDown.ImageIndex = 376;
			this.barButtonItemMoveDown.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Down));
			this.barButtonItemMoveDown.Name = "barButtonItemMoveDown";
			this.barButtonItemMoveDown.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemMoveDown_ItemClick);
			// 
			// barButtonItemTableColumns
			// 
			resources.ApplyResources(this.barButtonItemTableColumns, "barButtonItemTableColumns");
			this.barButtonItemTableColumns.Id = 7;
			this.barButtonItemTableColumns.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.T));
			this.barButtonItemTableColumns.Name = "barButtonItemTableColumns";
			this.barButtonItemTableColumns.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemTableColumns_ItemClick);
			// 
			// barButtonItemIndexColumns
			// 
			resources.ApplyResources(this.barButtonItemIndexColumns, "barButtonItemIndexColumns");
			this.barButtonItemIndexColumns.Id = 8;
			this.barButtonItemIndexColumns.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.I));
			this.barButtonItemIndexColumns.Name = "barButtonItemIndexColumns";
			this.barButtonItemIndexColumns.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemIndexColumns_ItemClick);
			// 
			// popupMenu
			// 
			this.popupMenu.Manager = this.barManager;
			this.popupMenu.Name = "popupMenu";
			// 
			// IndexColumnEnrolmentControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panelControlRight);
			this.Controls.Add(this.panelControlLeft);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			this.Name = "IndexColumnEnrolmentControl";
			this.Enter += new System.EventHandler(this.IndexColumnEnrolmentControl_Enter);
			this.Resize += new System.EventHandler(this.IndexColumnEnrolmentControl_Resize);
			((System.ComponentModel.ISupportInitialize)(this.panelControlLeft)).EndInit();
			this.panelControlLeft.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControlUnselectedColumns)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewUnselectedColumns)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControlMoveButtons)).EndInit();
			this.panelControlMoveButtons.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControlRight)).EndInit();
			this.panelControlRight.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControlSelectedColumns)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewSelectedColumns)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditDescending)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemRadioGroupColumnSort)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControlPositionButtons)).EndInit();
			this.panelControlPositionButtons.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenu)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		private DevExpress.XtraEditors.PanelControl panelControlLeft;
		private DevExpress.XtraEditors.PanelControl panelControlMoveButtons;
		private DevExpress.XtraEditors.PanelControl panelControlRight;
		private DevExpress.XtraGrid.GridControl gridControlUnselectedColumns;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewUnselectedColumns;
		private DevExpress.XtraEditors.PanelControl panelControlPositionButtons;
		private DevExpress.XtraGrid.GridControl gridControlSelectedColumns;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewSelectedColumns;
		private DevExpress.XtraEditors.SimpleButton simpleButtonRemoveAll;
		private DevExpress.XtraEditors.SimpleButton simpleButtonAddAll;
		private DevExpress.XtraEditors.SimpleButton simpleButtonRemove;
		private DevExpress.XtraEditors.SimpleButton simpleButtonAdd;
		private DevExpress.XtraEditors.SimpleButton simpleButtonMoveDown;
		private DevExpress.XtraEditors.SimpleButton simpleButtonMoveUp;
		private Quest.Toad.Controls.GlobalImageListManager globalImageListManager;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnName;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnDatatype;
		private Quest.Toad.Controls.ToadLabel toadLabelTableColumns;
		private Quest.Toad.Controls.ToadLabel toadLabelIndexColumns;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnIndexColumnName;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnIndexColumnDatatype;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnIndexColumnOrder;
		private DevExpress.XtraEditors.Repository.RepositoryItemRadioGroup repositoryItemRadioGroupColumnSort;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEditDescending;
		private DevExpress.XtraEditors.SimpleButton simpleButtonAddFunction;
		private DevExpress.XtraBars.BarManager barManager;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private DevExpress.XtraBars.BarButtonItem barButtonItemAddFunction;
		private DevExpress.XtraBars.PopupMenu popupMenu;
		private DevExpress.XtraBars.BarButtonItem barButtonItemAdd;
		private DevExpress.XtraBars.BarButtonItem barButtonItemRemove;
		private DevExpress.XtraBars.BarButtonItem barButtonItemAddAll;
		private DevExpress.XtraBars.BarButtonItem barButtonItemRemoveAll;
		private DevExpress.XtraBars.BarButtonItem barButtonItemMoveUp;
		private DevExpress.XtraBars.BarButtonItem barButtonItemMoveDown;
		private DevExpress.XtraBars.BarButtonItem barButtonItemTableColumns;
		private DevExpress.XtraBars.BarButtonItem barButtonItemIndexColumns;
	}
}
