using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Toad.Controls;

namespace Quest.Toad.Postgres.Doe.Index
{
  partial class IndexColumnControl
  {
    IContainer components;
    PanelControl panelControlLeft;
    PanelControl panelControlMoveButtons;
    PanelControl panelControlRight;
    GridControl gridControlUnselectedColumns;
    GridView gridViewUnselectedColumns;
    PanelControl panelControlPositionButtons;
    GridControl gridControlSelectedColumns;
    GridView gridViewSelectedColumns;
    SimpleButton simpleButtonRemoveAll;
    SimpleButton simpleButtonAddAll;
    SimpleButton simpleButtonRemove;
    SimpleButton simpleButtonAdd;
    SimpleButton simpleButtonMoveDown;
    SimpleButton simpleButtonMoveUp;
    GlobalImageListManager globalImageListManager;
    GridColumn gridColumnName;
    GridColumn gridColumnDatatype;
    ToadLabel toadLabelTableColumns;
    ToadLabel toadLabelIndexColumns;
    GridColumn gridColumnIndexColumnName;
    GridColumn gridColumnIndexColumnDatatype;
    GridColumn gridColumnIndexColumnOrder;
    RepositoryItemRadioGroup repositoryItemRadioGroupColumnSort;
    RepositoryItemCheckEdit repositoryItemCheckEditDescending;
    BarManager barManager;
    BarDockControl barDockControlTop;
    BarDockControl barDockControlBottom;
    BarDockControl barDockControlLeft;
    BarDockControl barDockControlRight;
    BarButtonItem barButtonItemAddFunction;
    PopupMenu popupMenu;
    BarButtonItem barButtonItemAdd;
    BarButtonItem barButtonItemRemove;
    BarButtonItem barButtonItemAddAll;
    BarButtonItem barButtonItemRemoveAll;
    BarButtonItem barButtonItemMoveUp;
    BarButtonItem barButtonItemMoveDown;
    BarButtonItem barButtonItemTableColumns;
    BarButtonItem barButtonItemIndexColumns;

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    void InitializeComponent()
    {
      components = new Container();
      ComponentResourceManager resources = new ComponentResourceManager(typeof(IndexColumnControl));
      panelControlLeft = new PanelControl();
      gridControlUnselectedColumns = new GridControl();
      gridViewUnselectedColumns = new GridView();
      gridColumnName = new GridColumn();
      gridColumnDatatype = new GridColumn();
      toadLabelTableColumns = new ToadLabel();
      panelControlMoveButtons = new PanelControl();
      simpleButtonRemoveAll = new SimpleButton();
      simpleButtonAddAll = new SimpleButton();
      simpleButtonRemove = new SimpleButton();
      simpleButtonAdd = new SimpleButton();
      panelControlRight = new PanelControl();
      gridControlSelectedColumns = new GridControl();
      gridViewSelectedColumns = new GridView();
      gridColumnIndexColumnName = new GridColumn();
      gridColumnIndexColumnDatatype = new GridColumn();
      gridColumnIndexColumnOrder = new GridColumn();
      repositoryItemCheckEditDescending = new RepositoryItemCheckEdit();
      repositoryItemRadioGroupColumnSort = new RepositoryItemRadioGroup();
      toadLabelIndexColumns = new ToadLabel();
      panelControlPositionButtons = new PanelControl();
      simpleButtonMoveDown = new SimpleButton();
      simpleButtonMoveUp = new SimpleButton();
      globalImageListManager = new GlobalImageListManager(components);
      barManager = new BarManager(components);
      barDockControlTop = new BarDockControl();
      barDockControlBottom = new BarDockControl();
      barDockControlLeft = new BarDockControl();
      barDockControlRight = new BarDockControl();
      barButtonItemAddFunction = new BarButtonItem();
      barButtonItemAdd = new BarButtonItem();
      barButtonItemRemove = new BarButtonItem();
      barButtonItemAddAll = new BarButtonItem();
      barButtonItemRemoveAll = new BarButtonItem();
      barButtonItemMoveUp = new BarButtonItem();
      barButtonItemMoveDown = new BarButtonItem();
      barButtonItemTableColumns = new BarButtonItem();
      barButtonItemIndexColumns = new BarButtonItem();
      popupMenu = new PopupMenu(components);
      ((ISupportInitialize)panelControlLeft).BeginInit();
      panelControlLeft.SuspendLayout();
      ((ISupportInitialize)gridControlUnselectedColumns).BeginInit();
      ((ISupportInitialize)gridViewUnselectedColumns).BeginInit();
      ((ISupportInitialize)panelControlMoveButtons).BeginInit();
      panelControlMoveButtons.SuspendLayout();
      ((ISupportInitialize)panelControlRight).BeginInit();
      panelControlRight.SuspendLayout();
      ((ISupportInitialize)gridControlSelectedColumns).BeginInit();
      ((ISupportInitialize)gridViewSelectedColumns).BeginInit();
      ((ISupportInitialize)repositoryItemCheckEditDescending).BeginInit();
      ((ISupportInitialize)repositoryItemRadioGroupColumnSort).BeginInit();
      ((ISupportInitialize)panelControlPositionButtons).BeginInit();
      panelControlPositionButtons.SuspendLayout();
      ((ISupportInitialize)barManager).BeginInit();
      ((ISupportInitialize)popupMenu).BeginInit();
      SuspendLayout();
      //
      // panelControlLeft
      //
      panelControlLeft.BorderStyle = BorderStyles.NoBorder;
      panelControlLeft.Controls.Add(gridControlUnselectedColumns);
      panelControlLeft.Controls.Add(toadLabelTableColumns);
      panelControlLeft.Controls.Add(panelControlMoveButtons);
      resources.ApplyResources(panelControlLeft, "panelControlLeft");
      helpTopicProvider.SetHelpFile(panelControlLeft, "");
      helpTopicProvider.SetHelpTopic(panelControlLeft, "");
      panelControlLeft.Name = "panelControlLeft";
      toolTip.SetSuperTip(panelControlLeft, null);
      //
      // gridControlUnselectedColumns
      //
      gridControlUnselectedColumns.AllowDrop = true;
      resources.ApplyResources(gridControlUnselectedColumns, "gridControlUnselectedColumns");
      gridControlUnselectedColumns.EmbeddedNavigator.Name = "";
      helpTopicProvider.SetHelpFile(gridControlUnselectedColumns, "");
      helpTopicProvider.SetHelpTopic(gridControlUnselectedColumns, "");
      gridControlUnselectedColumns.MainView = gridViewUnselectedColumns;
      gridControlUnselectedColumns.Name = "gridControlUnselectedColumns";
      gridControlUnselectedColumns.ViewCollection.AddRange(new BaseView[] { gridViewUnselectedColumns });
      gridControlUnselectedColumns.DragDrop += new DragEventHandler(gridControl_DragDrop);
      gridControlUnselectedColumns.DoubleClick += new System.EventHandler(gridControl_DoubleClick);
      gridControlUnselectedColumns.MouseMove += new MouseEventHandler(gridContro_MouseMove);
      gridControlUnselectedColumns.MouseDown += new MouseEventHandler(gridControl_MouseDown);
      gridControlUnselectedColumns.DragOver += new DragEventHandler(gridControl_DragOver);
      //
      // gridViewUnselectedColumns
      //
      gridViewUnselectedColumns.Columns.AddRange(new GridColumn[] { gridColumnName, gridColumnDatatype });
      gridViewUnselectedColumns.FocusRectStyle = DrawFocusRectStyle.RowFocus;
      gridViewUnselectedColumns.GridControl = gridControlUnselectedColumns;
      gridViewUnselectedColumns.Name = "gridViewUnselectedColumns";
      gridViewUnselectedColumns.OptionsBehavior.Editable = false;
      gridViewUnselectedColumns.OptionsCustomization.AllowColumnMoving = false;
      gridViewUnselectedColumns.OptionsCustomization.AllowFilter = false;
      gridViewUnselectedColumns.OptionsCustomization.AllowGroup = false;
      gridViewUnselectedColumns.OptionsCustomization.AllowRowSizing = true;
      gridViewUnselectedColumns.OptionsCustomization.AllowSort = false;
      gridViewUnselectedColumns.OptionsNavigation.UseTabKey = false;
      gridViewUnselectedColumns.OptionsSelection.EnableAppearanceFocusedCell = false;
      gridViewUnselectedColumns.OptionsSelection.UseIndicatorForSelection = false;
      gridViewUnselectedColumns.OptionsView.ShowGroupPanel = false;
      gridViewUnselectedColumns.OptionsView.ShowIndicator = false;
      gridViewUnselectedColumns.FocusedRowChanged += new FocusedRowChangedEventHandler(gridView_FocusedRowChanged);
      //
      // gridColumnName
      //
      resources.ApplyResources(gridColumnName, "gridColumnName");
      gridColumnName.FieldName = "Name";
      gridColumnName.Name = "gridColumnName";
      //
      // gridColumnDatatype
      //
      resources.ApplyResources(gridColumnDatatype, "gridColumnDatatype");
      gridColumnDatatype.FieldName = "Datatype";
      gridColumnDatatype.Name = "gridColumnDatatype";
      //
      // toadLabelTableColumns
      //
      resources.ApplyResources(toadLabelTableColumns, "toadLabelTableColumns");
      helpTopicProvider.SetHelpFile(toadLabelTableColumns, "");
      helpTopicProvider.SetHelpTopic(toadLabelTableColumns, "");
      toadLabelTableColumns.Name = "toadLabelTableColumns";
      toolTip.SetSuperTip(toadLabelTableColumns, null);
      //
      // panelControlMoveButtons
      //
      panelControlMoveButtons.BorderStyle = BorderStyles.NoBorder;
      panelControlMoveButtons.Controls.Add(simpleButtonRemoveAll);
      panelControlMoveButtons.Controls.Add(simpleButtonAddAll);
      panelControlMoveButtons.Controls.Add(simpleButtonRemove);
      panelControlMoveButtons.Controls.Add(simpleButtonAdd);
      resources.ApplyResources(panelControlMoveButtons, "panelControlMoveButtons");
      helpTopicProvider.SetHelpFile(panelControlMoveButtons, "");
      helpTopicProvider.SetHelpTopic(panelControlMoveButtons, "");
      panelControlMoveButtons.Name = "panelControlMoveButtons";
      toolTip.SetSuperTip(panelControlMoveButtons, null);
      //
      // simpleButtonRemoveAll
      //
      resources.ApplyResources(simpleButtonRemoveAll, "simpleButtonRemoveAll");
      globalImageListManager.SetGlobalImageList(simpleButtonRemoveAll, (StringCollection)resources.GetObject("simpleButtonRemoveAll.GlobalImageList"));
      helpTopicProvider.SetHelpFile(simpleButtonRemoveAll, "");
      helpTopicProvider.SetHelpTopic(simpleButtonRemoveAll, "");
      simpleButtonRemoveAll.ImageLocation = ImageLocation.MiddleCenter;
      simpleButtonRemoveAll.ImageIndex = 373;
      simpleButtonRemoveAll.Name = "simpleButtonRemoveAll";
      simpleButtonRemoveAll.ToolTipController = toolTip;
      simpleButtonRemoveAll.Click += new System.EventHandler(moveButtont_Click);
      //
      // simpleButtonAddAll
      //
      resources.ApplyResources(simpleButtonAddAll, "simpleButtonAddAll");
      globalImageListManager.SetGlobalImageList(simpleButtonAddAll, (StringCollection)resources.GetObject("simpleButtonAddAll.GlobalImageList"));
      helpTopicProvider.SetHelpFile(simpleButtonAddAll, "");
      helpTopicProvider.SetHelpTopic(simpleButtonAddAll, "");
      simpleButtonAddAll.ImageLocation = ImageLocation.MiddleCenter;
      simpleButtonAddAll.ImageIndex = 375;
      simpleButtonAddAll.Name = "simpleButtonAddAll";
      simpleButtonAddAll.ToolTipController = toolTip;
      simpleButtonAddAll.Click += new System.EventHandler(moveButtont_Click);
      //
      // simpleButtonRemove
      //
      resources.ApplyResources(simpleButtonRemove, "simpleButtonRemove");
      globalImageListManager.SetGlobalImageList(simpleButtonRemove, (StringCollection)resources.GetObject("simpleButtonRemove.GlobalImageList"));
      helpTopicProvider.SetHelpFile(simpleButtonRemove, "");
      helpTopicProvider.SetHelpTopic(simpleButtonRemove, "");
      simpleButtonRemove.ImageLocation = ImageLocation.MiddleCenter;
      simpleButtonRemove.ImageIndex = 379;
      simpleButtonRemove.Name = "simpleButtonRemove";
      simpleButtonRemove.ToolTipController = toolTip;
      simpleButtonRemove.Click += new System.EventHandler(moveButtont_Click);
      //
      // simpleButtonAdd
      //
      resources.ApplyResources(simpleButtonAdd, "simpleButtonAdd");
      globalImageListManager.SetGlobalImageList(simpleButtonAdd, (StringCollection)resources.GetObject("simpleButtonAdd.GlobalImageList"));
      helpTopicProvider.SetHelpFile(simpleButtonAdd, "");
      helpTopicProvider.SetHelpTopic(simpleButtonAdd, "");
      simpleButtonAdd.ImageLocation = ImageLocation.MiddleCenter;
      simpleButtonAdd.ImageIndex = 374;
      simpleButtonAdd.Name = "simpleButtonAdd";
      simpleButtonAdd.ToolTipController = toolTip;
      simpleButtonAdd.Click += new System.EventHandler(moveButtont_Click);
      //
      // panelControlRight
      //
      panelControlRight.BorderStyle = BorderStyles.NoBorder;
      panelControlRight.Controls.Add(gridControlSelectedColumns);
      panelControlRight.Controls.Add(toadLabelIndexColumns);
      panelControlRight.Controls.Add(panelControlPositionButtons);
      resources.ApplyResources(panelControlRight, "panelControlRight");
      helpTopicProvider.SetHelpFile(panelControlRight, "");
      helpTopicProvider.SetHelpTopic(panelControlRight, "");
      panelControlRight.Name = "panelControlRight";
      toolTip.SetSuperTip(panelControlRight, null);
      //
      // gridControlSelectedColumns
      //
      gridControlSelectedColumns.AllowDrop = true;
      resources.ApplyResources(gridControlSelectedColumns, "gridControlSelectedColumns");
      gridControlSelectedColumns.EmbeddedNavigator.Name = "";
      helpTopicProvider.SetHelpFile(gridControlSelectedColumns, "");
      helpTopicProvider.SetHelpTopic(gridControlSelectedColumns, "");
      gridControlSelectedColumns.MainView = gridViewSelectedColumns;
      gridControlSelectedColumns.Name = "gridControlSelectedColumns";
      gridControlSelectedColumns.RepositoryItems.AddRange(new RepositoryItem[] { repositoryItemRadioGroupColumnSort, repositoryItemCheckEditDescending });
      gridControlSelectedColumns.ViewCollection.AddRange(new BaseView[] { gridViewSelectedColumns });
      gridControlSelectedColumns.DragDrop += new DragEventHandler(gridControl_DragDrop);
      gridControlSelectedColumns.DoubleClick += new System.EventHandler(gridControl_DoubleClick);
      gridControlSelectedColumns.MouseMove += new MouseEventHandler(gridContro_MouseMove);
      gridControlSelectedColumns.MouseDown += new MouseEventHandler(gridControl_MouseDown);
      gridControlSelectedColumns.DragOver += new DragEventHandler(gridControl_DragOver);
      //
      // gridViewSelectedColumns
      //
      gridViewSelectedColumns.Columns.AddRange(new GridColumn[] { gridColumnIndexColumnName, gridColumnIndexColumnDatatype, gridColumnIndexColumnOrder });
      gridViewSelectedColumns.GridControl = gridControlSelectedColumns;
      gridViewSelectedColumns.Name = "gridViewSelectedColumns";
      gridViewSelectedColumns.OptionsCustomization.AllowColumnMoving = false;
      gridViewSelectedColumns.OptionsCustomization.AllowFilter = false;
      gridViewSelectedColumns.OptionsCustomization.AllowGroup = false;
      gridViewSelectedColumns.OptionsCustomization.AllowRowSizing = true;
      gridViewSelectedColumns.OptionsCustomization.AllowSort = false;
      gridViewSelectedColumns.OptionsNavigation.UseTabKey = false;
      gridViewSelectedColumns.OptionsView.ShowGroupPanel = false;
      gridViewSelectedColumns.OptionsView.ShowIndicator = false;
      gridViewSelectedColumns.FocusedRowChanged += new FocusedRowChangedEventHandler(gridView_FocusedRowChanged);
      gridViewSelectedColumns.GotFocus += new System.EventHandler(gridViewSelectedColumns_GotFocus);
      //
      // gridColumnIndexColumnName
      //
      resources.ApplyResources(gridColumnIndexColumnName, "gridColumnIndexColumnName");
      gridColumnIndexColumnName.FieldName = "Name";
      gridColumnIndexColumnName.Name = "gridColumnIndexColumnName";
      gridColumnIndexColumnName.OptionsColumn.AllowEdit = false;
      gridColumnIndexColumnName.OptionsColumn.AllowFocus = false;
      gridColumnIndexColumnName.OptionsColumn.ReadOnly = true;
      //
      // gridColumnIndexColumnDatatype
      //
      resources.ApplyResources(gridColumnIndexColumnDatatype, "gridColumnIndexColumnDatatype");
      gridColumnIndexColumnDatatype.FieldName = "Datatype";
      gridColumnIndexColumnDatatype.Name = "gridColumnIndexColumnDatatype";
      gridColumnIndexColumnDatatype.OptionsColumn.AllowEdit = false;
      gridColumnIndexColumnDatatype.OptionsColumn.AllowFocus = false;
      gridColumnIndexColumnDatatype.OptionsColumn.ReadOnly = true;
      //
      // gridColumnIndexColumnOrder
      //
      resources.ApplyResources(gridColumnIndexColumnOrder, "gridColumnIndexColumnOrder");
      gridColumnIndexColumnOrder.ColumnEdit = repositoryItemCheckEditDescending;
      gridColumnIndexColumnOrder.FieldName = "DescendingInIndex";
      gridColumnIndexColumnOrder.Name = "gridColumnIndexColumnOrder";
      //
      // repositoryItemCheckEditDescending
      //
      resources.ApplyResources(repositoryItemCheckEditDescending, "repositoryItemCheckEditDescending");
      repositoryItemCheckEditDescending.BorderStyle = BorderStyles.Default;
      repositoryItemCheckEditDescending.Name = "repositoryItemCheckEditDescending";
      repositoryItemCheckEditDescending.NullStyle = StyleIndeterminate.Grayed;
      //
      // repositoryItemRadioGroupColumnSort
      //
      repositoryItemRadioGroupColumnSort.Items.AddRange(new RadioGroupItem[] {
        new RadioGroupItem(true, "Ascending"),
        new RadioGroupItem(false, "Descending")});
      repositoryItemRadioGroupColumnSort.Name = "repositoryItemRadioGroupColumnSort";
      //
      // toadLabelIndexColumns
      //
      resources.ApplyResources(toadLabelIndexColumns, "toadLabelIndexColumns");
      helpTopicProvider.SetHelpFile(toadLabelIndexColumns, "");
      helpTopicProvider.SetHelpTopic(toadLabelIndexColumns, "");
      toadLabelIndexColumns.Name = "toadLabelIndexColumns";
      toolTip.SetSuperTip(toadLabelIndexColumns, null);
      //
      // panelControlPositionButtons
      //
      panelControlPositionButtons.BorderStyle = BorderStyles.NoBorder;
      panelControlPositionButtons.Controls.Add(simpleButtonMoveDown);
      panelControlPositionButtons.Controls.Add(simpleButtonMoveUp);
      resources.ApplyResources(panelControlPositionButtons, "panelControlPositionButtons");
      helpTopicProvider.SetHelpFile(panelControlPositionButtons, "");
      helpTopicProvider.SetHelpTopic(panelControlPositionButtons, "");
      panelControlPositionButtons.Name = "panelControlPositionButtons";
      toolTip.SetSuperTip(panelControlPositionButtons, null);
      //
      // simpleButtonMoveDown
      //
      resources.ApplyResources(simpleButtonMoveDown, "simpleButtonMoveDown");
      globalImageListManager.SetGlobalImageList(simpleButtonMoveDown, (StringCollection)resources.GetObject("simpleButtonMoveDown.GlobalImageList"));
      helpTopicProvider.SetHelpFile(simpleButtonMoveDown, "");
      helpTopicProvider.SetHelpTopic(simpleButtonMoveDown, "");
      simpleButtonMoveDown.ImageLocation = ImageLocation.MiddleCenter;
      simpleButtonMoveDown.ImageIndex = 376;
      simpleButtonMoveDown.Name = "simpleButtonMoveDown";
      simpleButtonMoveDown.ToolTipController = toolTip;
      simpleButtonMoveDown.Click += new System.EventHandler(moveButtont_Click);
      //
      // simpleButtonMoveUp
      //
      resources.ApplyResources(simpleButtonMoveUp, "simpleButtonMoveUp");
      globalImageListManager.SetGlobalImageList(simpleButtonMoveUp, (StringCollection)resources.GetObject("simpleButtonMoveUp.GlobalImageList"));
      helpTopicProvider.SetHelpFile(simpleButtonMoveUp, "");
      helpTopicProvider.SetHelpTopic(simpleButtonMoveUp, "");
      simpleButtonMoveUp.ImageLocation = ImageLocation.MiddleCenter;
      simpleButtonMoveUp.ImageIndex = 377;
      simpleButtonMoveUp.Name = "simpleButtonMoveUp";
      simpleButtonMoveUp.ToolTipController = toolTip;
      simpleButtonMoveUp.Click += new System.EventHandler(moveButtont_Click);
      //
      // barManager
      //
      barManager.DockControls.Add(barDockControlTop);
      barManager.DockControls.Add(barDockControlBottom);
      barManager.DockControls.Add(barDockControlLeft);
      barManager.DockControls.Add(barDockControlRight);
      barManager.Form = this;
      globalImageListManager.SetGlobalImageList(barManager, (StringCollection)resources.GetObject("barManager.GlobalImageList"));
      barManager.Items.AddRange(new BarItem[] {
        barButtonItemAddFunction,
        barButtonItemAdd,
        barButtonItemRemove,
        barButtonItemAddAll,
        barButtonItemRemoveAll,
        barButtonItemMoveUp,
        barButtonItemMoveDown,
        barButtonItemTableColumns,
        barButtonItemIndexColumns});
      barManager.MaxItemId = 10;
      //
      // barDockControls
      //
      helpTopicProvider.SetHelpFile(barDockControlTop, "");
      helpTopicProvider.SetHelpTopic(barDockControlTop, "");
      toolTip.SetSuperTip(barDockControlTop, null);
      helpTopicProvider.SetHelpFile(barDockControlBottom, "");
      helpTopicProvider.SetHelpTopic(barDockControlBottom, "");
      toolTip.SetSuperTip(barDockControlBottom, null);
      helpTopicProvider.SetHelpFile(barDockControlLeft, "");
      helpTopicProvider.SetHelpTopic(barDockControlLeft, "");
      toolTip.SetSuperTip(barDockControlLeft, null);
      helpTopicProvider.SetHelpFile(barDockControlRight, "");
      helpTopicProvider.SetHelpTopic(barDockControlRight, "");
      toolTip.SetSuperTip(barDockControlRight, null);
      //
      // barButtonItemAddFunction
      //
      barButtonItemAddFunction.Id = 9;
      barButtonItemAddFunction.Name = "barButtonItemAddFunction";
      //
      // barButtonItemAdd
      //
      resources.ApplyResources(barButtonItemAdd, "barButtonItemAdd");
      barButtonItemAdd.Id = 1;
      barButtonItemAdd.ImageIndex = 374;
      barButtonItemAdd.ItemShortcut = new BarShortcut(Keys.Control | Keys.Right);
      barButtonItemAdd.Name = "barButtonItemAdd";
      barButtonItemAdd.ItemClick += new ItemClickEventHandler(barButtonItemAdd_ItemClick);
      //
      // barButtonItemRemove
      //
      resources.ApplyResources(barButtonItemRemove, "barButtonItemRemove");
      barButtonItemRemove.Id = 2;
      barButtonItemRemove.ImageIndex = 379;
      barButtonItemRemove.ItemShortcut = new BarShortcut(Keys.Control | Keys.Left);
      barButtonItemRemove.Name = "barButtonItemRemove";
      barButtonItemRemove.ItemClick += new ItemClickEventHandler(barButtonItemRemove_ItemClick);
      //
      // barButtonItemAddAll
      //
      resources.ApplyResources(barButtonItemAddAll, "barButtonItemAddAll");
      barButtonItemAddAll.Id = 3;
      barButtonItemAddAll.ImageIndex = 375;
      barButtonItemAddAll.ItemShortcut = new BarShortcut(Keys.Control | Keys.Shift | Keys.Right);
      barButtonItemAddAll.Name = "barButtonItemAddAll";
      barButtonItemAddAll.ItemClick += new ItemClickEventHandler(barButtonItemAddAll_ItemClick);
      //
      // barButtonItemRemoveAll
      //
      resources.ApplyResources(barButtonItemRemoveAll, "barButtonItemRemoveAll");
      barButtonItemRemoveAll.Id = 4;
      barButtonItemRemoveAll.ImageIndex = 373;
      barButtonItemRemoveAll.ItemShortcut = new BarShortcut(Keys.Control | Keys.Shift | Keys.Left);
      barButtonItemRemoveAll.Name = "barButtonItemRemoveAll";
      barButtonItemRemoveAll.ItemClick += new ItemClickEventHandler(barButtonItemRemoveAll_ItemClick);
      //
      // barButtonItemMoveUp
      //
      resources.ApplyResources(barButtonItemMoveUp, "barButtonItemMoveUp");
      barButtonItemMoveUp.Id = 5;
      barButtonItemMoveUp.ImageIndex = 377;
      barButtonItemMoveUp.ItemShortcut = new BarShortcut(Keys.Control | Keys.Up);
      barButtonItemMoveUp.Name = "barButtonItemMoveUp";
      barButtonItemMoveUp.ItemClick += new ItemClickEventHandler(barButtonItemMoveUp_ItemClick);
      //
      // barButtonItemMoveDown
      //
      resources.ApplyResources(barButtonItemMoveDown, "barButtonItemMoveDown");
      barButtonItemMoveDown.Id = 6;
      barButtonItemMoveDown.ImageIndex = 376;
      barButtonItemMoveDown.ItemShortcut = new BarShortcut(Keys.Control | Keys.Down);
      barButtonItemMoveDown.Name = "barButtonItemMoveDown";
      barButtonItemMoveDown.ItemClick += new ItemClickEventHandler(barButtonItemMoveDown_ItemClick);
      //
      // barButtonItemTableColumns
      //
      resources.ApplyResources(barButtonItemTableColumns, "barButtonItemTableColumns");
      barButtonItemTableColumns.Id = 7;
      barButtonItemTableColumns.ItemShortcut = new BarShortcut(Keys.Alt | Keys.T);
      barButtonItemTableColumns.Name = "barButtonItemTableColumns";
      barButtonItemTableColumns.ItemClick += new ItemClickEventHandler(barButtonItemTableColumns_ItemClick);
      //
      // barButtonItemIndexColumns
      //
      resources.ApplyResources(barButtonItemIndexColumns, "barButtonItemIndexColumns");
      barButtonItemIndexColumns.Id = 8;
      barButtonItemIndexColumns.ItemShortcut = new BarShortcut(Keys.Alt | Keys.I);
      barButtonItemIndexColumns.Name = "barButtonItemIndexColumns";
      barButtonItemIndexColumns.ItemClick += new ItemClickEventHandler(barButtonItemIndexColumns_ItemClick);
      //
      // popupMenu
      //
      popupMenu.Manager = barManager;
      popupMenu.Name = "popupMenu";
      //
      // IndexColumnControl
      //
      resources.ApplyResources(this, "$this");
      AutoScaleMode = AutoScaleMode.Font;
      Controls.Add(panelControlRight);
      Controls.Add(panelControlLeft);
      Controls.Add(barDockControlLeft);
      Controls.Add(barDockControlRight);
      Controls.Add(barDockControlBottom);
      Controls.Add(barDockControlTop);
      helpTopicProvider.SetHelpFile(this, "");
      helpTopicProvider.SetHelpTopic(this, "");
      Name = "IndexColumnControl";
      toolTip.SetSuperTip(this, null);
      Enter += new System.EventHandler(IndexColumnEnrolmentControl_Enter);
      Resize += new System.EventHandler(IndexColumnEnrolmentControl_Resize);
      ((ISupportInitialize)panelControlLeft).EndInit();
      panelControlLeft.ResumeLayout(false);
      ((ISupportInitialize)gridControlUnselectedColumns).EndInit();
      ((ISupportInitialize)gridViewUnselectedColumns).EndInit();
      ((ISupportInitialize)panelControlMoveButtons).EndInit();
      panelControlMoveButtons.ResumeLayout(false);
      ((ISupportInitialize)panelControlRight).EndInit();
      panelControlRight.ResumeLayout(false);
      ((ISupportInitialize)gridControlSelectedColumns).EndInit();
      ((ISupportInitialize)gridViewSelectedColumns).EndInit();
      ((ISupportInitialize)repositoryItemCheckEditDescending).EndInit();
      ((ISupportInitialize)repositoryItemRadioGroupColumnSort).EndInit();
      ((ISupportInitialize)panelControlPositionButtons).EndInit();
      panelControlPositionButtons.ResumeLayout(false);
      ((ISupportInitialize)barManager).EndInit();
      ((ISupportInitialize)popupMenu).EndInit();
      ResumeLayout(false);
    }
  }
}
