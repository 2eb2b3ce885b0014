/*
 * Lets the user edit a table's column list in a grid that is bound directly to
 * `_tableAttrs.ColumnList`, with a property grid that shows the focused column. Buttons, keys and
 * double-clicks add, delete, reorder and key-mark columns by changing that list in place and then
 * refreshing the grid. `ActivateControl` must be called before anything else, because nearly every
 * handler reads `_tableAttrs`. The column layout is built once in `CustomInit` as a `_baseView`
 * template and copied into the grid's main view on every refresh. A header sort is tracked in
 * `_isSorted` and written back into list order before a Create-mode move or when the model asks
 * for the list.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Quest.Toad.Controls;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Notification;
using Quest.Toad.Oracle.Doe.Common.Enums;
using Quest.Toad.Oracle.Doe.Table.Common;
using Quest.Toad.Oracle.Doe.Table.Enums;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Doe.Table.Columns
{
	public sealed partial class TableColumnsControl : Quest.Toad.Controls.BaseUserControl
    {
        /// <summary>
        /// The table model set by `ActivateControl`. Its `ColumnList` is the grid's data source and
        /// is changed in place by add, delete and move, so row order and list order must be kept in
        /// step.
        /// </summary>
        private TableAttributes _tableAttrs;
        /// <summary>
        /// The column count taken at activation. In Alter mode `SetUpDownButtons` subtracts it from
        /// the current count to get only the added columns. For example, 5 existing columns plus 2
        /// added gives 7 - 5 = 2.
        /// </summary>
        private int _existingColumnsQuantity;
        /// <summary>
        /// True after the user sorts by a header, meaning the shown row order differs from
        /// `ColumnList` order until `RearrangeColumnsList` copies it back.
        /// </summary>
        private bool _isSorted;
        /// <summary>
        /// Chosen in `ActivateControl` to be either the Alter or the Create move routine. The up
        /// and down buttons call it with -1 or +1.
        /// </summary>
        private MoveRecordDelegate _moveRecord;
        /// <summary>
        /// Set only through `TableAlreadyHasPrimaryKey`. In Alter mode a true value blocks toggling
        /// the key by double-click in `gridViewColumns_MouseDown`.
        /// </summary>
        private bool tableHasPrimaryKey;

        /// <summary>
        /// `InitializeComponent` must run first, because `CustomInit` configures the
        /// designer-created grid and reads its main view.
        /// </summary>
        public TableColumnsControl()
		{
			InitializeComponent();
			CustomInit();
		}

        public bool TableAlreadyHasPrimaryKey
        {
            set { tableHasPrimaryKey = value; }
        }
        #region public methods

        /// <summary>
        /// Every row and column lookup goes through this live main view. `_baseView` is only the
        /// template whose layout is copied into it.
        /// </summary>
        public DevExpress.XtraGrid.Views.Grid.GridView gridViewColumns
        {
            get { return (DevExpress.XtraGrid.Views.Grid.GridView) gridColumns.GridControl.MainView; }
        }

        public Grid.ToadGridControl ColumnsGridControl
        {
            get { return gridColumns; }
        }
        
        public GlobalizedProperties.LivePropertyGrid ColumnPropertyGrid
        {
            get { return columnOptionLpg; }
        }
        
        /// <summary>
        /// Binds the control to a table model. Unsubscribing from the previous model first keeps a
        /// repeated activation from leaving two handlers attached.
        /// </summary>
        public void ActivateControl(TableAttributes tableAttrs)
        {
            //unsubscribe !!!
            if (_tableAttrs != null)
                _tableAttrs.AttributesChanged -= new AttributesChangedEventHandler(_tableAttrs_AttributesChanged);

            _tableAttrs = tableAttrs;

            // In Alter mode both arrows start disabled until a focus change re-evaluates them. The
            // set-key button is hidden when the table already has a key.
            if (tableAttrs.CreateAction == EnumActionType.Alter)
            {
                simpleButtonDown.Enabled = simpleButtonUp.Enabled = false;

                _moveRecord = new MoveRecordDelegate(upDownRecordAtAlter);
                buttonSetPrKey.Visible = !tableAttrs.HasPK;
            }
            else
            {
                _moveRecord = new MoveRecordDelegate(upDownRecordAtCreate);
            }
            // Taken before `addRecord` runs below, so in Create mode the snapshot does not count
            // the first new column.
            _existingColumnsQuantity = _tableAttrs.ColumnList.Count;
            // Alter mode turns off header sorting, because the Alter move path indexes
            // `ColumnList` directly and never reconciles a sort.
            AllowColumnSort(_tableAttrs.CreateAction);
            this.Enabled = true;
            //Fill Columns combobox
            //combobox refill must be here !!!! 

            repositoryComboBoxColumnDataType.Items.Clear();

            // The combo list is cleared just above, so activating the control again still leaves
            // the same seven entries. Setting `Sorted` later shows them in alphabetical order.
            repositoryComboBoxColumnDataType.Items.Add("VARCHAR2 (100)");

            repositoryComboBoxColumnDataType.Items.Add("NVARCHAR2 (100)");

            repositoryComboBoxColumnDataType.Items.Add("NUMBER"); //INTEGER
            repositoryComboBoxColumnDataType.Items.Add("NUMBER (10,5)");

            repositoryComboBoxColumnDataType.Items.Add("DATE");
            repositoryComboBoxColumnDataType.Items.Add("CHAR (50)");

            repositoryComboBoxColumnDataType.Items.Add("NCHAR (50)");

            // The model calls `CreateColumnsList` through this delegate to get the list in grid
            // order, which folds any pending header sort into `ColumnList`.
            _tableAttrs.CreateNewColumnsListDelegate = new CreateColumnsListDelegate(CreateColumnsList);

            //subscribe !!!
            _tableAttrs.AttributesChanged += new AttributesChangedEventHandler(_tableAttrs_AttributesChanged);

            repositoryComboBoxColumnDataType.Sorted = true;
            // A new table starts with one column so the grid is not empty. `addRecord` refreshes
            // the grid itself.
            if (_tableAttrs.CreateAction == EnumActionType.Create)
            {
                this.addRecord();
            }

            // `checkIfTableTypeChanged` looks up the `PrimaryKey` and `NotNullForEditor` columns
            // in the main view. Those are copied there by `refreshGrid`, so the refresh has to
            // come first.
            refreshGrid();

            refreshTableCommentEnable();

            checkIfTableTypeChanged();

            // Setting the text can fire `textBoxTableComment_TextChanged`, which writes the same
            // value back to the model.
            textBoxTableComment.Text = _tableAttrs.TableComment;
        }

        #endregion

        #region public methods

        /// <summary>
        /// Only re-reads row values for display. Unlike the private `refreshGrid`, it neither
        /// rebinds nor re-copies the column layout.
        /// </summary>
        public void RefreshGrid()
        {
            gridViewColumns.RefreshData();
        }

        /// <summary>
        /// Uses the column's list index directly as the row handle. A null column is ignored.
        /// </summary>
        public void SelectRow(AttrColumn column)
        {
            if (column != null)
            {
                gridViewColumns.FocusedRowHandle = _tableAttrs.ColumnList.IndexOf(column);
            }
        }

        #endregion

        #region private methods


        /// <summary>
        /// Runs whenever the model reports a change. It points the property grid at the focused
        /// column, re-applies the comment-box and external-table rules, and redraws both grids.
        /// </summary>
        private void _tableAttrs_AttributesChanged(object source, EventArgs arg)
        {
            columnOptionLpg.SelectedObject = focusedAttrColumn;

            if (focusedAttrColumn != null)
            {
                focusedAttrColumn.SetColumnName(focusedAttrColumn.ColumnName);
            }

            refreshTableCommentEnable();

            checkIfTableTypeChanged();

            columnOptionLpg.Refresh();
            refreshGrid();
        }

        /// <summary>
        /// The comment box is disabled for external tables and while no model is bound.
        /// </summary>
        private void refreshTableCommentEnable()
        {
            if (groupBoxTableComment != null)
            {
                groupBoxTableComment.Enabled = _tableAttrs != null && _tableAttrs.TableType != TableEnumTableType.External;
            }
        }

        //Hides the PrimaryKey and NotNull column for external table
        private void checkIfTableTypeChanged()
        {
            gridViewColumns.Columns["PrimaryKey"].Visible =
                gridViewColumns.Columns["NotNullForEditor"].Visible = (_tableAttrs.TableType != TableEnumTableType.External);
        }

        /// <summary>
        /// Maps the focused row handle to an index in `ColumnList`, or returns -1 when no data row
        /// is focused. If the data-source lookup is negative, it falls back to the handle itself.
        /// The setter ignores out-of-range values and turns a list index into a row handle, so
        /// after a name sort list index 0 may be focused at handle 3.
        /// </summary>
        private int focusedRowIndex
        {
            get
            {
                var dsIndex = -1;
                if (gridViewColumns.FocusedRowHandle >= 0)
                {
                    dsIndex = gridViewColumns.GetDataSourceRowIndex(gridViewColumns.FocusedRowHandle);
                    if (dsIndex < 0)
                        dsIndex = gridViewColumns.FocusedRowHandle;
                }
                return dsIndex;
            }
            set
            {
                if (value >= 0 && value < _tableAttrs.ColumnList.Count)
                {
                    gridViewColumns.FocusedRowHandle =
                        gridViewColumns.GetRowHandle(value);
                }
            }
        }

        /// <summary>
        /// The `AttrColumn` behind the focused row, or null when the focused handle is negative.
        /// </summary>
        private AttrColumn focusedAttrColumn
        {
            get
            {
                AttrColumn res = null;

                if (gridViewColumns.FocusedRowHandle >= 0)
                {
                    res = (AttrColumn) gridViewColumns.GetRow(
                        gridViewColumns.FocusedRowHandle);
                }

                return res;
            }
        }

        private void buttonAddColumn_Click(object sender, System.EventArgs e)
        {
            this.addRecord();
        }

        /// <summary>
        /// The focused handle is saved and restored because resynchronizing columns and refreshing
        /// the data source can move focus. The data source is bound to the live ColumnList and
        /// rebound only when that list instance changes, so later list changes show after
        /// RefreshDataSource.
        /// </summary>
        private void refreshGrid()
        {
            // Row handle captured here so focus can be restored after the refresh below.
            int rowFocused = gridViewColumns.FocusedRowHandle;

            if (gridColumns.DataSource != _tableAttrs.ColumnList)
            {
                gridColumns.DataSource = _tableAttrs.ColumnList;
            }

            // Re-copies the `_baseView` layout and re-applies the main-view options on every
            // refresh.
            initGrid();
            gridColumns.GridControl.RefreshDataSource();

            // Restoring a handle that no longer fits, for example after a deletion, may throw.
            // That is ignored, leaving focus where the refresh put it.
            try
            {
                gridViewColumns.FocusedRowHandle = rowFocused;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Focuses column 1 (`ColumnName` in template order) and switches the editor show mode to
        /// `Default`, so the new name cell opens for typing. The next `initGrid` sets the mode back
        /// to `MouseUp`, and any error here is ignored.
        /// </summary>
        private void setEditAndFocus()
        {
            try
            {
                GridColumn gc = gridViewColumns.Columns[1];
                gc.View.OptionsBehavior.EditorShowMode = EditorShowMode.Default;
                gridViewColumns.FocusedColumn = gc;
                gridViewColumns.Focus();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Appends a new column, refreshes so its row exists, focuses the last list index, applies
        /// defaults and opens the name cell. For example, with 3 columns the new one lands at index
        /// 3 and is named `COLUMN_4`. If an error occurs it is reported and the grid refreshed; a
        /// column already added stays in the list.
        /// </summary>
        private void addRecord()
        {
            try
            {
                AttrColumn col = new AttrColumn(_tableAttrs.AttributesChangedDelegate, _tableAttrs);
                _tableAttrs.ColumnList.Add(col);
                this.refreshGrid();

                // Focus is set after the refresh, because the new item has a row handle only once
                // the grid has re-read the list.
                this.focusedRowIndex = _tableAttrs.ColumnList.Count - 1;

                SetAttrColumnDefaultParams(col, _tableAttrs.ColumnList.Count);
                setEditAndFocus();
            }
            catch (Exception exc)
            {
                NotificationManager.Exception(this, exc);
                this.refreshGrid();
            }
        }

        /// <summary>
        /// The second argument receives the list count after adding, which numbers the default
        /// name. The data type and length from `OracleSettings` are applied only when set, so an
        /// empty type or a zero length keeps the column's own values.
        /// </summary>
        private void SetAttrColumnDefaultParams(AttrColumn col, int focusedRowIndex)
        {
            OracleSettings settings = OracleSettings.Instance;

            col.ColumnName = "COLUMN_" + focusedRowIndex.ToString();

            if (!string.IsNullOrEmpty(settings.DefaultColumnDataType))
                col.DataTypeString = settings.DefaultColumnDataType;

            if (settings.DefaultColumnLength != 0)
                col.Length = settings.DefaultColumnLength.ToString();
        }

        /// <summary>
        /// Counts the columns that can move: in Alter mode only those added after activation. Fewer
        /// than two disables both arrows; for example, 5 existing columns plus 1 added gives 1. In
        /// Create mode, up is disabled only on the top row and down only on the last.
        /// </summary>
        private void SetUpDownButtons()
        {
            int colCount = 0;
            if (_tableAttrs.CreateAction == EnumActionType.Alter)
            {
                colCount = _tableAttrs.ColumnList.Count - _existingColumnsQuantity;
            }
            else
            {
                colCount = _tableAttrs.ColumnList.Count;
            }
            if (colCount < 2)
            {
                simpleButtonUp.Enabled = simpleButtonDown.Enabled = false;
            }
            else if (_tableAttrs.CreateAction == EnumActionType.Alter)
            {
                simpleButtonUp.Enabled = EnableUpButtonAtAlter();
                simpleButtonDown.Enabled = EnableDownButtonAtAlter();
            }
            else
            {
                simpleButtonUp.Enabled = gridViewColumns.FocusedRowHandle > 0;
                simpleButtonDown.Enabled = gridViewColumns.FocusedRowHandle < _tableAttrs.ColumnList.Count - 1;
            }
        }

        /// <summary>
        /// Checks only the row above. `upDownRecordAtAlter` checks the focused row itself before
        /// moving.
        /// </summary>
        private bool EnableUpButtonAtAlter()
        {
            bool res = false;

            if (this.focusedRowIndex > 0)
            {
                AttrColumn currentCol = (AttrColumn) _tableAttrs.ColumnList[this.focusedRowIndex - 1];
                res = currentCol.AllowChangePosition;
            }

            return res;
        }

        /// <summary>
        /// Requires both the focused row and the next row to be movable, and the focused index to
        /// be above 0.
        /// </summary>
        private bool EnableDownButtonAtAlter()
        {
            bool res = false;

            if (this.focusedRowIndex < _tableAttrs.ColumnList.Count - 1 && this.focusedRowIndex > 0)
            {
                AttrColumn currentCol = (AttrColumn) _tableAttrs.ColumnList[this.focusedRowIndex];
                AttrColumn nextCol = (AttrColumn) _tableAttrs.ColumnList[this.focusedRowIndex + 1];
                res = currentCol.AllowChangePosition && nextCol.AllowChangePosition;
            }

            return res;
        }

        /// <summary>
        /// The key column is never sortable. The other three are sortable only in Create mode.
        /// </summary>
        private void AllowColumnSort(EnumActionType action)
        {
            DefaultBoolean sortEnableFlag = DefaultBoolean.True;

            if (action == EnumActionType.Alter)
                sortEnableFlag = DefaultBoolean.False;

            // Set on the `_baseView` template, which `refreshGrid` copies into the main view.
            _baseView.Columns["PrimaryKey"].OptionsColumn.AllowSort = DefaultBoolean.False;
            _baseView.Columns["ColumnName"].OptionsColumn.AllowSort = sortEnableFlag;
            _baseView.Columns["DataTypeString"].OptionsColumn.AllowSort = sortEnableFlag;
            _baseView.Columns["NotNullForEditor"].OptionsColumn.AllowSort = sortEnableFlag;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Keeps the property grid and the arrow buttons in step with the focused row. Errors are
        /// reported instead of thrown.
        /// </summary>
        private void gridViewColumns_FocusedRowChanged(object sender,
                                                       DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            try
            {
                columnOptionLpg.SelectedObject = focusedAttrColumn;
                columnOptionLpg.Refresh();
                SetUpDownButtons();
            }
            catch (Exception exc)
            {
                NotificationManager.Exception(this, exc);
            }
        }

        private void buttonRemoveColumn_Click(object sender, System.EventArgs e)
        {
            this.deleteRow();
        }

        /// <summary>
        /// Removes the focused list item. A column with a non-blank name needs a Yes to the
        /// confirmation; a blank-named one is removed at once. Removing an immovable column lowers
        /// `_existingColumnsQuantity` so the Alter count stays right. Focus moves to the previous
        /// row, and the grid is refreshed even when the user says No or the list is empty.
        /// </summary>
        private void deleteRow()
        {
            try
            {
                int rowHandle = -1;

                if (_tableAttrs.ColumnList.Count > 0)
                {
                    rowHandle = this.focusedRowIndex;
                    AttrColumn col = (AttrColumn) _tableAttrs.ColumnList[rowHandle];
                    DialogResult result = DialogResult.Yes;
                    if (!string.IsNullOrEmpty(col.ColumnName.Trim()))
                    {
                        result = ConfirmationForm.Show(ConfirmationButtons.YesNo,
                                                       Global.GetString("Confirm"),
                                                       Global.GetString("Are you sure you want to delete column '{0}' ?", col.ColumnName));
                    }
                    if (result == DialogResult.Yes)
                    {
                        col.PrimaryKey = 0;

                        if (!col.AllowChangePosition)
                            _existingColumnsQuantity--;

                        _tableAttrs.ColumnList.RemoveAt(rowHandle);
                        if (rowHandle - 1 >= 0)
                            this.focusedRowIndex = rowHandle - 1;
                    }
                }

                refreshGrid();
            }
            catch (Exception exc)
            {
                NotificationManager.Exception(this, exc);
            }
        }

        #region gridview events

        private void columnOptionLpg_PropertyValueChanged(object s, System.Windows.Forms.PropertyValueChangedEventArgs e)
        {
        }

        /// <summary>
        /// Copies the comment text into the model on every change.
        /// </summary>
        private void textBoxTableComment_TextChanged(object sender, EventArgs e)
        {
            _tableAttrs.TableComment = textBoxTableComment.Text;
        }

        #region updown buttons

        /// <summary>
        /// After the move, focus changes re-run `SetUpDownButtons`. If this arrow just became
        /// disabled, focus goes to the other arrow so keyboard focus does not stay on a disabled
        /// button.
        /// </summary>
        private void simpleButtonUp_Click(object sender, System.EventArgs e)
        {
            _moveRecord(-1);
            if (!simpleButtonUp.Enabled) { simpleButtonDown.Focus(); }
        }

        private void simpleButtonDown_Click(object sender, System.EventArgs e)
        {
            _moveRecord(1);
            if (!simpleButtonDown.Enabled) { simpleButtonUp.Focus(); }
        }

        #endregion
        #endregion

        #endregion

        #region grid configure

        /// <summary>
        /// Builds the four-column template (`PrimaryKey`, `ColumnName`, `DataTypeString`,
        /// `NotNullForEditor`) in `_baseView`, attaches editors and value handlers, sets the
        /// main-view options and wires the grid's keyboard events. The type combo is created here
        /// empty; `ActivateControl` fills it.
        /// </summary>
        private void CustomInit()
        {
            //init repositoryComboBoxColumnDataType
            repositoryComboBoxColumnDataType = new RepositoryItemComboBox();
            repositoryComboBoxColumnDataType.Name = "repositoryComboBoxColumnDataType";
            repositoryComboBoxColumnDataType.TextEditStyle = TextEditStyles.Standard;

            GridColumn gc;
            RepositoryItemTextEdit myEdit;

            _baseView = new GridView();
            _baseView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[]
                {
                    new DevExpress.XtraGrid.Columns.GridColumn(),
                    new DevExpress.XtraGrid.Columns.GridColumn(),
                    new DevExpress.XtraGrid.Columns.GridColumn(),
                    new DevExpress.XtraGrid.Columns.GridColumn()
                });

            //presskey
            gc = _baseView.Columns[0];
            // A fixed 15-pixel, non-editable column. Its content is drawn in
            // `gridViewColumns_CustomDrawCell` and toggled by double-click or the set-key button.
            gc.FieldName = "PrimaryKey";
            gc.Caption = string.Empty;

            setColumnOptions(gc);
            gc.VisibleIndex = 0;
            gc.OptionsColumn.AllowSize = false;
            gc.OptionsColumn.AllowEdit = false;
            gc.OptionsColumn.FixedWidth = true;

            gc.Width = 15;

            //column name

            gc = _baseView.Columns[1];
            gc.FieldName = "ColumnName";
            gc.Caption = Global.GetString("Column Name");

            setColumnOptions(gc);
            myEdit = new RepositoryItemTextEdit();
            // The name editor accepts at most 30 characters.
            myEdit.MaxLength = 30;
            gc.ColumnEdit = myEdit;
            // Each edit is pushed into the model as it is typed, through `ColumnNameValueChanged`.
            gc.ColumnEdit.EditValueChanged += new EventHandler(this.ColumnNameValueChanged);
            gc.VisibleIndex = 1;

            //data type
            gc = _baseView.Columns[2];
            gc.FieldName = "DataTypeString";
            gc.Caption = Global.GetString("Type");
            setColumnOptions(gc);
            // The `Standard` edit style also allows typing a type not in the list. That typed
            // value reaches the model on `CloseUp` or when the grid loses focus.
            gc.ColumnEdit = repositoryComboBoxColumnDataType;
            gc.ColumnEdit.EditValueChanged += new EventHandler(this.DataTypeValueChanged);
            gc.VisibleIndex = 2;

            //not null
            gc = _baseView.Columns[3];
            gc.FieldName = "NotNullForEditor";
            gc.Caption = Global.GetString("Not Null");
            gc.ColumnEdit = new RepositoryItemCheckEdit();
            gc.ColumnEdit.EditValueChanged += new EventHandler(this.NotNullValueChanged);
            setColumnOptions(gc);
            gc.VisibleIndex = 3;

            gridColumns.AllowGroup = Grid.SettingOverride.No;
            gridColumns.AllowCardView = false;
            gridColumns.ShowNavigatorPanel = Grid.SettingOverride.No;

            // Handlers are attached to the main view object, which `refreshGrid` does not replace,
            // so they stay in place across refreshes.
            gridViewColumns.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(gridViewColumns_FocusedRowChanged);
            gridViewColumns.MouseDown += new MouseEventHandler(gridViewColumns_MouseDown);
            gridViewColumns.CustomDrawCell += new RowCellCustomDrawEventHandler(gridViewColumns_CustomDrawCell);
            gridViewColumns.EndSorting += new EventHandler(gridViewColumns_EndSorting);
            gridViewColumns.MouseUp += new MouseEventHandler(gridViewColumns_MouseUp);

            gridViewColumns.OptionsMenu.EnableColumnMenu = false;
            gridViewColumns.OptionsMenu.EnableFooterMenu = false;
            gridViewColumns.OptionsMenu.EnableGroupPanelMenu = false;

            gridViewColumns.OptionsBehavior.AutoSelectAllInEditor = true;

            gridViewColumns.FocusRectStyle = DrawFocusRectStyle.None;
            gridViewColumns.OptionsView.ShowHorizontalLines = DefaultBoolean.True;
            gridViewColumns.OptionsView.ShowVerticalLines = DefaultBoolean.True;
            gridViewColumns.OptionsCustomization.AllowFilter = false;
            gridViewColumns.OptionsSelection.EnableAppearanceFocusedCell = false;
            gridViewColumns.OptionsSelection.MultiSelect = false;
            gridViewColumns.OptionsNavigation.UseTabKey = true;
            gridViewColumns.OptionsCustomization.AllowColumnMoving = false;
            gridViewColumns.OptionsCustomization.AllowColumnResizing = true;

            // Insert and Delete keys on the grid map to `addRecord` and `deleteRow`. `ResumeNext`
            // moves focus to the set-key button.
            gridColumns.KeyDeletePressed += gridColumns_KeyDeletePressed;
            gridColumns.KeyInsertPressed += gridColumns_KeyInsertPressed;
            gridColumns.ResumeNext += gridColumns_ResumeNext;
            repositoryComboBoxColumnDataType.CloseUp += repositoryComboBoxColumnDataType_CloseUp;
        }

        /// <summary>
        /// Writes the chosen type straight into the focused column, so picking from the list takes
        /// effect without leaving the cell. Null values are ignored.
        /// </summary>
        void repositoryComboBoxColumnDataType_CloseUp(object sender, CloseUpEventArgs e)
        {
            var attrCol = focusedAttrColumn;
            if (attrCol != null && e != null && e.Value != null)
                attrCol.DataTypeString = e.Value.ToString();
        }

        private GridView currentGridView { get { return (GridView)gridColumns.GridControl.MainView; } }

        /// <summary>
        /// A single left click while the focused column is `NotNullForEditor` inverts that cell's
        /// value, which is read as a bool.
        /// </summary>
        void gridViewColumns_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && e.Clicks == 1 && gridViewColumns.FocusedColumn.FieldName.Equals("NotNullForEditor"))
                gridViewColumns.SetFocusedValue(!(bool)gridViewColumns.GetFocusedValue());
        }

        /// <summary>
        /// Reads the active editor's text, which holds the keystrokes not yet posted to the cell.
        /// The property grid is then refreshed so it shows the name as typed.
        /// </summary>
        private void ColumnNameValueChanged(object sender, EventArgs e)
        {
            focusedAttrColumn.ColumnNameForEditor = gridViewColumns.ActiveEditor.Text;
            columnOptionLpg.Refresh();
        }

        private void DataTypeValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A null edit value leaves the column's flag unchanged.
        /// </summary>
        private void NotNullValueChanged(object sender, EventArgs e)
        {
            if (gridViewColumns.ActiveEditor.EditValue != null)
                focusedAttrColumn.NotNullForEditor = (bool)gridViewColumns.ActiveEditor.EditValue;
        }

        /// <summary>
        /// Only records that a sort happened. Writing it back to the list waits for the next
        /// Create-mode move or `CreateColumnsList`.
        /// </summary>
        private void gridViewColumns_EndSorting(object sender, EventArgs e)
        {
            if (!_isSorted)
                _isSorted = true;
        }

        private void gridColumns_ResumeNext(object source, EventArgs arg)
        {
            buttonSetPrKey.Focus();
        }

        /// <summary>
        /// The editor is closed first so a pending cell edit is committed before the new row takes
        /// focus.
        /// </summary>
        private void gridColumns_KeyInsertPressed(object source, EventArgs arg)
        {
            gridViewColumns.CloseEditor();
            addRecord();
        }

        private void gridColumns_KeyDeletePressed(object source, EventArgs arg)
        {
            deleteRow();
        }

        /// <summary>
        /// Copies the `_baseView` columns into the main view. The key width and behaviour options
        /// are then re-applied so they hold after every copy.
        /// </summary>
        private void initGrid()
        {
            gridViewColumns.SynchronizeData(_baseView);
            gridViewColumns.Columns["PrimaryKey"].Width = 15;
            gridViewColumns.OptionsNavigation.UseTabKey = true;
            gridViewColumns.OptionsBehavior.AutoSelectAllInEditor = true;
            gridViewColumns.OptionsBehavior.EditorShowMode = EditorShowMode.MouseUp;
        }

        /// <summary>
        /// Shared options for each column: resizable, with no grouping, merging or filtering.
        /// </summary>
        private static void setColumnOptions(GridColumn gc)
        {
            gc.OptionsColumn.AllowSize = true;
            gc.OptionsColumn.AllowGroup = DefaultBoolean.False;
            gc.OptionsColumn.AllowMerge = DefaultBoolean.False;
            gc.OptionsFilter.AllowAutoFilter = false;
            gc.OptionsFilter.AllowFilter = false;
        }

        #endregion

        #region Sort

        /// <summary>
        /// If a header sort is pending, it first writes the shown order into the list and clears
        /// the sort, so row handles match list indexes again. It then swaps the focused item with
        /// its neighbour. For example, with rows A, B, C focused at 2 and progress -1, it swaps
        /// indexes 2 and 1 to give A, C, B and focuses row 1. At either edge the neighbour index
        /// stays -1 and nothing moves.
        /// </summary>
        private void upDownRecordAtCreate(int progress)
        {
            int rowHandle = gridViewColumns.FocusedRowHandle;
            int columnIndex1, columnIndex2;
            int rowHandleNew = 0;
            columnIndex1 = columnIndex2 = -1;

            if (rowHandle >= 0 && _tableAttrs.ColumnList.Count > 0)
            {
                if (_isSorted)
                {
                    RearrangeColumnsList();

                    gridViewColumns.ClearSorting();
                    gridColumns.GridControl.RefreshDataSource();

                    _isSorted = false;
                }

                columnIndex1 = CalcColumnDataSourceIndex(rowHandle);

                if (rowHandle > 0 && columnIndex1 != -1 && progress == -1)
                {
                    rowHandleNew = rowHandle - 1;
                    columnIndex2 = CalcColumnDataSourceIndex(rowHandleNew);
                }
                if (rowHandle < _tableAttrs.ColumnList.Count - 1 && columnIndex1 != -1 && progress == 1)
                {
                    rowHandleNew = rowHandle + 1;
                    columnIndex2 = CalcColumnDataSourceIndex(rowHandleNew);
                }
            }

            if (columnIndex1 != -1 && columnIndex2 != -1)
            {
                SwapColumns(columnIndex1, columnIndex2);
                gridColumns.GridControl.RefreshDataSource();
                gridViewColumns.FocusedRowHandle = rowHandleNew;
            }
        }

        /// <summary>
        /// Finds the row's object in `ColumnList` by reference, giving -1 if it is absent.
        /// </summary>
        private int CalcColumnDataSourceIndex(int rowHandle)
        {
            AttrColumn currentCol = (AttrColumn) gridViewColumns.GetRow(rowHandle);
            return _tableAttrs.ColumnList.IndexOf(currentCol);
        }

        /// <summary>
        /// For each shown position, it takes the list item at that row's data-source index. Reads
        /// come from the unchanged list while writes go to the copy. For example, list [B, A]
        /// sorted by name shows A at handle 0, giving [A, B]. The list is cleared and refilled in
        /// place, so the grid binding and the model keep the same instance.
        /// </summary>
        private void RearrangeColumnsList()
        {
            ArrayList rearrangedColList = new ArrayList(_tableAttrs.ColumnList);
            for (int rowHandle = 0; rowHandle < _tableAttrs.ColumnList.Count; rowHandle++)
            {
                int datasourceIndex = gridViewColumns.GetDataSourceRowIndex(rowHandle);
                rearrangedColList[rowHandle] = _tableAttrs.ColumnList[datasourceIndex];
            }
            _tableAttrs.ColumnList.Clear();
            _tableAttrs.ColumnList.AddRange(rearrangedColList);
        }

        private void SwapColumns(int col1Index, int col2Index)
        {
            object tmpCol = _tableAttrs.ColumnList[col1Index];

            _tableAttrs.ColumnList[col1Index] = _tableAttrs.ColumnList[col2Index];

            _tableAttrs.ColumnList[col2Index] = tmpCol;
        }

        /// <summary>
        /// Returns the live list, not a copy, after folding in any pending sort.
        /// </summary>
        private ArrayList CreateColumnsList()
        {
            if (_isSorted)
            {
                RearrangeColumnsList();
                _isSorted = false;
            }

            return _tableAttrs.ColumnList;
        }


        /// <summary>
        /// Moves only columns whose `AllowChangePosition` is true. Moving up also needs the
        /// previous column to be movable. No sort reconciliation happens here, since Alter mode
        /// turns off header sorting.
        /// </summary>
        private void upDownRecordAtAlter(int progress)
        {
            if (this.focusedRowIndex >= 0 && _tableAttrs.ColumnList.Count > 1)
            {
                int rowHandle = focusedRowIndex;
                AttrColumn currentCol = (AttrColumn) _tableAttrs.ColumnList[rowHandle];
                if (!currentCol.AllowChangePosition)
                    return;

                if (rowHandle > 0 && progress == -1)
                {
                    AttrColumn prevCol = (AttrColumn) _tableAttrs.ColumnList[rowHandle - 1];
                    if (prevCol.AllowChangePosition)
                    {
                        _tableAttrs.ColumnList[rowHandle] = prevCol;
                        _tableAttrs.ColumnList[rowHandle - 1] = currentCol;
                        gridColumns.GridControl.RefreshDataSource();

                        this.focusedRowIndex = rowHandle - 1;
                    }
                }
                if (rowHandle < _tableAttrs.ColumnList.Count - 1 && progress == 1)
                {
                    AttrColumn nextCol = (AttrColumn) _tableAttrs.ColumnList[rowHandle + 1];
                    _tableAttrs.ColumnList[rowHandle] = nextCol;
                    _tableAttrs.ColumnList[rowHandle + 1] = currentCol;
                    gridColumns.GridControl.RefreshDataSource();

                    this.focusedRowIndex = rowHandle + 1;
                }
            }
        }

        #endregion


        private void buttonSetPrKey_Click(object sender, EventArgs e)
        {
            changePK();
        }

        /// <summary>
        /// Toggles the focused column's key flag: 1 becomes 0, and any other value becomes 1. The
        /// refresh redraws the key image.
        /// </summary>
        private void changePK()
        {
            if (_tableAttrs.ColumnList.Count > 0 && focusedAttrColumn != null)
            {
                if (focusedAttrColumn.PrimaryKey == 1)
                {
                    focusedAttrColumn.PrimaryKey = 0;
                }
                else
                {
                    focusedAttrColumn.PrimaryKey = 1;
                }
                this.refreshGrid();
            }
        }

        /// <summary>
        /// Draws a 16-by-16 image from the global image list in key rows and clears the cell text,
        /// so the numeric flag is never shown.
        /// </summary>
        void gridViewColumns_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (e.Column.FieldName == gridViewColumns.Columns["PrimaryKey"].FieldName && e.RowHandle >= 0)
            {
                AttrColumn ac = (AttrColumn) gridViewColumns.GetRow(e.RowHandle);
                if (ac.PrimaryKey == 1)
                {
                    Rectangle r = new Rectangle(e.Bounds.X, e.Bounds.Y, 16, 16);
                    e.Graphics.DrawImage(GlobalImageListManager.ImageList.Images[57], r);
                }
                e.DisplayText = "";
            }
        }

        /// <summary>
        /// A double left click on a key cell toggles the key, except in Alter mode when
        /// `tableHasPrimaryKey` is true.
        /// </summary>
        private void gridViewColumns_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && e.Clicks == 2)
            {
                if ((!tableHasPrimaryKey && _tableAttrs.CreateAction == EnumActionType.Alter) ||
                    _tableAttrs.CreateAction != EnumActionType.Alter)
                {
                    Point p = new Point(e.X, e.Y);
                    GridHitInfo info = gridViewColumns.CalcHitInfo(p);
                    if (info.RowHandle >= 0 && info.Column != null && info.Column.FieldName == gridViewColumns.Columns["PrimaryKey"].FieldName)
                    {
                        changePK();
                    }
                }
            }
        }

        /// <summary>
        /// The splitter's `ControlToHide` is `panel3`, the panel holding the property grid.
        /// </summary>
        public void Collapse()
        {
            splitter.Collapse();
        }

        public void Expand()
        {
            splitter.Expand();
        }

        /// <summary>
        /// On leaving the grid, if the focused column has absolute index 2 (`DataTypeString` in
        /// template order), the editor's text is written to the model when it differs ignoring
        /// case. Any error, such as a missing editing value, is ignored.
        /// </summary>
        private void gridColumns_Leave(object sender, System.EventArgs e)
        {
            TGrid sdr = sender as TGrid;

            if (sdr != null)
            {
                try
                {
                    string newValue = sdr.CurrentView.EditingValue.ToString();
                    int fi = sdr.CurrentView.FocusedColumn.AbsoluteIndex;
                    if (fi == 2)
                    {
                        AttrColumn actualCol = (AttrColumn) gridViewColumns.GetRow(sdr.CurrentView.FocusedRowHandle);
                        if (!actualCol.DataTypeString.Equals(newValue, StringComparison.InvariantCultureIgnoreCase))
                            actualCol.DataTypeString = newValue;
                    }
                }
                catch
                {
                }
            }
        }
    }
}
