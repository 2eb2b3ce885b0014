/*
 * Edits the partitions of a partitioned object through a property grid bound to the partition
 * attributes and a DevExpress grid bound to their PartitionsList. ActivateControl must run before
 * any other member, since every method dereferences the attributes it stores. Each change mutates
 * PartitionsList in place, rebinds the grid by setting DataSource to null and back, and then runs
 * InitGrid, setEnableDisableBtns and setVisibleGridColumns in that order. Hash partitioning gets
 * inline tablespace editing plus auto-create and tablespace buttons. Every other type uses a
 * dialog-based add/edit panel.
 */
using System;
using System.Collections.Generic;

namespace Quest.Toad.Oracle.Doe.Partitions
{
    public sealed class PartitionsControl : Quest.Toad.Controls.BaseUserControl
    {
        /// <summary>
        /// Set only by ActivateControl and null until then, so the events and button handlers
        /// depend on activation having happened.
        /// </summary>
        private AttrPartitionParentObject _parentAttrs;
        /// <summary>
        /// Last Quantity seen by AttrPartition_PropertiesUpdated, so the list is reconciled only
        /// when Quantity actually changes and not on every property update.
        /// </summary>
        private int _quantityPrevious;
        /// <summary>
        /// Template view that is never bound to data; it holds the three column definitions, and
        /// InitGrid copies its visual layout onto the live main view.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView _baseView;
        /// <summary>
        /// Combo editor filled with the parent's tablespaces in ActivateControl;
        /// setEnableDisableBtns attaches it to the TablespaceName column only for hash
        /// partitioning.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox tablespaceGridEditor;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Splitter splitter1;
        private Quest.Toad.GlobalizedProperties.LivePropertyGrid partitionAttrGrid;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.SimpleButton buttonAdd;
        private DevExpress.XtraEditors.SimpleButton buttonDelete;
        private DevExpress.XtraEditors.SimpleButton buttonEdit;
        private DevExpress.XtraEditors.SimpleButton buttonTablespaces;
        private DevExpress.XtraEditors.SimpleButton buttonAutoAdd;
        private System.Windows.Forms.Panel panelbuttonRange;
        private DevExpress.XtraEditors.SimpleButton buttonAdd2;
        private DevExpress.XtraEditors.SimpleButton buttonDelete2;
        private System.Windows.Forms.Panel panelbuttonHash;
        private Quest.Toad.Grid.ToadGridControl partitionsGrid;

        public PartitionsControl()
        {
            InitializeComponent();
            // CustomInit reads gridViewPartitions, which needs the grid that InitializeComponent
            // creates, so it must come second.
            CustomInit();
        }

        public DevExpress.XtraGrid.Views.Grid.GridView gridViewPartitions
        {
            // The cast throws InvalidCastException if the grid's main view is not a GridView.
            get { return (DevExpress.XtraGrid.Views.Grid.GridView)this.partitionsGrid.GridControl.MainView; }
        }

        public Quest.Toad.Grid.ToadGridControl PartitionsGrid
        {
            get { return this.partitionsGrid; }
        }
        /// <summary>
        /// Activate controls.
        /// </summary>
        public void ActivateControl(AttrPartitionParentObject parentAttrs)
        {
            this._parentAttrs = parentAttrs;

            // Puts the range button panel exactly where the hash panel sits, so whichever panel
            // setEnableDisableBtns shows appears in the same place.
            panelbuttonRange.Location = panelbuttonHash.Location;

            partitionAttrGrid.SelectedObject = _parentAttrs.AttrPartition;

            partitionsGrid.DataSource = _parentAttrs.AttrPartition.PartitionsList;

            // AddRange appends to the combo's items rather than replacing them.
            tablespaceGridEditor.Items.AddRange(_parentAttrs.ArrTablespaces.ToArray());

            _quantityPrevious = _parentAttrs.AttrPartition.Quantity;

            // From here on, any property change in the partition attributes runs
            // AttrPartition_PropertiesUpdated, which resizes the list and refreshes the grid.
            _parentAttrs.AttrPartition.PropertiesUpdated += new EventHandler(this.AttrPartition_PropertiesUpdated);

            // InitGrid runs first so the live view carries the template's columns before the next
            // two calls look them up by field name.
            InitGrid();
            setEnableDisableBtns();
            setVisibleGridColumns();
        }

        public void SelectRecord(int index)
        {
            AttrPartition stats = _parentAttrs.AttrPartition;

            // Out-of-range indexes are ignored silently; a valid one clears the selection, then
            // focuses and selects the row for that index.
            if (index >= 0 && index <= stats.PartitionsList.Count)
            {
                gridViewPartitions.ClearSelection();
                gridViewPartitions.FocusedRowHandle = gridViewPartitions.GetRowHandle(index);
                gridViewPartitions.SelectRow(gridViewPartitions.FocusedRowHandle);
            }
        }

