/*
 * A Windows Forms user control for defining or changing a table's columns: a grid lists one
 * ColumnProperties per column, and a property grid beside it shows the focused column in full. All
 * edits from buttons, shortcut keys and double-clicks go through a few methods that change the
 * shared columnList, refresh the grid and raise ColumnChanged so the host can react. IsAlter and
 * IsCreateLike must be set before Trl, because the Trl setter uses them to decide between loading
 * the table's existing columns and adding one fresh column. TableType chooses which of two data
 * type lists fills the Type combo box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quest.Common.Util.Extensions;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Grid;
using Quest.Toad.SAPHana.Trl.SAPHana.Datatype;
using Quest.Toad.SAPHana.Trl.SAPHana.Table;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using NJFLib.Controls;

namespace Quest.Toad.SAPHana.Doe.SAPHana.Table {
    public sealed class TableColumnsControl : BaseUserControl {
        /// <summary>
        /// In alter mode this holds a Clone of each column as loaded, made in the Trl setter before
        /// any edit, so OriginalColumns keeps the starting state apart from the edited columnList.
        /// </summary>
        private readonly List<ColumnProperties> _originalColumnList = new List<ColumnProperties>();
        /// <summary>
        /// Both flags are read only in the Trl setter, so changing them after Trl is assigned has
        /// no effect on which columns get loaded.
        /// </summary>
        private bool   isAlter;
        private bool   isCreateLike;

        private ITrl                       trl;
        /// <summary>
        /// The grid is bound to this same list instance, so code changes the list first and then
        /// calls RefreshGrid to show the change.
        /// </summary>
        private readonly List<ColumnProperties>                                     columnList;
        /// <summary>
        /// Template view that holds the five column definitions built in the constructor; the live
        /// main view copies them through SynchronizeData.
        /// </summary>
        private readonly GridView                                                     baseView;
        private readonly GridView                                                     gridView;
        private readonly GridColumn                                                   gridColumnPrimaryKey;
        private readonly GridColumn                                                   gridColumnColumnName;
        private readonly GridColumn                                                   gridColumnColumnType;
        private readonly GridColumn                                                   gridColumnNotNull;
        private readonly GridColumn                                                   gridColumnIdentity;
        /// <summary>
        /// A single combo box editor shared by every cell of the Type column; ReloadDataTypeEditor
        /// clears and refills its items whenever Trl or TableType changes.
        /// </summary>
        private readonly RepositoryItemComboBox repositoryComboBoxColumnDataType;
        /// <summary>
        /// Set by ReloadDataTypeEditor to the list's VARCHAR entry, and used by AddColumn as each
        /// new column's type, so a type list must be loaded before any column is added.
        /// </summary>
        private          DataTypeTrl                 defaultDataTypeTrl;

        private IContainer components;
        private Panel panelGrid;
        private Panel panelButtonsBottom;
        private SimpleButton simpleButtonDown;
        private SimpleButton simpleButtonUp;
        private ToadGridControl toadGridControlTableColumns;
        private SimpleButton buttonAddColumn;
        private SimpleButton buttonRemoveColumn;
        private SimpleButton buttonSetPrKey;
        private GlobalImageListManager globalImageListManager;
        private Panel panelColumnsGrid;
        private Panel panelColumnProperties;
        private CollapsibleSplitter collapsibleSplitter1;
        private LivePropertyGrid livePropertyGridColumnProperties;

        /// <summary>
        /// Create new instance of TableColumnsControl
        /// </summary>
        public TableColumnsControl() {
            // The designer method creates the components container itself; the null check below
            // keeps the Add calls working even if it did not.
            InitializeComponent();

            if(components == null) {
                components = new Container();
            }

            repositoryComboBoxColumnDataType = new RepositoryItemComboBox();
            repositoryComboBoxColumnDataType.Name = "repositoryComboBoxColumnDataType";
            // ImmediatePopup together with a hidden text editor means a type can only be picked
            // from the list, not typed in.
            repositoryComboBoxColumnDataType.ImmediatePopup = true;
            repositoryComboBoxColumnDataType.TextEditStyle = TextEditStyles.HideTextEditor;
            components.Add(repositoryComboBoxColumnDataType);


            gridView = (GridView)toadGridControlTableColumns.GridControl.MainView;
            gridView.SynchronizeData(baseView);
            baseView = new GridView();
            components.Add(baseView);
            // Five columns are added, and the indices below give the fixed display order: key
            // marker, name, type, not null, identity.
            baseView.Columns.AddRange(new[] { new GridColumn(), new GridColumn(), new GridColumn(), new GridColumn(), new GridColumn() });
            gridColumnPrimaryKey = baseView.Columns[0];
            gridColumnPrimaryKey.FieldName = "PrimaryKey";
            gridColumnPrimaryKey.Caption = "";
            SetColumnOptions(gridColumnPrimaryKey);
            // The key column is read-only and narrow; its value is drawn as an icon by
            // gridView_CustomDrawCell and changed only by PrimaryKeyToggle.
            gridColumnPrimaryKey.VisibleIndex = 0;
            gridColumnPrimaryKey.OptionsColumn.AllowSize = false;
            gridColumnPrimaryKey.OptionsColumn.AllowEdit = false;
            gridColumnPrimaryKey.OptionsColumn.FixedWidth = true;
            gridColumnPrimaryKey.Width = 20;

            gridColumnColumnName = baseView.Columns[1];
            gridColumnColumnName.FieldName = "ColumnName";
            gridColumnColumnName.Caption = Global.GetString("Column Name");
            SetColumnOptions(gridColumnColumnName);
            RepositoryItemTextEdit columnNameRepository = new RepositoryItemTextEdit();
            gridColumnColumnName.ColumnEdit = columnNameRepository;
            components.Add(columnNameRepository);
            gridColumnColumnName.VisibleIndex = 1;

            gridColumnColumnType = baseView.Columns[2];
            gridColumnColumnType.FieldName = "DataType";
            gridColumnColumnType.Caption = Global.GetString("Type");
            SetColumnOptions(gridColumnColumnType);
            gridColumnColumnType.ColumnEdit = repositoryComboBoxColumnDataType;
            ((RepositoryItemComboBox)gridColumnColumnType.ColumnEdit).Closed += TableColumnsControl_Close;
            gridColumnColumnType.VisibleIndex = 2;

            gridColumnNotNull = baseView.Columns[3];
            gridColumnNotNull.FieldName = "NotNull";
            gridColumnNotNull.Caption = Global.GetString("Not Null");
            gridColumnNotNull.ColumnEdit = new RepositoryItemCheckEdit();
            gridColumnNotNull.ColumnEdit.EditValueChanged += ColumnEdit_EditValueChanged;
            components.Add(gridColumnNotNull.ColumnEdit);
            SetColumnOptions(gridColumnNotNull);
            gridColumnNotNull.OptionsColumn.FixedWidth = true;
            gridColumnNotNull.Width = 60;
            gridColumnNotNull.VisibleIndex = 3;

            gridColumnIdentity = baseView.Columns[4];
            gridColumnIdentity.FieldName = "Identity";
            gridColumnIdentity.Caption = Global.GetString("Identity");
            gridColumnIdentity.ColumnEdit = new RepositoryItemCheckEdit();
            gridColumnIdentity.ColumnEdit.EditValueChanged += ColumnEdit_EditValueChanged2;
            components.Add(gridColumnIdentity.ColumnEdit);
            SetColumnOptions(gridColumnIdentity);
            gridColumnIdentity.OptionsColumn.FixedWidth = true;
            gridColumnIdentity.Width = 60;
            gridColumnIdentity.VisibleIndex = 4;
            // The Identity column is hidden by default; gridView_ShowingEditor still limits its
            // editing to integer-like types if it is ever shown.
            gridColumnIdentity.Visible = false;

            columnList = new List<ColumnProperties>();
            // Binding happens after the columns are defined, and the event handlers below are
            // attached only after the main view is synchronized with the template.
            toadGridControlTableColumns.DataSource = columnList;

            InitGridView(toadGridControlTableColumns);

            //synchronize the new grid with the other one to keep the settings
            gridView.SynchronizeData(baseView);

            gridView.FocusedRowChanged += new FocusedRowChangedEventHandler(gridView_FocusedRowChanged);
            gridView.CustomDrawCell += new RowCellCustomDrawEventHandler(gridView_CustomDrawCell);
            gridView.CellValueChanged += new CellValueChangedEventHandler(gridView_CellValueChanged);
            gridView.MouseDown += new MouseEventHandler(gridView_MouseDown);
            gridView.MasterRowGetRelationCount += new MasterRowGetRelationCountEventHandler(gridView_MasterRowGetRelationCount);
            gridView.ShowingEditor += new CancelEventHandler(gridView_ShowingEditor);
        }

        /// <summary>
        /// Table that control edits
        /// </summary>
        public ITrl Trl {
            get { return trl; }
            // A null value is ignored, leaving the earlier table in place. The type list is
            // reloaded before any column is added, because AddColumn needs defaultDataTypeTrl.
            set {
                if(value != null) {
                    trl = value;
                    ReloadDataTypeEditor(trl);
                    // Create-like and alter both load the table's existing columns; a plain create
                    // starts with one generated column instead.
                    if(isCreateLike || isAlter) {
                        AddExistingColumns();
                        if(isAlter) {
                            _originalColumnList.Clear();
                            foreach (ColumnProperties c in columnList) {
                                _originalColumnList.Add((ColumnProperties)c.Clone());
                            }
                        }
                    } else {
                        AddColumn();
                    }
                    livePropertyGridColumnProperties.ToolbarVisible = false;
                }
            }
        }

        /// <summary>
        /// True when doing column modifications
        /// </summary>
        public bool IsAlter {
            get { return isAlter; }
            set { isAlter = value; }
        }

        private Quest.Toad.SAPHana.Trl.SAPHana.Table.Table_Type m_type;
        private const int DEFAULT_PRECISION = 18;
        private const int DEFAULT_SCALE = 0;

        public Quest.Toad.SAPHana.Trl.SAPHana.Table.Table_Type TableType {
            get { return m_type; }
            set {
                // Every column gets the new type too, and the combo box is refilled from the
                // matching list. This relies on Trl having been set, because DataTypes returns
                // null until then.
                m_type = value;
                foreach (ColumnProperties p in Columns) {
                    p.TableType = m_type;
                }
                ReloadDataTypeEditor(trl);
            }
        }

        private DataTypeListTrl _columnDataTypes;
        private RowDataTypeListTrl _rowDataTypes;

        /// <summary>
        /// Data types of the database that is hosting the tables
        /// </summary>
        public ITrl DataTypes {
            // Builds each list once, on first use, from the table's schema and connection, then
            // caches it. Switching TableType back and forth reuses the cached lists. ROW gets the
            // row list; any other type gets the column list.
            get {
                if(trl == null) {
                    return null;
                }
                ITrl tmpTraces = null;
                if(TableType == Quest.Toad.SAPHana.Trl.SAPHana.Table.Table_Type.ROW) {
                    if(_rowDataTypes == null) {
                        _rowDataTypes = new RowDataTypeListTrl(trl.Parser.Schema, trl.Connection);
                    }
                    tmpTraces = _rowDataTypes;
                } else {
                    if(_columnDataTypes == null) {
                        _columnDataTypes = new DataTypeListTrl(trl.Parser.Schema, trl.Connection);
                    }
                    tmpTraces = _columnDataTypes;
                }
                return tmpTraces;
            }
        }

        /// <summary>
        /// True when creating Table Like another
        /// </summary>
        public bool IsCreateLike {
            get { return isCreateLike; }
            set { isCreateLike = value; }
        }
        /// <summary>
        /// List of columns that are defined inside the control
        /// </summary>
        public List<ColumnProperties> Columns {
            get { return columnList; }
        }

        public List<ColumnProperties> OriginalColumns {
            get { return _originalColumnList; }
        }


        /// <summary>
        /// Key object for this control's Events list, so the event costs no field until a handler
        /// is attached.
        /// </summary>
        private static readonly object columnChangedEvent = new object();

        public event EventHandler<ColumnChangedEventArgs> ColumnChanged {
            add {
                Events.AddHandler(columnChangedEvent, value);
            }
            remove {
                Events.RemoveHandler(columnChangedEvent, value);
            }
        }

        /// <summary>
        /// Looks the delegate up in Events on each call and raises the event only when at least one
        /// handler is attached.
        /// </summary>
        private void DoColumnChanged(ColumnProperties columnProperties, ColumnChangeEnum columnChangeEnum) {
            EventHandler<ColumnChangedEventArgs> columnChangedEventHandler = (EventHandler<ColumnChangedEventArgs>)Events[columnChangedEvent];
            if(columnChangedEventHandler != null) {
                columnChangedEventHandler(this, new ColumnChangedEventArgs(columnProperties, columnChangeEnum));
            }
        }

        private GridView CurrentGridView {
            // Read from the grid control on every call rather than using the cached gridView
            // field.
            get { return (GridView)toadGridControlTableColumns.GridControl.MainView; }
        }

        /// <summary>
        /// Shared by all five columns: resizing and sorting stay on, while grouping, merging and
        /// filtering are turned off.
        /// </summary>
        private static void SetColumnOptions(GridColumn gridColumn) {
            gridColumn.OptionsColumn.AllowSize = true;
            gridColumn.OptionsColumn.AllowGroup = DefaultBoolean.False;
            gridColumn.OptionsColumn.AllowMerge = DefaultBoolean.False;
            gridColumn.OptionsFilter.AllowAutoFilter = false;
            gridColumn.OptionsFilter.AllowFilter = false;
            gridColumn.OptionsColumn.AllowSort = DefaultBoolean.True;
        }

        /// <summary>
        /// Populate data type editor
        /// </summary>
        private void ReloadDataTypeEditor(ITrl tableTrl) {
            // The VARCHAR entry becomes the default type; when it is variable-length, its Length
            // is set to 20 on that shared object, and AddColumn copies that length into each new
            // column. If the list has no VARCHAR, the previous default is kept.
            string defaultDataTypeName = "VARCHAR";

            repositoryComboBoxColumnDataType.Items.Clear();

            foreach (DataTypeTrl dataTypeTrl in DataTypes.GetTrls()) {
                if(dataTypeTrl.Name == defaultDataTypeName) {
                    defaultDataTypeTrl = dataTypeTrl;

                    if(defaultDataTypeTrl.VariableLength) {
                        defaultDataTypeTrl.Length = 20;
                    }
                }

                repositoryComboBoxColumnDataType.Items.Add(dataTypeTrl);
            }
        }

        /// <summary>
        /// Takes an object and casts it to ToadGridControl; any other type throws
        /// InvalidCastException. It is called again after each rebind in RefreshGrid, because a
        /// rebind can reset these options.
        /// </summary>
        private static void InitGridView(object toadGridControl) {
            ToadGridControl gridView = (ToadGridControl)toadGridControl;
            GridView gridOptions = (GridView)gridView.GridControl.MainView;

            gridView.AllowGroup = SettingOverride.Enable;
            gridView.AllowCardView = false;
            gridView.ShowNavigatorPanel = SettingOverride.Enable;
            gridView.AllowSort = SettingOverride.Enable;

            gridOptions.OptionsMenu.EnableColumnMenu = false;
            gridOptions.OptionsMenu.EnableFooterMenu = false;
            gridOptions.OptionsMenu.EnableGroupPanelMenu = false;
            gridOptions.OptionsBehavior.AutoSelectAllInEditor = true;
            gridOptions.FocusRectStyle = DrawFocusRectStyle.None;
            gridOptions.OptionsView.ShowHorizontalLines = DefaultBoolean.True;
            gridOptions.OptionsView.ShowVerticalLines = DefaultBoolean.True;
            gridOptions.OptionsView.ShowFooter = false;
            gridOptions.OptionsCustomization.AllowFilter = false;
            gridOptions.OptionsSelection.MultiSelect = false;
            gridOptions.OptionsNavigation.UseTabKey = true;


            gridOptions.OptionsCustomization.AllowColumnMoving = false;
            gridOptions.OptionsCustomization.AllowColumnResizing = true;
        }

        /// <summary>
        /// Rebinds grid with the data
        /// </summary>
        public void RefreshGrid() {
            // With exactly one column the data source is rebound and the view settings are
            // reapplied. With more columns, RefreshDataSource keeps the existing binding and only
            // rereads the list.
            if(columnList.Count == 1) {
                //This is workaround for bug in DevExpress grid that takes long time to find the bug in my code
                toadGridControlTableColumns.DataSource = null;
                toadGridControlTableColumns.DataSource = columnList;

                InitGridView(toadGridControlTableColumns);

                //synchronize the new grid with the other one to keep the settings
                gridView.SynchronizeData(baseView);
            } else {
                toadGridControlTableColumns.GridControl.RefreshDataSource();
            }
        }

        private void PrimaryKeyToggle() {
            ColumnProperties properties = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;
            if(properties != null) {
                // Any nonzero value counts as set and becomes 0; 0 becomes 1. Setting a key also
                // forces NotNull to true, but clearing the key leaves NotNull as it was.
                properties.PrimaryKey = properties.PrimaryKey != 0 ? 0 : 1;
                if(properties.PrimaryKey == 1) {
                    properties.NotNull = true;
                }
                RefreshGrid();
            }
        }

        /// <summary>
        /// Gets new column name of the format COLUMN_xxx
        /// </summary>
        private string NewColumnName() {
            // Scans from COLUMN_1 upward and restarts the scan after each hit, so gaps are filled.
            // Example: with COLUMN_1 and COLUMN_3 present, 1 is found, 2 is not, and COLUMN_2 is
            // returned. Names are compared exactly, so "column_2" does not block COLUMN_2.
            int columnNumber = 1;
            bool found = true;

            //Try to find the very first number that is available
            while(found) {
                found = false;
                foreach (ColumnProperties p in columnList) {
                    if(p.ColumnName == string.Format("COLUMN_{0}", columnNumber)) {
                        columnNumber++;
                        found = true;
                        break;
                    }
                }
            }

            return string.Format("COLUMN_{0}", columnNumber);
        }
        /// <summary>
        /// Adds newly created column
        /// </summary>
        public ColumnProperties AddColumn() {
            // Each new column gets the first free generated name, the default type and its length.
            // It is appended at the end, focused, and its name cell opened in the editor before
            // Added is raised.
            ColumnProperties properties = new ColumnProperties(trl, m_type);
            properties.ColumnName = NewColumnName();
            properties.DataType = defaultDataTypeTrl;
            if(((DataTypeTrl)properties.DataType).VariableLength) {
                if(((DataTypeTrl)properties.DataType).Length != null) {
                    properties.Length = (int)((DataTypeTrl)properties.DataType).Length;
                }
            }

            // The type name is compared in upper case, and DEFAULT_PRECISION and DEFAULT_SCALE are
            // applied only when the default type is not DECIMAL.
            if(defaultDataTypeTrl.Name.ToUpper() != "DECIMAL") {
                properties.Precision = DEFAULT_PRECISION;
                properties.Scale = DEFAULT_SCALE;
            }

            columnList.Add(properties);
            livePropertyGridColumnProperties.SelectedObject = properties;

            RefreshGrid();
            // The last row is focused by list index right after the refresh, so the new column is
            // the one whose name cell gets the editor.
            CurrentGridView.FocusedRowHandle = columnList.Count - 1;

            SelectColumnNameText();

            DoColumnChanged(properties, ColumnChangeEnum.Added);

            return properties;
        }

        /// <summary>
        /// Selects column name text
        /// </summary>
        private void SelectColumnNameText() {
            // The column is looked up by field name in the live view, since the view's column
            // objects are copies taken from baseView by synchronization.
            CurrentGridView.FocusedColumn = CurrentGridView.Columns[gridColumnColumnName.FieldName];

            CurrentGridView.ShowEditor();
            if(CurrentGridView.ActiveEditor != null) {
                CurrentGridView.ActiveEditor.SelectAll();
            }
        }

        /// <summary>
        /// Return Columnproperties object for requested column
        /// </summary>
        /// <param name="columnName">Name of the column we are looking for</param>
        public ColumnProperties GetColumn(string columnName) {
            // Returns the first column whose name matches exactly, using case-sensitive
            // string.Equals, or null when none matches.
            ColumnProperties columnProperties = null;
            //return the column info about the column (return NULL if the column wasn't found in the list)
            foreach (ColumnProperties currentColumnProperties in columnList) {
                if(currentColumnProperties.ColumnName.Equals(columnName)) {
                    columnProperties = currentColumnProperties;
                    break;
                }
            }

            return columnProperties;
        }

        private void AddExistingColumns() {
            // Does nothing unless Trl is a TableTrl. Loaded columns are appended after any already
            // in the list.
            TableTrl tableTrl = Trl as TableTrl;
            if(tableTrl != null) {
                ColumnProperties firstColumn = null;

                foreach (ColumnProperties properties in tableTrl.GetTableColumnsProperites()) {
                    columnList.Add(properties);
                    if(firstColumn == null) {
                        firstColumn = properties;
                    }
                }

                livePropertyGridColumnProperties.SelectedObject = firstColumn;

                RefreshGrid();
                CurrentGridView.FocusedRowHandle = 0;

                // Added is raised once, for the first loaded column only, not once per column;
                // when the table has no columns, firstColumn is null and the event carries null.
                DoColumnChanged(firstColumn, ColumnChangeEnum.Added);
            }
        }

        /// <summary>
        /// Removes all columns that belong to the defined table
        /// </summary>
        /// <param name="columnName">Name of the column</param>
        public void RemoveColumn(string columnName) {
            // A copy of the column list is walked, so every column whose name matches is
            // removed.
            ColumnProperties[] columns = columnList.ToArray();
            for (int i = 0; i < columns.Length; i++) {
                ColumnProperties p = columns[i];

                if(p != null && p.ColumnName.Equals(columnName)) {
                    RemoveColumn(p);
                }
            }
        }

        /// <summary>
        /// The order is: remove from the list, raise Removed, dispose, then refresh. Handlers
        /// therefore see the column after it has left the list but before it is disposed.
        /// </summary>
        private void RemoveColumn(ColumnProperties columnProperties) {
            if(columnProperties != null) {
                columnList.Remove(columnProperties);
                DoColumnChanged(columnProperties, ColumnChangeEnum.Removed);
                columnProperties.Dispose();
                RefreshGrid();
            }
        }

        /// <summary>
        /// Removes the focused row; nothing happens when no row is focused.
        /// </summary>
        private void RemoveColumn() {
            ColumnProperties properties = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;

            if(properties != null) {
                RemoveColumn(properties);
            }
        }

        /// <summary>
        /// Reversing a range of two swaps the column with the one above it. Example: [A,B,C] with B
        /// focused gives oldIndex 1 and Reverse(0,2), which yields [B,A,C], and focus moves to 0.
        /// The first row is left unchanged.
        /// </summary>
        private void MoveColumnUp() {
            ColumnProperties properties = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;
            if(properties != null) {
                int oldIndex = columnList.IndexOf(properties);
                if(oldIndex > 0) {
                    int newIndex = oldIndex - 1;

                    columnList.Reverse(newIndex, 2);
                    DoColumnChanged(properties, ColumnChangeEnum.Moved);
                    RefreshGrid();
                    CurrentGridView.FocusedRowHandle = newIndex;
                }
            }
        }

        /// <summary>
        /// Swaps the column with the one below via Reverse(oldIndex,2). Example: [A,B,C] with B
        /// focused gives [A,C,B], with focus on 2. The last row is not moved.
        /// </summary>
        private void MoveColumnDown() {
            ColumnProperties properties = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;
            if(properties != null) {
                int oldIndex = columnList.IndexOf(properties);
                if(oldIndex < columnList.Count - 1) {
                    columnList.Reverse(oldIndex, 2);
                    DoColumnChanged(properties, ColumnChangeEnum.Moved);
                    RefreshGrid();
                    CurrentGridView.FocusedRowHandle = oldIndex + 1;
                }
            }
        }

        /// <summary>
        /// Mirrors the focused row into the property grid; when no row is focused, the property
        /// grid keeps showing its previous object.
        /// </summary>
        private void ShowCurrentRow() {
            ColumnProperties tmpProperties = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;

            if(tmpProperties != null) {
                livePropertyGridColumnProperties.SelectedObject = tmpProperties;
            }
        }

        /// <summary>
        /// Runs when the Type drop-down closes. FocusedRowChanged is detached first so the refresh
        /// below cannot push another row into the property grid. The focused handle is saved before
        /// PostEditor, which writes the chosen type into the row, because a rebind can move focus.
        /// </summary>
        private void TableColumnsControl_Close(object sender, ClosedEventArgs e) {
            gridView.FocusedRowChanged -= new FocusedRowChangedEventHandler(gridView_FocusedRowChanged);
            ColumnProperties currentColumnProperties = null;
            int focusedRowHandle = gridView.FocusedRowHandle;

            gridView.PostEditor();
            if(focusedRowHandle >= 0) {
                currentColumnProperties = (ColumnProperties)gridView.GetRow(focusedRowHandle);
            }

            // After the type changes, the column takes the new type's length, and precision and
            // scale are reset to 18 and 0 whenever the new type defines them, so values from the
            // old type are dropped.
            if(currentColumnProperties != null) {
                if(((DataTypeTrl)currentColumnProperties.DataType).VariableLength) {
                    if(((DataTypeTrl)currentColumnProperties.DataType).Length != null) {
                        currentColumnProperties.Length = (int)((DataTypeTrl)currentColumnProperties.DataType).Length;
                    }
                }
                if(((DataTypeTrl)currentColumnProperties.DataType).Precision != null) {
                    currentColumnProperties.Precision = DEFAULT_PRECISION;
                }
                if(((DataTypeTrl)currentColumnProperties.DataType).Scale != null) {
                    currentColumnProperties.Scale = DEFAULT_SCALE;
                }

                RefreshGrid();
                livePropertyGridColumnProperties.SelectedObject = currentColumnProperties;
            }
            // Focus is restored and the handler is attached again, so normal row tracking resumes.
            gridView.FocusedRowHandle = focusedRowHandle;
            gridView.FocusedRowChanged += new FocusedRowChangedEventHandler(gridView_FocusedRowChanged);
        }

        #region EventHandlers
        /// <summary>
        /// Flips NotNull on the focused row's object each time the Not Null check box's value
        /// changes, then refreshes the property grid so both views agree.
        /// </summary>
        private void ColumnEdit_EditValueChanged(object sender, EventArgs e) {
            ColumnProperties properties = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;
            if(properties != null) {
                properties.NotNull = !properties.NotNull;
                livePropertyGridColumnProperties.Refresh();
            }
        }


        /// <summary>
        /// Identity edits only refresh the property grid; the focused row handle is saved and
        /// restored around the refresh.
        /// </summary>
        private void ColumnEdit_EditValueChanged2(object sender, EventArgs e) {
            ColumnProperties properties = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;
            int rowNo = CurrentGridView.FocusedRowHandle;

            if(properties != null) {
                livePropertyGridColumnProperties.Refresh();
                CurrentGridView.FocusedRowHandle = rowNo;
            }
        }

        private void ColumnEdit_EditValueChanging2(object sender, ChangingEventArgs e) {
            ColumnProperties properties = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;
            int rowNo = CurrentGridView.FocusedRowHandle;

            if(properties.Existing) {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Only the key column is custom-drawn. A value of 1 paints the background and the key icon
        /// and marks the cell handled; any other value is drawn by the grid with empty text, so 0
        /// shows as a blank cell.
        /// </summary>
        private void gridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e) {
            if(e.Column.FieldName == gridColumnPrimaryKey.FieldName) {
                if(e.CellValue != null && (int)e.CellValue == 1) {
                    Rectangle rect = new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height);

                    e.Graphics.FillRectangle(e.Cache.GetSolidBrush(e.Appearance.BackColor), rect);
                    e.Graphics.DrawRectangle(e.Cache.GetPen(e.Appearance.BackColor), rect);
                    e.Graphics.DrawImage(GlobalImageListManager.ImageList.Images[57], rect); //57 is primary key ico index in the image list
                    e.Handled = true;
                }

                e.DisplayText = "";
            }
        }

        /// <summary>
        /// Any cell edit refreshes the property grid and raises Modified for the focused row's
        /// column.
        /// </summary>
        private void gridView_CellValueChanged(object sender, CellValueChangedEventArgs e) {
            livePropertyGridColumnProperties.Refresh();

            ColumnProperties properties = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;
            if(properties != null) {
                DoColumnChanged(properties, ColumnChangeEnum.Modified);
            }
        }

        /// <summary>
        /// Blocks the Identity editor unless the row's DataType name is in the integer-like list,
        /// compared case-insensitively. When the row has no type set, the editor is allowed.
        /// </summary>
        private void gridView_ShowingEditor(object sender, CancelEventArgs e) {
            ColumnProperties properties = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;
            if(properties != null) {
                if(gridView.FocusedColumn.FieldName.Equals("Identity", StringComparison.InvariantCultureIgnoreCase)) {
                    ColumnProperties currentColumnProperties = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;
                    DataTypeTrl dataTypeTrl = (DataTypeTrl)gridView.GetRowCellValue(gridView.FocusedRowHandle, "DataType");
                    if(dataTypeTrl != null && !dataTypeTrl.Name.In(new[] { "BIGINT", "INTEGER", "SMALLINT", "TINYINT", "UBIGINT", "UINT", "USMALLINT", "NUMERIC" }, StringComparison.InvariantCultureIgnoreCase)) {//allowed only for integer types, BIGINT, INTEGER, SMALLINT, TINYINT, UBIGINT, UINT, USMALLINT, NUMERIC
                        e.Cancel = true;
                    }
                }
            }
        }

        private void gridView_MouseDown(object sender, MouseEventArgs e) {
            // A double left-click on a row's key cell toggles the key, but only outside alter
            // mode; the Set primary key button does not check IsAlter.
            if(e.Button == MouseButtons.Left && e.Clicks == 2 && !IsAlter) {
                Point point = new Point(e.X, e.Y);
                GridHitInfo hitInfo = CurrentGridView.CalcHitInfo(point);
                // A row handle of 0 or more means a data row was hit, not a header or an empty
                // area.
                if(hitInfo.RowHandle >= 0 && hitInfo.Column != null && hitInfo.Column.FieldName == gridColumnPrimaryKey.FieldName) {
                    PrimaryKeyToggle();
                }
            }
        }

        private void gridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e) {
            ShowCurrentRow();
        }

        private static void gridView_MasterRowGetRelationCount(object sender, MasterRowGetRelationCountEventArgs e) {
            e.RelationCount = -1;
        }

        private void buttonSetPrKey_Click(object sender, EventArgs e) {
            PrimaryKeyToggle();
        }

        /// <summary>
        /// The button and the Alt+Down shortcut on the last row both reach AddColumn, so both raise
        /// the same Added event.
        /// </summary>
        private void buttonAddColumn_Click(object sender, EventArgs e) {
            AddColumn();
        }

        private void buttonRemoveColumn_Click(object sender, EventArgs e) {
            RemoveColumn();
        }

        private void simpleButtonUp_Click(object sender, EventArgs e) {
            MoveColumnUp();
        }

        private void simpleButtonDown_Click(object sender, EventArgs e) {
            MoveColumnDown();
        }

        /// <summary>
        /// After an edit in the property grid, the grid rereads its data so the row shows the new
        /// values; the focused row handle is saved and restored around the refresh.
        /// </summary>
        private void livePropertyGridColumnProperties_PropertyValueChanged(object s, PropertyValueChangedEventArgs e) {
            int focusedRowHandle = CurrentGridView.FocusedRowHandle;
            var currentCp = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;
            toadGridControlTableColumns.GridControl.RefreshDataSource();

            CurrentGridView.FocusedRowHandle = focusedRowHandle;
        }

        #endregion

        #region Keys

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
            // The open cell editor is closed before a move so that a pending edit is saved to its
            // column before the rows are swapped.
            if(keyData == (Keys.Alt | Keys.Up)) {
                gridView.CloseEditor();
                MoveColumnUp();
                return true;
            } else if(keyData == (Keys.Alt | Keys.Down)) {
                // On the last row, Alt+Down appends a new column instead of moving, so the user
                // can keep adding columns from the keyboard.
                if(gridView.FocusedRowHandle == gridView.RowCount - 1) {
                    AddColumn();
                } else {
                    gridView.CloseEditor();
                    MoveColumnDown();
                }
                return true;
            } else if(keyData == Keys.Delete) {
                // Delete removes a column only when the key message belongs to the grid control
                // itself. Otherwise false is returned, which leaves the key to normal handling,
                // such as deleting text in an open cell editor.
                Control c = Control.FromHandle(msg.HWnd);
                if(c is GridControl) {
                    RemoveColumn();
                    return true;
                }
                return false;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        protected override void Dispose(bool disposing) {
            // The components container also holds the repository editors and baseView added in the
            // constructor, so disposing it releases those as well.
            if(disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the child controls: a columns panel holding the grid above a row of buttons, and
        /// a property panel that the splitter can collapse. Layout values come from the resource
        /// file; each button's Click is wired to its handler here.
        /// </summary>
        private void InitializeComponent() {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TableColumnsControl));
            panelGrid = new Panel();
            toadGridControlTableColumns = new ToadGridControl();
            simpleButtonDown = new SimpleButton();
            simpleButtonUp = new SimpleButton();
            panelButtonsBottom = new Panel();
            buttonAddColumn = new SimpleButton();
            buttonRemoveColumn = new SimpleButton();
            buttonSetPrKey = new SimpleButton();
            globalImageListManager = new GlobalImageListManager(components);
            panelColumnsGrid = new Panel();
            panelColumnProperties = new Panel();
            livePropertyGridColumnProperties = new LivePropertyGrid();
            collapsibleSplitter1 = new CollapsibleSplitter();
            panelGrid.SuspendLayout();
            panelButtonsBottom.SuspendLayout();
            panelColumnsGrid.SuspendLayout();
            panelColumnProperties.SuspendLayout();
            SuspendLayout();

            // panelGrid
            panelGrid.Controls.Add(toadGridControlTableColumns);
            resources.ApplyResources(panelGrid, "panelGrid");
            helpTopicProvider.SetHelpFile(panelGrid, "");
            helpTopicProvider.SetHelpTopic(panelGrid, "");
            panelGrid.Name = "panelGrid";
            toolTip.SetSuperTip(panelGrid, null);

            // toadGridControlTableColumns
            toadGridControlTableColumns.AllowCardView = false;
            toadGridControlTableColumns.AllowCompare = false;
            toadGridControlTableColumns.AllowDeleteRow = false;
            toadGridControlTableColumns.AllowFilter = SettingOverride.Enable;
            toadGridControlTableColumns.AllowFooter = SettingOverride.Enable;
            toadGridControlTableColumns.AllowGridView = true;
            toadGridControlTableColumns.AllowGroup = SettingOverride.Enable;
            toadGridControlTableColumns.AllowInsertRow = true;
            toadGridControlTableColumns.AllowOpenAsChart = false;
            toadGridControlTableColumns.AllowOpenInPivotGrid = false;
            toadGridControlTableColumns.AllowOpenInReportDesigner = false;
            toadGridControlTableColumns.AllowOpenInTableBrowser = false;
            toadGridControlTableColumns.AllowPreview = false;
            toadGridControlTableColumns.AllowSaveToXSD = true;
            toadGridControlTableColumns.AllowSort = SettingOverride.Disable;
            toadGridControlTableColumns.AutoBestFit = SettingOverride.Disable;
            toadGridControlTableColumns.AutoPopulateColumns = true;
            toadGridControlTableColumns.AutoValidate = AutoValidate.EnableAllowFocusChange;
            toadGridControlTableColumns.ColumnAutoWidth = true;
            toadGridControlTableColumns.ColumnHints = false;
            toadGridControlTableColumns.CommitButtonBatchPanel = SettingOverride.Enable;
            toadGridControlTableColumns.Connection = null;
            toadGridControlTableColumns.DataSource = null;
            toadGridControlTableColumns.DisposeOldSource = false;
            resources.ApplyResources(toadGridControlTableColumns, "toadGridControlTableColumns");
            toadGridControlTableColumns.Editable = true;
            toadGridControlTableColumns.ForceReadAll = false;
            toadGridControlTableColumns.ForceSingleClickEditing = false;
            helpTopicProvider.SetHelpFile(toadGridControlTableColumns, "");
            helpTopicProvider.SetHelpTopic(toadGridControlTableColumns, "");
            toadGridControlTableColumns.Name = "toadGridControlTableColumns";
            toadGridControlTableColumns.ShowBatchPanel = SettingOverride.Enable;
            toadGridControlTableColumns.ShowContextMenu = false;
            toadGridControlTableColumns.ShowLineNumbers = false;
            toadGridControlTableColumns.ShowNavigatorPanel = SettingOverride.Enable;
            toadGridControlTableColumns.ShowNavigatorPanelEditButtons = false;
            toadGridControlTableColumns.ShowNotNullIndicator = false;
            toadGridControlTableColumns.ShowPreview = false;
            toadGridControlTableColumns.ShowRowState = false;
            toolTip.SetSuperTip(toadGridControlTableColumns, null);
            toadGridControlTableColumns.UseEmbeddedNavigator = false;

            // simpleButtonDown
            resources.ApplyResources(simpleButtonDown, "simpleButtonDown");
            globalImageListManager.SetGlobalImages(simpleButtonDown, new[] { "ImageList" });
            helpTopicProvider.SetHelpFile(simpleButtonDown, "");
            helpTopicProvider.SetHelpTopic(simpleButtonDown, "");
            simpleButtonDown.ImageLocation = ImageLocation.MiddleLeft;
            simpleButtonDown.ImageIndex = 26;
            simpleButtonDown.Name = "simpleButtonDown";
            simpleButtonDown.ToolTip = "Moves column Down (Alt+Down)";
            simpleButtonDown.ToolTipTitle = "Move down";
            simpleButtonDown.Click += new EventHandler(simpleButtonDown_Click);

            // simpleButtonUp
            resources.ApplyResources(simpleButtonUp, "simpleButtonUp");
            globalImageListManager.SetGlobalImages(simpleButtonUp, new[] { "ImageList" });
            helpTopicProvider.SetHelpFile(simpleButtonUp, "");
            helpTopicProvider.SetHelpTopic(simpleButtonUp, "");
            simpleButtonUp.ImageLocation = ImageLocation.MiddleLeft;
            simpleButtonUp.ImageIndex = 25;
            simpleButtonUp.Name = "simpleButtonUp";
            simpleButtonUp.ToolTip = "Moves column Up (Alt+Up)";
            simpleButtonUp.ToolTipTitle = "Move up";
            simpleButtonUp.Click += new EventHandler(simpleButtonUp_Click);

            // panelButtonsBottom
            panelButtonsBottom.Controls.Add(buttonAddColumn);
            panelButtonsBottom.Controls.Add(buttonRemoveColumn);
            panelButtonsBottom.Controls.Add(buttonSetPrKey);
            panelButtonsBottom.Controls.Add(simpleButtonUp);
            panelButtonsBottom.Controls.Add(simpleButtonDown);
            resources.ApplyResources(panelButtonsBottom, "panelButtonsBottom");
            helpTopicProvider.SetHelpFile(panelButtonsBottom, "");
            helpTopicProvider.SetHelpTopic(panelButtonsBottom, "");
            panelButtonsBottom.Name = "panelButtonsBottom";
            toolTip.SetSuperTip(panelButtonsBottom, null);

            // buttonAddColumn
            resources.ApplyResources(buttonAddColumn, "buttonAddColumn");
            helpTopicProvider.SetHelpFile(buttonAddColumn, "");
            helpTopicProvider.SetHelpTopic(buttonAddColumn, "");
            buttonAddColumn.Name = "buttonAddColumn";
            buttonAddColumn.TabStop = false;
            buttonAddColumn.ToolTip = "Adds new column at the bottom of the column list. (Alt+A)";
            buttonAddColumn.ToolTipTitle = "Add column";
            buttonAddColumn.Click += new EventHandler(buttonAddColumn_Click);

            // buttonRemoveColumn
            resources.ApplyResources(buttonRemoveColumn, "buttonRemoveColumn");
            helpTopicProvider.SetHelpFile(buttonRemoveColumn, "");
            helpTopicProvider.SetHelpTopic(buttonRemoveColumn, "");
            buttonRemoveColumn.Name = "buttonRemoveColumn";
            buttonRemoveColumn.TabStop = false;
            buttonRemoveColumn.ToolTip = "Removes column from the grid. (Alt+R or Del)";
            buttonRemoveColumn.ToolTipTitle = "Remove column";
            buttonRemoveColumn.Click += new EventHandler(buttonRemoveColumn_Click);

            // buttonSetPrKey
            resources.ApplyResources(buttonSetPrKey, "buttonSetPrKey");
            helpTopicProvider.SetHelpFile(buttonSetPrKey, "");
            helpTopicProvider.SetHelpTopic(buttonSetPrKey, "");
            buttonSetPrKey.Name = "buttonSetPrKey";
            buttonSetPrKey.TabStop = false;
            buttonSetPrKey.ToolTip = "Set primary key to selected column. (Alt+S)";
            buttonSetPrKey.ToolTipTitle = "Set primary key";
            buttonSetPrKey.Click += new EventHandler(buttonSetPrKey_Click);

            // panelColumnsGrid
            panelColumnsGrid.Controls.Add(panelGrid);
            panelColumnsGrid.Controls.Add(panelButtonsBottom);
            resources.ApplyResources(panelColumnsGrid, "panelColumnsGrid");
            helpTopicProvider.SetHelpFile(panelColumnsGrid, "");
            helpTopicProvider.SetHelpTopic(panelColumnsGrid, "");
            panelColumnsGrid.Name = "panelColumnsGrid";
            toolTip.SetSuperTip(panelColumnsGrid, null);

            // panelColumnProperties
            panelColumnProperties.Controls.Add(livePropertyGridColumnProperties);
            resources.ApplyResources(panelColumnProperties, "panelColumnProperties");
            helpTopicProvider.SetHelpFile(panelColumnProperties, "");
            helpTopicProvider.SetHelpTopic(panelColumnProperties, "");
            panelColumnProperties.Name = "panelColumnProperties";
            toolTip.SetSuperTip(panelColumnProperties, null);

            // livePropertyGridColumnProperties
            resources.ApplyResources(livePropertyGridColumnProperties, "livePropertyGridColumnProperties");
            helpTopicProvider.SetHelpFile(livePropertyGridColumnProperties, "");
            helpTopicProvider.SetHelpTopic(livePropertyGridColumnProperties, "");
            livePropertyGridColumnProperties.Name = "livePropertyGridColumnProperties";
            livePropertyGridColumnProperties.PropertySort = PropertySort.Categorized;
            toolTip.SetSuperTip(livePropertyGridColumnProperties, null);
            livePropertyGridColumnProperties.ToolbarVisible = false;
            livePropertyGridColumnProperties.PropertyValueChanged += new PropertyValueChangedEventHandler(livePropertyGridColumnProperties_PropertyValueChanged);

            // collapsibleSplitter1
            collapsibleSplitter1.AnimationDelay = 20;
            collapsibleSplitter1.AnimationStep = 20;
            collapsibleSplitter1.BorderStyle3D = Border3DStyle.Flat;
            collapsibleSplitter1.ControlToHide = panelColumnProperties;
            resources.ApplyResources(collapsibleSplitter1, "collapsibleSplitter1");
            collapsibleSplitter1.ExpandParentForm = false;
            helpTopicProvider.SetHelpFile(collapsibleSplitter1, "");
            helpTopicProvider.SetHelpTopic(collapsibleSplitter1, "");
            collapsibleSplitter1.HotColor = Color.Lavender;
            collapsibleSplitter1.Name = "collapsibleSplitter1";
            toolTip.SetSuperTip(collapsibleSplitter1, null);
            collapsibleSplitter1.TabStop = false;
            collapsibleSplitter1.UseAnimations = false;
            collapsibleSplitter1.VisualStyle = NJFLib.Controls.VisualStyles.XP;

            // TableColumnsControl
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(panelColumnsGrid);
            Controls.Add(collapsibleSplitter1);
            Controls.Add(panelColumnProperties);
            helpTopicProvider.SetHelpFile(this, "");
            helpTopicProvider.SetHelpTopic(this, "");
            Name = "TableColumnsControl";
            toolTip.SetSuperTip(this, null);
            panelGrid.ResumeLayout(false);
            panelButtonsBottom.ResumeLayout(false);
            panelColumnsGrid.ResumeLayout(false);
            panelColumnProperties.ResumeLayout(false);
            ResumeLayout(false);
        }

    }
}
