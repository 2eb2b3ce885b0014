/*
 * Edits the column list of a table being created or altered. A grid shows one ColumnProperties row
 * per column (primary-key icon, name, data type, not-null), and a live property grid beside it
 * shows the focused row. Setting Trl fills the data-type combo box from the connection's DATATYPES
 * list. It then fills columnList from the existing table's columns, or with one default column.
 * Buttons and grid events add, remove, reorder and toggle primary keys directly in columnList,
 * which is the grid's data source, and then call RefreshGrid so the view catches up. IsCreateLike
 * and IsAlter are read by the Trl setter, so they must be set before Trl.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using NJFLib.Controls;
using Quest.Toad.Controls;
using Quest.Toad.Grid;
using Quest.Toad.Odbc.Scheme;
using Quest.Toad.Odbc.Scheme.ColumnList;
using Quest.Toad.Odbc.Scheme.TableList;
using Quest.Toad.Odbc.Trl.DataTypes;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Odbc.Doe.Table {

   public class TableColumnsControl : BaseUserControl {
      /// <summary>
      /// Set through IsAlter; together with SupportsAlter it decides whether the Trl setter loads
      /// the table's existing columns.
      /// </summary>
      private bool isAlter;
      private bool isCreateLike;
      private ITrl trl;
      /// <summary>
      /// The grid's data source and the list handed out by Columns; every add, remove and move
      /// edits it in place.
      /// </summary>
      private readonly List<ColumnProperties> columnList;
      /// <summary>
      /// Holds the four column definitions, which SynchronizeData copies into gridView.
      /// </summary>
      private readonly GridView baseView;
      private readonly GridView gridView;
      private readonly GridColumn gridColumnPrimaryKey;
      private readonly GridColumn gridColumnColumnName;
      private readonly GridColumn gridColumnColumnType;
      private readonly GridColumn gridColumnNotNull;
      private readonly RepositoryItemComboBox repositoryComboBoxColumnDataType;
      /// <summary>
      /// Key for this control's ColumnChanged handlers in the inherited Events list.
      /// </summary>
      private static readonly object columnChangedEvent = new object();
      /// <summary>
      /// Set by ReloadDataTypeEditor when a type name equals the connection's default column type.
      /// If it is still null, AddColumn sets it from the first new column's own type.
      /// </summary>
      private DataTypeTrl defaultDataTypeTrl ;
      private int defaultScale;
      /// <summary>
      /// Precision and scale given to a column when its type needs them, either on AddColumn or
      /// when a type is picked in the combo box; changing them later leaves existing rows as they
      /// are.
      /// </summary>
      private int defaultPrecision = 8;
      #region Control Declarations
      private IContainer components;
      private Panel panelGrid;
      private Panel panelButtonsRight;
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

      public TableColumnsControl() {
         InitializeComponent();
         if (components == null)
            components = new Container();

         // Shared by the Type column; its items are reloaded by ReloadDataTypeEditor whenever Trl
         // changes.
         repositoryComboBoxColumnDataType = new RepositoryItemComboBox { Name = "repositoryComboBoxColumnDataType" };
         components.Add(repositoryComboBoxColumnDataType);
         gridView = (GridView)toadGridControlTableColumns.GridControl.MainView;
         baseView = new GridView();
         // The columns of baseView are copied onto the main view; this is repeated after binding
         // below so the four defined columns are reapplied over whatever binding produced.
         gridView.SynchronizeData(baseView);
         components.Add(baseView);
         baseView.Columns.AddRange(new[] {
            new GridColumn(), new GridColumn(), new GridColumn(), new GridColumn()});

         // Columns are taken by position in the order added: 0 primary key, 1 name, 2 type, 3 not
         // null.
         gridColumnPrimaryKey = baseView.Columns[0];
         gridColumnPrimaryKey.FieldName = "PrimaryKey";
         gridColumnPrimaryKey.Caption = "";
         SetColumnOptions(gridColumnPrimaryKey);
         gridColumnPrimaryKey.VisibleIndex = 0;
         gridColumnPrimaryKey.OptionsColumn.AllowSize = false;
         // Not editable in place; the flag changes only through a double-click on the cell or the
         // primary-key button, both via PrimaryKeyToggle.
         gridColumnPrimaryKey.OptionsColumn.AllowEdit = false;
         gridColumnPrimaryKey.OptionsColumn.FixedWidth = true;
         gridColumnPrimaryKey.Width = 20;
         gridColumnColumnName = baseView.Columns[1];
         gridColumnColumnName.FieldName = "ColumnName";
         gridColumnColumnName.Caption = Global.GetString("Column Name");
         SetColumnOptions(gridColumnColumnName);
         RepositoryItemTextEdit textEdit = new RepositoryItemTextEdit();
         gridColumnColumnName.ColumnEdit = textEdit;
         components.Add(textEdit);
         gridColumnColumnName.VisibleIndex = 1;
         gridColumnColumnType = baseView.Columns[2];
         gridColumnColumnType.FieldName = "DataType";
         gridColumnColumnType.Caption = Global.GetString("Type");
         SetColumnOptions(gridColumnColumnType);
         gridColumnColumnType.ColumnEdit = repositoryComboBoxColumnDataType;
         ((RepositoryItemComboBox)gridColumnColumnType.ColumnEdit).Closed += TableColumnsControl_Closed;

         gridColumnColumnType.VisibleIndex = 2;
         gridColumnNotNull = baseView.Columns[3];
         gridColumnNotNull.FieldName = "NotNull";
         gridColumnNotNull.Caption = Global.GetString("Not Null");
         gridColumnNotNull.ColumnEdit = new RepositoryItemCheckEdit();
         // The handler flips NotNull on the focused row itself rather than reading the check
         // editor's value.
         gridColumnNotNull.ColumnEdit.EditValueChanged += ColumnEdit_EditValueChanged;
         components.Add(gridColumnNotNull.ColumnEdit);
         SetColumnOptions(gridColumnNotNull);
         gridColumnNotNull.OptionsColumn.FixedWidth = true;
         gridColumnNotNull.Width = 60;
         gridColumnNotNull.VisibleIndex = 3;
         columnList = new List<ColumnProperties>();
         // Binding the list object itself means later edits to columnList show up only after
         // RefreshGrid.
         toadGridControlTableColumns.DataSource = columnList;
         InitGridView(toadGridControlTableColumns);
         gridView.SynchronizeData(baseView);
         gridView.FocusedRowChanged += gridView_FocusedRowChanged;
         gridView.CustomDrawCell += gridView_CustomDrawCell;
         gridView.CellValueChanged += gridView_CellValueChanged;
         gridView.MouseDown += gridView_MouseDown;
         gridView.MasterRowGetRelationCount += gridView_MasterRowGetRelationCount;
      }

      /// <summary>
      /// Runs when the type drop-down closes. FocusedRowChanged is detached while the row is
      /// updated and focus is reset, so ShowCurrentRow and the primary-key check don't run in the
      /// middle of the update.
      /// </summary>
      private void TableColumnsControl_Closed(object sender, DevExpress.XtraEditors.Controls.ClosedEventArgs e) {
         gridView.FocusedRowChanged -= gridView_FocusedRowChanged;
         ColumnProperties currentColumnProps = null;
         int focusedRowHandle = gridView.FocusedRowHandle;
         // Commits the chosen type into the row before DataType is read below; without it the old
         // type would decide which defaults apply.
         gridView.PostEditor();
         if (focusedRowHandle >= 0) {
            currentColumnProps = (ColumnProperties)gridView.GetRow(focusedRowHandle);
         }

         if (currentColumnProps != null) {
            if (((DataTypeTrl)currentColumnProps.DataType).RequiresLengthModifier()) {
               // Replaces any length the user had entered with the connection's default column
               // length.
               currentColumnProps.Length = ((OdbcConnectMediator)trl.Connection.ConnectOptions).DefaultColumnLength;
            }

            if (((DataTypeTrl)currentColumnProps.DataType).RequiresPrecisionModifier()) {
               currentColumnProps.Precision = defaultPrecision;
            }

            if (((DataTypeTrl)currentColumnProps.DataType).RequiresScaleModifier()) {
               currentColumnProps.Scale = defaultScale;
            }
            livePropertyGridColumnProperties.SelectedObject = currentColumnProps;
         }

         // Restores the focus that was read before PostEditor, then re-attaches the handler.
         gridView.FocusedRowHandle = focusedRowHandle;
         gridView.FocusedRowChanged += gridView_FocusedRowChanged;
      }

      internal void DisableForImpala() {
         // This local hides the field of the same name and refers to the grid's main view, so
         // positions 0 and 3 there are the primary-key and not-null columns.
         var baseView = (DevExpress.XtraGrid.Views.Grid.GridView)toadGridControlTableColumns.GridControl.MainView;
         gridColumnPrimaryKey.Visible = false;
         gridColumnNotNull.Visible = false;
         baseView.Columns[0].Visible = false;
         baseView.Columns[3].Visible = false;
         buttonSetPrKey.Visible = false;
         this.RefreshGrid();
      }


      public ITrl Trl {
         get { return trl; }
         set {
            // Assigning the same object again does nothing. The combo box is reloaded first
            // because AddColumn reads defaultDataTypeTrl and AddExistingColumns matches against
            // the combo items.
            if (trl != value) {
               trl = value;
               ReloadDataTypeEditor();
               if ( isCreateLike ) {
                  AddExistingColumns();
               }
               else if ( isAlter && SupportsAlter ) {
                  // altering the table
                  AddExistingColumns();
               }
               else {
                  // new table; add one default column
                  AddColumn();
               }

               // Set Excel specific settings.
               if (this.Trl.Connection is OdbcToadConnection && ((OdbcToadConnection)this.Trl.Connection).OdbcDBType.Equals("Excel", StringComparison.InvariantCultureIgnoreCase))
               {
                   // For an Excel ODBC source the primary-key button and the Not Null column are
                   // hidden.
                   this.buttonSetPrKey.Visible = false;
                   this.toadGridControlTableColumns.GridView.Columns["NotNull"].Visible = false;

               }
            }
         }
      }

      public bool IsAlter {
         get { return isAlter; }
         set {
            isAlter = value;
            // Moving columns is turned off while altering an existing table.
            simpleButtonUp.Enabled = simpleButtonDown.Enabled = !value;
         }
      }

      public bool IsCreateLike {
         get { return isCreateLike; }
         set { isCreateLike = value; }
      }

      public List<ColumnProperties> Columns {
         // The live list, not a copy; changes made through it are not shown until RefreshGrid is
         // called.
         get { return columnList; }
      }

      public int DefaultPrecision {
         get { return defaultPrecision; }
         set { defaultPrecision = value; }
      }
      public int DefaultScale {
         get { return defaultScale; }
         set { defaultScale = value; }
      }

      public event EventHandler<ColumnChangedEventArgs> ColumnChanged {
         add { Events.AddHandler(columnChangedEvent, value); }
         remove { Events.RemoveHandler(columnChangedEvent, value); }
      }

      /// <summary>
      /// False here, so IsAlter alone still starts the grid with one default column.
      /// </summary>
      protected virtual bool SupportsAlter {
         get { return false; }
      }

      /// <summary>
      /// Raises ColumnChanged with the affected row and the kind of change; with no subscribers the
      /// lookup returns null and nothing is raised.
      /// </summary>
      private void DoColumnChanged(ColumnProperties columnProperties, ColumnChangeEnum columnChangeEnum) {
         EventHandler<ColumnChangedEventArgs> del = (EventHandler<ColumnChangedEventArgs>)Events[columnChangedEvent];
         if (del != null) {
            del(this, new ColumnChangedEventArgs(columnProperties, columnChangeEnum));
         }
      }


      /// <summary>
      /// Reads the main view at call time instead of using the gridView field cached in the
      /// constructor.
      /// </summary>
      private GridView CurrentGridView {
         get {
            return (GridView)toadGridControlTableColumns.GridControl.MainView;
         }
      }


      /// <summary>
      /// Shared per-column settings: resizable, sortable, with no grouping, merging or filtering.
      /// </summary>
      private static void SetColumnOptions(GridColumn gridColumn) {
         gridColumn.OptionsColumn.AllowSize = true;
         gridColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
         gridColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
         gridColumn.OptionsFilter.AllowAutoFilter = false;
         gridColumn.OptionsFilter.AllowFilter = false;
         gridColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
      }

      private void ReloadDataTypeEditor() {
         // Name of the connection's default column type, compared by exact name below.
         string defaultColType = ((OdbcConnectMediator)trl.Connection.ConnectOptions).DefaultColumnDataType;
         
         // load defaults
         repositoryComboBoxColumnDataType.Items.Clear();
         TrlParser parser = new TrlParser(trl.Connection.SchemaTrl);
         // Builds the data-type list path by adding "/DATATYPES" to the base of the connection's
         // schema path.
         ITrlList dataTypeListTrl = (ITrlList)trl.Connection.Scheme.ImplementTrl(parser.BaseTrl + "/DATATYPES", trl.Connection);

         TrlCollection dataTypes = dataTypeListTrl.GetTrls();
         // Sorted by name so the combo box lists types alphabetically. The prefix matches in
         // FindDataType also pick the first hit in this order.
         dataTypes.Sort(delegate(ITrl item1, ITrl item2) {
                           return item1.Name.CompareTo(item2.Name);
                        });

         // Each item must be a DataTypeTrl, or the cast fails. If several names equal the default
         // type, the last one wins. If none does, defaultDataTypeTrl keeps its earlier value.
         foreach (DataTypeTrl type in dataTypes) {
            if (type.Name == defaultColType)
               defaultDataTypeTrl = type;
            // Skips an item the combo box already holds, so repeated types appear once.
            if (!repositoryComboBoxColumnDataType.Items.Contains(type))
               repositoryComboBoxColumnDataType.Items.Add(type);
         }
      }


      /// <summary>
      /// Static and typed as object. It is reapplied on every rebind in RefreshGrid because a fresh
      /// binding can bring the view's settings back.
      /// </summary>
      private static void InitGridView(object toadGridControl) {
         ToadGridControl grid = (ToadGridControl)toadGridControl;
         GridView gridView = (GridView)grid.GridControl.MainView;
         grid.AllowGroup = SettingOverride.False;
         grid.AllowCardView = false;
         grid.ShowNavigatorPanel = SettingOverride.False;
         grid.SeparateCardView = true;
         grid.AllowSort = SettingOverride.False;
         gridView.OptionsMenu.EnableColumnMenu = false;
         gridView.OptionsMenu.EnableFooterMenu = false;
         gridView.OptionsMenu.EnableGroupPanelMenu = false;
         gridView.OptionsBehavior.AutoSelectAllInEditor = true;
         gridView.FocusRectStyle = DrawFocusRectStyle.None;
         gridView.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.True;
         gridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.True;
         gridView.OptionsView.ShowFooter = false;
         gridView.OptionsCustomization.AllowFilter = false;
         gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
         gridView.OptionsSelection.MultiSelect = false;
         gridView.OptionsNavigation.UseTabKey = true;
         gridView.OptionsCustomization.AllowColumnMoving = false;
         gridView.OptionsCustomization.AllowColumnResizing = true;
      }

      public void RefreshGrid() {
         // With exactly one row, for example right after the first AddColumn into an empty list,
         // the source is fully rebound and the view setup and columns are reapplied. With any
         // other count, only the data is refreshed and the focused row is kept.
         if (columnList.Count == 1) {
            toadGridControlTableColumns.DataSource = null;
            toadGridControlTableColumns.DataSource = columnList;
            InitGridView(toadGridControlTableColumns);
            gridView.SynchronizeData(baseView);
            return;
         }
         int activeEditor = gridView.FocusedRowHandle;
         toadGridControlTableColumns.GridControl.RefreshDataSource();
         gridView.FocusedRowHandle = activeEditor;
      }

      private void PrimaryKeyToggle() {
         ColumnProperties columnProps = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;

         if (columnProps != null) {
            // Toggles between 0 and 1; any value other than 0 becomes 0.
            columnProps.PrimaryKey = columnProps.PrimaryKey == 0 ? 1 : 0;
            RefreshGrid();
         }
      }

      /// <summary>
      /// Returns the lowest free "Column_n" name, starting at 1. For example, with Column_1 and
      /// Column_3 taken, n=1 matches and becomes 2, the next scan finds no Column_2, and "Column_2"
      /// is returned. Comparison is exact and case-sensitive.
      /// </summary>
      private string NewColumnName() {
         string columnFormat = "Column_{0}";

         int n = 1;

         bool nameInUse = true;
         // Each time n is bumped the scan restarts from the first column, because an earlier row
         // may hold the new candidate.
         while (nameInUse) {
            nameInUse = false;
            foreach (ColumnProperties column in columnList) {
               if (column.ColumnName == string.Format(columnFormat, n)) {
                  ++n;
                  nameInUse = true;
                  break;
               }
            }
         }
         return string.Format(columnFormat, n);
      }

      private void AddColumn() {
         ColumnProperties columnProps = new ColumnProperties(trl);
         columnProps.ColumnName = NewColumnName();
         // The first column added with no known default fixes the default type from whatever
         // ColumnProperties chose, so later columns use the same type.
         if (defaultDataTypeTrl == null) {
            defaultDataTypeTrl = (DataTypeTrl)columnProps.DataType;
         }
         else {
            columnProps.DataType = defaultDataTypeTrl;
         }

         if (defaultDataTypeTrl != null && defaultDataTypeTrl.RequiresLengthModifier()) {
            // Length comes from the connection options; precision and scale come from this
            // control's defaults.
            columnProps.Length = ((OdbcConnectMediator)trl.Connection.ConnectOptions).DefaultColumnLength;
         }

         if (defaultDataTypeTrl != null && defaultDataTypeTrl.RequiresPrecisionModifier()) {
            columnProps.Precision = defaultPrecision;
         }

         if (defaultDataTypeTrl != null && defaultDataTypeTrl.RequiresScaleModifier()) {
            columnProps.Scale = defaultScale;
         }


         columnList.Add(columnProps);

         // The new row is shown in the property grid, and the grid focuses the last row, where it
         // was appended.
         livePropertyGridColumnProperties.SelectedObject = columnProps;
         livePropertyGridColumnProperties.ToolbarVisible = false;

         RefreshGrid();
         CurrentGridView.FocusedRowHandle = columnList.Count - 1; // Focus on inserted row
         DoColumnChanged(columnProps, ColumnChangeEnum.Added);
      }

      protected virtual void AddExistingColumns() {
         // Only tables have existing columns; for any other Trl nothing is loaded, the grid stays
         // empty and no event is raised.
         if (trl as TableTrl != null) {
            ColumnProperties currentColumnProps = null;
            TrlCollection columns = ((TableTrl)trl).GetColumnTrls();
            for (int indexRow = 0; indexRow < columns.Count; indexRow++) {
               ColumnTrl columnTrl = (ColumnTrl)columns[indexRow];
               ColumnProperties columnProps = new ColumnProperties(columnTrl);
               // The raw driver type name is mapped onto one of the combo items by FindDataType.
               DataTypeTrl type = FindDataType(columnTrl.RawDatatype);

               columnProps.ColumnName = columnTrl.Name;
               columnProps.DataType = type;
               // Length, precision and scale are copied only when the matched type uses them, so
               // values the type ignores are left at ColumnProperties' own defaults.
               if (type.RequiresLengthModifier()) {
                  columnProps.Length = columnTrl.ColumnSize;
               }

               if (type.RequiresPrecisionModifier()) {
                  columnProps.Precision =  columnTrl.Precision;
               }
               if (type.RequiresScaleModifier()) {
                  columnProps.Scale = columnTrl.Scale;
               }
               // The boolean key flag becomes the 1/0 int used by the grid's primary-key column;
               // NotNull is the inverse of AllowNulls.
               columnProps.PrimaryKey = columnTrl.PrimaryKey ? 1 : 0;
               columnProps.PKName = columnTrl.PKName;

               columnProps.DefaultValue = columnTrl.DefaultValue == null ? null : columnTrl.DefaultValue.ToString();
               columnProps.NotNull = !columnTrl.AllowNulls;

               columnList.Add(columnProps);
               // The first column is remembered so the property grid and focus start on row 0.
               if (currentColumnProps == null) {
                  currentColumnProps = columnProps;
               }
            }

            livePropertyGridColumnProperties.SelectedObject = currentColumnProps;
            livePropertyGridColumnProperties.ToolbarVisible = false;
            RefreshGrid();
            CurrentGridView.FocusedRowHandle = 0;
            // One Added event is raised for the whole load, carrying only the first column, or
            // null for a table without columns.
            DoColumnChanged(currentColumnProps, ColumnChangeEnum.Added);
         }
      }

      /// <summary>
      /// Cuts a trailing size suffix: "VARCHAR(50)" gives "VARCHAR" and "NUMERIC(10,2)" gives
      /// "NUMERIC". The name must end in ')' and have '(' after its first character, so "(x)" and
      /// "INT" are returned unchanged.
      /// </summary>
      private string RemoveEndingParen(string typeName) {
         if (typeName.EndsWith(")") && typeName.IndexOf('(') > 0) {
            return typeName.Substring(0, typeName.IndexOf('('));
         }
         return typeName;
      }

      /// <summary>
      /// Tries matches in order: the exact name with the size suffix cut; word-by-word for DATETIME
      /// HOUR/YEAR and INTERVAL types; the first type starting with the raw first word; and finally
      /// the last combo item whose name starts with the connection's varchar type name, which is
      /// null if there is none.
      /// </summary>
      private DataTypeTrl FindDataType(string typeName) {
         
         string type = RemoveEndingParen(typeName);
         DataTypeTrl baseType = null;
         // can we find the closest one?
         var varchar = ((OdbcConnectMediator)trl.Connection.ConnectOptions).VarcharTypeName;
         // Computed up front as the last resort; with several varchar-like items, the last in
         // sorted order is kept.
         foreach (DataTypeTrl dataTypeTrl in repositoryComboBoxColumnDataType.Items) {
            if (dataTypeTrl != null && dataTypeTrl.Name.StartsWith(varchar,StringComparison.InvariantCultureIgnoreCase)) {
               baseType = dataTypeTrl;
            }
         }

         // These three names are checked against the full raw name, so they match only when given
         // without a suffix.
         if (typeName.Equals("geography", StringComparison.InvariantCultureIgnoreCase) 
               || typeName.Equals("geometry", StringComparison.InvariantCultureIgnoreCase)
               || typeName.Equals("hierarchyid", StringComparison.InvariantCultureIgnoreCase)) {
            // special types that don't exist in the schema and should be converted to binary
            type = "binary";
         }
         foreach (DataTypeTrl dataTypeTrl in repositoryComboBoxColumnDataType.Items) {
            if (dataTypeTrl != null && dataTypeTrl.Name.Equals(type,StringComparison.InvariantCultureIgnoreCase)) {
               return dataTypeTrl;
            }
         }

         // Check for special case types with common names
         // They may have a different length available and different parsing
         if(typeName.StartsWith("DATETIME HOUR",StringComparison.InvariantCultureIgnoreCase) 
            || typeName.StartsWith("DATETIME YEAR", StringComparison.InvariantCultureIgnoreCase) 
            || typeName.StartsWith("INTERVAL", StringComparison.InvariantCultureIgnoreCase)
            ){
               // Every word loses its own suffix, so "INTERVAL DAY(2) TO SECOND(6)" becomes
               // "INTERVAL DAY TO SECOND".
               var parts = typeName.Split(' ');
               if (parts.Length != 0) {
                  for (var index = 0; index < parts.Length; index++) {
                     parts[index] = RemoveEndingParen(parts[index]);
                  }
               }
            foreach (DataTypeTrl dataTypeTrl in repositoryComboBoxColumnDataType.Items) {
               // Only items with a connection are compared here, and only those of the same three
               // families, each reduced word by word the same way before the joined strings are
               // compared case-insensitively.
               if (dataTypeTrl.Connection != null ) {
                  if (dataTypeTrl.Name.StartsWith("DATETIME HOUR", StringComparison.InvariantCultureIgnoreCase) 
                     || dataTypeTrl.Name.StartsWith("DATETIME YEAR", StringComparison.InvariantCultureIgnoreCase)
                     || dataTypeTrl.Name.StartsWith("INTERVAL", StringComparison.InvariantCultureIgnoreCase)
                  ) {
                     var subType = dataTypeTrl.Name.Split(' ');
                     if (subType.Length != 0) {
                        for (var index = 0; index < subType.Length; index++) {
                           subType[index] = RemoveEndingParen(subType[index]);
                        }
                     }
                     if (string.Join(" ",parts).Equals(string.Join(" ", subType), StringComparison.InvariantCultureIgnoreCase)) {
                        return dataTypeTrl;
                     }
                  }
               }
            }
         }

         // possibly lose the (123,321) numbers and split up the type
         string[] possibleTypes = typeName.Split(' ');
         // This step uses the raw first word with any parentheses left in, so "DOUBLE PRECISION"
         // looks for the first item starting with "DOUBLE".
         if ( possibleTypes.Length != 0 ) {
            foreach (DataTypeTrl dataTypeTrl in repositoryComboBoxColumnDataType.Items) {
               if (dataTypeTrl != null && dataTypeTrl.Name.StartsWith(possibleTypes[0], StringComparison.InvariantCultureIgnoreCase)) {
                  return dataTypeTrl;
               }
            }
         }
         // NVARCHAR(OTHER) comes back when its unable to get the type next match should cover most situations
         return baseType;
      }

      /// <summary>
      /// The ColumnChanged event is raised before Dispose, so handlers still get a live object; the
      /// grid is refreshed afterwards.
      /// </summary>
      private void RemoveColumn() {
         ColumnProperties columnProps = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;

         if (columnProps != null) {
            columnList.Remove(columnProps);
            DoColumnChanged(columnProps, ColumnChangeEnum.Removed);
            columnProps.Dispose();
            RefreshGrid();
         }
      }

      private void MoveColumnUp() {
         ColumnProperties columnProps = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;

         if (columnProps != null) {
            int index = columnList.IndexOf(columnProps);

            if (index > 0) {
               // Reversing two items swaps the row with the one above it, and index is decremented
               // in the same expression. For example, a row at 3 swaps with row 2 and focus moves
               // to 2.
               columnList.Reverse(index -= 1, 2);
               DoColumnChanged(columnProps, ColumnChangeEnum.Moved);
               // Focus is set before RefreshGrid, which then keeps the focused row when there is
               // more than one row.
               CurrentGridView.FocusedRowHandle = index;
               RefreshGrid();
            }
         }
      }

      private void MoveColumnDown() {
         ColumnProperties columnProps = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;

         if (columnProps != null) {
            int index = columnList.IndexOf(columnProps);

            // The last row can't move down; for the others, Reverse(index, 2) swaps the row with
            // the one below and focus follows it.
            if (index < columnList.Count - 1) {
               columnList.Reverse(index, 2);
               DoColumnChanged(columnProps, ColumnChangeEnum.Moved);
               CurrentGridView.FocusedRowHandle = index + 1;
               RefreshGrid();
            }
         }
      }

      /// <summary>
      /// Shows the focused row in the property grid; with no data row focused, the property grid
      /// keeps its previous object.
      /// </summary>
      private void ShowCurrentRow() {
         ColumnProperties columnProps = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;
         if (columnProps != null) {
            livePropertyGridColumnProperties.SelectedObject = columnProps;
         }
      }

      /// <summary>
      /// Works on the property grid's selected row rather than the focused grid row. It acts only
      /// when the button's state differs from PrimaryKeyAvailable, and clears the key flag when the
      /// key becomes unavailable.
      /// </summary>
      private void EnableOrDisablePrimaryKeyButton() {
         ColumnProperties columnProperties = livePropertyGridColumnProperties.SelectedObject as ColumnProperties;

         if (columnProperties != null && buttonSetPrKey.Enabled != columnProperties.PrimaryKeyAvailable) {
            buttonSetPrKey.Enabled = columnProperties.PrimaryKeyAvailable;

            if (!buttonSetPrKey.Enabled)
               columnProperties.PrimaryKey = 0;
         }
      }

      /// <summary>
      /// Flips the flag on every value change of the check editor; the property grid is then
      /// refreshed to show it.
      /// </summary>
      private void ColumnEdit_EditValueChanged(object sender, EventArgs e) {
         ColumnProperties columnProps = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;

         if (columnProps != null) {
            // toggle current state

            columnProps.NotNull = !columnProps.NotNull;
            livePropertyGridColumnProperties.Refresh();
         }
      }

      private void gridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e) {
         if (e.Column.FieldName == gridColumnPrimaryKey.FieldName) {
            // A value of 1 draws image 57 from the global image list at 16×16 in the cell's
            // top-left corner. The text is blanked for every row, so the raw 0/1 never shows.
            if ((e.CellValue != null) && ((int)e.CellValue == 1)) //PrimaryKey true
            {
               Rectangle bounds = new Rectangle(e.Bounds.X, e.Bounds.Y, 16, 16);
               e.Graphics.DrawImage(GlobalImageListManager.ImageList.Images[57], bounds);
            }
            e.DisplayText = "";
         }
      }

      /// <summary>
      /// Grid edits are pushed to the property grid, and primary-key availability is checked again
      /// because a type change can alter it.
      /// </summary>
      private void gridView_CellValueChanged(object sender, CellValueChangedEventArgs e) {
         livePropertyGridColumnProperties.Refresh();
         EnableOrDisablePrimaryKeyButton();
      }

      private void gridView_MouseDown(object sender, MouseEventArgs e) {
         // Only a left double-click on the primary-key cell of a data row toggles the key;
         // negative handles are non-data rows.
         if (e.Button == MouseButtons.Left && e.Clicks == 2) {
            Point mousePosition = new Point(e.X, e.Y);
            GridHitInfo info = CurrentGridView.CalcHitInfo(mousePosition);
            if (info.RowHandle >= 0 && info.Column != null && info.Column.FieldName == gridColumnPrimaryKey.FieldName) {
               PrimaryKeyToggle();
            }
         }
      }

      private void gridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e) {
         ShowCurrentRow();
         EnableOrDisablePrimaryKeyButton();
      }

      /// <summary>
      /// Sets the relation count to -1 for every master row.
      /// </summary>
      private static void gridView_MasterRowGetRelationCount(object sender, MasterRowGetRelationCountEventArgs e) {
         e.RelationCount = -1;
      }

      private void buttonSetPrKey_Click(object sender, EventArgs e) {
         PrimaryKeyToggle();
      }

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
      /// Property grid edits update the primary-key button, then refresh the grid so its cells show
      /// the new values.
      /// </summary>
      private void livePropertyGridColumnProperties_PropertyValueChanged(object s, PropertyValueChangedEventArgs e) {
         EnableOrDisablePrimaryKeyButton();
         RefreshGrid();
      }

      // Clean up any resources being used.
      protected override void Dispose(bool disposing) {
         // components also holds the combo box, baseView and the text and check editors added in
         // the constructor, so they are disposed along with the control.
         if (disposing && (components != null)) {
            components.Dispose();
         }

         base.Dispose(disposing);
      }

      #region Component Designer generated code

      // Required method for Designer support - do not modify
      // the contents of this method with the code editor.
      private void InitializeComponent() {
         this.components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TableColumnsControl));
         this.panelGrid = new Panel();
         this.toadGridControlTableColumns = new ToadGridControl();
         this.panelButtonsRight = new Panel();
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
         this.panelButtonsRight.SuspendLayout();
         this.panelButtonsBottom.SuspendLayout();
         this.panelColumnsGrid.SuspendLayout();
         this.panelColumnProperties.SuspendLayout();
         this.SuspendLayout();
         // 
         // globalImageListManager
         // 
         this.globalImageListManager.SetGlobalImages(this.toolTip, null);
         // 
         // panelGrid
         // 
         this.panelGrid.Controls.Add(this.toadGridControlTableColumns);
         resources.ApplyResources(this.panelGrid, "panelGrid");
         this.helpTopicProvider.SetHelpFile(this.panelGrid, "");
         this.helpTopicProvider.SetHelpTopic(this.panelGrid, "");
         this.panelGrid.Name = "panelGrid";
         // 
         // toadGridControlTableColumns
         // 
         this.toadGridControlTableColumns.AllowCardView = false;
         this.toadGridControlTableColumns.AllowCompare = false;
         this.toadGridControlTableColumns.AllowDeleteRow = true;
         this.toadGridControlTableColumns.AllowFilter = SettingOverride.False;
         this.toadGridControlTableColumns.AllowFooter = SettingOverride.False;
         this.toadGridControlTableColumns.AllowGridView = true;
         this.toadGridControlTableColumns.AllowGroup = SettingOverride.False;
         this.toadGridControlTableColumns.AllowInsertRow = true;
         this.toadGridControlTableColumns.AllowOpenAsChart = false;
         this.toadGridControlTableColumns.AllowOpenInPivotGrid = false;
         this.toadGridControlTableColumns.AllowOpenInReportDesigner = false;
         this.toadGridControlTableColumns.AllowOpenInTableBrowser = false;
         this.toadGridControlTableColumns.AllowPreview = false;
         this.toadGridControlTableColumns.AllowSaveToXSD = false;
         this.toadGridControlTableColumns.AllowSort = SettingOverride.Default;
         this.toadGridControlTableColumns.AutoBestFit = SettingOverride.Default;
         this.toadGridControlTableColumns.AutoPopulateColumns = true;
         this.toadGridControlTableColumns.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
         this.toadGridControlTableColumns.ColumnAutoWidth = true;
         this.toadGridControlTableColumns.ColumnHints = false;
         this.toadGridControlTableColumns.CommitButtonBatchPanel = SettingOverride.False;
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
         this.toadGridControlTableColumns.ShowBatchPanel = SettingOverride.False;
         this.toadGridControlTableColumns.ShowContextMenu = false;
         this.toadGridControlTableColumns.ShowLineNumbers = false;
         this.toadGridControlTableColumns.ShowNavigatorPanel = SettingOverride.False;
         this.toadGridControlTableColumns.ShowNavigatorPanelEditButtons = false;
         this.toadGridControlTableColumns.ShowNotNullIndicator = false;
         this.toadGridControlTableColumns.ShowPreview = false;
         this.toadGridControlTableColumns.ShowRowState = false;
         this.toadGridControlTableColumns.UseEmbeddedNavigator = false;
         // 
         // panelButtonsRight
         // 
         this.panelButtonsRight.Controls.Add(this.simpleButtonDown);
         this.panelButtonsRight.Controls.Add(this.simpleButtonUp);
         resources.ApplyResources(this.panelButtonsRight, "panelButtonsRight");
         this.helpTopicProvider.SetHelpFile(this.panelButtonsRight, "");
         this.helpTopicProvider.SetHelpTopic(this.panelButtonsRight, "");
         this.panelButtonsRight.Name = "panelButtonsRight";
         // 
         // simpleButtonDown
         // 
         resources.ApplyResources(this.simpleButtonDown, "simpleButtonDown");
         this.globalImageListManager.SetGlobalImages(this.simpleButtonDown, new[] {"ImageList"});
         this.helpTopicProvider.SetHelpFile(this.simpleButtonDown, "");
         this.helpTopicProvider.SetHelpTopic(this.simpleButtonDown, "");
         this.simpleButtonDown.ImageIndex = 26;
         this.simpleButtonDown.ImageLocation = DevExpress.XtraEditors.ImageLocation.TopCenter;
         this.simpleButtonDown.Name = "simpleButtonDown";
         this.simpleButtonDown.Click += new System.EventHandler(this.simpleButtonDown_Click);
         // 
         // simpleButtonUp
         // 
         resources.ApplyResources(this.simpleButtonUp, "simpleButtonUp");
         this.globalImageListManager.SetGlobalImages(this.simpleButtonUp, new[] {"ImageList"});
         this.helpTopicProvider.SetHelpFile(this.simpleButtonUp, "");
         this.helpTopicProvider.SetHelpTopic(this.simpleButtonUp, "");
         this.simpleButtonUp.ImageIndex = 25;
         this.simpleButtonUp.ImageLocation = DevExpress.XtraEditors.ImageLocation.TopCenter;
         this.simpleButtonUp.Name = "simpleButtonUp";
         this.simpleButtonUp.Click += new System.EventHandler(this.simpleButtonUp_Click);
         // 
         // panelButtonsBottom
         // 
         this.panelButtonsBottom.Controls.Add(this.buttonAddColumn);
         this.panelButtonsBottom.Controls.Add(this.buttonRemoveColumn);
         this.panelButtonsBottom.Controls.Add(this.buttonSetPrKey);
         resources.ApplyResources(this.panelButtonsBottom, "panelButtonsBottom");
         this.helpTopicProvider.SetHelpFile(this.panelButtonsBottom, "");
         this.helpTopicProvider.SetHelpTopic(this.panelButtonsBottom, "");
         this.panelButtonsBottom.Name = "panelButtonsBottom";
         // 
         // buttonAddColumn
         // 
         resources.ApplyResources(this.buttonAddColumn, "buttonAddColumn");
         this.globalImageListManager.SetGlobalImages(this.buttonAddColumn, null);
         this.helpTopicProvider.SetHelpFile(this.buttonAddColumn, "");
         this.helpTopicProvider.SetHelpTopic(this.buttonAddColumn, "");
         this.buttonAddColumn.Name = "buttonAddColumn";
         this.buttonAddColumn.TabStop = false;
         this.buttonAddColumn.Click += new System.EventHandler(this.buttonAddColumn_Click);
         // 
         // buttonRemoveColumn
         // 
         resources.ApplyResources(this.buttonRemoveColumn, "buttonRemoveColumn");
         this.globalImageListManager.SetGlobalImages(this.buttonRemoveColumn, null);
         this.helpTopicProvider.SetHelpFile(this.buttonRemoveColumn, "");
         this.helpTopicProvider.SetHelpTopic(this.buttonRemoveColumn, "");
         this.buttonRemoveColumn.Name = "buttonRemoveColumn";
         this.buttonRemoveColumn.TabStop = false;
         this.buttonRemoveColumn.Click += new System.EventHandler(this.buttonRemoveColumn_Click);
         // 
         // buttonSetPrKey
         // 
         resources.ApplyResources(this.buttonSetPrKey, "buttonSetPrKey");
         this.globalImageListManager.SetGlobalImages(this.buttonSetPrKey, null);
         this.helpTopicProvider.SetHelpFile(this.buttonSetPrKey, "");
         this.helpTopicProvider.SetHelpTopic(this.buttonSetPrKey, "");
         this.buttonSetPrKey.Name = "buttonSetPrKey";
         this.buttonSetPrKey.TabStop = false;
         this.buttonSetPrKey.Click += new System.EventHandler(this.buttonSetPrKey_Click);
         // 
         // panelColumnsGrid
         // 
         this.panelColumnsGrid.Controls.Add(this.panelGrid);
         this.panelColumnsGrid.Controls.Add(this.panelButtonsBottom);
         this.panelColumnsGrid.Controls.Add(this.panelButtonsRight);
         resources.ApplyResources(this.panelColumnsGrid, "panelColumnsGrid");
         this.helpTopicProvider.SetHelpFile(this.panelColumnsGrid, "");
         this.helpTopicProvider.SetHelpTopic(this.panelColumnsGrid, "");
         this.panelColumnsGrid.Name = "panelColumnsGrid";
         // 
         // panelColumnProperties
         // 
         this.panelColumnProperties.Controls.Add(this.livePropertyGridColumnProperties);
         resources.ApplyResources(this.panelColumnProperties, "panelColumnProperties");
         this.helpTopicProvider.SetHelpFile(this.panelColumnProperties, "");
         this.helpTopicProvider.SetHelpTopic(this.panelColumnProperties, "");
         this.panelColumnProperties.Name = "panelColumnProperties";
         // 
         // livePropertyGridColumnProperties
         // 
         resources.ApplyResources(this.livePropertyGridColumnProperties, "livePropertyGridColumnProperties");
         this.helpTopicProvider.SetHelpFile(this.livePropertyGridColumnProperties, "");
         this.helpTopicProvider.SetHelpTopic(this.livePropertyGridColumnProperties, "");
         this.livePropertyGridColumnProperties.Name = "livePropertyGridColumnProperties";
         this.livePropertyGridColumnProperties.PropertySort = PropertySort.Categorized;
         this.livePropertyGridColumnProperties.ToolbarVisible = false;
         this.livePropertyGridColumnProperties.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.livePropertyGridColumnProperties_PropertyValueChanged);
         // 
         // collapsibleSplitter1
         // 
         this.collapsibleSplitter1.AnimationDelay = 20;
         this.collapsibleSplitter1.AnimationStep = 20;
         this.collapsibleSplitter1.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
         this.collapsibleSplitter1.ControlToHide = this.panelColumnProperties;
         this.collapsibleSplitter1.ExpandParentForm = false;
         resources.ApplyResources(this.collapsibleSplitter1, "collapsibleSplitter1");
         this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter1, "");
         this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter1, "");
         this.collapsibleSplitter1.HotColor = System.Drawing.Color.Lavender;
         this.collapsibleSplitter1.Name = "collapsibleSplitter1";
         this.collapsibleSplitter1.TabStop = false;
         this.collapsibleSplitter1.UseAnimations = false;
         this.collapsibleSplitter1.VisualStyle = VisualStyles.XP;
         // 
         // TableColumnsControl
         // 
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.panelColumnsGrid);
         this.Controls.Add(this.collapsibleSplitter1);
         this.Controls.Add(this.panelColumnProperties);
         this.helpTopicProvider.SetHelpFile(this, "");
         this.helpTopicProvider.SetHelpTopic(this, "");
         this.Name = "TableColumnsControl";
         this.panelGrid.ResumeLayout(false);
         this.panelButtonsRight.ResumeLayout(false);
         this.panelButtonsBottom.ResumeLayout(false);
         this.panelColumnsGrid.ResumeLayout(false);
         this.panelColumnProperties.ResumeLayout(false);
         this.ResumeLayout(false);

      }
   }

   #endregion
}