        #region Other events

        /// <summary>
        /// Event: partition properties updated
        /// </summary>
        private void AttrPartition_PropertiesUpdated(object sender, EventArgs e)
        {
            // Reconciles the list only when Quantity differs from the last value seen. The refresh
            // steps after this block run on every update, so a PartitionsType change still swaps
            // the button panels and columns.
            if (_quantityPrevious != _parentAttrs.AttrPartition.Quantity)
            {
                try
                {
                    _quantityPrevious = _parentAttrs.AttrPartition.Quantity;

                    // Growing, e.g. Quantity 5 with 2 records: the loop runs 5 - 2 = 3 times,
                    // appending three blank records.
                    if (_parentAttrs.AttrPartition.PartitionsList.Count < _quantityPrevious)
                    {
                        for (int i = _quantityPrevious - _parentAttrs.AttrPartition.PartitionsList.Count, j = 0; j < i; j++)
                        {
                            AttrPartitionRecord partition = new AttrPartitionRecord(_parentAttrs);
                            _parentAttrs.AttrPartition.PartitionsList.Add(partition);
                        }
                    }
                    else
                    {
                        // Shrinking, or an equal count. Only records whose PartitionName and
                        // TablespaceName are both empty are candidates for removal, so filled-in
                        // partitions are never dropped here.
                        System.Collections.ArrayList arrRemove = new System.Collections.ArrayList();
                        
                        for (int i = 0; i < _parentAttrs.AttrPartition.PartitionsList.Count; i++)
                        {
                            AttrPartitionRecord partition = _parentAttrs.AttrPartition.PartitionsList[i] as AttrPartitionRecord;
                            
                            if (partition != null && 
                                string.IsNullOrEmpty(partition.PartitionName) && 
                                string.IsNullOrEmpty(partition.TablespaceName))
                            {
                                arrRemove.Add(partition);
                            }
                        }

                        // k is the surplus, capped by the number of blank records. Example: 5
                        // records with Quantity 2 gives k = 3, but if only 1 record is blank then
                        // k = 1 and the list keeps 4 records. With an equal count k is 0 and
                        // nothing is removed.
                        int k = _parentAttrs.AttrPartition.PartitionsList.Count - _quantityPrevious;
                        
                        if (arrRemove.Count < k)
                        {
                            k = arrRemove.Count;
                        }

                        for (int i = 0; i < k; i++)
                        {
                            _parentAttrs.AttrPartition.PartitionsList.Remove(arrRemove[i]);
                        }
                    }

                    // Clearing DataSource before reassigning the same list forces the grid to
                    // rebind and show the changed rows.
                    partitionsGrid.DataSource = null;
                    partitionsGrid.DataSource = _parentAttrs.AttrPartition.PartitionsList;
                }
                catch (Exception ex)
                {
                    // Errors are reported through the notification manager instead of being thrown
                    // out of the event handler.
                    Quest.Toad.Notification.NotificationManager.Exception(this, ex, false);
                }
            }

            partitionAttrGrid.Refresh();

            InitGrid();
            setEnableDisableBtns();
            setVisibleGridColumns();
        }
        #endregion

        #region Button's events
        /// <summary>
        /// buttonAdd and buttonAdd2 both call addMethod, and buttonDelete and buttonDelete2 both
        /// call deleteMethod. Each pair sits on a different panel (hash or range), and only one
        /// panel is visible at a time.
        /// </summary>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            addMethod();
        }

        private void buttonEdit_Click(object sender, EventArgs e)
        {
            editMethod();
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            deleteMethod();
        }

        private void buttonAutoAdd_Click(object sender, EventArgs e)
        {
            autoAddMethod();
        }

        private void buttonTablespaces_Click(object sender, EventArgs e)
        {
            tablespaceOperMethod();
        }

        private void buttonAdd2_Click(object sender, EventArgs e)
        {
            addMethod();
        }

        private void buttonDelete2_Click(object sender, EventArgs e)
        {
            deleteMethod();
        }
        #endregion

        #region GRID
        /// <summary>
        /// Custom issue for grid.
        /// </summary>
        private void CustomInit()
        {
            this._baseView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.tablespaceGridEditor = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            // Three columns are bound by field name to PartitionName, TablespaceName and
            // UpperBound. The other methods look them up by these names, so renaming a FieldName
            // breaks them.
            this._baseView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[]
            {
                new DevExpress.XtraGrid.Columns.GridColumn(),
                new DevExpress.XtraGrid.Columns.GridColumn(),
                new DevExpress.XtraGrid.Columns.GridColumn()
            });

