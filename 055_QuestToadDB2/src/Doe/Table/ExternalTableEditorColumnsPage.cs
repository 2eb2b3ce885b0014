/*
 * Lets the user edit the column list of an external table: a grid lists the columns, and a
 * property grid below it edits the single selected column. Both views are bound to the same
 * TableProperties.TableColumns list. Add, remove and move operations change that list, refresh the
 * grid and then restore selection. Selection changes enable or disable the buttons and rebind the
 * property grid, but only while the parent form's TrackSelectionChanging flag is set, so bulk
 * reselection turns it off first. Alter-mode edits raise confirmation prompts through
 * ParentForm.DialogResult. Validate walks every column and adds a ScriptError for each rule a
 * column breaks.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using Quest.Toad.Controls;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.DB2;
using Quest.Toad.DB2.Trl.DistinctType;
using Quest.Toad.DB2.Trl.StructuredType;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Properties;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Quest.Toad.DB2.Doe.TableZOS;

namespace Quest.Toad.DB2.Doe.Table
{
  [ToolboxItem(false)]
  public class ExternalTableEditorColumnsPage : ExternalTableEditorBasePage
  {

    #region Data Members
    /// <summary>
    /// First grid row that may move up. SelectionChanged disables Up for any selected row below
    /// this index and Down for any row below it minus one. Initialize sets it to 1, and
    /// RemoveColumn sets it to the number of non-new columns plus one, which pins the existing
    /// columns in place.
    /// </summary>
    private int _upRowIndex;

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.SplitContainer splitContainer;
    private DevExpress.XtraEditors.SimpleButton addColumnButton;
    private DevExpress.XtraEditors.SimpleButton upColumnButton;
    private DevExpress.XtraGrid.GridControl grdColumns;
    private DevExpress.XtraGrid.Views.Grid.GridView gridViewColumns;
    private DevExpress.XtraGrid.Columns.GridColumn colColNo;
    private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryPartitioned;
    private DevExpress.XtraGrid.Columns.GridColumn colColName;
    private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryColumnName;
    /// <summary>
    /// Visible type column, bound to DatatypeTrl and edited with the image combo that
    /// ReloadDataTypesEditor fills with ITrl values.
    /// </summary>
    private DevExpress.XtraGrid.Columns.GridColumn Type;
    /// <summary>
    /// String-based data type column bound to DataType. It is never made visible, but
    /// CellValueChanging still checks edits made on it by name.
    /// </summary>
    private DevExpress.XtraGrid.Columns.GridColumn colTypeName;
    private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryDataTypes;
    private DevExpress.XtraGrid.Columns.GridColumn colLength;
    private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryTextEditNum;
    private DevExpress.XtraGrid.Columns.GridColumn colScale;
    private DevExpress.XtraGrid.Columns.GridColumn colNulls;
    private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryNotNull;
    private DevExpress.XtraGrid.Columns.GridColumn colPartitioning;
    private DevExpress.XtraGrid.Columns.GridColumn colIdentity;
    private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryCheckBoxYN;
    private DevExpress.XtraGrid.Columns.GridColumn colDefault;
    private DevExpress.XtraGrid.Columns.GridColumn colRemarks;
    private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryRemarks;
    private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryLookUpDataTypes;
    private DevExpress.XtraEditors.SimpleButton removeColumnButton;
    private DevExpress.XtraEditors.SimpleButton downColumnButton;
    private Toad.GlobalizedProperties.LivePropertyGrid columnPropertyGrid;
    private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryComboBoxDataType;
    private DevExpress.XtraEditors.LabelControl lColumnDropOptions;
    private DevExpress.XtraEditors.RadioGroup rbgColumnDropOptions;

    #endregion

    #region Constructor/Destructor

    public ExternalTableEditorColumnsPage()
    {
      InitializeComponent();
    }

    protected override void Dispose( bool disposing )
    {
      // Handlers are removed only on the managed disposing path, together with the container's
      // components, so the grid and editors stop calling back into this page.
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
        gridViewColumns.SelectionChanged -= new DevExpress.Data.SelectionChangedEventHandler(gridViewColumns_SelectionChanged);
        addColumnButton.Click -= new EventHandler(addColumnButton_Click);
        upColumnButton.Click -= new EventHandler(upColumnButton_Click);
        gridViewColumns.SelectionChanged -= new DevExpress.Data.SelectionChangedEventHandler(gridViewColumns_SelectionChanged);
        gridViewColumns.CellValueChanged -= new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(gridViewColumns_CellValueChanged);
        gridViewColumns.CellValueChanging -= new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(gridViewColumns_CellValueChanging);
        repositoryNotNull.CheckedChanged -= new System.EventHandler(this.repositoryCheckEditBool_CheckedChanged);
        repositoryNotNull.Click -= new System.EventHandler(this.repositoryCheckEditBool_Click);
        removeColumnButton.Click -= new EventHandler(removeColumnButton_Click);
        downColumnButton.Click -= new EventHandler(downColumnButton_Click);
        columnPropertyGrid.PropertyValueChanged -= new PropertyValueChangedEventHandler(columnPropertyGrid_PropertyValueChanged);
        // this may not be needed but is here for due diligence to ensure this event is not held 
        // open by an object we are forcing to close. This is an ongoing issue with any event registration
        // in DB2
        addColumnButton.Click -= new EventHandler(addColumnButton_Click);
        upColumnButton.Click -= new EventHandler(upColumnButton_Click);
      }
      base.Dispose(disposing);
    }
    #endregion

    #region Public Properties

    /// <summary>
    /// Shows or hides the CASCADE/RESTRICT choice as one unit; there is no getter.
    /// </summary>
    public bool ShowColumnDropOptions
    {
      set
      {
        lColumnDropOptions.Visible = value;
        rbgColumnDropOptions.Visible = value;
      }
    }

    /// <summary>
    /// Item 0 of the radio group is CASCADE, so any other index, including -1 when nothing is
    /// chosen, counts as RESTRICT.
    /// </summary>
    public bool ColumnDropRestrict
    {
      get
      {
        if (rbgColumnDropOptions.SelectedIndex == 0)
        {
          return false;
        }
        else
        {
          return true;
        }
      }
    }
    #endregion
    #region Private Properties

    /// <summary>
    /// Gets or sets whether the grid should be enabled to handle selection changed events
    /// </summary>
    bool TrackSelectionChanging
    {
      // The flag lives on the parent form, so every page of the form reads and writes the same
      // value.
      get { return ParentForm.TrackSelectionChanging; }
      set { ParentForm.TrackSelectionChanging = value; }
    }

    private List<PartitionLUW> Partitions
    {
      get
      {
        return null;
      }
    }

    private List<PartitionColumnLUW> PartColumns
    {
      get
      {
        return null;
      }
    }

    private IList<Dimension> Dimensions
    {
      get
      {
        return null;
      }
    }

    private IList<TablePeriodProperties> Periods
    {
      get
      {
        return null;
      }
    }

    #endregion

    #region internal properties
    internal bool RemoveColumnButtonEnabled
    {
      get { return removeColumnButton.Enabled; }
      set { removeColumnButton.Enabled = value; }
    }
    #endregion

    #region Private Methods

    /// <summary>
    /// Creates a column bound to the parent's connection and create schema, registers it with the
    /// parent form and appends it. It then selects the new last row, binds it to the property grid
    /// and opens the Name cell for typing.
    /// </summary>
    private void AddColumn()
    {
      LuwExternalTableColumnProperties luwCol = new LuwExternalTableColumnProperties(ParentForm.Connection, Trl.TrlUtil.RealObjectName(ParentForm.GetSchemaForCreateStatement()), this.IsAlter, true);
      ParentForm.RegisterObject(luwCol);
      // Detached while the list grows and the grid refreshes, so intermediate selection events do
      // not rebind the property grid to another row.
      gridViewColumns.SelectionChanged -= new DevExpress.Data.SelectionChangedEventHandler(gridViewColumns_SelectionChanged);
      TableProperties.TableColumns.Add(luwCol);
      int lastRecord = TableProperties.TableColumns.Count - 1;
      // The data source is bound on first add only; later adds just refresh it.
      if (grdColumns.DataSource == null)
      {
        grdColumns.DataSource = TableProperties.TableColumns;
      }
      gridViewColumns.ClearSelection();
      grdColumns.RefreshDataSource();
      gridViewColumns.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(gridViewColumns_SelectionChanged);

      TrackSelectionChanging = true;
      gridViewColumns.SelectRow(gridViewColumns.RowCount - 1);
      // This must happen before ReloadDataTypesEditor below, which builds the type list from the
      // column now selected in the property grid.
      columnPropertyGrid.SelectedObject = luwCol;
      gridViewColumns.FocusedRowHandle = (lastRecord);
      gridViewColumns.FocusedColumn = colColName;
      gridViewColumns.ShowEditor();

      // The type list is loaded only once, the first time a column exists to supply
      // ColumnTypeList.
      if (repositoryComboBoxDataType.Items.Count == 0)
      {
        this.ReloadDataTypesEditor();
      }
    }

    /// <summary>
    /// Deletes every selected row, or the focused row if the grid returns no selection array. It
    /// then moves focus to the row above the first removed one. Any exception inside is swallowed.
    /// </summary>
    private void RemoveColumn()
    {
      try
      {
        int[] selectedIndices = gridViewColumns.GetSelectedRows();
        if (selectedIndices == null)
        {
          selectedIndices = new int[] { gridViewColumns.FocusedRowHandle };

        }

        // The row objects are captured before any removal, because removing from the list shifts
        // the indices that later grid rows map to.
        LuwExternalTableColumnProperties[] selectedObjects = new LuwExternalTableColumnProperties[selectedIndices.Length];
        int i = 0;
        foreach (int no in selectedIndices)
        {
          selectedObjects.SetValue(gridViewColumns.GetRow(no), i);
          i++;
        }

        foreach (LuwExternalTableColumnProperties prop in selectedObjects)
        {
          TableProperties.TableColumns.Remove(prop);
        }

        int notNewCount = TableProperties.TableColumns.Count(col => !col.IsNewColumn);
        // Example: if three existing (non-new) columns remain, this becomes 4, so rows 0 to 3
        // cannot move up and rows 0 to 2 cannot move down.
        _upRowIndex = notNewCount + 1;

        grdColumns.RefreshDataSource();
        gridViewColumns.SelectRow(gridViewColumns.RowCount - 1);
        // Example: removing rows 3 and 4 leaves focus on row 2; removing row 0 keeps focus on row
        // 0.
        int newRow = 0;
        if (selectedIndices[0] > 0)
        {
          newRow = selectedIndices[0] - 1;
        }
        // The property grid is rebound only when columns remain, so deleting the last column
        // leaves it unchanged.
        if (TableProperties.TableColumns.Count > 0)
        {
          columnPropertyGrid.SelectedObject = TableProperties.TableColumns[newRow];
        }
        gridViewColumns.ClearSelection();
        gridViewColumns.SelectRow(newRow);
        gridViewColumns.FocusedRowHandle = newRow;
      }
      catch { }
    }

    /// <summary>
    /// Moves each selected row one place up by swapping it with its upper neighbour in
    /// TableColumns, then reselects the shifted rows.
    /// </summary>
    private void MoveColumnUp()
    {
      int[] indexes = gridViewColumns.GetSelectedRows();
      ArrayList sortedIndexes = new ArrayList();

      if (indexes == null)
      {
        return;
      }

      for (int i = 0; i < indexes.Length; i++)
      {
        sortedIndexes.Add((Int32)indexes.GetValue(i));
      }

      // Ascending order moves the top row first. Example: with rows 2 and 3 selected, row 2 swaps
      // with row 1 and then row 3 swaps with the row now at 2, so the block ends at rows 1 and 2.
      sortedIndexes.Sort();

      foreach (int selectedRow in sortedIndexes)
      {
        LuwExternalTableColumnProperties columnProperties = (LuwExternalTableColumnProperties)gridViewColumns.GetRow(selectedRow);
        int currentPos = TableProperties.TableColumns.IndexOf(columnProperties);
        // Because the rows are sorted, a selection that includes the top row returns on the first
        // pass, before any swap is made.
        if (currentPos == 0)
        {
          return;
        }

        LuwExternalTableColumnProperties oldColumn = TableProperties.TableColumns[currentPos - 1];
        TableProperties.TableColumns[currentPos - 1] = columnProperties;
        TableProperties.TableColumns[currentPos] = oldColumn;
      }

      // Tracking is off during clear and reselect so each SelectRow call does not rerun the
      // handler. The handler is then called once by hand to set the buttons and the property grid.
      this.TrackSelectionChanging = false;
      gridViewColumns.FocusedRowHandle -= 1;
      grdColumns.RefreshDataSource();
      gridViewColumns.ClearSelection();
      foreach (int selectedRow in sortedIndexes)
      {
        gridViewColumns.SelectRow(selectedRow - 1);
      }
      this.TrackSelectionChanging = true;
      gridViewColumns_SelectionChanged(new object(), new DevExpress.Data.SelectionChangedEventArgs());
    }

    /// <summary>
    /// Mirror of MoveColumnUp: each selected row swaps with its lower neighbour, and the selection
    /// shifts one row down.
    /// </summary>
    private void MoveColumnDown()
    {
      int[] indexes = gridViewColumns.GetSelectedRows();
      ArrayList sortedIndexes = new ArrayList();

      if (indexes == null)
      {
        return;
      }

      for (int i = 0; i < indexes.Length; i++)
      {
        sortedIndexes.Add((Int32)indexes.GetValue(i));
      }

      sortedIndexes.Sort();
      // Descending order moves the bottom row first, so a selected block does not collide with
      // itself. A selection that includes the last row returns before any swap.
      sortedIndexes.Reverse();

      foreach (int selectedRow in sortedIndexes)
      {
        LuwExternalTableColumnProperties columnProperties = (LuwExternalTableColumnProperties)gridViewColumns.GetRow(selectedRow);
        int currentPos = TableProperties.TableColumns.IndexOf(columnProperties);
        if (currentPos == TableProperties.TableColumns.Count - 1)
        {
          return;
        }

        LuwExternalTableColumnProperties oldColumn = TableProperties.TableColumns[currentPos + 1];
        TableProperties.TableColumns[currentPos + 1] = columnProperties;
        TableProperties.TableColumns[currentPos] = oldColumn;
      }

      TrackSelectionChanging = false;
      gridViewColumns.FocusedRowHandle += 1;
      grdColumns.RefreshDataSource();
      gridViewColumns.ClearSelection();
      foreach (int selectedRow in sortedIndexes)
      {
        gridViewColumns.SelectRow(selectedRow + 1);
      }
      TrackSelectionChanging = true;
      gridViewColumns_SelectionChanged(new object(), new DevExpress.Data.SelectionChangedEventArgs());
    }

    #endregion

    #region Event Handlers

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
    /// Shared by both combo editors. Only an ITrl edit value is applied, so string items such as
    /// those added in Initialize do not reach this assignment. The type is set on the column shown
    /// in the property grid, through its DatatypeTrl descriptor.
    /// </summary>
    private void repositoryComboBoxDataType_EditValueChanged(object sender, EventArgs e)
    {
      ImageComboBoxEdit editor = sender as ImageComboBoxEdit;
      var trl = editor?.EditValue as ITrl;
      if (trl != null)
      {
        LuwExternalTableColumnProperties selectedProp = columnPropertyGrid.SelectedObject as LuwExternalTableColumnProperties;
        if (selectedProp != null)
        {
          PropertyDescriptor pd = selectedProp.GetProperty(nameof(LuwExternalTableColumnProperties.DatatypeTrl));
          pd.SetValue(selectedProp, trl);
          grdColumns.RefreshDataSource();
        }
      }
    }

    /// <summary>
    /// Rebuilds the image combo from the selected column's type list; with no column in the
    /// property grid the list stays empty.
    /// </summary>
    private void ReloadDataTypesEditor()
    {
      repositoryComboBoxDataType.Items.Clear();
      repositoryComboBoxDataType.SmallImages = GlobalImageListManager.ImageList;
      LuwExternalTableColumnProperties selectedProp = columnPropertyGrid.SelectedObject as LuwExternalTableColumnProperties;
      if (selectedProp != null)
      {

        foreach (ITrl trl in selectedProp.ColumnTypeList.GetTrls())
        {
          // Three placeholder entries get their own image index; every other type uses the default
          // one.
          int imgIndx = 323;
          if (trl.Name == "<User defined>")
          {
            imgIndx = 232;
          }
          else if (trl.Name == "<Structured type>")
          {
            imgIndx = 231;
          }
          else if (trl.Name == "<Referenced>")
          {
            imgIndx = 231;
          }
          repositoryComboBoxDataType.Items.Add(new ImageComboBoxItem() { Description = trl.Name, Value = trl, ImageIndex = imgIndx });
        }
      }
    }

    /// <summary>
    /// Handles the Not null checkbox. It acts only when exactly one row is selected, and it uses
    /// that row handle directly as the index into TableColumns.
    /// </summary>
    private void repositoryCheckEditBool_CheckedChanged(object sender, System.EventArgs e)
    {
      int[] indexes = gridViewColumns.GetSelectedRows();
      if (indexes.Length != 1)
      {
        return;
      }
      var col = TableProperties.TableColumns[(int)indexes.GetValue(0)];
      // The checkbox is set back from the model right after writing, so the editor shows whatever
      // value the column actually kept.
      col.IsNotNulls = ((System.Boolean)((CheckEdit)sender).Checked);
      ((CheckEdit)sender).Checked = col.IsNotNulls;

      // In alter mode, making a column NOT NULL with an empty default and no system default asks
      // for confirmation; declining clears the flag again.
      if (IsAlter)
      {
        if (col.ColumnDataEnum != ColumnDataEnum.SysDefault && col.IsNotNulls && col.DefaultValue == string.Empty && string.IsNullOrEmpty(col.DefaultValue))
        {
          this.GenerateAddNullColumnMessage();
        }
      }

      columnPropertyGrid.Refresh();
    }

    /// <summary>
    /// Clears ReadOnly on the clicked checkbox editor so the click can change its value.
    /// </summary>
    private void repositoryCheckEditBool_Click(object sender, System.EventArgs e)
    {
      if (sender is CheckEdit)
      {
        ((CheckEdit)sender).Properties.ReadOnly = false;
      }
    }

    /// <summary>
    /// Recomputes the button states and the property-grid binding from the current selection.
    /// </summary>
    private void gridViewColumns_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
    {
      // Skipped while a move or add is reselecting rows; those callers invoke this handler
      // themselves afterwards.
      if (!TrackSelectionChanging)
      {
        return;
      }

      bool isRows = gridViewColumns.RowCount > 0;
      ArrayList indexes = new ArrayList();

      int[] selRows = gridViewColumns.GetSelectedRows();
      if (selRows != null)
      {
        foreach (int selectedRow in selRows)
        {
          indexes.Add(selectedRow);
        }
      }
      else
      {
        downColumnButton.Enabled = false;
        upColumnButton.Enabled = false;
        removeColumnButton.Enabled = false;
        columnPropertyGrid.SelectedObject = null;
        return;
      }
      bool isUpEnabled = true;
      bool isDownEnabled = true;

      foreach (int index in indexes)
      {
        if (index < _upRowIndex)
        {
          isUpEnabled = false;
        }

        // Down is blocked on the last row and on rows two or more below _upRowIndex. Example: with
        // _upRowIndex 4, row 2 cannot go down, but row 3 can.
        if (index == gridViewColumns.RowCount - 1 || (index < (_upRowIndex - 1)))
        {
          isDownEnabled = false;
        }
      }

      upColumnButton.Enabled = isRows && isUpEnabled;
      downColumnButton.Enabled = isRows && isDownEnabled;
      removeColumnButton.Enabled = true;
      // The property grid edits one column at a time, so a multi-row selection clears it.
      if (indexes.Count == 1)
      {
        columnPropertyGrid.SelectedObject = gridViewColumns.GetRow((int)indexes[0]);
        columnPropertyGrid.Enabled = true;
      }
      else
      {
        columnPropertyGrid.SelectedObject = null;
      }

      // Fallback when both rules block: the buttons follow the focused row instead. Example: with
      // 5 rows and focus on row 2, both Up and Down become enabled.
      if (upColumnButton.Enabled == false && downColumnButton.Enabled == false)
      {
        upColumnButton.Enabled = gridViewColumns.SelectedRowsCount > 0 & gridViewColumns.FocusedRowHandle > 0;
        downColumnButton.Enabled = gridViewColumns.SelectedRowsCount > 0 & gridViewColumns.FocusedRowHandle < (gridViewColumns.RowCount - 1);
      }
    }

    /// <summary>
    /// After a Name cell edit, counts rows whose normalized name matches the new one. The edited
    /// row always matches itself, so more than one match means a duplicate, and all matching rows
    /// are selected before the error shows.
    /// </summary>
    private void gridViewColumns_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
    {
      LuwExternalTableColumnProperties col = (LuwExternalTableColumnProperties)gridViewColumns.GetRow(e.RowHandle);

      if (e.Column.Name == colColName.Name)
      {
        string name = col.Name;
        List<int> duplicateRowIndice = new List<int>();

        //compare changed name to all existing names (row by row)
        for (int i = 0; i < gridViewColumns.RowCount; i++)
        {
          LuwExternalTableColumnProperties gridCol = (LuwExternalTableColumnProperties)gridViewColumns.GetRow(i);
          if (DB2BaseDoeForm.NameToModel(gridCol.Name) == DB2BaseDoeForm.NameToModel(name))
          {
            duplicateRowIndice.Add(i);
          }
        }

        //if we find >1 rows with identical names, we have a duplicate, therefore we throw a flag to the frontend
        if (duplicateRowIndice.Count > 1)
        {
          gridViewColumns.ClearSelection();
          foreach (var index in duplicateRowIndice)
          {
            gridViewColumns.SelectRow(index);
          }
          string message = Global.GetString("{0} is a duplicate column name", name);
          ConfirmationForm.Show(Confirmations.Error, ConfirmationButtons.OK, SystemIcons.Error, Global.ApplicationTitle, message);
        }

      }
      columnPropertyGrid.Refresh();
    }

    /// <summary>
    /// Handles the datatype change
    /// </summary>
    private void gridViewColumns_CellValueChanging(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
    {
      LuwExternalTableColumnProperties col = (LuwExternalTableColumnProperties)gridViewColumns.GetRow(e.RowHandle);

      if (e.Column.Name == colTypeName.Name && !col.IsNewColumn && IsAlter)
      {
        if (sender is DevExpress.XtraGrid.Views.Grid.GridView)
        {
          string val = ((DevExpress.XtraGrid.Views.Grid.GridView)sender).EditingValue.ToString();
          if (val != e.Value.ToString() && !GenerateChangedColumnTypeMessage(true))
          {
            col.LastDatatype = val;
          }
        }
      }
      columnPropertyGrid.Refresh();
    }

    /// <summary>
    /// For the DatatypeTrl column, shows the row's DataTypeDisplay instead of the ITrl object's
    /// text; when the row cannot be found, the raw value is used.
    /// </summary>
    private void gridViewColumns_CustomColumnDisplayText(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs e)
    {
      if (e.Column.FieldName == nameof(LuwExternalTableColumnProperties.DatatypeTrl))
      {
        object row = gridViewColumns.GetRow(gridViewColumns.GetRowHandle(e.ListSourceRowIndex));
        if (row != null)
        {
          var props = row as LuwExternalTableColumnProperties;
          if (props != null)
          {
            e.DisplayText = props.DataTypeDisplay;
          }
        }
        else
        {
          e.DisplayText = e.Value.ToString();
        }
      }
    }


    /// <summary>
    /// Refreshes the grid after every property-grid edit, so both views stay in step. It also keeps
    /// the partition key column at the Remarks position when it is visible.
    /// </summary>
    private void columnPropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
    {
      grdColumns.RefreshDataSource();
      if (colPartitioning.Visible)
      {
        colPartitioning.VisibleIndex = colRemarks.VisibleIndex;
      }

      LuwExternalTableColumnProperties updColumn = (LuwExternalTableColumnProperties)((Toad.GlobalizedProperties.LivePropertyGrid)s).SelectedObject;

      if (IsAlter)
      {
        // The switch uses the display label of the edited property, so renaming a property label
        // changes which branch runs.
        switch (e.ChangedItem.Label)
        {
          case "Not null":
            if (updColumn.IsNotNulls && updColumn.DefaultValue == string.Empty && string.IsNullOrEmpty(updColumn.DefaultValue))
            {
              this.GenerateAddNullColumnMessage();
              return;
            }
            break;

          case "Type":
            // Only existing columns whose type differs from LastDatatype prompt. Declining
            // restores both the type and the length, then raises the column's update event and
            // refreshes both views.
            if (updColumn.DataType != updColumn.LastDatatype && !updColumn.IsNewColumn)
            {
              if (!this.GenerateChangedColumnTypeMessage(false))
              {
                // We want to undo these changes
                updColumn.DataType = updColumn.LastDatatype;
                updColumn.Length = updColumn.LastLength;
                updColumn.OnPropertiesUpdated(s, e);
                columnPropertyGrid.Refresh();
                gridViewColumns.RefreshData();
                return;
              }
            }
            break;

          case "Partitioning":
            if (Partitions != null && Partitions.Count > 0)
            {
              GeneratePartitonColumnsChangedMessage();
            }
            break;

          default:
            break;
        }
      }
    }

    /// <summary>
    /// Returns true when the user confirms the type change. On No it returns false, sets the
    /// parent's DialogResult to None and, when called from the grid, closes the active cell editor.
    /// </summary>
    private bool GenerateChangedColumnTypeMessage(bool grid)
    {
      string message = Global.GetString("Changing a column's datatype may cause loss of data!  Do you want to continue?");
      bool result = true;
      DialogResult response = ConfirmationForm.Show(ConfirmationButtons.YesNo,
                                    SystemIcons.Exclamation,
                                    Global.ApplicationTitle,
                                    message);

      if (response == DialogResult.Yes)
      {
        ParentForm.DialogResult = DialogResult.OK;
      }
      else
      {
        result = false;
        ParentForm.DialogResult = DialogResult.None;
        if (grid)
        {
          gridViewColumns.CloseEditor();
        }
      }

      return result;
    }

    private static void GeneratePartitonColumnsChangedMessage()
    {
      string message = Global.GetString("When changing the columns selected for partitioning, you might need"
                                                   + " to redefine the partitioning key values on the Partitions page.");
      ConfirmationForm.Show(Confirmations.ChangingPartitionColumns,
          ConfirmationButtons.OK,
          SystemIcons.Warning,
          Global.ApplicationTitle,
          message);
    }

    /// <summary>
    /// On Yes, sets the parent's DialogResult to OK. On No, clears NOT NULL on the column at the
    /// focused row handle and refreshes the grid.
    /// </summary>
    private void GenerateAddNullColumnMessage()
    {
      string message = Global.GetString("Specifying this column as not null without specifying a default value may"
                                                   + " cause loss of data!  Do you want to continue?");
      DialogResult response = ConfirmationForm.Show(ConfirmationButtons.YesNo,
                                    SystemIcons.Exclamation,
                                    Global.ApplicationTitle,
                                    message);

      if (response == DialogResult.Yes)
      {
        ParentForm.DialogResult = DialogResult.OK;
      }
      else
      {
        LuwExternalTableColumnProperties col = TableProperties.TableColumns[gridViewColumns.FocusedRowHandle];
        if (col != null)
        {
          col.IsNotNulls = false;
        }
        ParentForm.DialogResult = DialogResult.None;
        gridViewColumns.RefreshData();
      }
    }

    #endregion

    #region Internal Methods

    /// <summary>
    /// Binds the grid to the shared column list; AddColumn also does this when no data source is
    /// set yet.
    /// </summary>
    internal void InitColumnsDataSource()
    {
      grdColumns.DataSource = TableProperties.TableColumns;
    }

    /// <summary>
    /// Loads the type editor first. A fresh create, meaning neither alter nor create-like, then
    /// gets one starting column.
    /// </summary>
    internal void InitColumnsEditor(bool isAlter)
    {
      ReloadDataTypesEditor();

      // Add a row to the grid.
      if (!isAlter && !IsCreateLike)
        AddColumn();
    }

    /// <summary>
    /// Type names are appended by connection version: XML from V9, then DB2SECURITYLABEL from V97
    /// as well.
    /// </summary>
    internal void Initialize()
    {
      _upRowIndex = 1;
      if (ParentForm.Connection.Version >= Quest.Toad.DB2.Constants.Versions.V9)
      {
        repositoryDataTypes.Items.Add("XML");

        if (ParentForm.Connection.Version >= Quest.Toad.DB2.Constants.Versions.V97)
        {
          repositoryDataTypes.Items.Add("DB2SECURITYLABEL");
        }
      }
    }

    /// <summary>
    /// Adds one ScriptError per rule broken. Each error points at the page, the control to focus
    /// and, where given, the property or grid row. An empty column list reports only the
    /// missing-columns error.
    /// </summary>
    internal void Validate(ScriptInfo scriptInfo, DoePageControl pgctlColumns)
    {
      if (TableProperties.TableColumns.Count <= 0)
      {
        scriptInfo.Errors.Add(new ScriptError(Global.GetString("Missing columns"), Global.GetString("You must define at least one column"), pgctlColumns, addColumnButton, null));
      }
      else
      {
        int colNo = 0;
        long rowLength = 0;

        // More than one identity column is reported once, before the per-column checks.
        if (TableProperties.TableColumns.Where(cp => cp.IsIdentity).Count() > 1)
        {
          scriptInfo.Errors.Add(new ScriptError(Global.GetString("Identity is specified more than one time"), Global.GetString("A column with IDENTITY can only be specified once"), pgctlColumns, columnPropertyGrid, nameof(LuwExternalTableColumnProperties.ColumnDataEnum)));
        }

        foreach (LuwExternalTableColumnProperties column in TableProperties.TableColumns)
        {
          // A break at this level leaves the whole column loop, so after a missing name, no later
          // column is checked.
          if (DB2BaseDoeForm.IsNullOrWhiteSpace(column.Name))
          {
            scriptInfo.Errors.Add(new ScriptError(Global.GetString("Missing column name"), Global.GetString("You must specify a column name"), pgctlColumns, columnPropertyGrid, nameof(LuwExternalTableColumnProperties.Name)));
            break;
          }
          else
          {
            // The inner break stops after the first match only. Two columns named alike therefore
            // produce two errors, one from each side, and names are compared after NameToModel
            // normalization.
            foreach (LuwExternalTableColumnProperties column2 in TableProperties.TableColumns)
            {
              if (column != column2 && DB2BaseDoeForm.NameToModel(column.Name) == DB2BaseDoeForm.NameToModel(column2.Name))
              {
                scriptInfo.Errors.Add(new ScriptError(Global.GetString("Duplicated column name"), string.Format(Global.GetString("Column name \"{0}\" is specified twice"), column.Name), pgctlColumns, columnPropertyGrid, nameof(LuwExternalTableColumnProperties.Name)));
                break;
              }
            }
          }

          // USER DEFAULT with an empty default value also ends the column loop.
          if (column.ColumnDataEnum == ColumnDataEnum.UserDefault && String.IsNullOrEmpty(column.DefaultValue))
          {
            scriptInfo.Errors.Add(new ScriptError(Global.GetString("Missing default value"), Global.GetString("You must specify a default value when selecting USER DEFAULT"), pgctlColumns, columnPropertyGrid, nameof(LuwExternalTableColumnProperties.DefaultValue)));
            break;
          }

          bool isError = false;
          string errorMessage = string.Empty;
          bool isCharType = false;

          switch (column.DataType)
          {
            case "LONG VARGRAPHIC":
              break;

            case "DECIMAL":
            case "DEC":
              // Example: DECIMAL(32,0) fails on precision; DECIMAL(10,12) fails because the scale
              // exceeds the precision.
              if (column.Precision > 31)
              {
                isError = true;
                errorMessage = Global.GetString("Maximum precision for a DECIMAL column is 31");
                break;
              }
              else if (column.Scale > column.Precision)
              {
                isError = true;
                errorMessage = Global.GetString("The scale size cannot exceed the precision for a DECIMAL column");
                break;
              }

              break;

            case "CLOB":
            case "BLOB":
            case "DBCLOB":
              // A CLOB counts as character data unless its length is under 128 in byte units. The
              // system-default check below relies on this flag.
              if (column.DataType == "CLOB")
              {
                isCharType = true;
                if (column.LobUnit == SelectTypeControl.LOBUnits.Bytes && column.Length < 128)
                {
                  isCharType = false;
                } //For CLOB (L Default) value is auto-set to 128.
              }

              if (Connection.Version >= Quest.Toad.DB2.Constants.Versions.V97)
              {
                if (column.InlineLength != 0)
                {
                  // From V97, a nonzero inline length must be between 0 and 32637 and must reach
                  // the minimum paired with the LOB's byte length in the table below.
                  if ((column.InlineLength < 0) || (column.InlineLength > 32637))
                  {
                    isError = true;
                    errorMessage = Global.GetString("Column {0} requires an inline length of either 0 or higher than 291", column.Name);
                    break;
                  }
                  else
                  {
                    // Each pair is a byte-length ceiling and its minimum inline length. The loop
                    // stops at the first ceiling the length fits under. Example: 5000 bytes passes
                    // 1024 and stops at 8192, so its minimum is 92; an inline length of 80 fails
                    // with 92 in the message.
                    int[,] row = { { 1024, 68 }, { 8192, 92 }, { 65536, 116 }, { 524000, 140 }, { 4190000, 164 }, { 134000000, 196 }, { 536000000, 220 }, { 1070000000, 252 }, { 1470000000, 276 }, { int.MaxValue, 312 }};
                    long llLen = column.GetLengthInBytes();
                    int offset = 0;
                    // row.Length counts all 20 elements, so halving it gives the 10 pairs.
                    for (; offset < (row.Length / 2); offset++)
                    {
                      if (llLen <= row[offset, 0])
                      {
                        if (column.InlineLength < row[offset, 1])
                        {
                          isError = true;
                          errorMessage = Global.GetString("Column {0} requires an inline length of either 0 or higher than {1}",
                                                                        column.Name, row[offset, 1]);
                        }
                        break;
                      }
                    }
                    if (!isError)
                    {
                      // Lengths above int.MaxValue pass every ceiling without matching, so they
                      // get the final minimum here.
                      if (llLen > int.MaxValue && column.InlineLength < 312)
                      {
                        isError = true;
                        errorMessage = Global.GetString("Column {0} requires an inline length of either 0 or higher than {1}",
                                                                        column.Name, 312);
                      }
                    }
                  }
                }//if inline
              }
              break;

            case "CHARACTER":
            case "CHAR":
              isCharType = true;
              // The CHAR upper limit comes from DatatypeLimits for the connection version, and the
              // message quotes the same limit.
              if (column.Length < 1 || column.Length > DatatypeLimits.MaxCharSize(Connection.Version))
              {
                isError = true;
                errorMessage = Global.GetString("Valid range for a CHARACTER column is 1-{0}", DatatypeLimits.MaxCharSize(Connection.Version));
              }
              break;

            case "VARCHAR":
              isCharType = true;
              if (column.Length < 1 || column.Length > 32672)
              {
                isError = true;
                errorMessage = Global.GetString("Valid range for a VARCHAR column is 1-32,672");
              }
              break;

            case "XML":
              if (Connection.Version >= Quest.Toad.DB2.Constants.Versions.V97)
              {
                // Example: inline length 0 or 300 passes; 100 or -1 fails.
                if ((column.InlineLength < 0) || ((column.InlineLength < 292) && (column.InlineLength > 0)))
                {
                  isError = true;
                  errorMessage = Global.GetString("XML columns require an inline length of either 0 or higher than 291");
                }
              }
              break;

            case "TIMESTAMP":
              // The TIMESTAMP precision range is enforced only from V97.
              if (Connection.Version >= Quest.Toad.DB2.Constants.Versions.V97)
                if ((column.Precision < 0) || (column.Precision > 12))
                {
                  isError = true;
                  errorMessage = Global.GetString("Valid range for a TIMESTAMP column is 0-12");
                }

              break;

            case "GRAPHIC":
              if (column.Length < 1 || column.Length > 127)
              {
                isError = true;
                errorMessage = Global.GetString("Valid range for a GRAPHIC column is 1-127");
              }
              break;

            case "DECFLOAT":
              if (column.Precision != 16 && column.Precision != 34)
              {
                isError = true;
                errorMessage = Global.GetString("Valid precision for a DECFLOAT column is 34 or 16");
              }
              break;

            case "VARGRAPHIC":
              if (column.Length < 1 || column.Length > 16336)
              {
                isError = true;
                errorMessage = Global.GetString("Valid range for a VARGRAPHIC column is 1-16336");
              }
              break;

          }

          // Range errors point at the grid row through colNo, not at a property, so the user sees
          // the row that failed.
          if (isError)
          {
            scriptInfo.Errors.Add(new ScriptError(Global.GetString("Invalid column specification"), errorMessage, pgctlColumns, grdColumns, colNo));
          }

          // A generated AS ROW CHANGE timestamp must be NOT NULL.
          if (column.DataType == "TIMESTAMP" && ((column.ColumnDataEnum == ColumnDataEnum.Generated) && (column.RowChangeTimestamp == "AS ROW CHANGE")))
          {
            if (!column.IsNotNulls)
            {
              scriptInfo.Errors.Add(new ScriptError(Global.GetString("Invalid combination"), Global.GetString("A column specified with ROW CHANGE TIMESTAMP cannot allow nulls"), pgctlColumns, columnPropertyGrid, nameof(LuwExternalTableColumnProperties.IsNotNulls)));
            }
          }

          if (column.ColumnDataEnum == ColumnDataEnum.SysDefault)
          {
            switch (column.SystemDefault)
            {
              case ColumnSystemDefaultEnum.CurrentUser:
              case ColumnSystemDefaultEnum.SystemUser:
              case ColumnSystemDefaultEnum.CurrentSchema:

                // The user and schema system defaults need character data at least 128 long.
                // Example: VARCHAR(64) fails, while VARCHAR(128) passes.
                if (isCharType)
                {
                  if (column.Length < 128)
                    isCharType = false;
                }

                // A CLOB measured in non-byte units counts as character data whatever its length.
                if (column.DataType == "CLOB" && column.LobUnit != SelectTypeControl.LOBUnits.Bytes)
                {
                  isCharType = true;
                }

                if (!isCharType)
                {
                  // For the message, the name comes from DefaultValue with underscores turned into
                  // spaces.
                  var colName = column.DefaultValue;
                  switch (column.SystemDefault)
                  {
                    case ColumnSystemDefaultEnum.SessionUser:
                      colName = "SESSION USER";
                      break;
                    default:
                      colName = colName.Replace("_", " ");
                      break;
                  }

                  scriptInfo.Errors.Add(new ScriptError(Global.GetString("Invalid specification"), Global.GetString("When specifying a system default value of {0}, the column datatype for column '{1}' must support character data with a minimum length of 128.", colName, column.Name), pgctlColumns, grdColumns, colNo));
                }

                break;

              case ColumnSystemDefaultEnum.CurrentDate:
                if (column.DataType != "DATE")
                {
                  scriptInfo.Errors.Add(new ScriptError(Global.GetString("Invalid specification"), Global.GetString("When specifying a system default value of CURRENT DATE, the column datatype for column '{0}' must be DATE.", column.Name), pgctlColumns, grdColumns, colNo));
                }
                break;

              case ColumnSystemDefaultEnum.CurrentTime:
                if (column.DataType != "TIME")
                {
                  scriptInfo.Errors.Add(new ScriptError(Global.GetString("Invalid specification"), Global.GetString("When specifying a system default value of CURRENT TIME, the column datatype for column '{0}' must be TIME.", column.Name), pgctlColumns, grdColumns, colNo));
                }
                break;

              case ColumnSystemDefaultEnum.CurrentTimestamp:
                if (column.DataType != "TIMESTAMP")
                {
                  scriptInfo.Errors.Add(new ScriptError(Global.GetString("Invalid specification"), Global.GetString("When specifying a system default value of CURRENT TIMESTAMP, the column datatype for column '{0}' must be TIMESTAMP.", column.Name), pgctlColumns, grdColumns, colNo));
                }
                break;
            }
          }

          // Identity rules: in alter mode, an existing nullable column cannot become identity.
          // Otherwise the type must be SMALLINT, INTEGER or BIGINT, or DECIMAL with scale 0.
          if (column.IsIdentity)
          {

            string message = string.Empty;
            bool hasError = false;

            if (this.IsAlter)
            {
              if (!column.IsNewColumn)
              {
                if (!column.IsNotNulls)
                {
                  message = "A nullable column cannot be changed to become an identity column.";
                  hasError = true;
                }
              }
            }

            if (!hasError)
            {
              string dt;
              // For a distinct type, its source type is looked up and upper-cased, so an identity
              // on a type over INTEGER passes.
              if (column.ColDatatype == ColumnDatatypeEnum.UDDT && column.DistinctTypeName is DistinctTypeTrl)
              {
                dt = DorleRia.Schema.DB2.DBModel.CNS2Loader.GetLuwType(((DistinctTypeTrl)column.DistinctTypeName).SourceTypeID).ToString().ToUpper();
              }
              else
              {
                dt = column.DataType;
              }

              // The default message names column.DataType even when the check used the distinct
              // type's source type.
              message = Global.GetString("An identity column cannot be specified for a column defined as {0}.", column.DataType);
              switch (dt)
              {
                case "SMALLINT":
                case "INTEGER":
                case "BIGINT":
                  break;

                case "DECIMAL":
                case "DEC":
                  if (column.Scale > 0)
                  {
                    hasError = true;
                    message = Global.GetString("An identity column defined for a DECIMAL column must have a scale of zero.");
                  }
                  break;

                default:
                  hasError = true;
                  break;
              }
            }

            // An identity type error ends the column loop. Otherwise the CACHE value is checked: 0
            // means no cache, 1 fails, and 2 or more passes.
            if (hasError)
            {
              scriptInfo.Errors.Add(new ScriptError(Global.GetString("Invalid column specification"), message, pgctlColumns, columnPropertyGrid, "Datatype"));
              break;
            }
            else if (column.Cache != 0 && column.Cache < 2)
            {
              scriptInfo.Errors.Add(new ScriptError(Global.GetString("Invalid cache value"), Global.GetString("The minimum value for CACHE is 2, or specify 0 for NO CACHE"), pgctlColumns, grdColumns, colNo));
            }
          }

          switch (column.ColDatatype)
          {
            case ColumnDatatypeEnum.System:
              switch (column.DataType)
              {
                case "DECIMAL":
                case "DEC":
                  rowLength += (column.Precision / 2) + 1;
                  break;
                case "CHARACTER":
                case "CHAR":
                  rowLength += column.Length;
                  break;
                case "VARCHAR":
                  rowLength += column.Length + 4;
                  break;
                case "LONG VARCHAR":
                  rowLength += 24;
                  break;
                case "SMALLINT":
                  rowLength += 2;
                  break;
                case "INTEGER":
                case "REAL":
                case "DATE":
                  rowLength += 4;
                  break;
                case "BIGINT":
                case "DOUBLE":
                  rowLength += 8;
                  break;
                case "TIME":
                  rowLength += 3;
                  break;
                case "TIMESTAMP":
                  rowLength += column.GetTimestampColumnLength(column.Precision);
                  break;
                case "XML":
                  rowLength += 84;
                  break;
              }
              break;
            // Columns typed by a user-defined, structured or referenced type must name that type.
            case ColumnDatatypeEnum.UDDT:
              if (column.DistinctTypeName == null)
              {
                scriptInfo.Errors.Add(new ScriptError(Global.GetString("Missing name"), Global.GetString("You must specify a user-defined datatype name"), pgctlColumns, columnPropertyGrid, (nameof(LuwExternalTableColumnProperties.DistinctTypeName))));
              }
              break;

            case ColumnDatatypeEnum.Structured:
              if (column.StructuredTypeName == null)
              {
                scriptInfo.Errors.Add(new ScriptError(Global.GetString("Missing name"), Global.GetString("You must specify a structured datatype name"), pgctlColumns, columnPropertyGrid, (nameof(LuwExternalTableColumnProperties.StructuredTypeName))));
              }
              break;
            case ColumnDatatypeEnum.Referenced:
              if (column.ReferencedTypeName == null)
              {
                scriptInfo.Errors.Add(new ScriptError(Global.GetString("Missing name"), Global.GetString("You must specify a referenced datatype name"), pgctlColumns, columnPropertyGrid, (nameof(LuwExternalTableColumnProperties.ReferencedTypeName))));
              }
              break;
          }

          // A generated column that is not a row-change timestamp needs a GENERATED expression.
          if (column.ColumnDataEnum == ColumnDataEnum.Generated && column.RowChangeTimestamp == "None" && string.IsNullOrEmpty(column.GeneratedAlwaysAs))
          {
            scriptInfo.Errors.Add(new ScriptError(Global.GetString("Missing GENERATED definition"), Global.GetString("Please specify GENERATED column clause"), pgctlColumns, columnPropertyGrid, nameof(LuwExternalTableColumnProperties.GeneratedAlwaysAs)));
          }

          if (!column.IsNotNulls)
          {
            rowLength++;
          }

          colNo++;
        }


        // Runs only on a non-empty list, so All returns true here only when every column is
        // hidden.
        if (TableProperties.TableColumns.All(c => c.Hidden))
        {
          scriptInfo.Errors.Add(new ScriptError(Global.GetString("Invalid column specification"), Global.GetString("A table must contain at least one visible (non-hidden) column"), pgctlColumns, addColumnButton, null));
        }
      }
    }

    /// <summary>
    /// Tells the column in the property grid that its properties changed, passing null sender and
    /// arguments; it does nothing when no column is shown.
    /// </summary>
    internal void OnSelectedColumnPropetiesUpdated()
    {
      if (columnPropertyGrid.SelectedObject != null)
      {
        ((LuwExternalTableColumnProperties)columnPropertyGrid.SelectedObject).OnPropertiesUpdated(null, null);
      }
    }

    /// <summary>
    /// The partition key column is hidden each time the page is shown, and the grid takes focus for
    /// keyboard use.
    /// </summary>
    internal override void PageSelected()
    {
      base.PageSelected();
      colPartitioning.Visible = false;
      gridViewColumns.Focus();
    }
    #endregion

    #region Overrides

    /// <summary>
    /// Page-wide shortcuts: Ctrl+A adds a column, Delete removes rows, and Ctrl+Up or Ctrl+Down
    /// moves them. Each handled key returns true, so the key goes no further.
    /// </summary>
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      if (keyData == (Keys.A | Keys.Control))
      {
        this.AddColumn();
        return true;
      }
      else if (keyData == Keys.Delete)
      {
        // Delete removes rows only when the key's window belongs to the grid control itself.
        Control ctrl = Control.FromHandle(msg.HWnd);
        if (ctrl is DevExpress.XtraGrid.GridControl)
        {
          this.RemoveColumn();
          return true;
        }
        // if we are in some other editor other than the grid, then ignore the keystroke
        return false;
      }
      else if (keyData == (Keys.Up | Keys.Control))
      {
        // The open cell editor is closed before moving, so the move works on the grid's current
        // values.
        gridViewColumns.CloseEditor();
        this.MoveColumnUp();
        return true;
      }
      else if (keyData == (Keys.Down | Keys.Control))
      {
        // Ctrl+Down on the last row appends a new column rather than moving.
        if (gridViewColumns.FocusedRowHandle == gridViewColumns.RowCount - 1)
        {
          this.AddColumn();
        }
        else
        {
          gridViewColumns.CloseEditor();
          this.MoveColumnDown();
        }
        return true;
      }

      // If the key is other than the above, send the key to the parent. A DoeForm typically has a
      // HelpButton, when it has, it expects to get the F1 key any time the form is up.
      return base.ProcessCmdKey(ref msg, keyData);
    }

    #endregion

    #region Component Designer generated code

    /// <summary>
    /// Builds a horizontal split layout: the grid, the row buttons and the drop options sit in the
    /// top panel, and the property grid fills the bottom one. The event handlers wired here are the
    /// ones Dispose removes.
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
      this.columnPropertyGrid = new Toad.GlobalizedProperties.LivePropertyGrid();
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
      // 
      // splitContainer.Panel1
      // 
      this.splitContainer.Panel1.Controls.Add(this.lColumnDropOptions);
      this.splitContainer.Panel1.Controls.Add(this.rbgColumnDropOptions);
      this.splitContainer.Panel1.Controls.Add(this.addColumnButton);
      this.splitContainer.Panel1.Controls.Add(this.upColumnButton);
      this.splitContainer.Panel1.Controls.Add(this.grdColumns);
      this.splitContainer.Panel1.Controls.Add(this.removeColumnButton);
      this.splitContainer.Panel1.Controls.Add(this.downColumnButton);
      this.splitContainer.Panel1MinSize = 75;
      // 
      // splitContainer.Panel2
      // 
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
      this.addColumnButton.Image = global::Quest.Toad.Properties.Resources.Add16;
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
      this.upColumnButton.Image = global::Quest.Toad.Properties.Resources.ArrowUp16;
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
      this.removeColumnButton.Image = global::Quest.Toad.Properties.Resources.Remove16;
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
      this.downColumnButton.Image = global::Quest.Toad.Properties.Resources.ArrowDown16;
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
      // ExternalTableEditorColumnsPage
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
