/*
 * Edits the column list of a table being created, created-like or altered, as a DevExpress grid
 * with a property grid beside it. Setting Trl loads the data types into the type combo box. It
 * then either copies the table's existing columns in or adds one default column. In alter mode it
 * also keeps cloned copies of the loaded columns. Buttons, double-clicks, key combinations and
 * editor events all act on the shared columnList and then refresh the grid. Changes are reported
 * through ColumnChanged, and each change keeps the same rules: primary-key and identity columns
 * are set not-null, and identity is cleared for types that cannot carry it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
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
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Grid;
using Quest.Toad.Properties;
using Quest.Toad.SAP.Settings;
using Quest.Toad.SAP.Trl.ASE;
using Quest.Toad.SAP.Trl.ASE.Datatype;
using Quest.Toad.SAP.Trl.SA;
using Quest.Toad.SAP.Trl.SA.Column;
using Quest.Toad.SAP.Trl.SA.Domain;
using Quest.Toad.SAP.Trl.SA.Table;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.SA.Table
{
    public sealed class TableColumnsControl : BaseUserControl
    {
        #region Variables

        #region Private

        /// <summary>
        /// Mode flags read by the Trl setter, so IsAlter and IsCreateLike must be set before Trl is
        /// assigned. Otherwise the control treats the table as new and adds a default column.
        /// </summary>
        private bool isAlter;
        private bool isCreateLike;
        private ITrl trl;
        /// <summary>
        /// The grid's data source. It is readonly so the list instance the grid is bound to never
        /// changes; every edit changes this list in place and then calls RefreshGrid.
        /// </summary>
        private readonly List<ColumnProperties> columnList;
        /// <summary>
        /// Used to hold a copy of the original list of columns for compare purposes when altering the table
        /// </summary>
        private readonly List<ColumnProperties> _originalColumnList = new List<ColumnProperties>();
        /// <summary>
        /// A view built in code that defines the five editable columns. Its setup is applied to the
        /// grid's main view through SynchronizeData each time the data source is bound.
        /// </summary>
        private readonly GridView baseView;
        private readonly GridView gridView;
        private readonly GridColumn gridColumnPrimaryKey;
        private readonly GridColumn gridColumnColumnName;
        private readonly GridColumn gridColumnColumnType;
        private readonly GridColumn gridColumnNotNull;
        private readonly GridColumn gridColumnIdentity;
        private readonly RepositoryItemComboBox repositoryComboBoxColumnDataType;
        /// <summary>
        /// The type picked for new columns. It is found by name in ReloadDataTypeEditor and stays
        /// unset if no loaded type matches the configured default name.
        /// </summary>
        private DataTypeTrl defaultDataTypeTrl;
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

        #endregion

        #region Constants

        /// <summary>
        /// Applied as the precision and scale of new columns and whenever a type is chosen from the
        /// combo box, as long as that type has a precision or scale.
        /// </summary>
        private const int DEFAULT_PRECISION = 18;
        private const int DEFAULT_SCALE = 0;

        #endregion

        #endregion

        /// <summary>
        /// The order is InitializeComponent, then the repository editors, then baseView's columns,
        /// then binding columnList. The grid events are hooked last, so none fire while the control
        /// is being set up.
        /// </summary>
        public TableColumnsControl()
        {
            InitializeComponent();

            // DisableTextEditor limits the type cell to picking from the loaded data types. Adding
            // the editor to components means Dispose releases it with the control.
            this.repositoryComboBoxColumnDataType = new RepositoryItemComboBox();
            this.repositoryComboBoxColumnDataType.Name = "repositoryComboBoxColumnDataType";
            this.repositoryComboBoxColumnDataType.ImmediatePopup = true;
            this.repositoryComboBoxColumnDataType.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.components.Add(this.repositoryComboBoxColumnDataType);
            this.gridView = (GridView)this.toadGridControlTableColumns.GridControl.MainView;            
            this.gridView.SynchronizeData(this.baseView);
            this.baseView = new GridView();
            this.components.Add(this.baseView);
            // 
            // baseView
            // 
            this.baseView.Columns.AddRange(new GridColumn[]{
			new GridColumn(),
			new GridColumn(),
			new GridColumn(),
			new GridColumn(),
			new GridColumn()});
            // The primary-key column is narrow and not editable. Its value is an int (0 or 1) that
            // is changed only by PrimaryKeyToggle, and gridView_CustomDrawCell paints it as an
            // icon.
            this.gridColumnPrimaryKey = this.baseView.Columns[0];
            this.gridColumnPrimaryKey.FieldName = "PrimaryKey";
            this.gridColumnPrimaryKey.Caption = "";
            SetColumnOptions(this.gridColumnPrimaryKey);
            this.gridColumnPrimaryKey.VisibleIndex = 0;
            this.gridColumnPrimaryKey.OptionsColumn.AllowSize = false;
            this.gridColumnPrimaryKey.OptionsColumn.AllowEdit = false;
            this.gridColumnPrimaryKey.OptionsColumn.FixedWidth = true;
            this.gridColumnPrimaryKey.Width = 20;

            this.gridColumnColumnName = this.baseView.Columns[1];
            this.gridColumnColumnName.FieldName = "ColumnName";
            this.gridColumnColumnName.Caption = Global.GetString("Column Name");
            SetColumnOptions(this.gridColumnColumnName);
            // The name column gets a plain text editor so that ActivateColumnEditor can find a
            // TextEdit and select its whole text.
            RepositoryItem t = new RepositoryItemTextEdit();
            this.components.Add(t);
            this.gridColumnColumnName.ColumnEdit = t;

            this.gridColumnColumnName.VisibleIndex = 1;

            this.gridColumnColumnType = this.baseView.Columns[2];
            this.gridColumnColumnType.FieldName = "DataType";
            this.gridColumnColumnType.Caption = Global.GetString("Type");
            SetColumnOptions(this.gridColumnColumnType);
            // Choosing a type in the combo box raises Closed, which applies the defaults for that
            // type to the focused row.
            this.gridColumnColumnType.ColumnEdit = this.repositoryComboBoxColumnDataType;
            ((RepositoryItemComboBox)this.gridColumnColumnType.ColumnEdit).Closed += new ClosedEventHandler(this.TableColumnsControl_Close);
           
            this.gridColumnColumnType.VisibleIndex = 2;

            this.gridColumnNotNull = this.baseView.Columns[3];
            this.gridColumnNotNull.FieldName = "NotNull";
            this.gridColumnNotNull.Caption = Global.GetString("Not Null");
            // Each time this check editor's value changes, ColumnEdit_EditValueChanged flips
            // NotNull on the row object directly.
            this.gridColumnNotNull.ColumnEdit = new RepositoryItemCheckEdit();
            this.components.Add(this.gridColumnNotNull.ColumnEdit);
            this.gridColumnNotNull.ColumnEdit.EditValueChanged += this.ColumnEdit_EditValueChanged;
            SetColumnOptions(this.gridColumnNotNull);
            this.gridColumnNotNull.OptionsColumn.FixedWidth = true;
            this.gridColumnNotNull.Width = 60;
            
            this.gridColumnNotNull.VisibleIndex = 3;

            this.gridColumnIdentity = this.baseView.Columns[4];
            this.gridColumnIdentity.FieldName = "Identity";
            this.gridColumnIdentity.Caption = Global.GetString("Identity");
            // Identity has both a Changing handler, which blocks edits on existing columns, and a
            // Changed handler, which toggles the value and forces NotNull.
            this.gridColumnIdentity.ColumnEdit = new RepositoryItemCheckEdit();
            this.gridColumnIdentity.ColumnEdit.EditValueChanged += new EventHandler(this.ColumnEdit_EditValueChanged2);
            this.gridColumnIdentity.ColumnEdit.EditValueChanging += new ChangingEventHandler(this.ColumnEdit_EditValueChanging2);
            this.components.Add(this.gridColumnIdentity.ColumnEdit);
            SetColumnOptions(this.gridColumnIdentity);
            this.gridColumnIdentity.OptionsColumn.FixedWidth = true;
            this.gridColumnIdentity.Width = 60;
            this.gridColumnIdentity.VisibleIndex = 4;

            // Binding is followed by InitGridView and SynchronizeData, the same steps RefreshGrid
            // repeats when it rebinds.
            this.columnList = new List<ColumnProperties>();
            this.toadGridControlTableColumns.DataSource = this.columnList;
            InitGridView(this.toadGridControlTableColumns);
            this.gridView.SynchronizeData(this.baseView);
            

            // FocusedRowChanged keeps the property grid showing the focused row. ShowingEditor
            // blocks Identity and NotNull edits that the rules do not allow.
            this.gridView.FocusedRowChanged += this.gridView_FocusedRowChanged;
            this.gridView.CustomDrawCell += this.gridView_CustomDrawCell;
            this.gridView.CellValueChanged += this.gridView_CellValueChanged;
            this.gridView.MouseDown += this.gridView_MouseDown;
            this.gridView.MasterRowGetRelationCount += gridView_MasterRowGetRelationCount;
            this.gridView.ShowingEditor += this.gridView_ShowingEditor;
        }

        /// <summary>
        /// Runs when the type combo box closes. It applies the new type's defaults to the focused
        /// row: the type's length when the type is variable-length, precision 18 and scale 0 when
        /// the type has them, identity cleared when the type cannot have it, and the user-defined
        /// flag with its base type when a domain has the same name.
        /// </summary>
        private void TableColumnsControl_Close(object sender, ClosedEventArgs e)
        {
            // Unhooked so that refreshing the grid does not move the property grid to another row.
            // The handler is hooked again, and the focus restored, at the end.
            this.gridView.FocusedRowChanged -= this.gridView_FocusedRowChanged;
            ColumnProperties selectedColumn = null;
            int index = this.gridView.FocusedRowHandle;
            // Posting the editor first writes the chosen type into the row object before DataType
            // is read below.
            this.gridView.PostEditor();
            if (index >= 0)
            {
                selectedColumn = (ColumnProperties)gridView.GetRow(index);
            }

            if (selectedColumn != null)
            {
                // DataType is cast to DataTypeTrl, so every item in the combo box must be a
                // DataTypeTrl.
                if (((SAP.Trl.ASE.Datatype.DataTypeTrl)selectedColumn.DataType).VariableLength)
                {
                    selectedColumn.Length = ((SAP.Trl.ASE.Datatype.DataTypeTrl) selectedColumn.DataType).Length;
                }
                if (((SAP.Trl.ASE.Datatype.DataTypeTrl) selectedColumn.DataType).Precision.HasValue)
                {
                    // Precision and scale are reset to the defaults rather than kept from the
                    // previous type.
                    selectedColumn.Precision = DEFAULT_PRECISION;
                }
                if (((SAP.Trl.ASE.Datatype.DataTypeTrl) selectedColumn.DataType).Scale.HasValue)
                {
                    selectedColumn.Scale = DEFAULT_SCALE;
                }
                if (!((SAP.Trl.ASE.Datatype.DataTypeTrl) selectedColumn.DataType).CanSetIdentity)
                {
                    selectedColumn.Identity = false;
                }

                // The domains are read through the connection each time a type is chosen. A match
                // by name marks the column as a user-defined type and stores that domain's base
                // type.
                DomainListTrl domain = new DomainListTrl(this.Trl.Connection);
                ITrl column = domain.GetTrls().Find(delegate(ITrl param)
                                                        {
                                                            return param.Name == selectedColumn.DataType.Name;
                                                        });
                if (column != null)
                {
                    selectedColumn.IsUserDefindedtype = true;
                    selectedColumn.UserDefindedDatatype = (column as DomainTrl).BaseType;
                }
                
                RefreshGrid();
                livePropertyGridColumnProperties.SelectedObject = selectedColumn;
            }
            // index was taken before PostEditor and RefreshGrid, so focus returns to the same row
            // even when a one-row list is rebound.
            this.gridView.FocusedRowHandle = index;
            this.gridView.FocusedRowChanged += this.gridView_FocusedRowChanged;
        }

        #region Properties

        /// <summary>
        /// Assigning a table starts the load. A null value is ignored, and each non-null assignment
        /// adds columns again to the current list.
        /// </summary>
        public ITrl Trl
        {
            get
            {
                return this.trl;
            }
            set
            {
                if (value != null)
                {
                    this.trl = value;
                    // The data types must be loaded before columns are added, because FindDataType
                    // searches the combo box items and AddColumn uses defaultDataTypeTrl.
                    this.ReloadDataTypeEditor(this.trl);
                    if (this.isCreateLike || this.isAlter)
                    {
                        this.AddExistingColumns();
                       
                        // Only alter mode keeps a snapshot. Each column is cloned so later edits
                        // to columnList do not change OriginalColumns.
                        if (this.isAlter)
                        {
                            //make a copy of this.columnList
                            _originalColumnList.Clear();
                            foreach (ColumnProperties col in this.columnList)
                            {
                                _originalColumnList.Add((ColumnProperties) col.Clone());
                            }
                        }
                    }
                    else
                    {
                        this.AddColumn();
                    }
                    this.livePropertyGridColumnProperties.ToolbarVisible = false;
                }
            }
        }

        public bool IsAlter
        {
            get
            {
                return this.isAlter;
            }
            set
            {
                this.isAlter = value;
            }
        }

        public bool IsCreateLike
        {
            get
            {
                return this.isCreateLike;
            }
            set
            {
                this.isCreateLike = value;
            }
        }

        /// <summary>
        /// The live list behind the grid. Callers see every edit, including reordering, because the
        /// list is not copied.
        /// </summary>
        public List<ColumnProperties> Columns
        {
            get
            {
                return this.columnList;
            }
        }

        /// <summary>
        /// Filled only when Trl is set in alter mode; otherwise it stays empty.
        /// </summary>
        public List<ColumnProperties> OriginalColumns
        {
            get
            {
                return _originalColumnList;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// The key under which ColumnChanged handlers are stored in the control's Events list.
        /// </summary>
        private static readonly object columnChangedEvent = new object();

        public event EventHandler<ColumnChangedEventArgs> ColumnChanged
        {
            add
            {
                this.Events.AddHandler(columnChangedEvent, value);
            }
            remove
            {
                this.Events.RemoveHandler(columnChangedEvent, value);
            }
        }

        /// <summary>
        /// Raises ColumnChanged only when a handler is registered. The column argument can be null
        /// when AddExistingColumns finds no columns.
        /// </summary>
        private void DoColumnChanged(ColumnProperties columnProperties, ColumnChangeEnum columnChangeEnum)
        {
            EventHandler<ColumnChangedEventArgs> columnChanged = (EventHandler<ColumnChangedEventArgs>) this.Events[columnChangedEvent];
            if (columnChanged != null)
            {
                columnChanged(this, new ColumnChangedEventArgs(columnProperties, columnChangeEnum));
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Reads the grid's current main view each time instead of using the gridView field.
        /// </summary>
        private GridView CurrentGridView
        {
            get
            {
                return (GridView) toadGridControlTableColumns.GridControl.MainView;
        }
        }
        private static void SetColumnOptions(GridColumn gridColumn)
        {
            gridColumn.OptionsColumn.AllowSize = true;
            gridColumn.OptionsColumn.AllowGroup = DefaultBoolean.False;
            gridColumn.OptionsColumn.AllowMerge = DefaultBoolean.False;
            gridColumn.OptionsFilter.AllowAutoFilter = false;
            gridColumn.OptionsFilter.AllowFilter = false;
            gridColumn.OptionsColumn.AllowSort = DefaultBoolean.True;
        }

        /// <summary>
        /// Clears and refills the type combo box from the schema and connection of the given
        /// object. The default type gets a length from settings, or 20 when that setting is zero or
        /// less.
        /// </summary>
        private void ReloadDataTypeEditor(ITrl tableTrl)
        {
            string defaultDataType = SybaseSettings.Instance.DefaultColumnDataType;
            this.repositoryComboBoxColumnDataType.Items.Clear();
            DataTypeListTrl dataTypeListTrl = new DataTypeListTrl(tableTrl.Parser.Schema, tableTrl.Connection);
            List<ITrl> typeList = dataTypeListTrl.GetTrls();
            // The foreach casts each loaded ITrl to DataTypeTrl.
            foreach (SAP.Trl.ASE.Datatype.DataTypeTrl dt in typeList)
            {
                if (dt.Name == defaultDataType)
                {
                    this.defaultDataTypeTrl = dt;
                    if (this.defaultDataTypeTrl.VariableLength)
                    {
                        this.defaultDataTypeTrl.Length = SybaseSettings.Instance.DefaultColumnLength > 0 ? SybaseSettings.Instance.DefaultColumnLength : 20;
                    }
                }
                this.repositoryComboBoxColumnDataType.Items.Add(dt);
            }
        }

        /// <summary>
        /// Turns off grouping, sorting, filtering, menus, the navigator and multi-select. It must
        /// be called again after each rebinding of the data source.
        /// </summary>
        private static void InitGridView(object toadGridControl)
        {
            ToadGridControl toadGrid = (ToadGridControl)toadGridControl;
            GridView gridView = (GridView)toadGrid.GridControl.MainView;
            toadGrid.AllowGroup = SettingOverride.Disable;
            toadGrid.AllowCardView = false;
            toadGrid.ShowNavigatorPanel = SettingOverride.Disable;
            toadGrid.AllowSort = SettingOverride.Disable;
            gridView.OptionsMenu.EnableColumnMenu = false;
            gridView.OptionsMenu.EnableFooterMenu = false;
            gridView.OptionsMenu.EnableGroupPanelMenu = false;
            gridView.OptionsBehavior.AutoSelectAllInEditor = true;
            gridView.FocusRectStyle = DrawFocusRectStyle.None;
            gridView.OptionsView.ShowHorizontalLines = DefaultBoolean.True;
            gridView.OptionsView.ShowVerticalLines = DefaultBoolean.True;
            gridView.OptionsView.ShowFooter = false;
            gridView.OptionsCustomization.AllowFilter = false;
            gridView.OptionsSelection.MultiSelect = false;
            gridView.OptionsNavigation.UseTabKey = true;
            gridView.OptionsCustomization.AllowColumnMoving = false;
            gridView.OptionsCustomization.AllowColumnResizing = true;
            gridView.ActiveFilterEnabled = false;
        }

        /// <summary>
        /// With exactly one column the data source is unbound and bound again. In every other case
        /// the grid only re-reads the list.
        /// </summary>
        public void RefreshGrid()
        {
            if (this.columnList.Count == 1)
            {
                // Grid control hangs when refreshing with just one item
                // We must reload the datasource each and init the grids
                // each time - just using grid.Columns.Clear leaves a trace of the
                // last item
                this.toadGridControlTableColumns.DataSource = null;
                this.toadGridControlTableColumns.DataSource = this.columnList;
                InitGridView(this.toadGridControlTableColumns);
                this.gridView.SynchronizeData(this.baseView);
            }
            else
            {
                this.toadGridControlTableColumns.GridControl.RefreshDataSource() ;
            }
        }


        #region grid events

        /// <summary>
        /// Toggles the focused row's key flag between 0 and 1. Setting it to 1 also sets NotNull,
        /// while clearing it leaves NotNull as it is.
        /// </summary>
        private void PrimaryKeyToggle()
        {
            //get selected
            ColumnProperties columnProperties = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;
            if (columnProperties != null)
            {
                columnProperties.PrimaryKey = columnProperties.PrimaryKey == 0 ? 1 : 0; 
                if (columnProperties.PrimaryKey == 1)
                {
                    columnProperties.NotNull = true;
                }
                // The list index is taken before RefreshGrid so focus can be put back on the same
                // column afterwards.
                int index = this.columnList.IndexOf(columnProperties);
                RefreshGrid();
                CurrentGridView.FocusedRowHandle = index;
            }
        }

        /// <summary>
        /// Returns the lowest "Column_n" name, counting from 1, that no column uses.
        /// </summary>
        private string NewColumnName()
        {
            int newColNumber = 1;
            bool foundColumn = true;
            // The scan starts over after each hit because a lower entry in the list may match the
            // new number. For example, with Column_2 and Column_1 in that order, the first pass
            // hits Column_1, the next pass hits Column_2, and the result is Column_3.
            while (foundColumn)
            {
                foundColumn = false;
                foreach (ColumnProperties col in this.columnList)
                {
                    if (col.ColumnName == string.Format("Column_{0}", newColNumber))
                    {
                        newColNumber++;
                        foundColumn = true;
                        break;
                    }
                }
            }
            return string.Format("Column_{0}", newColNumber);
        }

        /// <summary>
        /// Appends a column with a unique name and the default type. It then focuses the new
        /// column, raises Added and opens the name editor with its text selected.
        /// </summary>
        private void AddColumn()
        {
            ColumnProperties newColumn = new ColumnProperties(this.trl);
            newColumn.ColumnName = NewColumnName();
            newColumn.DataType = this.defaultDataTypeTrl;
            // Assumes defaultDataTypeTrl was found by ReloadDataTypeEditor, since its
            // VariableLength is read here.
            if (((DataTypeTrl) newColumn.DataType).VariableLength)
            {
                newColumn.Length = ((DataTypeTrl) newColumn.DataType).Length;
            }
            // New columns always start with precision 18 and scale 0, whatever the type.
            newColumn.Precision = DEFAULT_PRECISION;
            newColumn.Scale = DEFAULT_SCALE;

            // Same domain lookup as in TableColumnsControl_Close, so a default type whose name
            // matches a domain is marked user-defined.
            DomainListTrl domain = new DomainListTrl(this.Trl.Connection);
            ITrl column = domain.GetTrls().Find(delegate(ITrl param)
                                                        {
                                                            return param.Name == newColumn.DataType.Name;
                                                        });
            if (column != null )
            {
                newColumn.IsUserDefindedtype = true;
                newColumn.UserDefindedDatatype = (column as DomainTrl).BaseType;
            }
            

            // The column is added and shown in the property grid before the refresh, so the focus
            // set after the refresh can use the last index.
            this.columnList.Add(newColumn);
            livePropertyGridColumnProperties.SelectedObject = newColumn;
            RefreshGrid();
            CurrentGridView.FocusedRowHandle = (this.columnList.Count - 1);
            this.DoColumnChanged(newColumn, ColumnChangeEnum.Added);
            this.ActivateColumnEditor();
        }

        /// <summary>
        /// Moves focus to the name cell of the focused row and opens its editor with all text
        /// selected, ready for typing a name.
        /// </summary>
        private void ActivateColumnEditor()
        {
            CurrentGridView.FocusedColumn = CurrentGridView.Columns[this.gridColumnColumnName.FieldName];
            CurrentGridView.ShowEditor();
            TextEdit textEdit = CurrentGridView.ActiveEditor as TextEdit;
            if (textEdit != null)
            {
                textEdit.SelectAll();
            }
        }

        /// <summary>
        /// Copies each column of the assigned table into a ColumnProperties object, in the table's
        /// order. Nothing happens unless Trl is a TableTrl.
        /// </summary>
        private void AddExistingColumns()
        {
            TableTrl tableTrl = this.Trl as TableTrl;
            if (tableTrl != null)
            {
                ColumnProperties focusedColumn = null;
                List<ITrl> columnTrls = tableTrl.GetColumnTrls();


                for(int i = 0; i < columnTrls.Count; i++)
                {
                    ColumnTrl columnTrl = (ColumnTrl) columnTrls[i];
                    ColumnProperties columnProperties = new ColumnProperties(columnTrl);
                    DataTypeTrl dataTypeTrl = this.FindDataType(columnTrl.Datatype);
                    // OriginalColumnName keeps the loaded name so a later rename can be compared
                    // with it.
                    columnProperties.OriginalColumnName = columnTrl.Name;
                    columnProperties.ColumnName = columnTrl.Name;
                    columnProperties.DataType = dataTypeTrl;
                    columnProperties.NotNull = !columnTrl.AllowNulls;
                    columnProperties.Identity = columnTrl.Identity;
                    columnProperties.DefaultValue = (string)columnTrl.DefaultValue;
                    // Existing is set only in alter mode. It blocks identity edits through
                    // ColumnEdit_EditValueChanging2.
                    columnProperties.Existing = this.IsAlter;
                    columnProperties.IsUserDefindedtype = columnTrl.IsUserDefindedtype;
                    columnProperties.UserDefindedDatatype = columnTrl.UserDefindedDatatype;
                    if (dataTypeTrl != null)
                    {
                        if (dataTypeTrl.VariableLength)
                        {
                            columnProperties.Length = columnTrl.Length;
                        }
                        if (dataTypeTrl.Precision.HasValue)
                        {
                            columnProperties.Precision = columnTrl.Length;
                        }
                        if (dataTypeTrl.Scale.HasValue)
                        {
                            if (columnTrl.Scale.HasValue)
                            {
                                columnProperties.Scale = columnTrl.Scale.Value;
                            }
                        }
                    }
                    // The bool key flag becomes the int 0/1 form used by the grid's key column.
                    columnProperties.PrimaryKey = columnTrl.PrimaryKey ? 1 : 0;
                    this.columnList.Add(columnProperties);
                    if (focusedColumn == null)
                    {
                        focusedColumn = columnProperties;
                    }
                }
                
                // The first column is focused and reported once as Added, not one event per
                // column.
                this.livePropertyGridColumnProperties.SelectedObject = focusedColumn;
                RefreshGrid();
                CurrentGridView.FocusedRowHandle = 0;
                this.DoColumnChanged(focusedColumn, ColumnChangeEnum.Added);
            }
        }

        /// <summary>
        /// Matches a stored type string to a loaded type, ignoring case. For example, "varchar(20)"
        /// is reduced to "varchar" before the search. Returns null when nothing matches.
        /// </summary>
        private DataTypeTrl FindDataType(string typeName)
        {
            string name = typeName;
            // The check is for an index greater than 0, so a '(' at the very start of the string
            // is not stripped.
            if (typeName.IndexOf('(') > 0)
            {
                name = typeName.Substring(0, typeName.IndexOf('('));
            }
            // On SQL Anywhere connections a "double" column is matched to the loaded "float" type.
            if (this.Trl.Connection.Provider is SQLAnywhereProvider &&
                name.Equals("double", StringComparison.InvariantCultureIgnoreCase))
            {
                name = "float";
            }
            foreach (DataTypeTrl dataType in this.repositoryComboBoxColumnDataType.Items)
            {
                if (dataType != null && dataType.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase))
                {
                    return dataType;
                }
            }
            return null;
        }

        /// <summary>
        /// Removes the focused column. Handlers get the Removed event before the column is
        /// disposed.
        /// </summary>
        private void RemoveColumn()
        {
            ColumnProperties columnProperties = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;
            if (columnProperties != null)
            {
                this.columnList.Remove(columnProperties);
                DoColumnChanged(columnProperties, ColumnChangeEnum.Removed);
                columnProperties.Dispose();
                RefreshGrid();
            }
        }

        /// <summary>
        /// Swaps the focused column with the one above it and keeps that column focused. Nothing
        /// happens on the first row.
        /// </summary>
        private void MoveColumnUp()
        {
            // move a column up
            ColumnProperties columnProperties = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;
            if (columnProperties != null)
            {
                int index = this.columnList.IndexOf(columnProperties);
                if (index > 0)
                {
                    // The pre-decrement makes Reverse act on the pair above. For example, with the
                    // column at index 3, index becomes 2, items 2 and 3 swap, and focus goes to
                    // row 2.
                    this.columnList.Reverse(--index, 2);
                    DoColumnChanged(columnProperties, ColumnChangeEnum.Moved);
                    RefreshGrid();
                    CurrentGridView.FocusedRowHandle = index;
                }
            }
        }

        /// <summary>
        /// Swaps the focused column with the one below it and keeps that column focused. Nothing
        /// happens on the last row.
        /// </summary>
        private void MoveColumnDown()
        {
            // move a column down
            ColumnProperties columnProperties = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;
            if (columnProperties != null)
            {
                int index = this.columnList.IndexOf(columnProperties);
                if (index < this.columnList.Count - 1)
                {
                    // Reverse over two items starting at index swaps it with index+1, so focus
                    // moves to index+1.
                    this.columnList.Reverse(index, 2);
                    DoColumnChanged(columnProperties, ColumnChangeEnum.Moved);
                    RefreshGrid();
        CurrentGridView.FocusedRowHandle = index + 1;
                }
            }
        }

        /// <summary>
        /// row has changed update the properties object.
        /// </summary>
        private void ShowCurrentRow()
        {
            ColumnProperties columnProperties = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;
            if (columnProperties != null)
            {
                this.livePropertyGridColumnProperties.SelectedObject = columnProperties;
            }
        }

        #endregion grid events

        #region editor events
        /// <summary>
        /// Handles the NotNull check editor. It flips the flag on the row object rather than
        /// reading the editor's value, then refreshes the property grid.
        /// </summary>
        private void ColumnEdit_EditValueChanged(object sender, EventArgs e)
        {
            ColumnProperties columnProperties = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;
            if (columnProperties != null)
            {
                columnProperties.NotNull = !columnProperties.NotNull;
                this.livePropertyGridColumnProperties.Refresh();
            }
        }
        /// <summary>
        /// Handles the Identity check editor by flipping the flag. Turning identity on also sets
        /// NotNull and refreshes the grid, and the focused row is restored at the end.
        /// </summary>
        private void ColumnEdit_EditValueChanged2(object sender, EventArgs e)
        {
            ColumnProperties columnProperties = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;
            var index = CurrentGridView.FocusedRowHandle;

            if (columnProperties != null)
            {
                columnProperties.Identity = !columnProperties.Identity;
                if (columnProperties.Identity && !columnProperties.NotNull)
                {
                    columnProperties.NotNull = true;
                    toadGridControlTableColumns.Refresh();
                    toadGridControlTableColumns.GridControl.MainView.RefreshData();
                }
                this.livePropertyGridColumnProperties.Refresh();
                CurrentGridView.FocusedRowHandle = index;
            }
        }
        /// <summary>
        /// Cancels the change for columns that were loaded in alter mode, so their identity cannot
        /// be changed here.
        /// </summary>
        private void ColumnEdit_EditValueChanging2(object sender, ChangingEventArgs e)
        {
            ColumnProperties columnProperties = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;
            var index = CurrentGridView.FocusedRowHandle;
            if (columnProperties.Existing)
            {
                e.Cancel = true;
            }
        }

        #endregion editor events

        #region innergrid grid events

        /// <summary>
        /// Draws the key column. Value 1 fills the cell with its back color and draws an image from
        /// the global list. Handled set to true skips the default painting.
        /// </summary>
        private void gridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (e.Column.FieldName == this.gridColumnPrimaryKey.FieldName)
            {
                if (e.CellValue != null && (int)e.CellValue == 1)
                {
                    Rectangle rect = new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height);
                    e.Graphics.FillRectangle(e.Cache.GetSolidBrush(e.Appearance.BackColor), rect);
                    e.Graphics.DrawRectangle(e.Cache.GetPen(e.Appearance.BackColor), rect);
                    e.Graphics.DrawImage(GlobalImageListManager.ImageList.Images[57], rect);
                    e.Handled = true; //off custom-draw painting
                }
                // The display text is blanked for every key cell, so a value of 0 shows an empty
                // cell instead of a number.
                e.DisplayText = "";
            }
        }

        private void gridView_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // refresh the property window each time a cell changes - otherwise settings
            // which may be dependent on the changed value may not update.
            this.livePropertyGridColumnProperties.Refresh();
        }

        /// <summary>
        /// Cancels the Identity editor when the row's type cannot have identity. Cancels the
        /// NotNull editor when the row is a key or identity column, since both must stay not-null.
        /// </summary>
        private void gridView_ShowingEditor(object sender, CancelEventArgs e)
        {
            if (this.gridView.FocusedColumn.FieldName.Equals("Identity", StringComparison.InvariantCultureIgnoreCase))
            {
                ColumnProperties columnProperties = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;
                e.Cancel = !((DataTypeTrl)columnProperties.DataType).CanSetIdentity;
            }

            if (this.gridView.FocusedColumn.FieldName == this.gridColumnNotNull.FieldName)
            {
                ColumnProperties columnProperties = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;
                if (columnProperties.PrimaryKey == 1 || columnProperties.Identity == true)
                {
                    e.Cancel = true;
                }
            }

        }

        /// <summary>
        /// A left double-click on a key cell of a data row toggles the key. This does nothing in
        /// alter mode.
        /// </summary>
        private void gridView_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && e.Clicks == 2 && !IsAlter)
            {
                Point mousePoint = new Point(e.X, e.Y);
                GridHitInfo info = CurrentGridView.CalcHitInfo(mousePoint);

                if (info.RowHandle >= 0 && info.Column != null && info.Column.FieldName == this.gridColumnPrimaryKey.FieldName)
                {
                    this.PrimaryKeyToggle();
                }
            }
        }

        /// <summary>
        /// Keeps the property grid showing the newly focused row.
        /// </summary>
        private void gridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            this.ShowCurrentRow();
        }

        private static void gridView_MasterRowGetRelationCount(object sender, MasterRowGetRelationCountEventArgs e)
        {
            e.RelationCount = -1;
        }

        #endregion innergrid grid events

        private void buttonSetPrKey_Click(object sender, EventArgs e)
        {
            this.PrimaryKeyToggle();
        }

        private void buttonAddColumn_Click(object sender, EventArgs e)
        {
            this.AddColumn();
        }

        private void buttonRemoveColumn_Click(object sender, EventArgs e)
        {
            this.RemoveColumn();
        }

        private void simpleButtonUp_Click(object sender, EventArgs e)
        {
            this.MoveColumnUp();
        }

        private void simpleButtonDown_Click(object sender, EventArgs e)
        {
            this.MoveColumnDown();
        }

        /// <summary>
        /// After an edit in the property grid, the same rules are applied again: identity is
        /// cleared for types without it, and identity forces NotNull. The grid is then refreshed
        /// with its focus kept.
        /// </summary>
        private void livePropertyGridColumnProperties_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            var index = CurrentGridView.FocusedRowHandle;

            ColumnProperties columnProperties = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;
            if (columnProperties != null)
            {
                if (!((DataTypeTrl)columnProperties.DataType).CanSetIdentity)
                {
                    columnProperties.Identity = false;
                }
                if (columnProperties.Identity)
                {
                    columnProperties.NotNull = true;
        }
            }

            toadGridControlTableColumns.GridControl.RefreshDataSource() ;
            CurrentGridView.FocusedRowHandle = index;
        }

        #endregion

        #region Overidden methods
        /// <summary>
        /// Alt+Up moves the focused column up. Delete removes it only when the key comes from the
        /// grid control itself. Alt+Down moves the column down, or adds a new column on the last
        /// row.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.Up | Keys.Alt))
            {
                // Closing the active editor first commits any pending cell edit before rows are
                // swapped.
                this.gridView.CloseEditor();
                this.MoveColumnUp();
                return true;
            }
            // Returning false for Delete outside the grid lets the key go on to the focused
            // control as usual.
            if (keyData == Keys.Delete)
            {
                Control ctrl = Control.FromHandle(msg.HWnd);
                if (ctrl is GridControl)
                {
                    this.RemoveColumn();
                    return true;
                }
                return false;
            }
            if (keyData == (Keys.Down | Keys.Alt))
            {
                if (this.gridView.FocusedRowHandle == this.gridView.RowCount - 1)
                {
                    this.AddColumn();
                }
                else
                {
                    this.gridView.CloseEditor();
                    this.MoveColumnDown();
                }
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Disposing components also releases the repository editors and baseView that the
        /// constructor added to it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TableColumnsControl));
            this.panelGrid = new Panel();
            this.toadGridControlTableColumns = new ToadGridControl();
            this.simpleButtonDown = new SimpleButton();
            this.simpleButtonUp = new SimpleButton();
            this.panelButtonsBottom = new Panel();
            this.buttonAddColumn = new SimpleButton();
            this.buttonRemoveColumn = new SimpleButton();
            this.buttonSetPrKey = new SimpleButton();
            this.globalImageListManager = new GlobalImageListManager(this.components);
            this.panelColumnsGrid = new Panel();
            this.panelColumnProperties = new Panel();
            this.livePropertyGridColumnProperties = new LivePropertyGrid();
            this.collapsibleSplitter1 = new CollapsibleSplitter();
            this.panelGrid.SuspendLayout();
            this.panelButtonsBottom.SuspendLayout();
            this.panelColumnsGrid.SuspendLayout();
            this.panelColumnProperties.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelGrid
            // 
            this.panelGrid.Controls.Add(this.toadGridControlTableColumns);
            resources.ApplyResources(this.panelGrid, "panelGrid");
            this.helpTopicProvider.SetHelpFile(this.panelGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.panelGrid, "");
            this.panelGrid.Name = "panelGrid";
            this.toolTip.SetSuperTip(this.panelGrid, null);
            // 
            // toadGridControlTableColumns
            // 
            this.toadGridControlTableColumns.AllowCardView = false;
            this.toadGridControlTableColumns.AllowCompare = false;
            this.toadGridControlTableColumns.AllowDeleteRow = false;
            this.toadGridControlTableColumns.AllowFilter = SettingOverride.Disable;
            this.toadGridControlTableColumns.AllowFooter = SettingOverride.Disable;
            this.toadGridControlTableColumns.AllowGridView = true;
            this.toadGridControlTableColumns.AllowGroup = SettingOverride.Disable;
            this.toadGridControlTableColumns.AllowInsertRow = true;
            this.toadGridControlTableColumns.AllowOpenAsChart = false;
            this.toadGridControlTableColumns.AllowOpenInPivotGrid = false;
            this.toadGridControlTableColumns.AllowOpenInReportDesigner = false;
            this.toadGridControlTableColumns.AllowOpenInTableBrowser = false;
            this.toadGridControlTableColumns.AllowPreview = false;
            this.toadGridControlTableColumns.AllowSaveToXSD = true;
            this.toadGridControlTableColumns.AllowSort = SettingOverride.Default;
            this.toadGridControlTableColumns.AutoBestFit = SettingOverride.Default;
            this.toadGridControlTableColumns.AutoPopulateColumns = true;
            this.toadGridControlTableColumns.AutoValidate = AutoValidate.EnableAllowFocusChange;
            this.toadGridControlTableColumns.ColumnAutoWidth = true;
            this.toadGridControlTableColumns.ColumnHints = false;
            this.toadGridControlTableColumns.CommitButtonBatchPanel = SettingOverride.Disable;
            this.toadGridControlTableColumns.Connection = null;
            this.toadGridControlTableColumns.DataSource = null;
            this.toadGridControlTableColumns.DisposeOldSource = false;
            resources.ApplyResources(this.toadGridControlTableColumns, "toadGridControlTableColumns");
            this.toadGridControlTableColumns.Editable = true;
            this.toadGridControlTableColumns.ForceReadAll = false;
            this.toadGridControlTableColumns.ForceSingleClickEditing = false;
            this.helpTopicProvider.SetHelpFile(this.toadGridControlTableColumns, "");
            this.helpTopicProvider.SetHelpTopic(this.toadGridControlTableColumns, "");
            this.toadGridControlTableColumns.Name = "toadGridControlTableColumns";
            this.toadGridControlTableColumns.ShowBatchPanel = SettingOverride.Disable;
            this.toadGridControlTableColumns.ShowContextMenu = false;
            this.toadGridControlTableColumns.ShowLineNumbers = false;
            this.toadGridControlTableColumns.ShowNavigatorPanel = SettingOverride.Disable;
            this.toadGridControlTableColumns.ShowNavigatorPanelEditButtons = false;
            this.toadGridControlTableColumns.ShowNotNullIndicator = false;
            this.toadGridControlTableColumns.ShowPreview = false;
            this.toadGridControlTableColumns.ShowRowState = false;
            this.toolTip.SetSuperTip(this.toadGridControlTableColumns, null);
            this.toadGridControlTableColumns.UseEmbeddedNavigator = false;
            // 
            // simpleButtonDown
            // 
            resources.ApplyResources(this.simpleButtonDown, "simpleButtonDown");
            this.globalImageListManager.SetGlobalImages(this.simpleButtonDown, new string[] { "ImageList" });
            this.helpTopicProvider.SetHelpFile(this.simpleButtonDown, "");
            this.helpTopicProvider.SetHelpTopic(this.simpleButtonDown, "");
            this.simpleButtonDown.ImageLocation = ImageLocation.MiddleCenter;
            this.simpleButtonDown.ImageIndex = 26;
            this.simpleButtonDown.Name = "simpleButtonDown";
            this.simpleButtonDown.ToolTip = "Moves column Down (Alt+Down)";
            this.simpleButtonDown.ToolTipTitle = "Move down";
            this.simpleButtonDown.Click += new EventHandler(this.simpleButtonDown_Click);
            // 
            // simpleButtonUp
            // 
            resources.ApplyResources(this.simpleButtonUp, "simpleButtonUp");
            this.globalImageListManager.SetGlobalImages(this.simpleButtonUp, new string[] { "ImageList" });
            this.helpTopicProvider.SetHelpFile(this.simpleButtonUp, "");
            this.helpTopicProvider.SetHelpTopic(this.simpleButtonUp, "");
            this.simpleButtonUp.ImageLocation = ImageLocation.MiddleCenter;
            this.simpleButtonUp.ImageIndex = 25;
            this.simpleButtonUp.Name = "simpleButtonUp";
            this.simpleButtonUp.ToolTip = "Moves column Up (Alt+Up)";
            this.simpleButtonUp.ToolTipTitle = "Move up";
            this.simpleButtonUp.Click += new EventHandler(this.simpleButtonUp_Click);
            // 
            // panelButtonsBottom
            // 
            this.panelButtonsBottom.Controls.Add(this.buttonAddColumn);
            this.panelButtonsBottom.Controls.Add(this.buttonRemoveColumn);
            this.panelButtonsBottom.Controls.Add(this.buttonSetPrKey);
            this.panelButtonsBottom.Controls.Add(this.simpleButtonDown);
            this.panelButtonsBottom.Controls.Add(this.simpleButtonUp);
            resources.ApplyResources(this.panelButtonsBottom, "panelButtonsBottom");
            this.helpTopicProvider.SetHelpFile(this.panelButtonsBottom, "");
            this.helpTopicProvider.SetHelpTopic(this.panelButtonsBottom, "");
            this.panelButtonsBottom.Name = "panelButtonsBottom";
            this.toolTip.SetSuperTip(this.panelButtonsBottom, null);
            // 
            // buttonAddColumn
            // 
            resources.ApplyResources(this.buttonAddColumn, "buttonAddColumn");
            this.helpTopicProvider.SetHelpFile(this.buttonAddColumn, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonAddColumn, "");
            this.buttonAddColumn.Name = "buttonAddColumn";
            this.buttonAddColumn.TabStop = false;
            this.buttonAddColumn.ToolTip = "Adds new column at the bottom of the column list. (Alt+A)";
            this.buttonAddColumn.ToolTipTitle = "Add column";
            this.buttonAddColumn.Click += new EventHandler(this.buttonAddColumn_Click);
            // 
            // buttonRemoveColumn
            // 
            resources.ApplyResources(this.buttonRemoveColumn, "buttonRemoveColumn");
            this.helpTopicProvider.SetHelpFile(this.buttonRemoveColumn, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonRemoveColumn, "");
            this.buttonRemoveColumn.Name = "buttonRemoveColumn";
            this.buttonRemoveColumn.TabStop = false;
            this.buttonRemoveColumn.ToolTip = "Removes column from the grid. (Alt+R or Del)";
            this.buttonRemoveColumn.ToolTipTitle = "Remove column";
            this.buttonRemoveColumn.Click += new EventHandler(this.buttonRemoveColumn_Click);
            // 
            // buttonSetPrKey
            // 
            resources.ApplyResources(this.buttonSetPrKey, "buttonSetPrKey");
            this.helpTopicProvider.SetHelpFile(this.buttonSetPrKey, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonSetPrKey, "");
            this.buttonSetPrKey.Name = "buttonSetPrKey";
            this.buttonSetPrKey.TabStop = false;
            this.buttonSetPrKey.ToolTip = "Set primary key to selected column. (Alt+S)";
            this.buttonSetPrKey.ToolTipTitle = "Set primary key";
            this.buttonSetPrKey.Click += new EventHandler(this.buttonSetPrKey_Click);
            // 
            // panelColumnsGrid
            // 
            this.panelColumnsGrid.Controls.Add(this.panelGrid);
            this.panelColumnsGrid.Controls.Add(this.panelButtonsBottom);
            resources.ApplyResources(this.panelColumnsGrid, "panelColumnsGrid");
            this.helpTopicProvider.SetHelpFile(this.panelColumnsGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.panelColumnsGrid, "");
            this.panelColumnsGrid.Name = "panelColumnsGrid";
            this.toolTip.SetSuperTip(this.panelColumnsGrid, null);
            // 
            // panelColumnProperties
            // 
            this.panelColumnProperties.Controls.Add(this.livePropertyGridColumnProperties);
            resources.ApplyResources(this.panelColumnProperties, "panelColumnProperties");
            this.helpTopicProvider.SetHelpFile(this.panelColumnProperties, "");
            this.helpTopicProvider.SetHelpTopic(this.panelColumnProperties, "");
            this.panelColumnProperties.Name = "panelColumnProperties";
            this.toolTip.SetSuperTip(this.panelColumnProperties, null);
            // 
            // livePropertyGridColumnProperties
            // 
            resources.ApplyResources(this.livePropertyGridColumnProperties, "livePropertyGridColumnProperties");
            this.helpTopicProvider.SetHelpFile(this.livePropertyGridColumnProperties, "");
            this.helpTopicProvider.SetHelpTopic(this.livePropertyGridColumnProperties, "");
            this.livePropertyGridColumnProperties.Name = "livePropertyGridColumnProperties";
            this.livePropertyGridColumnProperties.PropertySort = PropertySort.Categorized;
            this.toolTip.SetSuperTip(this.livePropertyGridColumnProperties, null);
            this.livePropertyGridColumnProperties.ToolbarVisible = false;
            this.livePropertyGridColumnProperties.PropertyValueChanged += new PropertyValueChangedEventHandler(this.livePropertyGridColumnProperties_PropertyValueChanged);
            // 
            // collapsibleSplitter1
            // 
            this.collapsibleSplitter1.AnimationDelay = 20;
            this.collapsibleSplitter1.AnimationStep = 20;
            this.collapsibleSplitter1.BorderStyle3D = Border3DStyle.Flat;
            this.collapsibleSplitter1.ControlToHide = this.panelColumnProperties;
            resources.ApplyResources(this.collapsibleSplitter1, "collapsibleSplitter1");
            this.collapsibleSplitter1.ExpandParentForm = false;
            this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter1, "");
            this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter1, "");
            this.collapsibleSplitter1.HotColor = Color.Lavender;
            this.collapsibleSplitter1.Name = "collapsibleSplitter1";
            this.toolTip.SetSuperTip(this.collapsibleSplitter1, null);
            this.collapsibleSplitter1.TabStop = false;
            this.collapsibleSplitter1.UseAnimations = false;
            this.collapsibleSplitter1.VisualStyle = VisualStyles.XP;
            // 
            // TableColumnsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panelColumnsGrid);
            this.Controls.Add(this.collapsibleSplitter1);
            this.Controls.Add(this.panelColumnProperties);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "TableColumnsControl";
            this.toolTip.SetSuperTip(this, null);
            this.panelGrid.ResumeLayout(false);
            this.panelButtonsBottom.ResumeLayout(false);
            this.panelColumnsGrid.ResumeLayout(false);
            this.panelColumnProperties.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
