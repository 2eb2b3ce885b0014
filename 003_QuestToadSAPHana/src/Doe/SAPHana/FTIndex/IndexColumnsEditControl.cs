/*
 * Builds a two-grid picker for choosing the columns of an index. The left grid lists the
 * "Original" columns and the right grid lists the "Selected" ones. ActivateControl must run first:
 * it stores the index properties, loads their column list, and builds the two template views used
 * by LoadObjectColumnsList. The add and remove buttons call SelectIndexColumn or
 * UnselectedIndexColumn on the shared IndexColumns for each chosen row. They then refresh both
 * grids and recompute which buttons are enabled. GetScript turns the same properties object into a
 * create-index statement.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Quest.Toad.Db;
using Quest.Toad.Grid;
using Quest.Toad.Settings;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.SAPHana.Doe.Base.Control;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.SAPHana.Util;
using Quest.Toad.SAPHana.Util.Index;

namespace Quest.Toad.SAPHana.Doe.SAPHana.FTIndex
{
    /// <summary>
    /// All state lives in _indexProperties.IndexColumns; the grids only display its Original and
    /// Selected lists, so every move goes through that object followed by a RefreshDataSource on
    /// both grids.
    /// </summary>
    public class IndexColumnsEditControl : Quest.Toad.Controls.BaseUserControl
    {
          #region Public
        /// <summary>
        /// supplied with a valid object
        /// </summary>
        public IndexProperties IndexProperties => (IndexProperties)_indexProperties;

         /// <summary>
        /// Constructor
        /// </summary>
        public IndexColumnsEditControl()
        {
            // Creates the layout, both grids and both buttons, and wires the button Click events;
            // the grids have no columns or data until ActivateControl runs.
            InitializeComponent();
        }

        /// <summary>
        /// Reloads the column list for a new transaction context and rebinds only the left grid;
        /// the right grid keeps its data source and only has its view re-synchronised.
        /// </summary>
        public void LoadObjectColumnsList(ITrl trl)
        {
            if(_indexProperties != null)
            {
                 _indexProperties.Trl = trl;
                 // Passing trl both to the properties object and to the loader keeps later calls,
                 // such as GetScript, on the same connection context.
                 _indexProperties.IndexColumns.LoadIndexColumnsList(trl);                
            }

            //Prevent generation of an error message, e.g. when switching connection to a connection w/o open database
            gridLeft.DataSource = null;
            if(_indexProperties != null)
            {
                // Binds a fresh Original list after the null assignment, so the grid re-reads it
                // even if the loader changed the list in place.
                gridLeft.DataSource = _indexProperties.IndexColumns.GetColumnsList(EnumIndexColumnType.Original);
            }
            // Reapplies the template views built in InitializeGrid; these are null until
            // ActivateControl has run.
            gridLeft.GridControl.MainView.SynchronizeData(_origViewLeft); 
            gridRight.GridControl.MainView.SynchronizeData(_origViewRight);

            // Button states depend on the right grid's row count, which may have changed after the
            // reload.
            RefreshButtonStatuses();
        }

        /// <summary>
        /// Entry point that must precede every other public call: it stores the arguments and loads
        /// the columns before any grid is bound, because InitializeGrid reads _indexProperties.
        /// </summary>
        public void ActivateControl(ITrl trl, EnumIndexColumnType indexColumnType, IIndexProperties indexProperties)
        {
            InitializeMembers(trl, indexColumnType, indexProperties);
            // Argument 1 builds the right grid (Selected list) and argument 2 builds the left grid
            // (Original list).
            InitializeGrid(1);
            InitializeGrid(2);

        }

        public string GetScript(ITrl trl)        
        {
            // Batch is switched off before the script is requested; the connection comes from trl
            // rather than from the stored properties.
            SAPHanaSqlBuilder builder = new SAPHanaSqlBuilder(trl.Connection)
            {
                Batch = false
            };
                // The cast throws InvalidCastException if the stored IIndexProperties is not an
                // IndexProperties.
                string script = builder.GetCreateIndexScript((IndexProperties)_indexProperties);
            return script;
        }

        #endregion

        #region Private
        /// <summary>
        /// Shared model for both grids; it is null until ActivateControl, which
        /// LoadObjectColumnsList checks for.
        /// </summary>
        private IIndexProperties _indexProperties;        
        /// <summary>
        /// Template views that hold the five column definitions; SynchronizeData is called with
        /// them whenever a grid is rebound.
        /// </summary>
        private GridView _origViewLeft;
        private GridView _origViewRight;
        /// <summary>
        /// Used only by SetRowFocus to count the rows of the right grid.
        /// </summary>
        private EnumIndexColumnType _indexColumnType;
        /// <summary>
        /// Hint position checked on mouse move; the handler does nothing while this is null.
        /// </summary>
        private GridHitInfo currentHitInfo;                            
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup;
        private Quest.Toad.SAPHana.Doe.Base.Control.BaseGridControl gridRight;
        private Quest.Toad.SAPHana.Doe.Base.Control.BaseGridControl gridLeft;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemGridLeft;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemGridRight;
        private DevExpress.XtraEditors.LabelControl lblRightGridHeader;
        private DevExpress.XtraEditors.LabelControl lblLeftGridHeader;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemHeaderLeft;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemHeaderRight;
        private DevExpress.XtraEditors.SimpleButton simpleButtonRemove;
        private DevExpress.XtraEditors.SimpleButton simpleButtonAdd;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItemUp;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItemDown;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemButtonRight;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemButtonLeft;
        

        private void InitializeMembers(ITrl trl, EnumIndexColumnType indexColumnType, IIndexProperties indexProperties)
        {
            _indexColumnType = indexColumnType;
            _indexProperties = indexProperties;
            // Loading here, before InitializeGrid, is what gives the grids non-empty lists to
            // bind.
            _indexProperties.IndexColumns.LoadIndexColumnsList(trl);
        }

        /// <summary>
        /// Builds a five-column template view, binds the matching list and applies shared visual
        /// settings; number 1 means the right grid and any other value means the left grid.
        /// </summary>
        private void InitializeGrid(int number)
        {
            GridView originalView;
            BaseGridControl baseGridControl;
            if (number == 1)
            {
                originalView = _origViewRight = new GridView();
                baseGridControl = gridRight;
            }
            else
            {
                originalView = _origViewLeft = new GridView();
                baseGridControl = gridLeft;
            }

            GridView view = (GridView)baseGridControl.GridControl.MainView;            
            // Later steps address the columns by position 0 to 4, so this order must match the
            // assignments below.
            originalView.Columns.AddRange(new[] { new GridColumn { }, new GridColumn(), new GridColumn(), new GridColumn(), new GridColumn() });

            GridColumn gridColumn = originalView.Columns[0];
            gridColumn.FieldName = "";
            gridColumn.Caption = "";
            gridColumn.Name = "ColumnTypeValidating";            
            gridColumn.Width = 20;
            // The unnamed marker column gets visible index 0 on the left and -1 on the right, but
            // it is hidden on both.
            gridColumn.VisibleIndex = number == 1? -1: 0;            
            gridColumn.Visible = false;
            SetColumnOptions(gridColumn, true);

            // Name and Data Type are the only columns left visible, and both are read-only, so the
            // grid cannot edit them.
            gridColumn = originalView.Columns[1];//Column name
            gridColumn.FieldName = "ColumnName";
            gridColumn.Caption = Global.GetString("Name");
            gridColumn.ColumnEdit = new RepositoryItemTextEdit();
            gridColumn.VisibleIndex = 1;
            SetColumnOptions(gridColumn, true);
            if (number == 2)
            {
                gridColumn.OptionsColumn.AllowSort = DefaultBoolean.True;
            }

            gridColumn = originalView.Columns[2];//Column DataType 
            gridColumn.FieldName = "DataType";
            gridColumn.Caption = Global.GetString("Data Type");
            gridColumn.ColumnEdit = new RepositoryItemTextEdit();
            gridColumn.VisibleIndex = 2;
            SetColumnOptions(gridColumn, true);
            if (number == 2)
            {
                gridColumn.OptionsColumn.AllowSort = DefaultBoolean.True;
            }

            // Sort Order is the only column built as editable, yet it is hidden.
            gridColumn = originalView.Columns[3];//Column sort order
            gridColumn.FieldName = "ColumnSortDirString";
            gridColumn.Caption = Global.GetString("Sort Order");            
            gridColumn.VisibleIndex = 3;
            SetColumnOptions(gridColumn, false);
            gridColumn.Visible = false;

            // Not Null uses a check editor but is hidden and read-only.
            gridColumn = originalView.Columns[4];
            gridColumn.FieldName = "NotNull";
            gridColumn.Caption = Global.GetString("Not Null");            
            gridColumn.ColumnEdit = new RepositoryItemCheckEdit();
            gridColumn.VisibleIndex = 4;
            SetColumnOptions(gridColumn, true);
            gridColumn.Visible = false;
            
            // Binding happens after the template is complete, so SynchronizeData sees all five
            // columns.
            if(number == 2)
            {
                baseGridControl.DataSource = _indexProperties.IndexColumns.GetColumnsList(EnumIndexColumnType.Original);
                view.SynchronizeData(originalView);
            }
            else if (number == 1)
            {
                baseGridControl.DataSource = _indexProperties.IndexColumns.GetColumnsList(EnumIndexColumnType.Selected);
                view.SynchronizeData(originalView);                
            }
            // Only the left grid gets a tooltip controller and the mouse-move handler, so both
            // handlers read gridLeft directly.
            if (number != 1)
            {
                baseGridControl.GridControl.ToolTipController = new ToolTipController();
                baseGridControl.GridControl.ToolTipController.GetActiveObjectInfo += ToolTipController_GetActiveObjectInfo;
                baseGridControl.GridControl.MouseMove += GridControlOnMouseMove;
            }
            SetGridVisualSettings(ref baseGridControl);
        }

        /// <summary>
        /// readOnly sets ReadOnly and its inverse AllowEdit together; every column also loses
        /// filtering, grouping and merging but keeps sorting and resizing.
        /// </summary>
        private static void SetColumnOptions(GridColumn gc, bool readOnly)
        {
            gc.OptionsColumn.ReadOnly = readOnly;
            gc.OptionsColumn.AllowEdit = !readOnly;
            gc.OptionsColumn.AllowSize = true;

            gc.OptionsFilter.AllowAutoFilter = false;
            gc.OptionsFilter.AllowFilter = false;

            gc.OptionsColumn.AllowGroup = DefaultBoolean.False;
            gc.OptionsColumn.AllowMerge = DefaultBoolean.False;
            gc.OptionsColumn.AllowSort = DefaultBoolean.True;
        }        
        
        /// <summary>
        /// Turns off grouping, footers, the navigator and column menus, and leaves the view
        /// editable with single-row selection.
        /// </summary>
        private static void SetGridVisualSettings(ref BaseGridControl gridControl)
        {
            GridView view = (GridView)gridControl.GridControl.MainView;            
            gridControl.AllowGroup = SettingOverride.False;
            gridControl.AllowCardView = false;
            gridControl.AllowFooter = SettingOverride.False;
            gridControl.ShowNavigatorPanel = SettingOverride.False;
            gridControl.Editable = true;

            view.OptionsMenu.EnableColumnMenu = false;
            view.OptionsMenu.EnableFooterMenu = false;
            view.OptionsMenu.EnableGroupPanelMenu = false;
            view.OptionsBehavior.AutoSelectAllInEditor = true;
            view.FocusRectStyle = DrawFocusRectStyle.None;
            view.OptionsView.ShowHorizontalLines = DefaultBoolean.True;
            view.OptionsView.ShowVerticalLines = DefaultBoolean.True;
            view.OptionsView.ShowIndicator = false;
            view.OptionsCustomization.AllowFilter = false;
            view.OptionsSelection.EnableAppearanceFocusedCell = false;
            view.OptionsSelection.MultiSelect = false;
            view.OptionsNavigation.UseTabKey = true;
            view.OptionsCustomization.AllowColumnMoving = false;
            view.OptionsCustomization.AllowColumnResizing = true;
            view.OptionsCustomization.AllowSort = false;
            view.OptionsBehavior.Editable = true;
            view.OptionsCustomization.AllowSort = true;
            // MultiSelect was set to false above, so GetSelectedRows returns at most the one
            // selected row.
            view.OptionsSelection.MultiSelectMode = GridMultiSelectMode.RowSelect;
        }

        /// <summary>
        /// Returns the selected row handles, or the focused handle when nothing is selected; that
        /// handle may be negative, so callers skip values below 0.
        /// </summary>
        private int[] GetFocusedRows(BaseGridControl gridControl)
        {
            GridView gridView = (gridControl.GridControl.MainView as GridView);
            int[] focusedRows = gridView.GetSelectedRows();
            if (focusedRows.Length == 0)
            {
                focusedRows = new int[] { gridView.FocusedRowHandle };
            }
            return focusedRows;
        }

        private void RefreshGrid(BaseGridControl gridControl)
        {
            gridControl.GridControl.RefreshDataSource();
        }

        /// <summary>
        /// Add is enabled unless the right grid has exactly one row, and Remove is enabled whenever
        /// it has any row: with 0 rows only Add is on, and with 1 row only Remove is on.
        /// </summary>
        private void RefreshButtonStatuses()
        {
            simpleButtonAdd.Enabled = !(gridRight.GridView.RowCount == 1);
            simpleButtonRemove.Enabled = gridRight.GridView.RowCount > 0;
        }

        /// <summary>
        /// Both grids must be refreshed after each move because one call changes both lists.
        /// </summary>
        private void RefreshAllGrids()
        {
            RefreshGrid(gridLeft);
            RefreshGrid(gridRight);
            RefreshButtonStatuses();
        }

        /// <summary>
        /// Clamps the handle into 0 to count-1 before focusing and selecting it; the count is taken
        /// from the model, not the view. With 5 rows, 7 becomes 4 and -3 becomes 0, and with 0 rows
        /// nothing is focused.
        /// </summary>
        private void SetRowFocus(int rowHandle, BaseGridControl gridControl)
        {
            GridView gridView = (GridView)gridControl.GridControl.MainView;
            // The left grid counts the Original list; any other grid counts
            // IndexColumns.Count(_indexColumnType).
            int maxGridRows = gridControl == gridLeft ? _indexProperties.IndexColumns.GetColumnsList(EnumIndexColumnType.Original).Count : _indexProperties.IndexColumns.Count(_indexColumnType);

            if (maxGridRows > 0)
            {
                if (rowHandle > maxGridRows - 1)
                {
                    rowHandle = maxGridRows - 1;
                }
                else if (rowHandle < 0)
                {
                    rowHandle = 0;
                }
                gridView.FocusedRowHandle = rowHandle;
                gridView.SelectRow(rowHandle);
            }
        }

        /// <summary>
        /// Moves the chosen left rows into the selection by column name, then refocuses the left
        /// grid near the last moved row.
        /// </summary>
        private void AddIndexColumn()
        {
            GridView gridView = (GridView)gridLeft.GridControl.MainView;
            int[] rows = GetFocusedRows(gridLeft);

            // Adding requires rows on the left and is blocked when the right grid holds exactly
            // one row, which matches the Add button's enabled state.
            if (rows.Length >= 0 && gridView.RowCount > 0 && gridRight.GridView.RowCount != 1)
            {
                foreach (int row in rows)
                {
                    // A negative handle or a row that is not IndexColumnProperties is skipped
                    // silently.
                    if (row > -1 && gridView.GetRow(row) is IndexColumnProperties indexColumnProperties)
                    {
                        _indexProperties.IndexColumns.SelectIndexColumn(indexColumnProperties.ColumnName);
                    }
                }
                RefreshAllGrids();
                // Focus goes to the last handle in the array, or 0 if it was not positive; for
                // example, after moving row 4 it targets 4, and SetRowFocus lowers it if the list
                // became shorter.
                SetRowFocus(rows[rows.Length -1] > 0 ? rows[rows.Length - 1]:0, gridLeft);
            }
        }

        /// <summary>
        /// Mirrors AddIndexColumn for the right grid, but has no row-count precondition and does
        /// not refocus a row afterwards.
        /// </summary>
        private void RemoveIndexColumn()
        {
            GridView gridView = (GridView)gridRight.GridControl.MainView;
            int[] rows = GetFocusedRows(gridRight);
            if (rows.Length >= 0)
            {
                foreach (int row in rows)
                {
                    if (row > -1)
                    {
                        if (gridView.GetRow(row) is IndexColumnProperties ici)
                        {
                            // The column is identified by ColumnName, so two rows with the same
                            // name map to the same entry.
                            _indexProperties.IndexColumns.UnselectedIndexColumn(ici.ColumnName);
                        }
                    }
                }
                RefreshAllGrids();
            }
        }

        /// <summary>
        /// Computes the left-grid cell under the pointer and reads its row only when the pointer is
        /// over a valid row in the column at visible index 0.
        /// </summary>
        private void ToolTipController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            GridHitInfo hitInfo = (GridHitInfo)gridLeft.GridView.CalcHitInfo(e.ControlMousePosition);
            if (hitInfo != null && hitInfo.IsValid && hitInfo.Column != null && hitInfo.Column.VisibleIndex == 0 && hitInfo.RowHandle != -1)
            {
                IndexColumnProperties icp = (IndexColumnProperties)gridLeft.GridView.GetRow(hitInfo.RowHandle); 
            }
        }

        /// <summary>
        /// Hides the left grid's hint once the pointer leaves the stored cell, either by changing
        /// column or row, and clears the stored position so later moves return early.
        /// </summary>
        private void GridControlOnMouseMove(object sender, MouseEventArgs mouseEventArgs)
        {
            if( currentHitInfo == null)
            {
                return;
            }
            GridHitInfo hitInfo = (GridHitInfo)gridLeft.GridView.CalcHitInfo(mouseEventArgs.Location);
            if (hitInfo.Column != currentHitInfo.Column || hitInfo.RowHandle!= currentHitInfo.RowHandle)
            {
                gridLeft.GridControl.ToolTipController.HideHint();
                currentHitInfo = null;
            }
        }

        /// <summary>
        /// Handler for the "&gt;&gt;" button.
        /// </summary>
        private void OnButtonAddIndexColumnClick(object sender, EventArgs e)
        {
            AddIndexColumn();
        }

        /// <summary>
        /// Handler for the "&lt;&lt;" button.
        /// </summary>
        private void OnButtonRemoveIndexColumnClick(object sender, EventArgs e)
        {
            RemoveIndexColumn();
        }
        #endregion

        #region Disposing.

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes components only during explicit disposal; the base class call runs in both
            // cases.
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
            this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.simpleButtonRemove = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonAdd = new DevExpress.XtraEditors.SimpleButton();
            this.lblRightGridHeader = new DevExpress.XtraEditors.LabelControl();
            this.lblLeftGridHeader = new DevExpress.XtraEditors.LabelControl();
            this.gridRight = new Quest.Toad.SAPHana.Doe.Base.Control.BaseGridControl();
            this.gridLeft = new Quest.Toad.SAPHana.Doe.Base.Control.BaseGridControl();
            this.layoutControlGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemGridLeft = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemGridRight = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemHeaderLeft = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemHeaderRight = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItemUp = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItemDown = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItemButtonRight = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemButtonLeft = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemGridLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemGridRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemHeaderLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemHeaderRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItemUp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItemDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemButtonRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemButtonLeft)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl
            // 
            this.layoutControl.Controls.Add(this.simpleButtonRemove);
            this.layoutControl.Controls.Add(this.simpleButtonAdd);
            this.layoutControl.Controls.Add(this.lblRightGridHeader);
            this.layoutControl.Controls.Add(this.lblLeftGridHeader);
            this.layoutControl.Controls.Add(this.gridRight);
            this.layoutControl.Controls.Add(this.gridLeft);
            this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.layoutControl, "");
            this.helpTopicProvider.SetHelpTopic(this.layoutControl, "");
            this.layoutControl.Location = new System.Drawing.Point(0, 0);
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1014, 275, 250, 350);
            this.layoutControl.Root = this.layoutControlGroup;
            this.layoutControl.Size = new System.Drawing.Size(461, 300);
            this.layoutControl.TabIndex = 0;
            this.layoutControl.Text = "layoutControl1";
            // 
            // simpleButtonRemove
            // 
            this.helpTopicProvider.SetHelpFile(this.simpleButtonRemove, "");
            this.helpTopicProvider.SetHelpTopic(this.simpleButtonRemove, "");
            this.simpleButtonRemove.Location = new System.Drawing.Point(191, 86);
            this.simpleButtonRemove.Name = "simpleButtonLeft";
            this.simpleButtonRemove.Size = new System.Drawing.Size(79, 22);
            this.simpleButtonRemove.StyleController = this.layoutControl;
            this.simpleButtonRemove.TabIndex = 9;
            this.simpleButtonRemove.Text = "<<";
            this.simpleButtonRemove.Click += OnButtonRemoveIndexColumnClick;
            // 
            // simpleButtonAdd
            // 
            this.helpTopicProvider.SetHelpFile(this.simpleButtonAdd, "");
            this.helpTopicProvider.SetHelpTopic(this.simpleButtonAdd, "");
            this.simpleButtonAdd.Location = new System.Drawing.Point(191, 60);
            this.simpleButtonAdd.Name = "simpleButtonRight";
            this.simpleButtonAdd.Size = new System.Drawing.Size(79, 22);
            this.simpleButtonAdd.StyleController = this.layoutControl;
            this.simpleButtonAdd.TabIndex = 8;
            this.simpleButtonAdd.Text = ">>";
            this.simpleButtonAdd.Click += OnButtonAddIndexColumnClick;
            // 
            // lblRightGridHeader
            // 
            this.lblRightGridHeader.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.helpTopicProvider.SetHelpFile(this.lblRightGridHeader, "");
            this.helpTopicProvider.SetHelpTopic(this.lblRightGridHeader, "");
            this.lblRightGridHeader.Location = new System.Drawing.Point(287, 2);
            this.lblRightGridHeader.Name = "lblRightGridHeader";
            this.lblRightGridHeader.Size = new System.Drawing.Size(172, 13);
            this.lblRightGridHeader.StyleController = this.layoutControl;
            this.lblRightGridHeader.TabIndex = 7;
            this.lblRightGridHeader.Text = "Index columns:";
            // 
            // lblLeftGridHeader
            // 
            this.lblLeftGridHeader.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.helpTopicProvider.SetHelpFile(this.lblLeftGridHeader, "");
            this.helpTopicProvider.SetHelpTopic(this.lblLeftGridHeader, "");
            this.lblLeftGridHeader.Location = new System.Drawing.Point(2, 2);
            this.lblLeftGridHeader.Name = "lblLeftGridHeader";
            this.lblLeftGridHeader.Size = new System.Drawing.Size(172, 13);
            this.lblLeftGridHeader.StyleController = this.layoutControl;
            this.lblLeftGridHeader.TabIndex = 6;
            this.lblLeftGridHeader.Text = "Available columns:";
            // 
            // gridRight
            // 
            this.gridRight.AllowCustomEditorsForNonFastTableDataSource = true;
            this.gridRight.AllowSendToLocalStorage = true;
            this.gridRight.AllowSendToVisualization = true;
            this.gridRight.AllowTransformAndCleanse = true;
            this.gridRight.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.gridRight.CommandResult = null;
            this.gridRight.ConfirmationRowDeletion = false;
            this.helpTopicProvider.SetHelpFile(this.gridRight, "");
            this.helpTopicProvider.SetHelpTopic(this.gridRight, "");
            this.gridRight.IsProfilingMenuItemVisible = false;
            this.gridRight.IsPublishingMenuItemVisible = false;
            this.gridRight.Location = new System.Drawing.Point(287, 19);
            this.gridRight.Name = "gridRight";
            this.gridRight.ResetPropertyEditableOnThis = null;
            this.gridRight.ShowContextMenu = false;
            this.gridRight.ShowNavigatorPanelEditButtons = true;
            this.gridRight.Size = new System.Drawing.Size(172, 279);
            this.gridRight.TabIndex = 5;
            this.gridRight.UseEmbeddedNavigator = true;
            // 
            // gridLeft
            // 
            this.gridLeft.AllowCustomEditorsForNonFastTableDataSource = true;
            this.gridLeft.AllowSendToLocalStorage = true;
            this.gridLeft.AllowSendToVisualization = true;
            this.gridLeft.AllowTransformAndCleanse = true;
            this.gridLeft.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.gridLeft.CommandResult = null;
            this.gridLeft.ConfirmationRowDeletion = false;
            this.helpTopicProvider.SetHelpFile(this.gridLeft, "");
            this.helpTopicProvider.SetHelpTopic(this.gridLeft, "");
            this.gridLeft.IsProfilingMenuItemVisible = false;
            this.gridLeft.IsPublishingMenuItemVisible = false;
            this.gridLeft.Location = new System.Drawing.Point(2, 19);
            this.gridLeft.Name = "gridLeft";
            this.gridLeft.ResetPropertyEditableOnThis = null;
            this.gridLeft.ShowContextMenu = false;
            this.gridLeft.ShowNavigatorPanelEditButtons = true;
            this.gridLeft.Size = new System.Drawing.Size(172, 279);
            this.gridLeft.TabIndex = 4;
            this.gridLeft.UseEmbeddedNavigator = true;
            // 
            // layoutControlGroup
            // 
            this.layoutControlGroup.CustomizationFormText = "Root";
            this.layoutControlGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;                        
            this.layoutControlGroup.GroupBordersVisible = false;
            this.layoutControlGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemGridLeft,
            this.layoutControlItemGridRight,
            this.layoutControlItemHeaderLeft,
            this.layoutControlItemHeaderRight,
            this.emptySpaceItemUp,
            this.emptySpaceItemDown,
            this.layoutControlItemButtonRight,
            this.layoutControlItemButtonLeft});
            this.layoutControlGroup.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup.Name = "layoutControlGroup";
            this.layoutControlGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup.Size = new System.Drawing.Size(461, 300);
            this.layoutControlGroup.Text = "layoutControlGroup";
            this.layoutControlGroup.TextVisible = false;
            // 
            // layoutControlItemGridLeft
            // 
            this.layoutControlItemGridLeft.Control = this.gridLeft;
            this.layoutControlItemGridLeft.CustomizationFormText = "layoutControlItem1";
            this.layoutControlItemGridLeft.Location = new System.Drawing.Point(0, 17);
            this.layoutControlItemGridLeft.Name = "layoutControlItemGridLeft";
            this.layoutControlItemGridLeft.Size = new System.Drawing.Size(176, 283);
            this.layoutControlItemGridLeft.Text = "layoutControlItemGridLeft";
            this.layoutControlItemGridLeft.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemGridLeft.TextToControlDistance = 0;
            this.layoutControlItemGridLeft.TextVisible = false;
            // 
            // layoutControlItemGridRight
            // 
            this.layoutControlItemGridRight.Control = this.gridRight;
            this.layoutControlItemGridRight.CustomizationFormText = "layoutControlItem2";
            this.layoutControlItemGridRight.Location = new System.Drawing.Point(285, 17);
            this.layoutControlItemGridRight.Name = "layoutControlItemGridRight";
            this.layoutControlItemGridRight.Size = new System.Drawing.Size(176, 283);
            this.layoutControlItemGridRight.Text = "layoutControlItemGridRight";
            this.layoutControlItemGridRight.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemGridRight.TextToControlDistance = 0;
            this.layoutControlItemGridRight.TextVisible = false;
            // 
            // layoutControlItemHeaderLeft
            // 
            this.layoutControlItemHeaderLeft.Control = this.lblLeftGridHeader;
            this.layoutControlItemHeaderLeft.CustomizationFormText = "layoutControlItem3";
            this.layoutControlItemHeaderLeft.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemHeaderLeft.Name = "layoutControlItemHeaderLeft";
            this.layoutControlItemHeaderLeft.Size = new System.Drawing.Size(176, 17);
            this.layoutControlItemHeaderLeft.Text = "layoutControlItemHeaderLeft";
            this.layoutControlItemHeaderLeft.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemHeaderLeft.TextToControlDistance = 0;
            this.layoutControlItemHeaderLeft.TextVisible = false;
            // 
            // layoutControlItemHeaderRight
            // 
            this.layoutControlItemHeaderRight.Control = this.lblRightGridHeader;
            this.layoutControlItemHeaderRight.CustomizationFormText = "layoutControlItem4";
            this.layoutControlItemHeaderRight.Location = new System.Drawing.Point(285, 0);
            this.layoutControlItemHeaderRight.Name = "layoutControlItemHeaderRight";
            this.layoutControlItemHeaderRight.Size = new System.Drawing.Size(176, 17);
            this.layoutControlItemHeaderRight.Text = "layoutControlItemHeaderRight";
            this.layoutControlItemHeaderRight.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemHeaderRight.TextToControlDistance = 0;
            this.layoutControlItemHeaderRight.TextVisible = false;
            // 
            // emptySpaceItemUp
            // 
            this.emptySpaceItemUp.AllowHotTrack = false;
            this.emptySpaceItemUp.CustomizationFormText = "emptySpaceItem1";
            this.emptySpaceItemUp.Location = new System.Drawing.Point(176, 0);
            this.emptySpaceItemUp.MaxSize = new System.Drawing.Size(109, 0);
            this.emptySpaceItemUp.MinSize = new System.Drawing.Size(109, 10);
            this.emptySpaceItemUp.Name = "emptySpaceItemUp";
            this.emptySpaceItemUp.Size = new System.Drawing.Size(109, 58);
            this.emptySpaceItemUp.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItemUp.Text = "emptySpaceItemUp";
            this.emptySpaceItemUp.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItemDown
            // 
            this.emptySpaceItemDown.AllowHotTrack = false;
            this.emptySpaceItemDown.CustomizationFormText = "emptySpaceItem2";
            this.emptySpaceItemDown.Location = new System.Drawing.Point(176, 110);
            this.emptySpaceItemDown.MaxSize = new System.Drawing.Size(109, 0);
            this.emptySpaceItemDown.MinSize = new System.Drawing.Size(109, 10);
            this.emptySpaceItemDown.Name = "emptySpaceItemDown";
            this.emptySpaceItemDown.Size = new System.Drawing.Size(109, 190);
            this.emptySpaceItemDown.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItemDown.Text = "emptySpaceItemDown";
            this.emptySpaceItemDown.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItemButtonRight
            // 
            this.layoutControlItemButtonRight.Control = this.simpleButtonAdd;
            this.layoutControlItemButtonRight.CustomizationFormText = "layoutControlItem5";
            this.layoutControlItemButtonRight.Location = new System.Drawing.Point(176, 58);
            this.layoutControlItemButtonRight.MaxSize = new System.Drawing.Size(109, 26);
            this.layoutControlItemButtonRight.MinSize = new System.Drawing.Size(109, 26);
            this.layoutControlItemButtonRight.Name = "layoutControlItemButtonRight";
            this.layoutControlItemButtonRight.Padding = new DevExpress.XtraLayout.Utils.Padding(15, 15, 2, 2);
            this.layoutControlItemButtonRight.Size = new System.Drawing.Size(109, 26);
            this.layoutControlItemButtonRight.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemButtonRight.Text = "layoutControlItemButtonRight";
            this.layoutControlItemButtonRight.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemButtonRight.TextToControlDistance = 0;
            this.layoutControlItemButtonRight.TextVisible = false;
            // 
            // layoutControlItemButtonLeft
            // 
            this.layoutControlItemButtonLeft.Control = this.simpleButtonRemove;
            this.layoutControlItemButtonLeft.CustomizationFormText = "layoutControlItem6";
            this.layoutControlItemButtonLeft.Location = new System.Drawing.Point(176, 84);
            this.layoutControlItemButtonLeft.MaxSize = new System.Drawing.Size(109, 26);
            this.layoutControlItemButtonLeft.MinSize = new System.Drawing.Size(109, 26);
            this.layoutControlItemButtonLeft.Name = "layoutControlItemButtonLeft";
            this.layoutControlItemButtonLeft.Padding = new DevExpress.XtraLayout.Utils.Padding(15, 15, 2, 2);
            this.layoutControlItemButtonLeft.Size = new System.Drawing.Size(109, 26);
            this.layoutControlItemButtonLeft.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemButtonLeft.Text = "layoutControlItemButtonLeft";
            this.layoutControlItemButtonLeft.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemButtonLeft.TextToControlDistance = 0;
            this.layoutControlItemButtonLeft.TextVisible = false;
            // 
            // IndexColumnsEditControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.MinimumSize = new System.Drawing.Size(300, 150);
            this.Name = "IndexColumnsEditControl";
            this.Size = new System.Drawing.Size(461, 300);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemGridLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemGridRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemHeaderLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemHeaderRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItemUp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItemDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemButtonRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemButtonLeft)).EndInit();
            this.ResumeLayout(false);
        }                        

        #endregion

        #endregion

    }
}