            DevExpress.XtraGrid.Columns.GridColumn gridColumn1 = this._baseView.Columns[0];
            gridColumn1.FieldName = "PartitionName";
            gridColumn1.Caption = Quest.Toad.Util.Global.GetString("Partition Name");
            gridColumn1.VisibleIndex = 0;

            DevExpress.XtraGrid.Columns.GridColumn gridColumn2 = this._baseView.Columns[1];
            gridColumn2.FieldName = "TablespaceName";
            gridColumn2.Caption = Quest.Toad.Util.Global.GetString("Tablespace Name");
            gridColumn2.VisibleIndex = 1;

            DevExpress.XtraGrid.Columns.GridColumn gridColumn3 = this._baseView.Columns[2];
            gridColumn3.FieldName = "UpperBound";
            gridColumn3.Caption = Quest.Toad.Util.Global.GetString("Upper Bound");
            gridColumn3.VisibleIndex = 2;
            // UpperBound is never edited in the grid; for non-hash types it is set through
            // PartitionAddEditForm in addMethod and editMethod.
            gridColumn3.OptionsColumn.ReadOnly = true;

            // These options go straight to the live main view, not to the _baseView template that
            // InitGrid later synchronizes from.
            this.gridViewPartitions.OptionsMenu.EnableColumnMenu = false;
            this.gridViewPartitions.OptionsMenu.EnableFooterMenu = false;
            this.gridViewPartitions.OptionsMenu.EnableGroupPanelMenu = false;

            this.gridViewPartitions.OptionsView.ShowGroupPanel = false;
            this.gridViewPartitions.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.True;
            this.gridViewPartitions.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.True;

            this.gridViewPartitions.OptionsCustomization.AllowFilter = false;

