/*
 * Edits the subpartitions of one partition record: a property grid shows the subpartition
 * settings, and a DevExpress grid lists the subpartition rows. ActivateControl must run first. It
 * sets the activation flag, builds a three-column template view, binds the record's list and
 * subscribes to property changes. Every later edit follows the same steps: it changes the record's
 * subpartition list, clears and resets the grid's DataSource, copies the template layout back into
 * the grid's main view, and reapplies column visibility. That visibility depends on the
 * subpartition type and the naming mode.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Toad.Oracle.Doe.Partitions.Enums;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using Quest.Toad.Oracle.Doe.Common.Editors;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Doe.Partitions
{
    public sealed partial class PartitionSubpartitionAddEditControl : Controls.BaseUserControl
    {
        /// <summary>
        /// The record under edit; it stays null until ActivateControl assigns it.
        /// </summary>
        private AttrPartitionRecord _partitionRecord;
        /// <summary>
        /// Template view built in CustomInit; InitGrid copies its column setup into the grid's main
        /// view after each rebind.
        /// </summary>
        GridView _baseView;
        /// <summary>
        /// Holds the subpartition Quantity as it was at activation.
        /// </summary>
        int _quantityPrevious;
        /// <summary>
        /// Combo editor for the TablespaceName column; ActivateControl fills it with the parent's
        /// tablespace names.
        /// </summary>
        private RepositoryItemComboBox tableSpaceListEditor;
        /// <summary>
        /// Guard flag set only by ActivateControl; CustomInit, the button handlers and
        /// setVisibleGridColumns return early while it is false, because _partitionRecord is still
        /// null then.
        /// </summary>
        private bool _ativated = false;

        public PartitionSubpartitionAddEditControl()
        {
            InitializeComponent();
        }

        public void ActivateControl(AttrPartitionRecord partitionRecord)
        {
            // Must be set before CustomInit, which otherwise returns at once and leaves _baseView
            // and tableSpaceListEditor unset for the lines below.
            _ativated = true;
            CustomInit();

            _partitionRecord = partitionRecord;
            _quantityPrevious = _partitionRecord.PartitionSubPart.Quantity;
            subPartitionsGrid.DataSource = _partitionRecord.PartitionSubPart.SubPartitionsList;
            partitionAttrGrid.SelectedObject = _partitionRecord.PartitionSubPart;
            tableSpaceListEditor.Items.AddRange(_partitionRecord.ParentAttributes.ArrTablespaces.ToArray());
            // Subscribed only after SelectedObject is set, so populating the property grid does
            // not trigger a rebind.
            partitionAttrGrid.PropertyValueChanged += partitionPropertyValueChanged;

            // InitGrid runs after the DataSource is bound, so the template columns are applied to
            // the view that now holds the data.
            InitGrid();
            setEnableDisableBtns();
            setVisibleGridColumns();
        }

        /// <summary>
        /// A Quantity change clears and rebinds the list so the grid rereads its rows; any other
        /// change still reapplies the layout, since type and naming mode decide which columns show.
        /// </summary>
        private void partitionPropertyValueChanged(Object s, PropertyValueChangedEventArgs e)
        {
            // Matches on the label shown in the property grid, not on a property name.
            if (e.ChangedItem.Label == "Quantity")
            {
                subPartitionsGrid.DataSource = null;
                subPartitionsGrid.DataSource = _partitionRecord.PartitionSubPart.SubPartitionsList;
            }

            InitGrid();
            setEnableDisableBtns();
            setVisibleGridColumns();
        }

        public GridView gridViewSubPartitions
        {
            get { return (GridView)this.subPartitionsGrid.GridControl.MainView; }
        }

        /// <summary>
        /// Maps the focused row handle to a list index and returns -1 when the handle is negative;
        /// if the mapping fails, the raw handle is used. The setter ignores indices outside
        /// 0..Count-1.
        /// </summary>
        private int focusedRowIndex
        {
            get
            {
                int focusedRowIndex = -1;

                if (gridViewSubPartitions.FocusedRowHandle >= 0)
                {
                    focusedRowIndex = gridViewSubPartitions.GetDataSourceRowIndex(gridViewSubPartitions.FocusedRowHandle);
                    if (focusedRowIndex < 0) { focusedRowIndex = gridViewSubPartitions.FocusedRowHandle; }
                }
                return focusedRowIndex;
            }
            set
            {                
                if (value >= 0 && value < _partitionRecord.PartitionSubPart.SubPartitionsList.Count)
                {
                    gridViewSubPartitions.FocusedRowHandle = gridViewSubPartitions.GetRowHandle(value);
                }
            }

        }

        /// <summary>
        /// Builds a fresh template view holding SubpartitionName, TablespaceName (with the combo
        /// editor) and ValueList at visible indices 0, 1 and 2, then sets the menu, view and
        /// navigation options on the live main view.
        /// </summary>
        void CustomInit()
        {
            if (!_ativated) return;

            //init some table properties
            this.subPartitionsGrid.AllowGroup = Grid.SettingOverride.Disable;

            //for this part of UI Create Tables Doe we need a new table view
            _baseView = new GridView();

            //for column TablespaceName we add the editor tablespace list
            tableSpaceListEditor = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();

            //init fields
            _baseView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            new DevExpress.XtraGrid.Columns.GridColumn(),
            new DevExpress.XtraGrid.Columns.GridColumn(),
            new DevExpress.XtraGrid.Columns.GridColumn()});
            GridColumn gridColumnSubportitionName = _baseView.Columns[0];
            // These FieldName strings are the keys setVisibleGridColumns uses to look up columns,
            // so renaming one here needs the same change there.
            gridColumnSubportitionName.FieldName = "SubpartitionName";
            gridColumnSubportitionName.Caption = Global.GetString("Subpartition Name");
            gridColumnSubportitionName.VisibleIndex = 0;

            GridColumn gridColumnTablespace = _baseView.Columns[1];
            gridColumnTablespace.FieldName = "TablespaceName";
            gridColumnTablespace.Caption = Global.GetString("Tablespace Name");
            gridColumnTablespace.ColumnEdit = tableSpaceListEditor;
            gridColumnTablespace.VisibleIndex = 1;
            GridColumn gridValueList = _baseView.Columns[2];
            gridValueList.FieldName = "ValueList";
            gridValueList.Caption = Global.GetString("Value List");
            gridValueList.VisibleIndex = 2;

            //init options
            this.gridViewSubPartitions.OptionsMenu.EnableColumnMenu = false;
            this.gridViewSubPartitions.OptionsMenu.EnableFooterMenu = false;
            this.gridViewSubPartitions.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridViewSubPartitions.OptionsView.ShowGroupPanel = false;
            this.gridViewSubPartitions.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.True;
            this.gridViewSubPartitions.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.True;
            this.gridViewSubPartitions.OptionsCustomization.AllowFilter = false;
            this.gridViewSubPartitions.OptionsBehavior.Editable = true;
            this.gridViewSubPartitions.OptionsNavigation.UseTabKey = true;
            this.gridViewSubPartitions.OptionsView.ShowFooter = false;
            this.gridViewSubPartitions.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewSubPartitions.FocusRectStyle = DrawFocusRectStyle.None;

        }

        /// <summary>
        /// SetUp synchronization copies the template view's layout onto the grid's main view;
        /// callers run it after each rebind and before setVisibleGridColumns reorders the columns.
        /// </summary>
        void InitGrid()
        {
            this.gridViewSubPartitions.Synchronize(_baseView, DevExpress.XtraGrid.Views.Base.SynchronizationMode.SetUp);
        }

        private void buttonAutoAdd_Click(object sender, EventArgs e)
        {
            // The dialog receives the parent's tablespaces, the partition name and the suffix
            // "_SP"; Cancel leaves the list untouched.
            SubpartitionPatternInput sb = SubpartitionPatternInput.ShowDialogCustom(_partitionRecord.ParentAttributes.ArrTablespaces, _partitionRecord.PartitionName, "_SP");
            if (sb.DialogResult == DialogResult.Cancel) return;

            // Auto-add replaces the existing subpartitions rather than appending to them.
            _partitionRecord.PartitionSubPart.ClearAll();

            var listPattern = sb.Records;
            foreach (var row in listPattern)
            {
                AttrPartitionSubPartRecord record = new AttrPartitionSubPartRecord(_partitionRecord);
                record.SubpartitionName = row.Name;
                record.TablespaceName = row.TablespaceName;

                _partitionRecord.PartitionSubPart.AddRecord(record);
            }
            // Clearing DataSource before assigning the same list again makes the grid rebind to it
            // from scratch.
            subPartitionsGrid.DataSource = null;
            subPartitionsGrid.DataSource = _partitionRecord.PartitionSubPart.SubPartitionsList;
            InitGrid();
            setEnableDisableBtns();
            setVisibleGridColumns();
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            if (!_ativated) return;
            // Appends a blank record tied to this partition record.
            AttrPartitionSubPartRecord record = new AttrPartitionSubPartRecord(_partitionRecord);
            _partitionRecord.PartitionSubPart.AddRecord(record);

            subPartitionsGrid.DataSource = null;
            subPartitionsGrid.DataSource = _partitionRecord.PartitionSubPart.SubPartitionsList;
            InitGrid();
            setEnableDisableBtns();
            setVisibleGridColumns();
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            if (!_ativated) return;
            int rowIndex = -1;

            // Only the focused row is deleted, even when several rows are selected.
            if (gridViewSubPartitions.SelectedRowsCount > 0)
            {
                rowIndex = focusedRowIndex;

                // The bound is Quantity, not the list Count. Example: with 3 rows, focused index 2
                // passes (2 < 3) and is deleted; -1 deletes nothing.
                if (rowIndex >= 0 && rowIndex < _partitionRecord.PartitionSubPart.Quantity)
                {
                    _partitionRecord.PartitionSubPart.DeleteRecord(rowIndex);

                    subPartitionsGrid.DataSource = null;
                    subPartitionsGrid.DataSource = _partitionRecord.PartitionSubPart.SubPartitionsList;
                    InitGrid();
                    setEnableDisableBtns();
                    setVisibleGridColumns();
                }
            }
        }

        private void buttonTablespaces_Click(object sender, EventArgs e)
        {
            if (!_ativated) return;

            // The rebind at the end runs whatever action comes back, including one the switch does
            // not handle.
            EnumTablespaceActionsChoice action = TablespaceActionsChoice.DoSelectAction();
            int rowIndex;
            switch (action)
            {
                case EnumTablespaceActionsChoice.ClearTablespaceNames:
                    for (int i = 0; i < _partitionRecord.PartitionSubPart.SubPartitionsList.Count; i++)
                    {
                        AttrPartitionSubPartRecord rec = _partitionRecord.PartitionSubPart.SubPartitionsList[i] as AttrPartitionSubPartRecord;
                        // Cleared names become "", which the fill-blank action treats as blank
                        // through IsNullOrEmpty.
                        if (rec != null) rec.TablespaceName = "";
                    }

                    break;

                // The source row is the first selected row, or the focused row when that fails.
                // Example: A="USERS" selected, B="", C=null; B and C both become "USERS". A blank
                // source name leaves blank rows blank.
                case EnumTablespaceActionsChoice.FillBlankTablespacesWithSelected:
                    //try to get selected
                    rowIndex = -1;
                    if (gridViewSubPartitions.SelectedRowsCount > 0)
                    {
                        rowIndex = GetDataSourceRowIndexFromSelectedRows(0);
                        if (rowIndex < 0)
                        {
                            rowIndex = focusedRowIndex;
                        }
                    }
                    else
                    {
                        rowIndex = focusedRowIndex;
                    }

                    if (rowIndex >= 0)
                    {
                        // rowIndex indexes the list directly, so it must be a list index, not a
                        // row handle.
                        AttrPartitionSubPartRecord rec = _partitionRecord.PartitionSubPart.SubPartitionsList[rowIndex] as AttrPartitionSubPartRecord;
                        if (rec != null)
                        {
                            string tbsName = rec.TablespaceName;
                            //for any blanc records assign this row tbsname
                            for (int i = 0; i < _partitionRecord.PartitionSubPart.SubPartitionsList.Count; i++)
                            {
                                rec = _partitionRecord.PartitionSubPart.SubPartitionsList[i] as AttrPartitionSubPartRecord;
                                if (rec != null && String.IsNullOrEmpty(rec.TablespaceName))
                                {
                                    rec.TablespaceName = tbsName;
                                }
                            }
                        }
                    }

                    break;

                // A modal tablespace editor opens with the parent's Trl; only an OK result assigns
                // the name, to every selected row that maps to a non-negative list index.
                case EnumTablespaceActionsChoice.AssignTablespaceToSelectedSubpartitions:
                    TableSpaceEditor tbsEditor = new TableSpaceEditor();
                    String tableSpaceName = tbsEditor.EditValueModal(_partitionRecord.ParentAttributes.Trl);
                    if (tbsEditor.DialogResult == DialogResult.OK)
                    {
                        rowIndex = -1;
                        if (gridViewSubPartitions.SelectedRowsCount > 0)
                        {
                            int[] rows = gridViewSubPartitions.GetSelectedRows();
                            for (int i = 0; i < rows.Length; i++)
                            {
                                rowIndex = GetDataSourceRowIndexFromSelectedRows(i);
                                if (rowIndex >= 0)
                                {
                                    AttrPartitionSubPartRecord rec = _partitionRecord.PartitionSubPart.SubPartitionsList[rowIndex] as AttrPartitionSubPartRecord;
                                    rec.TablespaceName = tableSpaceName;
                                }
                            }
                        }
                    }

                    break;

                // Same editor, but on OK the chosen name goes to every record in the list.
                case EnumTablespaceActionsChoice.AssignTablespaceToAllSubpartitions:
                    TableSpaceEditor tbsEditor2 = new TableSpaceEditor();
                    String tableSpaceName2 = tbsEditor2.EditValueModal(_partitionRecord.ParentAttributes.Trl);
                    if (tbsEditor2.DialogResult == DialogResult.OK)
                    {
                        for (int i = 0; i < _partitionRecord.PartitionSubPart.SubPartitionsList.Count; i++)
                        {
                            AttrPartitionSubPartRecord rec = _partitionRecord.PartitionSubPart.SubPartitionsList[i] as AttrPartitionSubPartRecord;
                            if (rec != null) rec.TablespaceName = tableSpaceName2;
                        }
                    }

                    break;

                default:
                    break;
            }

            subPartitionsGrid.DataSource = null;
            subPartitionsGrid.DataSource = _partitionRecord.PartitionSubPart.SubPartitionsList;
            InitGrid();
            setEnableDisableBtns();
            setVisibleGridColumns();
        }

        private void setEnableDisableBtns()
        {
        }

        /// <summary>
        /// The parameter is a position in the array of selected rows, not a handle; it maps the
        /// n-th selected handle to a list index. Callers check SelectedRowsCount or loop within the
        /// selection length before calling.
        /// </summary>
        private int GetDataSourceRowIndexFromSelectedRows(int rowHandle)
        {
            int rowIndex = -1;
            rowIndex = gridViewSubPartitions.GetDataSourceRowIndex(gridViewSubPartitions.GetSelectedRows()[rowHandle]);
            return rowIndex;
        }

        /// <summary>
        /// VisibleIndex -1 hides a column. Hash hides ValueList; when hash subpartitions are also
        /// system-named, it hides SubpartitionName and puts TablespaceName first. Other types show
        /// TablespaceName and then ValueList after SubpartitionName.
        /// </summary>
        private void setVisibleGridColumns()
        {
            // The grid's Load event can call this before activation, while _partitionRecord is
            // still null.
            if (!_ativated) return;

            if (_partitionRecord.PartitionSubPart.SubPartitionsType == EnumSubPartitionType.Hash)
            {
                gridViewSubPartitions.Columns["ValueList"].VisibleIndex = -1;
                if (_partitionRecord.PartitionSubPart.NameGenerationMode == EnumPartitionNameGenerationMode.SystemNamed)
                {
                    gridViewSubPartitions.Columns["SubpartitionName"].VisibleIndex = -1;
                    gridViewSubPartitions.Columns["TablespaceName"].VisibleIndex = 0;
                }
                else
                {
                    gridViewSubPartitions.Columns["TablespaceName"].VisibleIndex = 2;
                }
            }
            else
            {
                gridViewSubPartitions.Columns["TablespaceName"].VisibleIndex = 2;
                gridViewSubPartitions.Columns["ValueList"].VisibleIndex = 3;
            }
        }

        /// <summary>
        /// Wired to the grid's Load event in the designer file; it reapplies the template layout
        /// and column visibility.
        /// </summary>
        private void subPartitionsGrid_Load(object sender, EventArgs e)
        {
            this.InitGrid();
            this.setVisibleGridColumns();
        }
    }
}
