/*
 * Presents a DB2 table's column list in a DevExpress grid, with a property grid below that edits
 * the one selected column, and turns button clicks and shortcut keys into add, remove and reorder
 * operations on TableProperties.TableColumns. The grid is bound straight to that list, so each
 * handler changes the list and then refreshes the grid. Selection, move-button state and the
 * property grid are kept in step by gridViewColumns_SelectionChanged, which the parent form's
 * TrackSelectionChanging flag can mute during batch updates. Validate walks the same list and adds
 * ScriptError entries for missing or clashing names, type limits, defaults, identity rules and an
 * estimated row size.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Quest.Toad.Controls;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.DB2.DB;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Trl;
using Quest.Toad.Trl.Predefined;
using Quest.Toad.Util;
using Quest.Toad.DB2.Doe.TableZOS;

namespace Quest.Toad.DB2.Doe.Table
{
    /// <summary>
    /// ToolboxItem(false) keeps this page out of the designer toolbox; it is hosted by the table
    /// editor form reached through ParentForm, which also holds the partition, dimension and
    /// selection-tracking state read through the private properties below.
    /// </summary>
    [ToolboxItem(false)]
    public class TableEditorColumnsPage : TableEditorBasePage
    {
        #region Data Members and Constants

        /// <summary>
        /// Lowest grid row index that may move up; gridViewColumns_SelectionChanged disables Up for
        /// rows below it and Down for rows below it minus one. Initialize sets it to 1, so only row
        /// 0 is barred from moving up. RemoveColumn resets it to the count of non-new columns plus
        /// one.
        /// </summary>
        private int _upRowIndex;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Panel1 holds the grid, the four buttons and the drop options; Panel2 holds
        /// columnPropertyGrid.
        /// </summary>
        private System.Windows.Forms.SplitContainer splitContainer;
        private DevExpress.XtraEditors.SimpleButton addColumnButton;
        private DevExpress.XtraEditors.SimpleButton upColumnButton;
        /// <summary>
        /// Data source is TableProperties.TableColumns, set by InitColumnsDataSource or by the
        /// first AddColumn call.
        /// </summary>
        private DevExpress.XtraGrid.GridControl grdColumns;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewColumns;
        private DevExpress.XtraGrid.Columns.GridColumn colColNo;
        /// <summary>
        /// Check editor for the Partition Key column; its CheckedChanged handler moves the new
        /// value into the selected column and keeps PartColumns in step.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryPartitioned;
        private DevExpress.XtraGrid.Columns.GridColumn colColName;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryColumnName;
        /// <summary>
        /// Visible Type column bound to DatatypeTrl and edited through repositoryComboBoxDataType;
        /// its cell text is replaced in gridViewColumns_CustomColumnDisplayText.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn Type;
        private DevExpress.XtraGrid.Columns.GridColumn colTypeName;
        /// <summary>
        /// Plain combo for the hidden DataType column; Initialize appends XML and DB2SECURITYLABEL
        /// depending on the server version, and it shares the EditValueChanged handler with
        /// repositoryComboBoxDataType.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryDataTypes;
        private DevExpress.XtraGrid.Columns.GridColumn colLength;
        /// <summary>
        /// Simple mask "999" used by the Length and Scale columns, so at most three digits can be
        /// typed in the grid.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryTextEditNum;
        private DevExpress.XtraGrid.Columns.GridColumn colScale;
        private DevExpress.XtraGrid.Columns.GridColumn colNulls;
        /// <summary>
        /// Check editor for the IsNotNulls field; CheckedChanged writes the value into the selected
        /// column and may raise the not-null warning in alter mode.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryNotNull;
        private DevExpress.XtraGrid.Columns.GridColumn colPartitioning;
        private DevExpress.XtraGrid.Columns.GridColumn colIdentity;
        /// <summary>
        /// Maps the strings "Y" and "N" of the Identity field to checked and unchecked.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryCheckBoxYN;
        private DevExpress.XtraGrid.Columns.GridColumn colDefault;
        private DevExpress.XtraGrid.Columns.GridColumn colRemarks;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryRemarks;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryLookUpDataTypes;
        private DevExpress.XtraEditors.SimpleButton removeColumnButton;
        private DevExpress.XtraEditors.SimpleButton downColumnButton;
        /// <summary>
        /// Shows the properties of the single selected column; it is set to null when no rows or
        /// more than one row are selected.
        /// </summary>
        private LivePropertyGrid columnPropertyGrid;
        /// <summary>
        /// Item list is rebuilt by ReloadDataTypesEditor from the selected column's type list; each
        /// item's Value is an ITrl.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryComboBoxDataType;
        private DevExpress.XtraEditors.LabelControl lColumnDropOptions;
        /// <summary>
        /// Item 0 is CASCADE and item 1 is RESTRICT; ColumnDropRestrict reads the selected index.
        /// </summary>
        private DevExpress.XtraEditors.RadioGroup rbgColumnDropOptions;

        #endregion

        #region Constructors

        public TableEditorColumnsPage()
        {
            // Designer setup creates all controls and wires the grid and button events that
            // Dispose later detaches.
            InitializeComponent();
        }

        #endregion

        #region Cleanup

        protected override void Dispose(bool disposing)
        {
            // Managed members are only touched when called with disposing true; on the finalizer
            // path only the base class runs.
            if (disposing)
            {
                // Cleanup components
                if (components != null)
                {
                    components.Dispose();
                }

                // Cleanup event handlers
                this.gridViewColumns.SelectionChanged -= new DevExpress.Data.SelectionChangedEventHandler(this.gridViewColumns_SelectionChanged);
                this.addColumnButton.Click -= new EventHandler(this.addColumnButton_Click);
                this.upColumnButton.Click -= new EventHandler(this.upColumnButton_Click);
                this.gridViewColumns.SelectionChanged -= new DevExpress.Data.SelectionChangedEventHandler(this.gridViewColumns_SelectionChanged);
                this.gridViewColumns.CellValueChanged -= new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridViewColumns_CellValueChanged);
                this.gridViewColumns.CellValueChanging -= new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridViewColumns_CellValueChanging);
                this.repositoryPartitioned.CheckedChanged -= new EventHandler(this.repositoryPartitioned_CheckedChanged);
                this.repositoryNotNull.CheckedChanged -= new EventHandler(this.repositoryCheckEditBool_CheckedChanged);
                this.repositoryNotNull.Click -= new EventHandler(this.repositoryCheckEditBool_Click);
                this.removeColumnButton.Click -= new EventHandler(this.removeColumnButton_Click);
                this.downColumnButton.Click -= new EventHandler(this.downColumnButton_Click);
                this.columnPropertyGrid.PropertyValueChanged -= new PropertyValueChangedEventHandler(this.columnPropertyGrid_PropertyValueChanged);
                this.addColumnButton.Click -= new EventHandler(this.addColumnButton_Click);
                this.upColumnButton.Click -= new EventHandler(this.upColumnButton_Click);
            }

            // Runs on both paths so the base control releases its own resources.
            base.Dispose(disposing);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Write-only: shows or hides the drop options label and radio group together, so they
        /// never differ in visibility.
        /// </summary>
        public bool ShowColumnDropOptions
        {
            set
            {
                this.lColumnDropOptions.Visible = value;
                this.rbgColumnDropOptions.Visible = value;
            }
        }

        /// <summary>
        /// Index 0 (CASCADE) gives false; any other index gives true, so RESTRICT (1) and no
        /// selection (-1) both report RESTRICT.
        /// </summary>
        public bool ColumnDropRestrict
        {
            get
            {
                if (this.rbgColumnDropOptions.SelectedIndex == 0)
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// The flag lives on the parent form, not on this page. While it is false
        /// gridViewColumns_SelectionChanged returns at once, so the move methods clear it around
        /// their refresh and reselect steps and set it again before calling the handler themselves.
        /// </summary>
        private bool TrackSelectionChanging
        {
            get
            {
                return ParentForm.TrackSelectionChanging;
            }
            set
            {
                ParentForm.TrackSelectionChanging = value;
            }
        }

        /// <summary>
        /// May be null; callers test for null and for a count above zero before warning about
        /// partition changes.
        /// </summary>
        private List<PartitionLUW> Partitions
        {
            get
            {
                return ParentForm.Partitions;
            }
        }

        /// <summary>
        /// Partition key columns kept by the parent form; RemoveColumn and
        /// repositoryPartitioned_CheckedChanged remove entries by name and test for null first.
        /// </summary>
        private List<PartitionColumnLUW> PartColumns
        {
            get { return ParentForm.PartColumns; }
        }

        /// <summary>
        /// Taken from the parent form and used by the MDC check in RemoveColumn; the
        /// range-clustering check reads TableProperties.Dimensions instead.
        /// </summary>
        private IList<Dimension> Dimensions
        {
            get { return ParentForm.Dimensions; }
        }

        /// <summary>
        /// Period definitions whose begin or end column names block removal of DATE or TIMESTAMP
        /// columns in temporal tables.
        /// </summary>
        private IList<TablePeriodProperties> Periods
        {
            get { return this.TableProperties.Periods; }
        }

        /// <summary>
        /// Lets the parent form read or force the Remove button state;
        /// gridViewColumns_SelectionChanged also changes it on every tracked selection change.
        /// </summary>
        internal bool RemoveColumnButtonEnabled
        {
            get { return this.removeColumnButton.Enabled; }
            set { this.removeColumnButton.Enabled = value; }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Builds a new column bound to the connection, the schema name for the create statement,
        /// the alter flag and these table properties, appends it to TableColumns, selects and
        /// focuses it, and opens the Name cell editor so typing names the column at once.
        /// </summary>
        private void AddColumn()
        {
            // create a new table column attribute
            var newColumn = new LuwTableColumnProperties(ParentForm.Connection,
                Trl.TrlUtil.RealObjectName(ParentForm.GetSchemaForCreateStatement()),
                IsAlter, true, TableProperties);
            
            // The column is registered with the parent form before it joins the column list.
            ParentForm.RegisterObject(newColumn);

            // Detached so ClearSelection and RefreshDataSource below do not run the selection
            // logic against a list the grid has not yet reloaded; it is attached again after the
            // refresh.
            this.gridViewColumns.SelectionChanged -= new DevExpress.Data.SelectionChangedEventHandler(this.gridViewColumns_SelectionChanged);

            //add a new column to the table
            this.TableProperties.TableColumns.Add(newColumn);

            // The new column is last in the list; because sorting, grouping and filtering are
            // turned off in the grid, this list index is also its row handle.
            var columnIndex = TableProperties.TableColumns.Count - 1;
            // reset the grid items
            if (this.grdColumns.DataSource == null)
            {
                // Only the first add binds the list; after that the grid already points at the
                // same list and just needs a refresh.
                this.grdColumns.DataSource = this.TableProperties.TableColumns;
            }

            // be sure only one col is selected
            this.gridViewColumns.ClearSelection();

            // refresh the grid
            grdColumns.RefreshDataSource();

            // TrackSelectionChanging is set right after this so the SelectRow below runs the
            // handler, which enables the buttons for the new row.
            this.gridViewColumns.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gridViewColumns_SelectionChanged);

            // set the focus on the new col
            TrackSelectionChanging = true;
            // RowCount - 1 and columnIndex name the same row, since each row maps to one list
            // entry in order.
            this.gridViewColumns.SelectRow(this.gridViewColumns.RowCount - 1);
            this.columnPropertyGrid.SelectedObject = newColumn;

            this.gridViewColumns.FocusedRowHandle = columnIndex;
            this.gridViewColumns.FocusedColumn = this.colColName;
            // Opens the in-place editor on the Name cell of the focused new row.
            this.gridViewColumns.ShowEditor();

            //check if retrieving the datatypes list is required
            if (repositoryComboBoxDataType.Items.Count == 0)
                ReloadDataTypesEditor();
        }

        /// <summary>
        /// Removes the selected columns one by one after checks against MDC dimensions, range key
        /// sequences and table periods. The first blocked column shows a message, switches to the
        /// matching page and returns, so selected columns handled before it are already removed.
        /// Afterwards it recalculates _upRowIndex, refreshes the grid and selects the row above the
        /// first removed one.
        /// </summary>
        private void RemoveColumn()
        {
            try
            {
                // Falls back to the focused row when the view returns no selection array.
                int[] selectedRows = this.gridViewColumns.GetSelectedRows() ?? new[] { this.gridViewColumns.FocusedRowHandle };

                // Rows are resolved to column objects before any removal, because each removal
                // shifts the row handles of the rows below it.
                var selectedColumns = new LuwTableColumnProperties[selectedRows.Length];
                var arrayCount = 0;
                foreach (int row in selectedRows)
                {
                    selectedColumns.SetValue((LuwTableColumnProperties)this.gridViewColumns.GetRow(row), arrayCount);
                    arrayCount++;
                }

                foreach (var gridRow in selectedColumns)
                {
                    // Under MDC clustering a column named in any dimension's column list cannot be
                    // removed until it is taken out of that dimension.
                    if (TableProperties.Clustering == ClusterStringListConverter.ClusteringMDC)
                    {
                        foreach (var dimension in Dimensions)
                        {
                            if (dimension.Columns.Any(c => c.Name == gridRow.Name))
                            {
                                var message = Global.GetString("Column {0} cannot be removed because it is used " +
                                              "as a key value in a dimension.", gridRow.Name);
                                message += "  Remove the column from the dimension defintion before removing the column.";
                                ConfirmationForm.Show(Confirmations.ConfirmationsNoAsk, ConfirmationButtons.OK, SystemIcons.Information,
                                    Global.ApplicationTitle, message);
                                ParentForm.ActivateMdcPage();
                                return;
                            }
                        }
                    }

                    // Under range clustering a column cannot be removed while a selected dimension
                    // entry names it as its RCT column; null entries are skipped.
                    if (TableProperties.Clustering == ClusterStringListConverter.ClusteringRange)
                    {
                        foreach (Dimension dimension in TableProperties.Dimensions)
                        {
                            if (dimension == null) continue;

                            bool selected = dimension.Selected;
                            string column = dimension.RCTColumn;
                            if (selected && column == gridRow.Name)
                            {
                                var message = Global.GetString("Column {0} cannot be removed because it is used " +
                                              "in a key sequence.", gridRow.Name);
                                message += "  Remove the column from the key sequence defintion before removing the column.";
                                ConfirmationForm.Show(Confirmations.ConfirmationsNoAsk, ConfirmationButtons.OK, SystemIcons.Information,
                                    Global.ApplicationTitle, message);
                                ParentForm.ActivateRctPage();
                                return;
                            }
                        }
                    }

                    // if it's a partitioned column remove it from the partitioned column list
                    if (TableProperties.IsPartitioned && gridRow.Partitioning && PartColumns != null)
                    {
                        foreach (var partCol in PartColumns)
                        {
                            if (partCol.Name == gridRow.Name)
                            {
                                PartColumns.Remove(partCol);
                                break;
                            }
                        }
                    }

                    // if it's the period removed we need to inform user to remove the period first
                    if (TableProperties.IsTemporal)
                    {
                        // Only DATE and TIMESTAMP columns of a temporal table are checked against
                        // the begin and end columns of each period.
                        if (gridRow.DataType == "DATE" || gridRow.DataType == "TIMESTAMP")
                        {
                            if (Periods.Any(period => period.BeginColumn == gridRow.Name || period.EndColumn == gridRow.Name))
                            {
                                var message = Global.GetString("Column {0} cannot be removed because it is used " +
                                              "in table period.", gridRow.Name);
                                message += "  Remove the column from the table period before removing the column.";
                                ConfirmationForm.Show(Confirmations.ConfirmationsNoAsk, ConfirmationButtons.OK, SystemIcons.Information,
                                    Global.ApplicationTitle, message);
                                ParentForm.ActivateMdcPage();
                                return;
                            }
                        }
                    }

                    // remove the column
                    this.TableProperties.DistributionKey.Remove(gridRow);
                    // The column is dropped from the distribution key as well as from the column
                    // list.
                    this.TableProperties.TableColumns.Remove(gridRow);
                }

                // Determine the index where our new column row should be
                int cntOldCols = TableProperties.TableColumns.Count(col => !col.IsNewColumn);
                // Example: with 3 original columns and 2 new ones left, cntOldCols is 3 and
                // _upRowIndex becomes 4, so row 3, the first new row, cannot move up while row 4
                // can.
                _upRowIndex = cntOldCols + 1;

                // refresh the grid
                grdColumns.RefreshDataSource();

                // set the focus to the last row
                this.gridViewColumns.SelectRow(this.gridViewColumns.RowCount - 1);

                // Example: if the first entry of the selection array was row 3, row 2 gets the
                // selection; if it was row 0, row 0 does.
                var index = 0;
                if (selectedRows[0] > 0)
                {
                    index = selectedRows[0] - 1;
                }

                // When no columns remain the property grid keeps its previous object, as there is
                // no row to show.
                if (TableProperties.TableColumns.Count > 0)
                {
                    this.columnPropertyGrid.SelectedObject = TableProperties.TableColumns[index];
                }

                // ensure only the first column is selected
                this.gridViewColumns.ClearSelection();
                // Selection and focus are set explicitly to the single chosen row, replacing the
                // last-row selection made above.
                this.gridViewColumns.SelectRow(index);
                this.gridViewColumns.FocusedRowHandle = index;
            }
            catch { }
        }

        /// <summary>
        /// Moves every selected column up one place by swapping it with its neighbour in
        /// TableColumns. Rows are processed top to bottom, so a block keeps its order: with rows 2
        /// and 3 selected, row 2 swaps with 1, then row 3 swaps with 2. If the first selected
        /// column is already at index 0 the method returns before any swap and the grid is left
        /// unchanged.
        /// </summary>
        private void MoveColumnUp()
        {
            var columns = this.gridViewColumns.GetSelectedRows();
            var toBeMoved = new ArrayList();

            // Nothing to move when the view returns no selection array.
            if (columns == null)
            {
                return;
            }

            // determine if any selected rows are the current row and put their index in an arrayList
            for (int i = 0; i < columns.Length; i++)
            {
                // Row handles are copied into a list so they can be sorted; the view's own order
                // is not relied on.
                toBeMoved.Add((int)columns.GetValue(i));
            }

            // sort the list items
            toBeMoved.Sort();
            // handle the rows from the top to the bottom
            foreach (int rowOfInterest in toBeMoved)
            {
                var col = (LuwTableColumnProperties)this.gridViewColumns.GetRow(rowOfInterest);
                var colIndex = this.TableProperties.TableColumns.IndexOf(col);

                // if the col cannot be moved up, then return
                if (colIndex == 0)
                {
                    // Because rows are sorted ascending, index 0 can only be the first row
                    // handled, so no earlier swaps need undoing.
                    return;
                }

                // the col is above the one below it and the one below it is above it
                var tmp = this.TableProperties.TableColumns[colIndex - 1];
                this.TableProperties.TableColumns[colIndex - 1] = col;
                this.TableProperties.TableColumns[colIndex] = tmp;
            }

            // refresh the grid while maintaining the row selections
            TrackSelectionChanging = false;
            // TrackSelectionChanging is false, so moving focus and reselecting below do not run
            // the selection handler once per row.
            this.gridViewColumns.FocusedRowHandle = this.gridViewColumns.FocusedRowHandle - 1;

            grdColumns.RefreshDataSource();

            this.gridViewColumns.ClearSelection();
            foreach (int rowSelected in toBeMoved)
            {
                // Each moved row is now one handle higher up, so rowSelected - 1 reselects the
                // same columns.
                this.gridViewColumns.SelectRow(rowSelected - 1);
            }
            TrackSelectionChanging = true;
            // Called once by hand, with blank arguments, so the buttons and property grid reflect
            // the final selection after tracking is back on.
            gridViewColumns_SelectionChanged(new object(), new DevExpress.Data.SelectionChangedEventArgs());
        }

        /// <summary>
        /// Mirror of MoveColumnUp: rows are sorted and reversed so the lowest selected row moves
        /// first; with rows 1 and 2 of 4 selected, row 2 swaps with 3 and then row 1 swaps with 2.
        /// </summary>
        private void MoveColumnDown()
        {
            var columns = this.gridViewColumns.GetSelectedRows();
            var toBeMoved = new ArrayList();

            if (columns == null)
            {
                return;
            }

            // determine if any selected rows are the current row and put their index in an arrayList
            for (int i = 0; i < columns.Length; i++)
            {
                toBeMoved.Add((int)columns.GetValue(i));
            }

            // sort the list items
            toBeMoved.Sort();
            toBeMoved.Reverse();
            // handle the rows from the botton to the top
            foreach (int rowOfInterest in toBeMoved)
            {
                var col = (LuwTableColumnProperties)this.gridViewColumns.GetRow(rowOfInterest);
                var colIndex = this.TableProperties.TableColumns.IndexOf(col);

                // if the col cannot be moved down, then return
                if (colIndex == this.TableProperties.TableColumns.Count - 1)
                {
                    // After reversing, the last list index can only be the first row handled, so
                    // the method leaves before any swap.
                    return;
                }

                // the col is above the one below it and the one below it is above it
                var tmp = this.TableProperties.TableColumns[colIndex + 1];
                this.TableProperties.TableColumns[colIndex + 1] = col;
                this.TableProperties.TableColumns[colIndex] = tmp;
            }

            // refresh the grid while maintaining the row selections
            TrackSelectionChanging = false;
            // Focus follows the moved block down one row while selection tracking is off.
            this.gridViewColumns.FocusedRowHandle = this.gridViewColumns.FocusedRowHandle + 1;
            grdColumns.RefreshDataSource();

            this.gridViewColumns.ClearSelection();
            foreach (int rowSelected in toBeMoved)
            {
                // Each moved row is now one handle lower, so rowSelected + 1 reselects the same
                // columns.
                this.gridViewColumns.SelectRow(rowSelected + 1);
            }
            TrackSelectionChanging = true;
            gridViewColumns_SelectionChanged(new object(), new DevExpress.Data.SelectionChangedEventArgs());
        }

        private void addColumnButton_Click(object sender, EventArgs e)
        {
            this.AddColumn();
        }

        private void removeColumnButton_Click(object sender, EventArgs e)
        {
            this.RemoveColumn();
        }

        private void upColumnButton_Click(object sender, EventArgs e)
        {
            this.MoveColumnUp();
        }

        private void downColumnButton_Click(object sender, EventArgs e)
        {
            this.MoveColumnDown();
        }

        /// <summary>
        /// Shared by both type combos. It acts only when the edit value is an ITrl and a column is
        /// in the property grid; then the value is written through the column's DatatypeTrl
        /// property descriptor and the grid is refreshed so the row shows the new type.
        /// </summary>
        private void repositoryComboBoxDataType_EditValueChanged(object sender, EventArgs e)
        {
            var comboBox = sender as DevExpress.XtraEditors.ImageComboBoxEdit;
            var trl = comboBox?.EditValue as ITrl;
            if (trl != null)
            {
                var propColumn = this.columnPropertyGrid.SelectedObject as LuwTableColumnProperties;
                if (propColumn != null)
                {
                    var pd = propColumn.GetProperty("DatatypeTrl");
                    pd.SetValue(propColumn, trl);
                    grdColumns.RefreshDataSource();
                }
            }
        }

        /// <summary>
        /// Rebuilds the Type combo from the selected column's ColumnTypeList. Each entry shows the
        /// type name and carries the ITrl itself as its value; three special names get their own
        /// image index and every other name gets the shared one. With no column in the property
        /// grid the combo is left empty.
        /// </summary>
        private void ReloadDataTypesEditor()
        {
            const int datatypeIndex = 323;
            const int udtIndex = 232;
            const int stIndex = 231;
            const int ref_index = 231;

            repositoryComboBoxDataType.Items.Clear();
            // Image indexes set below refer to this shared image list.
            repositoryComboBoxDataType.SmallImages = GlobalImageListManager.ImageList;

            var propColumn = this.columnPropertyGrid.SelectedObject as LuwTableColumnProperties;
            if (propColumn != null)
            {
                foreach (ITrl trl in propColumn.ColumnTypeList.GetTrls())
                {
                    int imageIndex = datatypeIndex;
                    if (trl.Name == "<User defined>")
                    {
                        imageIndex = udtIndex;
                    }
                    else if (trl.Name == "<Structured type>")
                    {
                        imageIndex = stIndex;
                    }
                    else if (trl.Name == "<Referenced>")
                    {
                        imageIndex = ref_index;
                    }

                    repositoryComboBoxDataType.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem
                    {
                        Description = trl.Name,
                        ImageIndex = imageIndex,
                        Value = trl
                    });
                }
            }
        }

        /// <summary>
        /// Handles the Not null check box for a single selected row; multi-selection and no
        /// selection are ignored. The row handle is used as the list index, which holds because the
        /// grid cannot be sorted or filtered. In alter mode a column made not null with no default
        /// and not using a system default triggers the data-loss prompt.
        /// </summary>
        private void repositoryCheckEditBool_CheckedChanged(object sender, EventArgs e)
        {
            int[] selectedRows = this.gridViewColumns.GetSelectedRows();
            if (selectedRows.Length != 1)
                return;

            var selectedColumn = TableProperties.TableColumns[(int)selectedRows.GetValue(0)];
            // The check box is then set back from the column, so it shows whatever value the
            // column holds after its setter runs.
            selectedColumn.IsNotNulls = ((DevExpress.XtraEditors.CheckEdit)sender).Checked;
            ((DevExpress.XtraEditors.CheckEdit)sender).Checked = selectedColumn.IsNotNulls;

            if (IsAlter && (selectedColumn.ColumnDataEnum != ColumnDataEnum.SysDefault) && 
                selectedColumn.IsNotNulls && selectedColumn.DefaultValue == String.Empty &&
                String.IsNullOrEmpty(selectedColumn.DefaultValue))
            {
                GenerateAddNullColumnMessage();
            }

            // The property grid is refreshed so its Not null entry matches the grid cell.
            this.columnPropertyGrid.Refresh();
        }

        /// <summary>
        /// Clears ReadOnly on the clicked in-place check editor before its value changes.
        /// </summary>
        private void repositoryCheckEditBool_Click(object sender, EventArgs e)
        {
            if (sender is DevExpress.XtraEditors.CheckEdit)
            {
                (sender as DevExpress.XtraEditors.CheckEdit).Properties.ReadOnly = false;
            }
        }

        /// <summary>
        /// Applies a Partition Key check box change to the single selected column. Any defined
        /// partition triggers the partition-columns warning first. When a partitioning column is
        /// unchecked, its entry is taken out of PartColumns before the new value is stored.
        /// </summary>
        private void repositoryPartitioned_CheckedChanged(object sender, EventArgs e)
        {
            var selectedRows = this.gridViewColumns.GetSelectedRows();
            // Only a single selected row is handled. Multi-selection and no selection are ignored.
            if (selectedRows.Length != 1)
                return;

            var selectedColumn = TableProperties.TableColumns[(int)selectedRows.GetValue(0)];
            var aPartitioning = ((DevExpress.XtraEditors.CheckEdit)sender).Checked;

            if (Partitions != null && Partitions.Count > 0)
            {
                GeneratePartitonColumnsChangedMessage();
            }

            if (selectedColumn.Partitioning && !aPartitioning && PartColumns != null)
            {
                // The name is read from the focused row's Name cell.
                var columnName = Convert.ToString(this.gridViewColumns.GetFocusedRowCellValue(this.colColName));

                foreach (var partCol in PartColumns)
                {
                    // Both names pass through UnquoteObjectName before comparison; the break is
                    // needed because the list is changed inside its own foreach.
                    if (partCol.Name.UnquoteObjectName() == columnName.UnquoteObjectName())
                    {
                        PartColumns.Remove(partCol);
                        break;
                    }
                }
            }
            selectedColumn.Partitioning = aPartitioning;

            this.columnPropertyGrid.Refresh();
        }

        /// <summary>
        /// Sets the Up, Down and Remove buttons and the property grid from the current selection,
        /// unless tracking is off. Up is disabled if any selected row is below _upRowIndex; Down is
        /// disabled if any row is last or below _upRowIndex - 1. Example: _upRowIndex 1 and 5 rows:
        /// row 0 gets Down only, row 4 gets Up only, row 2 gets both.
        /// </summary>
        private void gridViewColumns_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {

            if (!TrackSelectionChanging)
                return;
            bool hasRows = this.gridViewColumns.RowCount > 0;

            var selectedRowList = new ArrayList();

            var selectedRows = this.gridViewColumns.GetSelectedRows();

            if (selectedRows != null)
            {
                foreach (int rowHandle in selectedRows)
                {
                    selectedRowList.Add(rowHandle);
                }
            }
            else
            {
                // With no selection array nothing can be moved or removed and the property grid is
                // cleared.
                this.downColumnButton.Enabled = false;
                this.upColumnButton.Enabled = false;
                this.removeColumnButton.Enabled = false;
                this.columnPropertyGrid.SelectedObject = null;

                return;
            }

            bool canMoveUp = true;
            bool canMoveDown = true;
            foreach (int selRow in selectedRowList)
            {
                if (selRow < _upRowIndex)
                    canMoveUp = false;
                if (selRow == this.gridViewColumns.RowCount - 1 || selRow < _upRowIndex - 1)
                    canMoveDown = false;
            }
            this.upColumnButton.Enabled = hasRows && canMoveUp;
            this.downColumnButton.Enabled = hasRows && canMoveDown;
            // Remove is enabled whenever the view returns a selection array.
            this.removeColumnButton.Enabled = true;

            // The property grid edits one column only; a multi-row selection clears it.
            if (selectedRowList.Count == 1)
            {
                this.columnPropertyGrid.SelectedObject = this.gridViewColumns.GetRow((int)selectedRowList[0]);
                this.columnPropertyGrid.Enabled = true;
            }
            else
            {
                this.columnPropertyGrid.SelectedObject = null;
            }

            // When the _upRowIndex rule disabled both buttons, the focused row position decides
            // instead. Example: _upRowIndex 4, 6 rows, row 2 focused: both were off, then Up turns
            // on because 2 > 0 and Down because 2 < 5.
            if (!this.upColumnButton.Enabled && !this.downColumnButton.Enabled)
            {
                this.upColumnButton.Enabled = (gridViewColumns.SelectedRowsCount > 0 && gridViewColumns.FocusedRowHandle > 0);
                this.downColumnButton.Enabled = (gridViewColumns.SelectedRowsCount > 0 && gridViewColumns.FocusedRowHandle < (this.gridViewColumns.RowCount - 1));
            }
        }

        /// <summary>
        /// After a Name cell edit, every row whose name maps to the same NameToModel form as the
        /// new name is collected. More than one match, the edited row included, means a duplicate:
        /// those rows are selected and an error box is shown. The name itself is kept. Every cell
        /// edit then refreshes the property grid.
        /// </summary>
        private void gridViewColumns_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            var column = (LuwTableColumnProperties)this.gridViewColumns.GetRow(e.RowHandle);

            if (e.Column.Name == this.colColName.Name)
            {
                string m_model = column.Name;
                List<int> rows = new List<int>();
                for (int i = 0; i < gridViewColumns.RowCount; i++)
                {
                    var row = (LuwTableColumnProperties)this.gridViewColumns.GetRow(i);
                    // Both sides go through NameToModel, so names are compared in that form rather
                    // than as typed.
                    if (DB2BaseDoeForm.NameToModel(row.Name) == DB2BaseDoeForm.NameToModel(m_model))
                    {
                        rows.Add(i);
                    }
                }
                if (rows.Count > 1)
                {
                    this.gridViewColumns.ClearSelection();
                    foreach (int rowHandle in rows)
                    {
                        this.gridViewColumns.SelectRow(rowHandle);
                    }

                    string txt = Global.GetString("{0} is a duplicate column name", m_model);
                    ConfirmationForm.Show(Confirmations.ConfirmationsNoAsk, ConfirmationButtons.OK, SystemIcons.Error, Global.ApplicationTitle, txt);
                }
            }

            this.columnPropertyGrid.Refresh();
            
        }

        /// <summary>
        /// For a DataType cell on an existing column in alter mode, compares the view's
        /// EditingValue text with the incoming value. If they differ the data-loss prompt is shown;
        /// on No the editor is closed and the column's LastDatatype receives the EditingValue text.
        /// </summary>
        private void gridViewColumns_CellValueChanging(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            var column = (LuwTableColumnProperties)this.gridViewColumns.GetRow(e.RowHandle);

            if (e.Column.Name == this.colTypeName.Name)
            {
                if (!column.IsNewColumn && IsAlter && sender is DevExpress.XtraGrid.Views.Grid.GridView)
                {
                    var kb = ((sender as DevExpress.XtraGrid.Views.Grid.GridView).EditingValue).ToString();

                    if (kb != e.Value.ToString())
                    {
                        if (!GenerateChangedColumnTypeMessage(true))
                        {
                            // change back to original datatype
                            column.LastDatatype = kb;
                        }
                    }
                }
            }
            this.columnPropertyGrid.Refresh();
        }

        /// <summary>
        /// For the DatatypeTrl field the cell shows the row's DataTypeDisplay instead of the ITrl's
        /// own text. ListSourceRowIndex is converted to a row handle first; when no row is found
        /// the raw value's text is used.
        /// </summary>
        private void gridViewColumns_CustomColumnDisplayText(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs e)
        {
            if (e.Column.FieldName == "DatatypeTrl")
            {
                var row = gridViewColumns.GetRow(gridViewColumns.GetRowHandle(e.ListSourceRowIndex));
                if (row != null)
                {
                    var displayText = row as LuwTableColumnProperties;
                    if (displayText != null)
                    {
                        e.DisplayText = displayText.DataTypeDisplay;
                    }
                }
                else
                {
                    e.DisplayText = e.Value.ToString();
                }
            }
        }

        /// <summary>
        /// Runs after an edit in the property grid. The grid is refreshed so the row shows the
        /// change, and the Partition Key column follows IsPartitioned, placed at the Remarks
        /// position so it sits just before Remarks. In alter mode, prompts follow the changed
        /// property's label, so these case strings must match the property display names.
        /// </summary>
        private void columnPropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            grdColumns.RefreshDataSource();

            colPartitioning.Visible = TableProperties.IsPartitioned;

            if (colPartitioning.Visible)
            {
                colPartitioning.VisibleIndex = colRemarks.VisibleIndex;
            }

            var column = (LuwTableColumnProperties)((LivePropertyGrid)s).SelectedObject;
            // when modifying table the checks are different
            if (IsAlter)
            {
                string changedItem = e.ChangedItem.Label;

                switch (changedItem)
                {
                    case "Not null":
                        if (column.IsNotNulls && column.DefaultValue == String.Empty &&
                            String.IsNullOrEmpty(column.DefaultValue))
                            GenerateAddNullColumnMessage();
                        break;
                    case "Type":
                        // An existing column whose type differs from LastDatatype gets the
                        // data-loss prompt; on No, DataType and Length return to LastDatatype and
                        // LastLength and both views are redrawn.
                        if (column.DataType != column.LastDatatype && !column.IsNewColumn && !GenerateChangedColumnTypeMessage(false))
                        {
                            // change back to original datatype
                            column.DataType = column.LastDatatype;
                            column.Length = column.LastLength;
                            column.OnPropertiesUpdated(s, e);
                            this.columnPropertyGrid.Refresh();
                            this.gridViewColumns.RefreshData();
                        }
                        break;
                    case "Partitioning":
                        if (Partitions != null && Partitions.Count > 0)
                        {
                            GeneratePartitonColumnsChangedMessage();
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Asks whether a data type change should go ahead. Yes sets the parent form's DialogResult
        /// to OK and returns true. No sets it to None, closes the grid editor when called from the
        /// grid, and returns false so the caller can restore the old type.
        /// </summary>
        private bool GenerateChangedColumnTypeMessage(bool grid)
        {
            var message = Global.GetString("Changing a column's datatype may cause loss of data!  Do you want to continue?");
            var Ok = true;
            var result = ConfirmationForm.Show(ConfirmationButtons.YesNo, SystemIcons.Exclamation,
                Global.ApplicationTitle, message);

            if (result == DialogResult.Yes)
            {
                this.ParentForm.DialogResult = DialogResult.OK;
            }
            else
            {
                Ok = false;
                this.ParentForm.DialogResult = DialogResult.None;
                if (grid)
                {
                    this.gridViewColumns.CloseEditor();
                }
            }
            return Ok;
        }

        /// <summary>
        /// Shows an OK-only warning that partition key values on the Partitions page may need
        /// redefining.
        /// </summary>
        private static void GeneratePartitonColumnsChangedMessage()
        {
            var message = Global.GetString("When changing the columns selected for partitioning, you might " +
                                           "need to redefine the partitioning key values on the Partitions page.");
            ConfirmationForm.Show(Confirmations.PartitionColumnsChanged, ConfirmationButtons.OK, SystemIcons.Warning,
                Global.ApplicationTitle, message);
        }

        /// <summary>
        /// Asks whether a not-null column without a default should stay that way. Yes sets the
        /// parent DialogResult to OK; No clears IsNotNulls on the column at the focused row handle,
        /// which serves as the list index, sets the DialogResult to None and redraws the grid.
        /// </summary>
        private void GenerateAddNullColumnMessage()
        {
            var message = Global.GetString("Specifying this column as not null without specifying a default " +
                                           "value may cause loss of data!  Do you want to continue?");
            var result = ConfirmationForm.Show(ConfirmationButtons.YesNo, SystemIcons.Exclamation,
                Global.ApplicationTitle, message);

            if (result == DialogResult.Yes)
            {
                this.ParentForm.DialogResult = DialogResult.OK;
            }
            else
            {
                var selectedColumn = this.TableProperties.TableColumns[this.gridViewColumns.FocusedRowHandle];
                if (selectedColumn != null)
                    selectedColumn.IsNotNulls = false;

                this.ParentForm.DialogResult = DialogResult.None;
                this.gridViewColumns.RefreshData();
            }
        }

        #endregion

        #region Integration Methods
        /// <summary>
        /// Binds the grid to the column list; later list changes only need RefreshDataSource.
        /// </summary>
        internal void InitColumnsDataSource()
        {
            this.grdColumns.DataSource = TableProperties.TableColumns;
        }

        /// <summary>
        /// Fills the type list and, when creating a fresh table (neither alter nor create-like),
        /// adds a first blank column so the grid starts with one editable row.
        /// </summary>
        internal void InitColumnsEditor(bool isAlter)
        {
            ReloadDataTypesEditor();

            if (!isAlter && !IsCreateLike)
            {
                AddColumn();
            }
        }

        /// <summary>
        /// Sets _upRowIndex to 1 so row 0 cannot move up. From V9 the plain type combo gains XML,
        /// and from V97 also DB2SECURITYLABEL; the second test is nested, so it only runs once V9
        /// has been reached.
        /// </summary>
        internal void Initialize()
        {
            _upRowIndex = 1; 

            if (this.ParentForm.Connection.Version >= Constants.Versions.V9)
            {
                this.repositoryDataTypes.Items.Add("XML");
                if (this.ParentForm.Connection.Version >= Constants.Versions.V97)
                {
                    this.repositoryDataTypes.Items.Add("DB2SECURITYLABEL");
                }
            }
        }

        /// <summary>
        /// Checks the column list and adds a ScriptError for each rule broken, each tied to the
        /// page and a control or property. An empty list gives one error and stops. A missing name,
        /// a USER DEFAULT with no value or an invalid identity column ends the per-column loop, so
        /// later columns go unchecked, yet the row size and hidden-column checks still run.
        /// </summary>
        internal void Validate(ScriptInfo scriptInfo, DoePageControl pgctlColumns)
        {
            // rule 1) must have at least one column
            if (this.TableProperties.TableColumns.Count <= 0)
            {
                scriptInfo.Errors.Add(new ScriptError(Global.GetString("Missing columns"),
                    Global.GetString("You must define at least one column"), pgctlColumns, this.addColumnButton));
                return;
            }

            // colIndex is the grid row of the current column for error navigation; rowSize sums an
            // estimated byte size per column.
            var colIndex = 0;
            long rowSize = 0;

            // Counted over the whole list before the loop, so two identity columns give one error.
            if (TableProperties.TableColumns.Where(cp => cp.IsIdentity).Count() > 1)
            {
                scriptInfo.Errors.Add(new ScriptError(Global.GetString("Identity is specified more than one time"),
                    Global.GetString("A column with IDENTITY can only be specified once"),
                    pgctlColumns, columnPropertyGrid, "ColumnDataEnum"));
            }

            // process each column
            foreach (LuwTableColumnProperties column in this.TableProperties.TableColumns)
            {
                //rule 2) each column must have a column name
                if (DB2BaseDoeForm.IsNullOrWhiteSpace(column.Name))
                {
                    // Blank or whitespace-only names stop the loop, because the later rules need a
                    // name.
                    scriptInfo.Errors.Add(new ScriptError(Global.GetString("Missing column name"),
                        Global.GetString("You must specify a column name"), pgctlColumns, this.columnPropertyGrid, "Name"));
                    break;
                }

                //rule 3) column name must be unique within the grid
                foreach (LuwTableColumnProperties innerColumn in this.TableProperties.TableColumns)
                {
                    // Columns are compared by reference to skip the column itself, and by
                    // NameToModel form. For a clashing pair, each of the two columns reports one
                    // error as the outer loop reaches it.
                    if (column != innerColumn && DB2BaseDoeForm.NameToModel(column.Name) == DB2BaseDoeForm.NameToModel(innerColumn.Name))
                    {
                        scriptInfo.Errors.Add(new ScriptError(Global.GetString("Duplicated column name"),
                            String.Format(Global.GetString("Column name \"{0}\" is specified twice"), column.Name), pgctlColumns, this.columnPropertyGrid, "Name"));
                        break;
                    }
                }

                //rule 6) if a default value of "user default", then the default value attribute must contain a non-blank value
                if (column.ColumnDataEnum == ColumnDataEnum.UserDefault && String.IsNullOrEmpty(column.DefaultValue))
                {
                    scriptInfo.Errors.Add(new ScriptError(Global.GetString("Missing default value"),
                        Global.GetString("You must specify a default value when selecting USER DEFAULT"), pgctlColumns, this.columnPropertyGrid, "DefaultValue"));
                    break;
                }

                // invalidColumn and invalidText hold at most one type-limit error per column; a
                // later test in the same case overwrites the earlier one. notNullable is set true
                // for CHAR, VARCHAR and most CLOB columns and is read by the system-default rules
                // below.
                var invalidColumn = false;
                var invalidText = String.Empty;
                var notNullable = false;
                {
                    //Rule for each add new field need similar checks
                    switch (column.DataType)
                    {
                        case "LONG VARGRAPHIC":
                            break;
                        case "DECIMAL":
                        case "DEC":
                            // Example: DECIMAL(32,0) fails on precision; DECIMAL(10,12) fails
                            // because scale 12 exceeds precision 10.
                            if (column.Precision > 31)
                            {
                                invalidColumn = true;
                                invalidText = Global.GetString("Maximum precision for a DECIMAL column is 31");
                            }
                            else if (column.Scale > column.Precision)
                            {
                                invalidColumn = true;
                                invalidText = Global.GetString(
                                    "The scale size cannot exceed the precision for a DECIMAL column");
                            }
                            break;
                        case "CLOB":
                        case "BLOB":
                        case "DBCLOB":
                            // CLOB counts as character data unless its unit is bytes and its
                            // length is below 128.
                            if (column.DataType == "CLOB")
                            {
                                notNullable = true;
                                if (column.LobUnit == SelectTypeControl.LOBUnits.Bytes && column.Length < 128)
                                {
                                    notNullable = false;
                                }
                            }

                            // Inline length is only checked from V97 and only when non-zero. A
                            // value below 0 or above 32637 fails with a fixed message.
                            if ((Connection.Version >= Constants.Versions.V97) && (column.InlineLength != 0))
                            {
                                if ((column.InlineLength < 0) || (column.InlineLength > 32637))
                                {
                                    invalidColumn = true;
                                    invalidText = Global.GetString(
                                        "Column {0} requires an inline length of either 0 or higher than 291", column.Name);
                                }
                                else
                                {
                                    // Each row pairs a LOB byte length with the smallest inline
                                    // length allowed up to that size. The loop stops at the first
                                    // row whose length is at least the column's, and
                                    // lobInlineLenth.Length/2 is the row count, 10. Example: a
                                    // 10000-byte LOB passes 1024 and 8192, stops at 65536, and
                                    // needs an inline length of at least 116, so 100 fails.
                                    int[,] lobInlineLenth =
                                    {
                                        {1024  ,  68},
                                        {8192  ,  92},
                                        {65536 , 116},
                                        {524000, 140},
                                        {4190000, 164},
                                        {134000000, 196},
                                        {536000000, 220},
                                        {1070000000, 252},
                                        {1470000000, 276},
                                        {int.MaxValue, 312}
                                    };
                                    var lob = column.GetLengthInBytes();
                                    int luc = 0;
                                    while (luc < lobInlineLenth.Length/2)
                                    {
                                        if (lob <= lobInlineLenth[luc, 0])
                                        {
                                            if (column.InlineLength < lobInlineLenth[luc, 1])
                                            {
                                                //Sanity check.
                                                invalidColumn = true;
                                                invalidText = Global.GetString(
                                                    "Column {0} requires an inline length of either 0 or higher than {1}",
                                                    column.Name, lobInlineLenth[luc, 1]);
                                            }
                                            break;
                                        }
                                        luc++;
                                    }
                                    // The last row's bound is int.MaxValue, so a larger LOB
                                    // matches no row and the loop ends without a test; this line
                                    // applies the 312 minimum to that case.
                                    if (!(invalidColumn) && (lob > Int32.MaxValue) && (column.InlineLength < 312))
                                    {
                                            //Longest one not satsfied.
                                        invalidColumn = true;
                                        invalidText = Global.GetString(
                                            "Column {0} requires an inline length of either 0 or higher than {1}",
                                            column.Name, 312);
                                    }
                                }
                            }
                            break;
                        case "CHARACTER":
                        case "CHAR":
                            notNullable = true;
                            // The CHAR upper limit comes from DatatypeLimits for the connection's
                            // version.
                            if (column.Length < 1 || column.Length > DatatypeLimits.MaxCharSize(Connection.Version))
                            {
                                invalidColumn = true;
                                invalidText = Global.GetString("Valid range for a CHARACTER column is 1-{0}",
                                    DatatypeLimits.MaxCharSize(Connection.Version));
                            }
                            break;
                        case "VARCHAR":
                            notNullable = true;
                            if (column.Length < 1 ||  column.Length > 32672)
                            {
                                invalidColumn = true;
                                invalidText = Global.GetString("Valid range for a VARCHAR column is 1-32,672");
                            }
                            break;
                        case "XML":
                            // From V97 an XML inline length below 0 or from 1 to 291 fails; 0 and
                            // 292 or more pass.
                            if ((Connection.Version >= Constants.Versions.V97) &&
                                ((column.InlineLength < 0) ||
                                ((column.InlineLength < 292) && (column.InlineLength > 0))))
                                //Sanity check. 292-32767 and 0 Only.
                            {
                                invalidColumn = true;
                                invalidText = Global.GetString(
                                    "XML columns require an inline length of either 0 or higher than 291");
                            }
                            break;
                        case "TIMESTAMP":
                            // From V97 TIMESTAMP precision must be 0 to 12; earlier versions are
                            // not checked.
                            if ((Connection.Version >= Constants.Versions.V97) &&
                                ((column.Precision < 0) || (column.Precision > 12)))
                            {
                                invalidColumn = true;
                                invalidText = Global.GetString("Valid range for a TIMESTAMP column is 0-12");
                            }
                            break;
                        case "GRAPHIC":
                            if (column.Length < 1 || column.Length > 127)
                            {
                                invalidColumn = true;
                                invalidText = Global.GetString("Valid range for a GRAPHIC column is 1-127");
                            }
                            break;
                        case "DECFLOAT":
                            // DECFLOAT accepts exactly 16 or 34; types with no case here get no
                            // range check.
                            if ((column.Precision != 16) && (column.Precision != 34))
                            {
                                invalidColumn = true;
                                invalidText = Global.GetString("Valid precision for a DECFLOAT column is 34 or 16");
                            }
                            break;
                        case "VARGRAPHIC":
                            if (column.Length < 1 || column.Length > 16336)
                            {
                                invalidColumn = true;
                                invalidText = Global.GetString("Valid range for a VARGRAPHIC column is 1-16336");
                            }
                            break;

                    }
                }
                if (invalidColumn)
                {
                    // The error points at the grid row colIndex rather than a property.
                    scriptInfo.Errors.Add(new ScriptError(Global.GetString("Invalid column specification"),
                        invalidText, pgctlColumns, this.grdColumns, colIndex));
                }
                // A generated ROW CHANGE TIMESTAMP column must be not null.
                if (column.DataType == "TIMESTAMP" && column.ColumnDataEnum == ColumnDataEnum.Generated
                    && column.RowChangeTimestamp == "AS ROW CHANGE" && !column.IsNotNulls)
                {
                    scriptInfo.Errors.Add(new ScriptError(Global.GetString("Invalid combination"),
                        Global.GetString("A column specified with ROW CHANGE TIMESTAMP cannot allow nulls"),
                        pgctlColumns, this.columnPropertyGrid, "IsNotNulls"));
                }

                // System defaults must fit the column type. CURRENT DATE, TIME and TIMESTAMP need
                // the matching type. For the user and schema defaults the column needs character
                // data at least 128 long: a CHAR, VARCHAR or counted CLOB of length 128 or more
                // passes, and a CLOB sized in a unit other than bytes also passes.
                if (column.ColumnDataEnum == ColumnDataEnum.SysDefault)
                {
                    switch (column.SystemDefault)
                    {
                        //http://publib.boulder.ibm.com/infocenter/iseries/v7r1m0/index.jsp?topic=%2Fsqlp%2Frbafzcolumnattr.htm&pbsdocid=CAH%3AC%3ASQL%3Arbafzcolumnattr
                        // http://publib.boulder.ibm.com/infocenter/iseries/v7r1m0/index.jsp?topic=%2Fsqlp%2Frbafzcolumnattr.htm&tocComponent=settingsvisit%2FDefaultData&tocPK=0%23%23%23106313
                        //Expression_Rules: 
                        //http://publib.boulder.ibm.com/infocenter/iseries/v7r1m0/nl/zh_TW/index.jsp?topic=%2Fsqlp%2Frbafzpanother.htm
                        case ColumnSystemDefaultEnum.CurrentUser:
                        case ColumnSystemDefaultEnum.SystemUser:
                        case ColumnSystemDefaultEnum.CurrentSchema:
                            //Spec.
                            //When specifying a system default value of CURRENT_USER, SESSION_USER, or SYSTEM_USER, column is defined as CHAR or VARCHAR with a minimum length of 128.

                            if (notNullable && (column.Length >= 128)) //CHAR or VARCHAR or CLOB with length > 128 
                            {
                                //is properly specified.
                            }
                            else
                            {
                                // Example: VARCHAR(100) with a current-user default has
                                // notNullable true but length 100, so it lands here, is reset to
                                // false and, not being a CLOB, produces the error.
                                notNullable = false;
                                if ((column.DataType == "CLOB") && (column.LobUnit != SelectTypeControl.LOBUnits.Bytes))
                                {
                                    //if LOB use k/m/g to specify size, it should > 128k
                                    notNullable = true;
                                }
                                if (!notNullable)
                                {
                                    //if not then generate an error
                                    var sd = column.DefaultValue;
                                    switch (column.SystemDefault)
                                    {
                                        case ColumnSystemDefaultEnum.SessionUser:
                                            sd = "SESSION USER";
                                            break;
                                        default:
                                            // Underscores in the default value become spaces for
                                            // the message, so CURRENT_USER would print as CURRENT
                                            // USER.
                                            sd = sd.Replace("_", " ");
                                            break;
                                    }
                                    scriptInfo.Errors.Add(new ScriptError(Global.GetString("Invalid specification"),
                                        Global.GetString(
                                            "When specifying a system default value of {0}, the column datatype " +
                                            "for column '{1}' must support character data with a minimum length " +
                                            "of 128.", sd, column.Name), pgctlColumns, this.grdColumns, colIndex));
                                }
                            }
                            break;
                        case ColumnSystemDefaultEnum.CurrentDate:
                            if (column.DataType != "DATE")
                            {
                                scriptInfo.Errors.Add(new ScriptError(Global.GetString("Invalid specification"),
                                    Global.GetString(
                                        "When specifying a system default value of CURRENT DATE, the column datatype " +
                                        "for column '{0}' must be DATE.", column.Name), pgctlColumns, this.grdColumns,
                                    colIndex));
                            }
                            break;
                        case ColumnSystemDefaultEnum.CurrentTime:
                            if (column.DataType != "TIME")
                            {
                                scriptInfo.Errors.Add(new ScriptError(Global.GetString("Invalid specification"),
                                    Global.GetString(
                                        "When specifying a system default value of CURRENT TIME, the column datatype " +
                                        "for column '{0}' must be TIME.", column.Name), pgctlColumns, this.grdColumns,
                                    colIndex));
                            }
                            break;
                        case ColumnSystemDefaultEnum.CurrentTimestamp:
                            if (column.DataType != "TIMESTAMP")
                            {
                                scriptInfo.Errors.Add(new ScriptError(Global.GetString("Invalid specification"),
                                    Global.GetString(
                                        "When specifying a system default value of CURRENT TIMESTAMP, the column datatype " +
                                        "for column '{0}' must be TIMESTAMP.", column.Name), pgctlColumns, this.grdColumns,
                                    colIndex));
                            }
                            break;
                    }
                }


                // Identity columns must be SMALLINT, INTEGER, BIGINT or DECIMAL with scale 0. For
                // a distinct type built on a DistinctTypeTrl the source type is looked up and
                // upper-cased first. In alter mode an existing nullable column cannot become an
                // identity column.
                if (column.IsIdentity)
                {
                    string reason = String.Empty;
                    bool isIncorrect = false;
                    if (IsAlter && !column.IsNewColumn && !column.IsNotNulls)
                    {
                        // alter table does not allow adding identity columns
                        reason = "A nullable column cannot be changed to become an identity column.";
                        isIncorrect = true;
                    }

                    if (!isIncorrect)
                    {
                        //IDENTITY COLUMN RULES

                        var dataType = String.Empty;
                        if (column.ColDatatype == ColumnDatatypeEnum.UDDT &&
                            column.DistinctTypeName is Trl.DistinctType.DistinctTypeTrl)
                        {
                            dataType = DorleRia.Schema.DB2.DBModel.CNS2Loader.GetLuwType((column.DistinctTypeName as Trl.DistinctType.DistinctTypeTrl).SourceTypeID).ToString().ToUpper();
                        }
                        else
                            dataType = column.DataType;


                        // The default reason is set before the switch; the accepted types leave
                        // isIncorrect false so it is never shown.
                        reason = Global.GetString("An identity column cannot be specified for a column defined as {0}.", column.DataType);

                        switch (dataType)
                        {
                            case "SMALLINT":
                            case "INTEGER":
                            case "BIGINT":
                                // the break will bypass the isIncorrect=true setting below
                                break;
                            case "DECIMAL":
                            case "DEC":
                                if (column.Scale > 0)
                                {
                                    isIncorrect = true;
                                    reason = Global.GetString(
                                    "An identity column defined for a DECIMAL column must have a scale of zero.");
                                }
                                // else this is false will be validated and break will bypass the isIncorrect=true setting below

                                break;
                            default:
                                isIncorrect = true;
                                break;
                        }
                    }


                    if (isIncorrect)
                    {
                        scriptInfo.Errors.Add(new ScriptError(
                            Global.GetString("Invalid column specification"),
                            reason, pgctlColumns, columnPropertyGrid, "Datatype"));
                        // An invalid identity column ends the per-column loop.
                        break;
                    }

                    // we have only one column with the identity property and the datatype of this column is not null
                    // the datatype specified can be only be SMALLINT, INTEGER, BIGINT, or decimal(p, 0)
                    // the start value specified must be large enough to ensure that it does not cause an overflow

                    if (column.Cache < 2 && column.Cache != 0)
                    {
                        scriptInfo.Errors.Add(new ScriptError(Global.GetString("Invalid cache value"),
                            Global.GetString("The minimum value for CACHE is 2, or specify 0 for NO CACHE"),
                            pgctlColumns, this.grdColumns, colIndex));
                    }
                }

                // Only system types add to the row size estimate: DECIMAL adds Precision/2 + 1
                // with integer division (DECIMAL(31) adds 16), VARCHAR adds its length plus 4, and
                // types with no case, such as LOBs, add nothing. Distinct, structured and
                // referenced types only need their type name set.
                switch (column.ColDatatype)
                {
                    case ColumnDatatypeEnum.System:
                        switch (column.DataType)
                        {
                            case "DECIMAL":
                            case "DEC":
                                //base the precision estimate on a  wild guess
                                rowSize += (column.Precision / 2) + 1;
                                break;
                            case "CHARACTER":
                            case "CHAR":
                                rowSize += column.Length;
                                break;
                            case "VARCHAR":
                                rowSize += column.Length + 4;
                                break;
                            case "LONG VARCHAR":
                                rowSize += 24;
                                break;
                            case "SMALLINT":
                                rowSize += 2;
                                break;
                            case "INTEGER":
                            case "REAL":
                            case "DATE":
                                rowSize += 4;
                                break;
                            case "BIGINT": // 8-Byte Integer All values
                            case "DOUBLE": // 8-Byte Floating point 8 4.940656458412E-324 1.797693134862E+308 
                                rowSize += 8;
                                break;
                            case "TIME":
                                rowSize += 3;
                                break;
                            case "TIMESTAMP":
                                //Row Change Timestamp Column: 8 bytes, 1-12 bytes
                                //Timestamp(p), where p < 7: p - 6 bytes
                                //Timestamp(p), where p >= 7: p - 5 bytes
                                rowSize += column.GetTimestampColumnLength(column.Precision);
                                break;
                            case "XML":
                                rowSize += 84;
                                break;
                        }
                        break;
                    case ColumnDatatypeEnum.UDDT:
                        if (column.DistinctTypeName == null)
                        {
                            scriptInfo.Errors.Add(new ScriptError(
                                Global.GetString("Missing name"),
                                Global.GetString("You must specify a user-defined datatype name"), pgctlColumns, columnPropertyGrid, "DistinctTypeName"));
                        }
                        break;
                    case ColumnDatatypeEnum.Structured:
                        if (column.StructuredTypeName == null)
                        {
                            scriptInfo.Errors.Add(new ScriptError(
                                Global.GetString("Missing name"),
                                Global.GetString("You must specify a structured datatype name"), pgctlColumns, columnPropertyGrid, "StructuredTypeName"));
                        }
                        break;
                    case ColumnDatatypeEnum.Referenced:
                        if (column.ReferencedTypeName == null)
                        {
                            scriptInfo.Errors.Add(new ScriptError(
                                Global.GetString("Missing name"),
                                Global.GetString("You must specify a referenced datatype name"), pgctlColumns, columnPropertyGrid, "ReferencedTypeName"));
                        }
                        break;

                }

                // A generated column that is not a row change timestamp needs a GENERATED ALWAYS
                // AS expression.
                if (column.ColumnDataEnum == ColumnDataEnum.Generated && column.RowChangeTimestamp == "None"
                                    && String.IsNullOrEmpty(column.GeneratedAlwaysAs))
                {
                    scriptInfo.Errors.Add(new ScriptError(
                      Global.GetString("Missing GENERATED definition"),
                      Global.GetString("Please specify GENERATED column clause"), pgctlColumns, columnPropertyGrid, "GeneratedAlwaysAs"));

                }

                if (!column.IsNotNulls)
                {
                    // Each nullable column adds 1 byte. Example: INTEGER NOT NULL plus nullable
                    // VARCHAR(100) gives 4 + 104 + 1 = 109.
                    rowSize += 1;
                }


                if (this.TableProperties.IsValueCompression)
                {
                    // Value compression adds 2 bytes per column.
                    rowSize += 2;
                }

                colIndex++;
            }
            // check the row size if there is a tablespace specified
            if (TableProperties.Tablespace != null)
            {
                // The estimate is checked against the limit for the tablespace page size; page
                // sizes outside these four cases never report overflow. Example: a row of 4010
                // bytes in a 4K tablespace exceeds 4005 and is reported with both figures.
                bool overflow = false;
                string maxSize = "";
                string pageSize = "";
                switch (this.TableProperties.TSPageSize)
                {
                    case Tablespace.TSPageSize._4KB:
                        pageSize = "4K";
                        maxSize = "4005";
                        if (rowSize > 4005)
                        {
                            overflow = true;
                        }
                        break;
                    case Tablespace.TSPageSize._8KB:
                        pageSize = "8K";
                        maxSize = "8101";
                        if (rowSize > 8101)
                        {
                            overflow = true;
                        }
                        break;
                    case Tablespace.TSPageSize._16KB:
                        pageSize = "16K";
                        maxSize = "16293";
                        if (rowSize > 16293)
                        {
                            overflow = true;
                        }
                        break;
                    case Tablespace.TSPageSize._32KB:
                        pageSize = "32K";
                        maxSize = "32677";
                        if (rowSize > 32677)
                        {
                            overflow = true;
                        }
                        break;
                }

                if (overflow)
                {
                    scriptInfo.Errors.Add(new ScriptError(
                         Global.GetString("Invalid row length"),
                         Global.GetString("The calculated row length of {0} exceeds the maximum allowable row size for a {1} tablespace ({2})",
                         rowSize.ToString(), pageSize, maxSize), pgctlColumns, this.addColumnButton));
                }
            }

            // Reached only with at least one column, since an empty list returned earlier; if
            // every column is hidden the table has no visible column.
            if (this.TableProperties.TableColumns.All(c => c.Hidden))
            {
                scriptInfo.Errors.Add(new ScriptError(Global.GetString("Invalid column specification"),
                    Global.GetString("A table must contain at least one visible (non-hidden) column"), pgctlColumns, this.addColumnButton));
            }
        }


        /// <summary>
        /// Tells the selected column its properties changed; does nothing when the property grid is
        /// empty.
        /// </summary>
        internal void OnSelectedColumnPropetiesUpdated()
        {
            if (this.columnPropertyGrid.SelectedObject != null)
                ((LuwTableColumnProperties)this.columnPropertyGrid.SelectedObject).OnPropertiesUpdated(null, null);
        }

        #endregion

        #region Framework Overrides

        /// <summary>
        /// Runs when the page is shown, after the base work: the Partition Key column is shown
        /// before Remarks only for partitioned tables, then the grid takes focus.
        /// </summary>
        internal override void PageSelected()
        {
            base.PageSelected();

            // Take care of processing that requires the control handles to exist

            // be sur to show the proper visiblity for the partition columns
            // the controls are initially created in the hidden state for performance reasons.
            if (TableProperties.IsPartitioned)
            {
                this.colPartitioning.Visible = true;
                this.colPartitioning.VisibleIndex = this.colRemarks.VisibleIndex;
            }
            else
            {
                this.colPartitioning.Visible = false;
            }

            this.gridViewColumns.Focus();
        }

        /// <summary>
        /// Ctrl+A adds a column; Delete removes the selection only when the key goes to the grid
        /// control itself, and returns false otherwise so the key is handled normally. Ctrl+Up
        /// closes an open cell editor before moving rows up. Ctrl+Down on the last row adds a new
        /// column, otherwise it closes the editor and moves rows down.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {

            if (keyData == (Keys.Control | Keys.A))
            {
                // add a row
                AddColumn();
                return true;
            }
            else if (keyData == Keys.Delete)
            {
                Control msgControl = Control.FromHandle(msg.HWnd);
                if (msgControl is DevExpress.XtraGrid.GridControl)
                {
                    // remove a row
                    RemoveColumn();
                    return true;
                }
                return false;
            }
            else if (keyData == (Keys.Control | Keys.Up))
            {
                // close editor if open
                this.gridViewColumns.CloseEditor();

                // move rows up
                this.MoveColumnUp();
                return true;
            }
            else if (keyData == (Keys.Control | Keys.Down))
            {
                // move rows down
                if (this.gridViewColumns.FocusedRowHandle == this.gridViewColumns.RowCount - 1)
                {
                    // add a row
                    this.AddColumn();
                }
                else
                {
                    this.gridViewColumns.CloseEditor();
                    this.MoveColumnDown();
                }
                return true;
            }
            // Any other key goes to the base handling.
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Grid columns bind to column property names through FieldName; only Name, Type, Not null
        /// and Remarks start visible. Sorting, grouping and filtering are turned off, so row
        /// handles match TableColumns indexes, which several handlers use directly. Multi-select is
        /// on, and the Up, Down and Remove buttons start disabled until a selection is made.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.lColumnDropOptions = new DevExpress.XtraEditors.LabelControl();
            this.rbgColumnDropOptions = new DevExpress.XtraEditors.RadioGroup();
            this.addColumnButton = new DevExpress.XtraEditors.SimpleButton();
            this.upColumnButton = new DevExpress.XtraEditors.SimpleButton();
            this.grdColumns = new DevExpress.XtraGrid.GridControl();
            this.gridViewColumns = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colColNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryPartitioned = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colColName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryColumnName = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.Type = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryComboBoxDataType = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.colTypeName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryDataTypes = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.colLength = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryTextEditNum = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.colScale = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNulls = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryNotNull = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colPartitioning = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIdentity = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryCheckBoxYN = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colDefault = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRemarks = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryRemarks = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.repositoryLookUpDataTypes = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.removeColumnButton = new DevExpress.XtraEditors.SimpleButton();
            this.downColumnButton = new DevExpress.XtraEditors.SimpleButton();
            this.columnPropertyGrid = new LivePropertyGrid();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rbgColumnDropOptions.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryPartitioned)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryColumnName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryComboBoxDataType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryDataTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryTextEditNum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryNotNull)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryCheckBoxYN)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryRemarks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryLookUpDataTypes)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer.Panel1.Controls.Add(this.lColumnDropOptions);
            this.splitContainer.Panel1.Controls.Add(this.rbgColumnDropOptions);
            this.splitContainer.Panel1.Controls.Add(this.addColumnButton);
            this.splitContainer.Panel1.Controls.Add(this.upColumnButton);
            this.splitContainer.Panel1.Controls.Add(this.grdColumns);
            this.splitContainer.Panel1.Controls.Add(this.removeColumnButton);
            this.splitContainer.Panel1.Controls.Add(this.downColumnButton);
            this.splitContainer.Panel1MinSize = 75;
            this.splitContainer.Panel2.Controls.Add(this.columnPropertyGrid);
            this.splitContainer.Panel2MinSize = 75;
            this.splitContainer.Size = new System.Drawing.Size(578, 341);
            this.splitContainer.SplitterDistance = 168;
            this.splitContainer.TabIndex = 13;
            // 
            // lColumnDropOptions
            // 
            this.lColumnDropOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lColumnDropOptions.Location = new System.Drawing.Point(311, 142);
            this.lColumnDropOptions.Name = "lColumnDropOptions";
            this.lColumnDropOptions.Size = new System.Drawing.Size(102, 13);
            this.lColumnDropOptions.TabIndex = 13;
            this.lColumnDropOptions.Text = "Column drop options:";
            // 
            // rbgColumnDropOptions
            // 
            this.rbgColumnDropOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.rbgColumnDropOptions.Location = new System.Drawing.Point(419, 138);
            this.rbgColumnDropOptions.Name = "rbgColumnDropOptions";
            this.rbgColumnDropOptions.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.rbgColumnDropOptions.Properties.Appearance.Options.UseBackColor = true;
            this.rbgColumnDropOptions.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.rbgColumnDropOptions.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "CASCADE"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "RESTRICT")});
            this.rbgColumnDropOptions.Size = new System.Drawing.Size(154, 23);
            this.rbgColumnDropOptions.TabIndex = 6;
            // 
            // addColumnButton
            // 
            this.addColumnButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.addColumnButton.Image = Quest.Toad.Properties.Resources.Add16;
            this.addColumnButton.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.addColumnButton.Location = new System.Drawing.Point(3, 138);
            this.addColumnButton.Name = "addColumnButton";
            this.addColumnButton.Size = new System.Drawing.Size(34, 23);
            this.addColumnButton.TabIndex = 2;
            this.addColumnButton.TabStop = false;
            this.addColumnButton.ToolTip = "Adds new column at the bottom of the column list. (Ctrl+A)";
            this.addColumnButton.ToolTipTitle = "Add column";
            this.addColumnButton.Click += new System.EventHandler(this.addColumnButton_Click);
            // 
            // upColumnButton
            // 
            this.upColumnButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.upColumnButton.Enabled = false;
            this.upColumnButton.Image = Quest.Toad.Properties.Resources.ArrowUp16;
            this.upColumnButton.ImageIndex = 25;
            this.upColumnButton.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.upColumnButton.Location = new System.Drawing.Point(92, 138);
            this.upColumnButton.Margin = new System.Windows.Forms.Padding(12, 3, 3, 3);
            this.upColumnButton.Name = "upColumnButton";
            this.upColumnButton.Size = new System.Drawing.Size(34, 23);
            this.upColumnButton.TabIndex = 4;
            this.upColumnButton.TabStop = false;
            this.upColumnButton.ToolTip = "Moves column Up (Ctrl+Up)";
            this.upColumnButton.ToolTipTitle = "Move up";
            this.upColumnButton.Click += new System.EventHandler(this.upColumnButton_Click);
            // 
            // grdColumns
            // 
            this.grdColumns.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdColumns.Location = new System.Drawing.Point(3, 3);
            this.grdColumns.MainView = this.gridViewColumns;
            this.grdColumns.Name = "grdColumns";
            this.grdColumns.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryDataTypes,
            this.repositoryCheckBoxYN,
            this.repositoryLookUpDataTypes,
            this.repositoryNotNull,
            this.repositoryTextEditNum,
            this.repositoryColumnName,
            this.repositoryRemarks,
            this.repositoryPartitioned,
            this.repositoryComboBoxDataType});
            this.grdColumns.Size = new System.Drawing.Size(570, 129);
            this.grdColumns.TabIndex = 1;
            this.grdColumns.TabStop = false;
            this.grdColumns.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewColumns});
            // 
            // gridViewColumns
            // 
            this.gridViewColumns.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colColNo,
            this.colColName,
            this.Type,
            this.colTypeName,
            this.colLength,
            this.colScale,
            this.colNulls,
            this.colPartitioning,
            this.colIdentity,
            this.colDefault,
            this.colRemarks});
            this.gridViewColumns.GridControl = this.grdColumns;
            this.gridViewColumns.Name = "gridViewColumns";
            this.gridViewColumns.OptionsCustomization.AllowFilter = false;
            this.gridViewColumns.OptionsCustomization.AllowGroup = false;
            this.gridViewColumns.OptionsCustomization.AllowSort = false;
            this.gridViewColumns.OptionsSelection.MultiSelect = true;
            this.gridViewColumns.OptionsView.ShowDetailButtons = false;
            this.gridViewColumns.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridViewColumns.OptionsView.ShowGroupPanel = false;
            this.gridViewColumns.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gridViewColumns_SelectionChanged);
            this.gridViewColumns.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridViewColumns_CellValueChanged);
            this.gridViewColumns.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridViewColumns_CellValueChanging);
            this.gridViewColumns.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.gridViewColumns_CustomColumnDisplayText);
            // 
            // colColNo
            // 
            this.colColNo.Caption = "ColNo";
            this.colColNo.ColumnEdit = this.repositoryPartitioned;
            this.colColNo.FieldName = "ColNo";
            this.colColNo.Name = "colColNo";
            this.colColNo.OptionsColumn.AllowEdit = false;
            this.colColNo.OptionsColumn.AllowFocus = false;
            this.colColNo.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colColNo.OptionsColumn.AllowMove = false;
            this.colColNo.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colColNo.OptionsColumn.ReadOnly = true;
            this.colColNo.OptionsFilter.AllowFilter = false;
            this.colColNo.Width = 38;
            // 
            // repositoryPartitioned
            // 
            this.repositoryPartitioned.AutoHeight = false;
            this.repositoryPartitioned.Caption = "Check";
            this.repositoryPartitioned.Name = "repositoryPartitioned";
            this.repositoryPartitioned.CheckedChanged += new System.EventHandler(this.repositoryPartitioned_CheckedChanged);
            // 
            // colColName
            // 
            this.colColName.Caption = "Name";
            this.colColName.ColumnEdit = this.repositoryColumnName;
            this.colColName.FieldName = "Name";
            this.colColName.Name = "colColName";
            this.colColName.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colColName.OptionsColumn.AllowMove = false;
            this.colColName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colColName.OptionsFilter.AllowFilter = false;
            this.colColName.Visible = true;
            this.colColName.VisibleIndex = 0;
            this.colColName.Width = 125;
            // 
            // repositoryColumnName
            // 
            this.repositoryColumnName.AutoHeight = false;
            this.repositoryColumnName.Name = "repositoryColumnName";
            // 
            // Type
            // 
            this.Type.Caption = "Type";
            this.Type.ColumnEdit = this.repositoryComboBoxDataType;
            this.Type.FieldName = "DatatypeTrl";
            this.Type.Name = "Type";
            this.Type.Visible = true;
            this.Type.VisibleIndex = 1;
            this.Type.Width = 121;
            // 
            // repositoryComboBoxDataType
            // 
            this.repositoryComboBoxDataType.AutoHeight = false;
            this.repositoryComboBoxDataType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryComboBoxDataType.ImmediatePopup = true;
            this.repositoryComboBoxDataType.Name = "repositoryComboBoxDataType";
            this.repositoryComboBoxDataType.EditValueChanged += new System.EventHandler(this.repositoryComboBoxDataType_EditValueChanged);
            // 
            // colTypeName
            // 
            this.colTypeName.Caption = "Data Type";
            this.colTypeName.ColumnEdit = this.repositoryDataTypes;
            this.colTypeName.FieldName = "DataType";
            this.colTypeName.Name = "colTypeName";
            this.colTypeName.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colTypeName.OptionsColumn.AllowMove = false;
            this.colTypeName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colTypeName.OptionsFilter.AllowFilter = false;
            this.colTypeName.Width = 104;
            // 
            // repositoryDataTypes
            // 
            this.repositoryDataTypes.AutoHeight = false;
            this.repositoryDataTypes.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryDataTypes.ImmediatePopup = true;
            this.repositoryDataTypes.Name = "repositoryDataTypes";
            this.repositoryDataTypes.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.repositoryDataTypes.EditValueChanged += new System.EventHandler(this.repositoryComboBoxDataType_EditValueChanged);
            // 
            // colLength
            // 
            this.colLength.AppearanceHeader.BackColor = System.Drawing.SystemColors.Control;
            this.colLength.AppearanceHeader.ForeColor = System.Drawing.SystemColors.ControlText;
            this.colLength.AppearanceHeader.Options.UseBackColor = true;
            this.colLength.AppearanceHeader.Options.UseForeColor = true;
            this.colLength.AppearanceHeader.Options.UseTextOptions = true;
            this.colLength.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colLength.Caption = "Length";
            this.colLength.ColumnEdit = this.repositoryTextEditNum;
            this.colLength.FieldName = "Length";
            this.colLength.Name = "colLength";
            this.colLength.OptionsColumn.AllowFocus = false;
            this.colLength.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colLength.OptionsColumn.AllowMove = false;
            this.colLength.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colLength.OptionsFilter.AllowFilter = false;
            this.colLength.Width = 56;
            // 
            // repositoryTextEditNum
            // 
            this.repositoryTextEditNum.AutoHeight = false;
            this.repositoryTextEditNum.Mask.BeepOnError = true;
            this.repositoryTextEditNum.Mask.EditMask = "999";
            this.repositoryTextEditNum.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Simple;
            this.repositoryTextEditNum.Mask.SaveLiteral = false;
            this.repositoryTextEditNum.Name = "repositoryTextEditNum";
            // 
            // colScale
            // 
            this.colScale.AppearanceHeader.BackColor = System.Drawing.SystemColors.Control;
            this.colScale.AppearanceHeader.ForeColor = System.Drawing.SystemColors.ControlText;
            this.colScale.AppearanceHeader.Options.UseBackColor = true;
            this.colScale.AppearanceHeader.Options.UseForeColor = true;
            this.colScale.AppearanceHeader.Options.UseTextOptions = true;
            this.colScale.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colScale.Caption = "Scale";
            this.colScale.ColumnEdit = this.repositoryTextEditNum;
            this.colScale.FieldName = "Scale";
            this.colScale.Name = "colScale";
            this.colScale.OptionsColumn.AllowEdit = false;
            this.colScale.OptionsColumn.AllowFocus = false;
            this.colScale.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colScale.OptionsColumn.AllowMove = false;
            this.colScale.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colScale.OptionsFilter.AllowFilter = false;
            // 
            // colNulls
            // 
            this.colNulls.AppearanceHeader.BackColor = System.Drawing.SystemColors.Control;
            this.colNulls.AppearanceHeader.ForeColor = System.Drawing.SystemColors.ControlText;
            this.colNulls.AppearanceHeader.Options.UseBackColor = true;
            this.colNulls.AppearanceHeader.Options.UseForeColor = true;
            this.colNulls.AppearanceHeader.Options.UseTextOptions = true;
            this.colNulls.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colNulls.Caption = "Not null";
            this.colNulls.ColumnEdit = this.repositoryNotNull;
            this.colNulls.FieldName = "IsNotNulls";
            this.colNulls.Name = "colNulls";
            this.colNulls.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colNulls.OptionsColumn.AllowMove = false;
            this.colNulls.OptionsColumn.AllowSize = false;
            this.colNulls.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colNulls.OptionsColumn.FixedWidth = true;
            this.colNulls.OptionsFilter.AllowFilter = false;
            this.colNulls.Visible = true;
            this.colNulls.VisibleIndex = 2;
            this.colNulls.Width = 55;
            // 
            // repositoryNotNull
            // 
            this.repositoryNotNull.AutoHeight = false;
            this.repositoryNotNull.Caption = "Check";
            this.repositoryNotNull.Name = "repositoryNotNull";
            this.repositoryNotNull.CheckedChanged += new System.EventHandler(this.repositoryCheckEditBool_CheckedChanged);
            this.repositoryNotNull.Click += new System.EventHandler(this.repositoryCheckEditBool_Click);
            // 
            // colPartitioning
            // 
            this.colPartitioning.Caption = "Partition Key";
            this.colPartitioning.ColumnEdit = this.repositoryPartitioned;
            this.colPartitioning.FieldName = "Partitioning";
            this.colPartitioning.Name = "colPartitioning";
            this.colPartitioning.OptionsColumn.AllowSize = false;
            this.colPartitioning.OptionsColumn.FixedWidth = true;
            // 
            // colIdentity
            // 
            this.colIdentity.AppearanceHeader.BackColor = System.Drawing.SystemColors.Control;
            this.colIdentity.AppearanceHeader.ForeColor = System.Drawing.SystemColors.ControlText;
            this.colIdentity.AppearanceHeader.Options.UseBackColor = true;
            this.colIdentity.AppearanceHeader.Options.UseForeColor = true;
            this.colIdentity.AppearanceHeader.Options.UseTextOptions = true;
            this.colIdentity.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colIdentity.Caption = "Identity";
            this.colIdentity.ColumnEdit = this.repositoryCheckBoxYN;
            this.colIdentity.FieldName = "Identity";
            this.colIdentity.Name = "colIdentity";
            this.colIdentity.OptionsColumn.AllowEdit = false;
            this.colIdentity.OptionsColumn.AllowFocus = false;
            this.colIdentity.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colIdentity.OptionsColumn.AllowMove = false;
            this.colIdentity.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colIdentity.OptionsFilter.AllowFilter = false;
            // 
            // repositoryCheckBoxYN
            // 
            this.repositoryCheckBoxYN.AutoHeight = false;
            this.repositoryCheckBoxYN.Caption = "Check";
            this.repositoryCheckBoxYN.Name = "repositoryCheckBoxYN";
            this.repositoryCheckBoxYN.ValueChecked = "Y";
            this.repositoryCheckBoxYN.ValueUnchecked = "N";
            // 
            // colDefault
            // 
            this.colDefault.Caption = "Default";
            this.colDefault.FieldName = "Default";
            this.colDefault.Name = "colDefault";
            this.colDefault.OptionsColumn.AllowEdit = false;
            this.colDefault.OptionsColumn.AllowFocus = false;
            this.colDefault.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colDefault.OptionsColumn.AllowMove = false;
            this.colDefault.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colDefault.OptionsFilter.AllowFilter = false;
            // 
            // colRemarks
            // 
            this.colRemarks.Caption = "Remarks";
            this.colRemarks.ColumnEdit = this.repositoryRemarks;
            this.colRemarks.FieldName = "Comment";
            this.colRemarks.Name = "colRemarks";
            this.colRemarks.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colRemarks.OptionsColumn.AllowMove = false;
            this.colRemarks.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colRemarks.OptionsFilter.AllowFilter = false;
            this.colRemarks.Visible = true;
            this.colRemarks.VisibleIndex = 3;
            this.colRemarks.Width = 251;
            // 
            // repositoryRemarks
            // 
            this.repositoryRemarks.AutoHeight = false;
            this.repositoryRemarks.Name = "repositoryRemarks";
            // 
            // repositoryLookUpDataTypes
            // 
            this.repositoryLookUpDataTypes.AutoHeight = false;
            this.repositoryLookUpDataTypes.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryLookUpDataTypes.Name = "repositoryLookUpDataTypes";
            // 
            // removeColumnButton
            // 
            this.removeColumnButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.removeColumnButton.Enabled = false;
            this.removeColumnButton.Image = Quest.Toad.Properties.Resources.Remove16;
            this.removeColumnButton.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.removeColumnButton.Location = new System.Drawing.Point(43, 138);
            this.removeColumnButton.Name = "removeColumnButton";
            this.removeColumnButton.Size = new System.Drawing.Size(34, 23);
            this.removeColumnButton.TabIndex = 3;
            this.removeColumnButton.TabStop = false;
            this.removeColumnButton.ToolTip = "Removes column from the grid. (Del)";
            this.removeColumnButton.ToolTipTitle = "Remove column";
            this.removeColumnButton.Click += new System.EventHandler(this.removeColumnButton_Click);
            // 
            // downColumnButton
            // 
            this.downColumnButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.downColumnButton.Enabled = false;
            this.downColumnButton.Image = Quest.Toad.Properties.Resources.ArrowDown16;
            this.downColumnButton.ImageIndex = 26;
            this.downColumnButton.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.downColumnButton.Location = new System.Drawing.Point(132, 138);
            this.downColumnButton.Name = "downColumnButton";
            this.downColumnButton.Size = new System.Drawing.Size(34, 23);
            this.downColumnButton.TabIndex = 5;
            this.downColumnButton.TabStop = false;
            this.downColumnButton.ToolTip = "Moves column Down (Ctrl+Down)";
            this.downColumnButton.ToolTipTitle = "Move down";
            this.downColumnButton.Click += new System.EventHandler(this.downColumnButton_Click);
            // 
            // columnPropertyGrid
            // 
            this.columnPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.columnPropertyGrid.Location = new System.Drawing.Point(0, 0);
            this.columnPropertyGrid.Name = "columnPropertyGrid";
            this.columnPropertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.columnPropertyGrid.Size = new System.Drawing.Size(576, 167);
            this.columnPropertyGrid.TabIndex = 7;
            this.columnPropertyGrid.TabStop = false;
            this.columnPropertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.columnPropertyGrid_PropertyValueChanged);
            // 
            // TableEditorColumnsPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer);
            this.Name = "TableEditorColumnsPage";
            this.Size = new System.Drawing.Size(578, 341);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel1.PerformLayout();
            this.splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rbgColumnDropOptions.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryPartitioned)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryColumnName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryComboBoxDataType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryDataTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryTextEditNum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryNotNull)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryCheckBoxYN)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryRemarks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryLookUpDataTypes)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