            this.gridViewPartitions.OptionsBehavior.Editable = true;
            this.gridViewPartitions.OptionsView.ShowFooter = false;
            this.gridViewPartitions.OptionsSelection.MultiSelect = false;
            this.gridViewPartitions.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewPartitions.OptionsNavigation.UseTabKey = true;
            this.gridViewPartitions.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.CellFocus;
        }

        /// <summary>
        /// Refresh grid.
        /// </summary>
        private void InitGrid()
        {
            // Copies the visual layout of _baseView, including its column set, onto the live view.
            // The three options after it are set again once the sync is done.
            this.gridViewPartitions.Synchronize(this._baseView, DevExpress.XtraGrid.Views.Base.SynchronizationMode.Visual);
            this.gridViewPartitions.OptionsCustomization.AllowGroup = false;
            this.gridViewPartitions.OptionsView.ShowGroupPanel = false;
            this.gridViewPartitions.OptionsNavigation.UseTabKey = true;
        }

        private int focusedRowIndex
        {
            get
            {
                // Returns -1 when the focused handle is negative, meaning no data row is focused.
                int index = -1;

                if (gridViewPartitions.FocusedRowHandle >= 0)
                {
                    index = gridViewPartitions.GetDataSourceRowIndex(gridViewPartitions.FocusedRowHandle);

                    // If the view cannot map the handle to a data source index, the handle itself
                    // is used as the index.
                    if (index < 0)
                    {
                        index = gridViewPartitions.FocusedRowHandle;
                    }
                }

                return index;
            }
            set
            {
                // Values outside 0..Count-1 are ignored, leaving the current focus unchanged.
                if (value >= 0 && value < _parentAttrs.AttrPartition.PartitionsList.Count)
                {
                    gridViewPartitions.FocusedRowHandle = gridViewPartitions.GetRowHandle(value);
                }
            }
        }

        private AttrPartitionRecord focusedRecord
        {
            get
            {
                AttrPartitionRecord record = null;

                // Null when no data row is focused; the cast throws if the row object is not an
                // AttrPartitionRecord.
                if (gridViewPartitions.FocusedRowHandle >= 0)
                {
                    record = (AttrPartitionRecord)gridViewPartitions.GetRow(gridViewPartitions.FocusedRowHandle);
                }

                return record;
            }
        }

        /// <summary>
        /// Enable/disable buttons.
        /// </summary>
        private void setEnableDisableBtns()
        {
            // Hash partitioning shows the hash panel (add, delete, auto-create, tablespaces) and
            // allows editing TablespaceName in place with the combo. Every other type shows the
            // range panel (add, edit, delete), and the column becomes non-editable with no custom
            // editor.
            if (_parentAttrs.AttrPartition.PartitionsType == Enums.EnumPartitionType.Hash)
            {
                panelbuttonHash.Visible = true;
                panelbuttonRange.Visible = false;

                gridViewPartitions.Columns["TablespaceName"].OptionsColumn.AllowEdit = true;
                gridViewPartitions.Columns["TablespaceName"].ColumnEdit = tablespaceGridEditor;
            }
            else
            {
                panelbuttonHash.Visible = false;
                panelbuttonRange.Visible = true;

                gridViewPartitions.Columns["TablespaceName"].OptionsColumn.AllowEdit = false;
                gridViewPartitions.Columns["TablespaceName"].ColumnEdit = null;
            }
        }

        /// <summary>
        /// Set visible columns.
        /// </summary>
        private void setVisibleGridColumns()
        {
            // A VisibleIndex of -1 hides a column. Hash hides UpperBound. A SystemNamed hash also
            // hides PartitionName and moves TablespaceName to the first position.
            if (_parentAttrs.AttrPartition.PartitionsType == Enums.EnumPartitionType.Hash)
            {
                gridViewPartitions.Columns["UpperBound"].VisibleIndex = -1;

                if (_parentAttrs.AttrPartition.NameGenerationMode == Enums.EnumPartitionNameGenerationMode.SystemNamed)
                {
                    gridViewPartitions.Columns["PartitionName"].VisibleIndex = -1;
                    gridViewPartitions.Columns["TablespaceName"].VisibleIndex = 0;
                }
                else
                {
                    gridViewPartitions.Columns["TablespaceName"].VisibleIndex = 2;
                }
            }
            else
            {
                // For non-hash types, TablespaceName and UpperBound are placed after
                // PartitionName.
                gridViewPartitions.Columns["TablespaceName"].VisibleIndex = 2;
                gridViewPartitions.Columns["UpperBound"].VisibleIndex = 3;
            }

            // The bound column stays UpperBound for every type; only its header text changes, to
            // "Values" for List partitioning.
            if (_parentAttrs.AttrPartition.PartitionsType == Enums.EnumPartitionType.List)
            {
                gridViewPartitions.Columns["UpperBound"].Caption = Quest.Toad.Util.Global.GetString("Values");
            }
            else if (_parentAttrs.AttrPartition.PartitionsType == Enums.EnumPartitionType.Range)
            {
                gridViewPartitions.Columns["UpperBound"].Caption = Quest.Toad.Util.Global.GetString("Upper Bound");
            }
            else
            {
                gridViewPartitions.Columns["UpperBound"].Caption = Quest.Toad.Util.Global.GetString("Upper Bound");
            }
        }
        #endregion

        #region Control Methods
        /// <summary>
        /// Add method.
        /// </summary>
        private void addMethod()
        {
            try
            {
                // Adding is refused with an information dialog while no partition columns are
                // defined; the list is left unchanged.
                if (_parentAttrs.AttrPartition.PartitionColumns.Length < 1)
                {
                    Quest.Toad.Gui.Confirmations.ConfirmationForm.Show(Quest.Toad.Gui.Confirmations.ConfirmationButtons.OK,
                        Quest.Toad.Util.Global.GetString("Information"),
                        Quest.Toad.Util.Global.GetString("You must enter partition columns first."));
                    return;
                }

                bool readyForAddition = false;

                AttrPartitionRecord item = null;

                if (_parentAttrs.AttrPartition.PartitionsType == Enums.EnumPartitionType.Hash)
                {
                    // For hash, a blank record is appended directly and the user fills it in
                    // inline in the grid.
                    item = new AttrPartitionRecord(_parentAttrs);
                    _parentAttrs.AttrPartition.PartitionsList.Add(item);
                    partitionsGrid.DataSource = null;
                    partitionsGrid.DataSource = _parentAttrs.AttrPartition.PartitionsList;

                    readyForAddition = true;
                }
                else
                {
                    // For other types, the record is appended before the dialog opens and removed
                    // again unless the dialog returns OK, so cancelling leaves the list as it was.
                    item = new AttrPartitionRecord(_parentAttrs);
                    _parentAttrs.AttrPartition.PartitionsList.Add(item);
                    PartitionAddEditForm frm = new PartitionAddEditForm();
                    frm.ShowForm(item);

                    if (frm.DialogResult != System.Windows.Forms.DialogResult.OK)
                    {
                        _parentAttrs.AttrPartition.PartitionsList.Remove(item);
                    }
                    else
                    {
                        readyForAddition = true;
                    }

                    partitionsGrid.DataSource = null;
                    partitionsGrid.DataSource = _parentAttrs.AttrPartition.PartitionsList;
                }
                InitGrid();
                setEnableDisableBtns();
                setVisibleGridColumns();

                // Runs after the rebind so the handle maps to the new data. Example: adding to a
                // list of 3 focuses index 3, the new last row.
                if (readyForAddition)
                {
                    focusedRowIndex = _parentAttrs.AttrPartition.PartitionsList.Count - 1;
                }
            }
            catch (Exception ex)
            {
                Quest.Toad.Notification.NotificationManager.Exception(this, ex, false);
            }
        }

        /// <summary>
        /// Delete method.
        /// </summary>
        private void deleteMethod()
        {
            try
            {
                int deleteposition = -1;

                // Deletes the focused row by its data source index; nothing happens when no row is
                // focused or the index is outside the list.
                deleteposition = focusedRowIndex;

                if (deleteposition >= 0 && deleteposition < _parentAttrs.AttrPartition.PartitionsList.Count)
                {
                    _parentAttrs.AttrPartition.PartitionsList.RemoveAt(deleteposition);
                    partitionsGrid.DataSource = null;
                    partitionsGrid.DataSource = _parentAttrs.AttrPartition.PartitionsList;
                    InitGrid();
                    setEnableDisableBtns();
                    setVisibleGridColumns();
                }
            }
            catch (Exception ex)
            {
                Quest.Toad.Notification.NotificationManager.Exception(this, ex, false);
            }
        }

        /// <summary>
        /// Edit method.
        /// </summary>
        private void editMethod()
        {
            try
            {
                int changeindex = focusedRowIndex;

                if (changeindex >= 0)
                {
                    // The dialog edits a copy, so cancelling leaves the original record untouched.
                    // On OK the copy replaces the record at the same index.
                    AttrPartitionRecord recOrigin = _parentAttrs.AttrPartition.PartitionsList[changeindex] as AttrPartitionRecord;

                    if (recOrigin != null)
                    {
                        AttrPartitionRecord rec = recOrigin.Copy();

                        PartitionAddEditForm frm = new PartitionAddEditForm();
                        frm.ShowForm(rec);
                        if (frm.DialogResult == System.Windows.Forms.DialogResult.OK)
                        {
                            _parentAttrs.AttrPartition.PartitionsList[changeindex] = rec;
                            partitionsGrid.DataSource = null;
                            partitionsGrid.DataSource = _parentAttrs.AttrPartition.PartitionsList;
                            InitGrid();
                            setEnableDisableBtns();
                            setVisibleGridColumns();
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Quest.Toad.Notification.NotificationManager.Exception(this, ex, false);
            }
        }

        /// <summary>
        /// Auto add method.
        /// </summary>
        private void autoAddMethod()
        {
            try
            {
                string capt = Quest.Toad.Util.Global.GetString("Auto-Create Partition Names");

                // The dialog receives a caption, the parent's tablespaces, the parent object name
                // and the string "_".
                SubpartitionPatternInput frm = SubpartitionPatternInput.ShowDialogCustom(capt,
                    _parentAttrs.ArrTablespaces,
                    _parentAttrs.ParentObjectName,
                    "_");

                // Only Cancel aborts. Any other dialog result discards every existing record and
                // rebuilds the list from the dialog's records in their order.
                if (frm.DialogResult == System.Windows.Forms.DialogResult.Cancel)
                {
                    return;
                }

                this._parentAttrs.AttrPartition.PartitionsList.Clear();

                IList<AutoAddRecord> records = frm.Records;

                foreach (AutoAddRecord record in records)
                {
                    AttrPartitionRecord item = new AttrPartitionRecord(_parentAttrs);
                    item.PartitionName = record.Name;
                    item.TablespaceName = record.TablespaceName;
                    _parentAttrs.AttrPartition.PartitionsList.Add(item);
                }

                partitionsGrid.DataSource = null;
                partitionsGrid.DataSource = _parentAttrs.AttrPartition.PartitionsList;
                InitGrid();
                setEnableDisableBtns();
                setVisibleGridColumns();
            }
            catch (Exception ex)
            {
                Quest.Toad.Notification.NotificationManager.Exception(this, ex, false);
            }
        }

        /// <summary>
        /// Any operations with tablespaces.
        /// </summary>
        private void tablespaceOperMethod()
        {
            try
            {
                // The chosen action is applied to PartitionsList. The grid is rebound and
                // refreshed after the switch whatever was chosen, including a choice no case
                // handles.
                Enums.EnumTablespaceActionsChoice choice = TablespaceActionsChoice.DoSelectAction();

                AttrPartition _statsRef = this._parentAttrs.AttrPartition;

                switch (choice)
                {
                    case Enums.EnumTablespaceActionsChoice.ClearTablespaceNames:
                        for (int i = 0; i < _statsRef.PartitionsList.Count; i++)
                        {
                            AttrPartitionRecord partRef = _statsRef.PartitionsList[i] as AttrPartitionRecord;
                            if (partRef != null)
                            {
                                partRef.TablespaceName = string.Empty;
                            }
                        }
                        break;
                    // The source tablespace comes from the first selected row, or from the focused
                    // row if there is no selection or it cannot be mapped. That tablespace is then
                    // copied into every record whose tablespace is empty; if the source's own
                    // tablespace is empty, nothing changes.
                    case Enums.EnumTablespaceActionsChoice.FillBlankTablespacesWithSelected:
                        int selectedIndex = -1;

                        if (gridViewPartitions.SelectedRowsCount > 0)
                        {
                            selectedIndex = GetDataSourceRowIndexFromSelectedRows(0);

                            if (selectedIndex < 0)
                            {
                                selectedIndex = focusedRowIndex;
                            }
                        }
                        else
                        {
                            selectedIndex = focusedRowIndex;
                        }

                        if (selectedIndex >= 0)
                        {
                            AttrPartitionRecord partRef = _statsRef.PartitionsList[selectedIndex] as AttrPartitionRecord;
                            if (partRef != null)
                            {
                                string newTabspName = partRef.TablespaceName;
                                for (int i = 0; i < _statsRef.PartitionsList.Count; i++)
                                {
                                    partRef = _statsRef.PartitionsList[i] as AttrPartitionRecord;
                                    if (partRef != null && string.IsNullOrEmpty(partRef.TablespaceName))
                                    {
                                        partRef.TablespaceName = newTabspName;
                                    }
                                }
                            }
                        }
                        break;
                    // Asks for a tablespace modally and, only on OK, writes it into each selected
                    // row that maps to a data source index of 0 or more.
                    case Enums.EnumTablespaceActionsChoice.AssignTablespaceToSelectedSubpartitions:
                        Quest.Toad.Oracle.Doe.Common.Editors.TableSpaceEditor editor = new Quest.Toad.Oracle.Doe.Common.Editors.TableSpaceEditor();
                        string newTablespaceName = editor.EditValueModal(_statsRef.ParentAttributes.Trl);

                        if (editor.DialogResult == System.Windows.Forms.DialogResult.OK)
                        {
                            int changeSelInd = -1;

                            if (gridViewPartitions.SelectedRowsCount > 0)
                            {
                                int[] selectedHandles = gridViewPartitions.GetSelectedRows();

                                for (int i = 0; i < selectedHandles.Length; i++)
                                {
                                    changeSelInd = GetDataSourceRowIndexFromSelectedRows(i);

                                    if (changeSelInd >= 0)
                                    {
                                        AttrPartitionRecord partRef = _statsRef.PartitionsList[changeSelInd] as AttrPartitionRecord;
                                        partRef.TablespaceName = newTablespaceName;
                                    }
                                }
                            }
                        }
                        break;
                    // Asks for a tablespace modally and, only on OK, writes it into every record
                    // in the list.
                    case Enums.EnumTablespaceActionsChoice.AssignTablespaceToAllSubpartitions:
                        Quest.Toad.Oracle.Doe.Common.Editors.TableSpaceEditor editor1 = new Quest.Toad.Oracle.Doe.Common.Editors.TableSpaceEditor();
                        string newTablespaceName1 = editor1.EditValueModal(_statsRef.ParentAttributes.Trl);

                        if (editor1.DialogResult == System.Windows.Forms.DialogResult.OK)
                        {
                            for (int i = 0; i < _statsRef.PartitionsList.Count; i++)
                            {
                                AttrPartitionRecord partRef = _statsRef.PartitionsList[i] as AttrPartitionRecord;
                                
                                if (partRef != null)
                                {
                                    partRef.TablespaceName = newTablespaceName1;
                                }
                            }
                        }
                        break;
                }

                partitionsGrid.DataSource = null;
                partitionsGrid.DataSource = _statsRef.PartitionsList;
                InitGrid();
                setEnableDisableBtns();
                setVisibleGridColumns();
            }
            catch (Exception ex)
            {
                Quest.Toad.Notification.NotificationManager.Exception(this, ex, false);
            }
        }

        /// <summary>
        /// The argument is a position within the GetSelectedRows array, not a row handle; the
        /// handle stored there is converted to a data source index. A position past the array's end
        /// throws, so callers check SelectedRowsCount first.
        /// </summary>
        private int GetDataSourceRowIndexFromSelectedRows(int rowHandle)
        {
            int index = -1;

            index = gridViewPartitions.GetDataSourceRowIndex(gridViewPartitions.GetSelectedRows()[rowHandle]);

            return index;
        }
        #endregion

        #region Designer Code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container along with the control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PartitionsControl));
            this.panel1 = new System.Windows.Forms.Panel();
            this.partitionAttrGrid = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panelbuttonHash = new System.Windows.Forms.Panel();
            this.buttonAdd = new DevExpress.XtraEditors.SimpleButton();
            this.buttonTablespaces = new DevExpress.XtraEditors.SimpleButton();
            this.buttonDelete = new DevExpress.XtraEditors.SimpleButton();
            this.buttonAutoAdd = new DevExpress.XtraEditors.SimpleButton();
            this.panelbuttonRange = new System.Windows.Forms.Panel();
            this.buttonAdd2 = new DevExpress.XtraEditors.SimpleButton();
            this.buttonEdit = new DevExpress.XtraEditors.SimpleButton();
            this.buttonDelete2 = new DevExpress.XtraEditors.SimpleButton();
            this.label1 = new System.Windows.Forms.Label();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.partitionsGrid = new Quest.Toad.Grid.ToadGridControl();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panelbuttonHash.SuspendLayout();
            this.panelbuttonRange.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.partitionAttrGrid);
            resources.ApplyResources(this.panel1, "panel1");
            this.helpTopicProvider.SetHelpFile(this.panel1, resources.GetString("panel1.HelpFile"));
            this.helpTopicProvider.SetHelpTopic(this.panel1, resources.GetString("panel1.HelpTopic"));
            this.panel1.Name = "panel1";
            // 
            // partitionAttrGrid
            // 
            resources.ApplyResources(this.partitionAttrGrid, "partitionAttrGrid");
            this.helpTopicProvider.SetHelpFile(this.partitionAttrGrid, resources.GetString("partitionAttrGrid.HelpFile"));
            this.helpTopicProvider.SetHelpTopic(this.partitionAttrGrid, resources.GetString("partitionAttrGrid.HelpTopic"));
            this.partitionAttrGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.partitionAttrGrid.Name = "partitionAttrGrid";
            this.partitionAttrGrid.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.partitionAttrGrid.ToolbarVisible = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.partitionsGrid);
            this.panel2.Controls.Add(this.panelbuttonHash);
            this.panel2.Controls.Add(this.panelbuttonRange);
            this.panel2.Controls.Add(this.label1);
            resources.ApplyResources(this.panel2, "panel2");
            this.helpTopicProvider.SetHelpFile(this.panel2, resources.GetString("panel2.HelpFile"));
            this.helpTopicProvider.SetHelpTopic(this.panel2, resources.GetString("panel2.HelpTopic"));
            this.panel2.Name = "panel2";
            // 
            // panelbuttonHash
            // 
            resources.ApplyResources(this.panelbuttonHash, "panelbuttonHash");
            this.panelbuttonHash.Controls.Add(this.buttonAdd);
            this.panelbuttonHash.Controls.Add(this.buttonTablespaces);
            this.panelbuttonHash.Controls.Add(this.buttonDelete);
            this.panelbuttonHash.Controls.Add(this.buttonAutoAdd);
            this.helpTopicProvider.SetHelpFile(this.panelbuttonHash, resources.GetString("panelbuttonHash.HelpFile"));
            this.helpTopicProvider.SetHelpTopic(this.panelbuttonHash, resources.GetString("panelbuttonHash.HelpTopic"));
            this.panelbuttonHash.Name = "panelbuttonHash";
            // 
            // buttonAdd
            // 
            resources.ApplyResources(this.buttonAdd, "buttonAdd");
            this.helpTopicProvider.SetHelpFile(this.buttonAdd, resources.GetString("buttonAdd.HelpFile"));
            this.helpTopicProvider.SetHelpTopic(this.buttonAdd, resources.GetString("buttonAdd.HelpTopic"));
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonTablespaces
            // 
            resources.ApplyResources(this.buttonTablespaces, "buttonTablespaces");
            this.helpTopicProvider.SetHelpFile(this.buttonTablespaces, resources.GetString("buttonTablespaces.HelpFile"));
            this.helpTopicProvider.SetHelpTopic(this.buttonTablespaces, resources.GetString("buttonTablespaces.HelpTopic"));
            this.buttonTablespaces.Name = "buttonTablespaces";
            this.buttonTablespaces.Click += new System.EventHandler(this.buttonTablespaces_Click);
            // 
            // buttonDelete
            // 
            resources.ApplyResources(this.buttonDelete, "buttonDelete");
            this.helpTopicProvider.SetHelpFile(this.buttonDelete, resources.GetString("buttonDelete.HelpFile"));
            this.helpTopicProvider.SetHelpTopic(this.buttonDelete, resources.GetString("buttonDelete.HelpTopic"));
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonAutoAdd
            // 
            resources.ApplyResources(this.buttonAutoAdd, "buttonAutoAdd");
            this.helpTopicProvider.SetHelpFile(this.buttonAutoAdd, resources.GetString("buttonAutoAdd.HelpFile"));
            this.helpTopicProvider.SetHelpTopic(this.buttonAutoAdd, resources.GetString("buttonAutoAdd.HelpTopic"));
            this.buttonAutoAdd.Name = "buttonAutoAdd";
            this.buttonAutoAdd.Click += new System.EventHandler(this.buttonAutoAdd_Click);
            // 
            // panelbuttonRange
            // 
            resources.ApplyResources(this.panelbuttonRange, "panelbuttonRange");
            this.panelbuttonRange.Controls.Add(this.buttonAdd2);
            this.panelbuttonRange.Controls.Add(this.buttonEdit);
            this.panelbuttonRange.Controls.Add(this.buttonDelete2);
            this.helpTopicProvider.SetHelpFile(this.panelbuttonRange, resources.GetString("panelbuttonRange.HelpFile"));
            this.helpTopicProvider.SetHelpTopic(this.panelbuttonRange, resources.GetString("panelbuttonRange.HelpTopic"));
            this.panelbuttonRange.Name = "panelbuttonRange";
            // 
            // buttonAdd2
            // 
            resources.ApplyResources(this.buttonAdd2, "buttonAdd2");
            this.helpTopicProvider.SetHelpFile(this.buttonAdd2, resources.GetString("buttonAdd2.HelpFile"));
            this.helpTopicProvider.SetHelpTopic(this.buttonAdd2, resources.GetString("buttonAdd2.HelpTopic"));
            this.buttonAdd2.Name = "buttonAdd2";
            this.buttonAdd2.Click += new System.EventHandler(this.buttonAdd2_Click);
            // 
            // buttonEdit
            // 
            resources.ApplyResources(this.buttonEdit, "buttonEdit");
            this.helpTopicProvider.SetHelpFile(this.buttonEdit, resources.GetString("buttonEdit.HelpFile"));
            this.helpTopicProvider.SetHelpTopic(this.buttonEdit, resources.GetString("buttonEdit.HelpTopic"));
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
            // 
            // buttonDelete2
            // 
            resources.ApplyResources(this.buttonDelete2, "buttonDelete2");
            this.helpTopicProvider.SetHelpFile(this.buttonDelete2, resources.GetString("buttonDelete2.HelpFile"));
            this.helpTopicProvider.SetHelpTopic(this.buttonDelete2, resources.GetString("buttonDelete2.HelpTopic"));
            this.buttonDelete2.Name = "buttonDelete2";
            this.buttonDelete2.Click += new System.EventHandler(this.buttonDelete2_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.helpTopicProvider.SetHelpFile(this.label1, resources.GetString("label1.HelpFile"));
            this.helpTopicProvider.SetHelpTopic(this.label1, resources.GetString("label1.HelpTopic"));
            this.label1.Name = "label1";
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.SystemColors.ControlDark;
            resources.ApplyResources(this.splitter1, "splitter1");
            this.helpTopicProvider.SetHelpFile(this.splitter1, resources.GetString("splitter1.HelpFile"));
            this.helpTopicProvider.SetHelpTopic(this.splitter1, resources.GetString("splitter1.HelpTopic"));
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            // 
            // partitionsGrid
            // 
            this.partitionsGrid.AllowCardView = true;
            this.partitionsGrid.AllowFilter = Quest.Toad.Grid.SettingOverride.Disable;
            this.partitionsGrid.AllowFooter = Quest.Toad.Grid.SettingOverride.Disable;
            this.partitionsGrid.AllowGridView = true;
            this.partitionsGrid.AllowGroup = Quest.Toad.Grid.SettingOverride.Disable;
            this.partitionsGrid.AllowOpenInReportDesigner = true;
            this.partitionsGrid.AllowOpenInTableBrowser = true;
            this.partitionsGrid.AllowSaveToXSD = true;
            this.partitionsGrid.AllowSort = Quest.Toad.Grid.SettingOverride.Disable;
            resources.ApplyResources(this.partitionsGrid, "partitionsGrid");
            this.partitionsGrid.AutoBestFit = Quest.Toad.Grid.SettingOverride.Disable;
            this.partitionsGrid.AutoPopulateColumns = true;
            this.partitionsGrid.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.partitionsGrid.ColumnAutoWidth = true;
            this.partitionsGrid.Connection = null;
            this.partitionsGrid.DataSource = null;
            this.partitionsGrid.Editable = true;
            this.partitionsGrid.ForceReadAll = false;
            this.helpTopicProvider.SetHelpFile(this.partitionsGrid, resources.GetString("partitionsGrid.HelpFile"));
            this.helpTopicProvider.SetHelpTopic(this.partitionsGrid, resources.GetString("partitionsGrid.HelpTopic"));
            this.partitionsGrid.Name = "partitionsGrid";
            this.partitionsGrid.ShowContextMenu = false;
            this.partitionsGrid.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.Disable;
            this.partitionsGrid.ShowNavigatorPanelEditButtons = true;
            this.partitionsGrid.UseEmbeddedNavigator = true;
            // 
            // PartitionsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.helpTopicProvider.SetHelpFile(this, resources.GetString("$this.HelpFile"));
            this.helpTopicProvider.SetHelpTopic(this, resources.GetString("$this.HelpTopic"));
            this.Name = "PartitionsControl";
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panelbuttonHash.ResumeLayout(false);
            this.panelbuttonRange.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
