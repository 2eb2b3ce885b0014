/*
 * Lets the user sort the distinct values of one string column into named rollups, with a "rollup"
 * being a group of values that share one group name. The values show in a grid beside a Rollup
 * combo column, and the rollups show in a tree under a single root node. Every change goes to the
 * working list finalGroupList first; the grid and tree are then rebuilt from it, usually through
 * the ClearGroupValues then RefreshGroupValues pair. The Load handler copies the groups in from
 * GroupFactColumn, and only the OK button writes finalGroupList back to GroupFactColumn and asks
 * IMDDB to create the grouped column. Optional "Other" handling puts every value that is in no
 * group into an "Other" rollup, and a find panel filters the grid rows with a DataView row filter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTreeList.Nodes;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using Quest.Toad.Exceptions;
using Quest.Toad.Processing;
using Quest.Analytics.StringResources;
using Font = System.Drawing.Font;
using ImageList = System.Windows.Forms.ImageList;
using TreeNode = System.Windows.Forms.TreeNode;

namespace Quest.Toad.DimensionalBrowser
{
    public partial class ValueGroupManagerString : XtraForm, IValueGroupManager
    {
        #region Fields
        /// <summary>
        /// Working list of rollups edited by the form. Each column value is looked up in it by its
        /// string form, and the first group whose ColumnValues contains the value counts as that
        /// value's group.
        /// </summary>
        public List<StringGroup> finalGroupList = new List<StringGroup>();
        /// <summary>
        /// When true, values in no group show as "Other" in the grid and "Other" is added to the
        /// Rollup combo. OK copies this flag to GroupFactColumn.
        /// </summary>
        public bool IsPlacedOtherGroup = false;
        /// <summary>
        /// Clone of the column passed to the constructor, with Aggregate set to None. Data is
        /// fetched for this column, and its FriendlyName names the value column in the grid.
        /// </summary>
        private readonly FactColumn SelectedColumn;
        /// <summary>
        /// True while the Load handler runs, so setting the "Other" checkbox from the saved state
        /// does not run its CheckedChanged refresh.
        /// </summary>
        private bool IsViewLoading;      
        /// <summary>
        /// Groups that were taken out of finalGroupList because they were emptied or ungrouped.
        /// </summary>
        private readonly List<StringGroup> RemovedGroupList = new List<StringGroup>();
        /// <summary>
        /// Table behind the grid. fillData swaps in the fetched data, and ShowOnlyUnGroupedValues
        /// may swap in a filtered copy, so other references to the old instance go stale.
        /// </summary>
        private DataTable m_DataTable = new DataTable("ValueGroup");
        /// <summary>
        /// Holds the rows matched by the find panel; the grid is bound to it until the next
        /// refresh.
        /// </summary>
        private DataTable temp_DataTable = new DataTable("FilterGroup");
        /// <summary>
        /// Drop-down editor for the Rollup column. Its items are rebuilt by
        /// UpdateGroupNamesForColumnValuesInGrid: an empty entry first, then the group names, then
        /// "Other" when IsPlacedOtherGroup is set.
        /// </summary>
        private RepositoryItemComboBox riCombo = new RepositoryItemComboBox();
        /// <summary>
        /// Row handle of the Rollup cell that was last left-clicked. riCombo_SelectedValueChanged
        /// reads the column value from this row.
        /// </summary>
        private int RowUpdated;
        /// <summary>
        /// Name of the grid column that shows each row's rollup. The constructor changes it if it
        /// would clash with the value column's name.
        /// </summary>
        private string GroupValueColumnName = "Rollup";
        /// <summary>
        /// Root of the rollup tree. Group nodes sit directly under it, and value nodes sit under
        /// their group node.
        /// </summary>
        private TreeNode ValueGroup_nodeRootFields = new TreeNode("Rollup");
        /// <summary>
        /// Base font; group and value nodes each get a new regular-style Font built from it.
        /// </summary>
        private Font G_NodeFont = new Font(FontFamily.GenericSansSerif, 8);
        #endregion

        #region Properties

        /// <summary>
        /// Supplies the column data to fillData and LoadOtherRootNodeFields, and receives
        /// CreateGroupFactColumn on OK. It must be set before the form loads.
        /// </summary>
        public IIMDBInterface IMDDB { get; set; }

        /// <summary>
        /// Grouped column being edited, or null when a new rollup column is being defined; in that
        /// case OK creates it.
        /// </summary>
        public ValueGroupFactColumn GroupFactColumn { get; set; }

        /// <summary>
        /// Used on OK to check whether the grouped column is still referenced before every rollup
        /// is dropped.
        /// </summary>
        public ToadDimensionalBrowser DimTree { get; set; }

        /// <summary>
        /// Supplies the data sheet GUID that tree drags carry in their payload. It must be set
        /// before a tree node is dragged.
        /// </summary>
        public Workbook CurrentWorkBook { get; set; }

        #endregion

        /// <summary>
        /// Sets up the grid, the combo editor and the tree root only. The data and the groups are
        /// loaded later, by the Load handler.
        /// </summary>
        public ValueGroupManagerString(FactColumn selectedFc)
        {
            InitializeComponent();

            // Gives the empty table a placeholder "row" column. ApplyColumnSettings hides that
            // column when it comes first.
            if (!m_DataTable.Columns.Contains("row"))
                m_DataTable.Columns.Add("row");

            grdControl.DataSource = m_DataTable;

            // The combo must be registered with the grid before it can serve as a column's
            // ColumnEdit.
            grdControl.RepositoryItems.Add(riCombo);
            riCombo.TextEditStyle = TextEditStyles.DisableTextEditor;

            riCombo.SelectedValueChanged += riCombo_SelectedValueChanged;

            ValueGroup_nodeRootFields.ImageIndex = 4;
            tvGroupFields.Nodes.Add(ValueGroup_nodeRootFields);

            // Clones the column so that clearing its Aggregate does not change the caller's
            // column.
            SelectedColumn = (FactColumn)selectedFc.Clone();
            SelectedColumn.Aggregate = AggregateType.None;

            // Renames the rollup column until it differs from the value column. For example, if
            // FriendlyName is "Rollup", the first pass makes "Rollup0", which no longer matches,
            // so the loop stops.
            int i = 0;
            while (GroupValueColumnName == SelectedColumn.FriendlyName)
            {
                GroupValueColumnName = SelectedColumn.FriendlyName + i.ToString();
                ++i;
            }
        }

        /// <summary>
        /// Records which row a Rollup edit applies to, then refreshes the Add Rollup button for the
        /// current cell selection.
        /// </summary>
        private void gridView1_RowCellClick(object sender, DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs e)
        {
            if (e.Button == MouseButtons.Left && e.Column.FieldName.Equals(GroupValueColumnName))
            {
                RowUpdated = e.RowHandle;
            }
            EnableDisableButtons();
            Focus();
        }

        /// <summary>
        /// Runs when the user picks a rollup in a grid cell. The row's value is taken out of its
        /// current group and added to the chosen one, and then everything is rebuilt.
        /// </summary>
        private void riCombo_SelectedValueChanged(object sender, EventArgs e)
        {
            var newGroupName = Convert.ToString((sender as ComboBoxEdit).EditValue);
            // Reads the row recorded by gridView1_RowCellClick, so a click on a Rollup cell must
            // come before this edit.
            var selectedColumnValue = Convert.ToString(gridView1.GetRowCellValue(RowUpdated, gridView1.Columns[SelectedColumn.FriendlyName]));

            //Removing column value, if it is part of any group other Rollup.
            StringGroup stringGroup = finalGroupList.FirstOrDefault(g => g.ColumnValues.Contains(selectedColumnValue));

            // Only the first group that holds the value is changed. A group left with no values is
            // moved to RemovedGroupList, the same way a drag or delete would.
            if (stringGroup != null)
            {
                stringGroup.ColumnValues.Remove(selectedColumnValue);
                if (stringGroup.ColumnValues.Count == 0)
                {
                    finalGroupList.Remove(stringGroup);
                    RemovedGroupList.Add(stringGroup);
                }
            }

            //Adding column value to the selected group.
            if (!string.IsNullOrEmpty(newGroupName) && newGroupName != "Other")
            {
                // The combo items come from finalGroupList's names plus "" and "Other", and those
                // two are excluded here, so the lookup is made against names taken from this list.
                var group = finalGroupList.First(g => g.GroupName == newGroupName);
                group.ColumnValues.Add(selectedColumnValue);
            }

            // Rebuilding drops the Rollup column and the tree and then fills both again from
            // finalGroupList.
            ClearGroupValues();
            RefreshGroupValues();
        }

        /// <summary>
        /// Replaces the operator list set in the designer with the ones that btnPanelFind_Click
        /// handles, adding starts with and ends with and leaving out the between operators.
        /// </summary>
        private void FillOperatorComboBox()
        {
            ArrayList operatorList = new ArrayList();

            operatorList.Add("=");
            operatorList.Add("!=");
            operatorList.Add("contains");
            operatorList.Add("does not contain");
            operatorList.Add("starts with");
            operatorList.Add("ends with");
            operatorList.Add("is null");
            operatorList.Add("is not null");
            operatorList.Add("IN");
            operatorList.Add("NOT IN");
            cmbOperator.Properties.Items.Clear();
            cmbOperator.Properties.Items.AddRange(operatorList);
        }

        #region fetch the list of groups
        /// <summary>
        /// Copies each saved group into finalGroupList through Clone, so edits act on the copies.
        /// GroupFactColumn's own list only changes in ApplyOnColumnGroupsList, and Cancel leaves it
        /// unchanged.
        /// </summary>
        public void LoadDatasetList()
        {
            if ((GroupFactColumn != null))
            {
                IsPlacedOtherGroup = GroupFactColumn.IsPlacedOtherGroup;
                List<StringGroup> colList = GroupFactColumn.ColumnStringGroupsList;
                foreach (StringGroup dataInfo in colList)
                {
                    StringGroup finalGroup = (StringGroup)dataInfo.Clone();
                    finalGroupList.Add(finalGroup);
                }
            }
            else
            {
                // With no grouped column yet, the form starts with no rollups and "Other" switched
                // off.
                finalGroupList = new List<StringGroup>();
                IsPlacedOtherGroup = false;
            }
        }
        #endregion

        /// <summary>
        /// Called while IsViewLoading is true, so the CheckedChanged handler does not rebuild
        /// anything.
        /// </summary>
        public void SetAllOtherGroupCheckStatus()
        {
            chkPlaceAllUngroupVals.Checked = IsPlacedOtherGroup;
        }

        /// <summary>
        /// Writes the working groups into the existing list instance instead of replacing it, so
        /// any other holder of that list sees the new contents. GroupFactColumn must not be null.
        /// </summary>
        public void ApplyOnColumnGroupsList()
        {
            List<StringGroup> colList = GroupFactColumn.ColumnStringGroupsList;
            colList.Clear();
            colList.AddRange(finalGroupList);
            GroupFactColumn.IsPlacedOtherGroup = IsPlacedOtherGroup;
        }

        /// <summary>
        /// Fetch the Groups information which are available in the aggregate column
        /// and display them in the GroupGrid
        /// </summary>
        private void PopulateValueGroupInfo()
        {
            // Makes no change when there are no groups, so the tree keeps only its root. The grid
            // columns are rebuilt first, so the Rollup column can get the combo editor.
            if (finalGroupList.Count > 0)
            {
                m_DataTable.AcceptChanges();
                grdControl.RefreshDataSource();
                grdControl.DefaultView.PopulateColumns();

                ApplyColumnSettings();

                if (gridView1.Columns[GroupValueColumnName] != null)
                {
                    gridView1.Columns[GroupValueColumnName].ColumnEdit = riCombo;
                }

                foreach (StringGroup finalGroup in finalGroupList)
                {
                    //Add group names to the tree node
                    var groupNode = new TreeNode(TruncateGroupName(finalGroup.GroupName));
                    // The node text may be cut short, but Name keeps the full group name; the name
                    // checks in IsValidContion and AddToSameGroup compare against Name.
                    groupNode.Name = finalGroup.GroupName;
                    groupNode.Tag = finalGroup;
                    groupNode.ImageIndex = 4;
                    groupNode.NodeFont = new Font(G_NodeFont, FontStyle.Regular);

                    //Add the column values that exist in the data to the group name tree node
                    foreach (var colValue in finalGroup.ColumnValues)
                    {
                        // A value that is not in the fetched data gets no tree node, but it stays
                        // in the group's ColumnValues and is saved on OK.
                        if (isColumnValueExists(colValue))
                        {
                            var colValueNode = new TreeNode(colValue);
                            colValueNode.Name = colValue;
                            colValueNode.Tag = finalGroup;
                            colValueNode.NodeFont = new Font(G_NodeFont, FontStyle.Regular);
                            colValueNode.ImageIndex = 6;
                            groupNode.Nodes.Add(colValueNode);
                        }
                    }

                    //if root node doesnt have this group name tree node, add it.
                    if (!ValueGroup_nodeRootFields.Nodes.Contains(groupNode))
                        ValueGroup_nodeRootFields.Nodes.Add(groupNode);
                }
            }
        }

        /// <summary>
        /// Compares the string form of each row's value column with the given value by a linear
        /// scan of the current m_DataTable; a DBNull cell compares as "".
        /// </summary>
        public bool isColumnValueExists(string _ColumnValue)
        {
            //Check whether column value exists in the data table
            EnumerableRowCollection<DataRow> dr = m_DataTable.AsEnumerable().Where(row => Convert.ToString(row[SelectedColumn.FriendlyName]) == _ColumnValue);
            return dr.Count() > 0;
        }

        /// <summary>
        /// Hides the placeholder "row" column when it is the first column and makes the next
        /// column, the value column, read-only. Then it clears the grid and tree selection.
        /// </summary>
        private void ApplyColumnSettings()
        {
            // Data fetched by fillData may have no "row" column; in that case no column is hidden
            // or locked here.
            if (gridView1.Columns.Count > 0 && gridView1.Columns[0].FieldName.Equals("row"))
            {
                gridView1.Columns[0].Visible = false;
                gridView1.Columns[0].OptionsColumn.ShowInCustomizationForm = false;
                if (gridView1.Columns.Count > 1)
                    gridView1.Columns[1].OptionsColumn.AllowEdit = false;
            }
            ResetAllSelection();
        }

        /// <summary>
        /// Unselects every selected grid cell and clears the tree's SelectedNodes collection. The
        /// tree's collection can be null, so it is checked first.
        /// </summary>
        private void ResetAllSelection()
        {
            foreach (var cell in gridView1.GetSelectedCells())
            {
                gridView1.UnselectCell(cell);
            }

            if (tvGroupFields.SelectedNodes != null)
            {
                tvGroupFields.SelectedNodes.Clear();
            }

        }

        /// <summary>
        /// Loads the distinct data for the selected column and adds an empty Rollup column of type
        /// Object. Callers then fill it through UpdateGroupNamesForColumnValuesInGrid. If the query
        /// returns no rows, the previous m_DataTable stays bound.
        /// </summary>
        public void fillData()
        {
            DataTable dt;
            MirandaList<FactColumn> valueColList;

            try
            {
                txtFieldName.Text = SelectedColumn.FriendlyName;

                grdControl.BeginUpdate();
                dt = new DataTable();
                using (valueColList = new MirandaList<FactColumn>())
                {
                    valueColList.Add(SelectedColumn);

                    // Requests detail rows for just the one column, with an empty string as the
                    // third argument.
                    dt = IMDDB.GetData(valueColList, ResultType.n_Detail, string.Empty);

                    // Only a result with rows replaces the table, so an empty result keeps the old
                    // data on screen.
                    if (dt.Rows.Count > 0)
                    {
                        m_DataTable.Clear();
                        m_DataTable = dt;

                        m_DataTable.AcceptChanges();

                        //Check whether "Rollup" column exists.
                        if (m_DataTable.Columns[GroupValueColumnName] == null)
                        {
                            //Add Rollup column
                            DataColumn dtcolRollup = new DataColumn(GroupValueColumnName);
                            // An Object column can hold the combo's entries as well as empty
                            // cells.
                            dtcolRollup.DataType = Type.GetType("System.Object");
                            m_DataTable.Columns.Add(dtcolRollup);

                            m_DataTable.AcceptChanges();
                        }

                        grdControl.DataSource = m_DataTable;
                        grdControl.RefreshDataSource();
                        grdControl.DefaultView.PopulateColumns();

                        // The column exists at this point because it was just added if missing, so
                        // the combo can be attached without a null check.
                        gridView1.Columns[GroupValueColumnName].ColumnEdit = riCombo;
                    }
                }
            }
            catch
            {
                // Any failure in fetching or binding is reported with a generic message and is not
                // rethrown. EndUpdate still runs in finally.
                MessageBox.Show(Res.GroupErrorFetchingInformation, Res.AppName);
            }
            finally
            {
                grdControl.EndUpdate();
            }
        }

        #region Event handlers
        /// <summary>
        /// Shows or hides the find panel, and the arrows in the button text show which way the next
        /// click goes.
        /// </summary>
        private void btnFind_Click(object sender, EventArgs e)
        {
            pnlFindPanel.Visible = !pnlFindPanel.Visible;
            if (pnlFindPanel.Visible)
                btnFind.Text = "Find <<";
            else
                btnFind.Text = "Find >>";
        }

        /// <summary>
        /// Clearing after Close empties the working lists for the rest of this instance's life.
        /// GroupFactColumn was never changed, because it is only written on OK.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();

            finalGroupList.Clear();

            RemovedGroupList.Clear();
        }

        /// <summary>
        /// Order matters: groups are loaded before the grid and tree are built, and the "Other"
        /// checkbox is set before RefreshGroupValues, which reads it.
        /// </summary>
        private void ValueGroupManagerString_Load(object sender, EventArgs e)
        {
            try
            {
                // Suppresses the rebuild in chkPlaceAllUngroupVals_CheckedChanged while
                // SetAllOtherGroupCheckStatus sets the box.
                IsViewLoading = true;

                LoadDatasetList();
                FillOperatorComboBox();
                ClearGroupValues();
                SetAllOtherGroupCheckStatus();
                // Fetches the data, builds the tree and fills the Rollup cells.
                RefreshGroupValues();

                ValueGroup_nodeRootFields.ImageIndex = 4;

                multiBtnUngroupedList.Enabled = true;
                
                ResetAllSelection();
            }
            finally
            {
                IsViewLoading = false;
            }
        }

        /// <summary>
        /// Cuts names longer than 60 characters for display. For example, a 75-character name
        /// becomes its first 60 characters plus "...", which is 63 characters.
        /// </summary>
        private string TruncateGroupName(string groupName)
        {
            if (!string.IsNullOrEmpty(groupName) && groupName.Length > 60)
            {
                return groupName.Substring(0, 60) + "...";
            }
            return groupName;
        }

        /// <summary>
        /// Displays a fiew dialog to read new group name, and adds the selected colum values to new/existing Grouop
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddToGroup_Click(object sender, EventArgs e)
        {
            // Collects the values in the selected non-Rollup cells, drops those already in a
            // group, and asks for a rollup name. The remaining values then go into a new group or
            // into an existing one with the same name.
            using (new Busy())
            {
                List<string> selectedColumnValueList = new List<string>();
                List<string> groupColumns = new List<string>();
                //Get the selected columns list 
                var selectedCells = gridView1.GetSelectedCells();
                if (selectedCells.Length > 0)
                {
                    foreach (DevExpress.XtraGrid.Views.Base.GridCell cell in selectedCells)
                    {
                        // Cells in the Rollup column are not values, so they are skipped.
                        if (!cell.Column.FieldName.Equals(GroupValueColumnName))
                        {
                            object cellValue = gridView1.GetRowCellValue(cell.RowHandle, cell.Column);
                            selectedColumnValueList.Add(Convert.ToString(cellValue));
                        }
                    }

                    // Only Rollup cells were selected, so nothing is done.
                    if (selectedColumnValueList.Count == 0) return;

                    // A value that already belongs to any group is set aside, so that one value is
                    // never in two rollups.
                    foreach (string colValue in selectedColumnValueList)
                    {
                        StringGroup colValueInGroup = finalGroupList.FirstOrDefault(g => g.ColumnValues.Contains(colValue));

                        if (colValueInGroup != null)
                        {
                            groupColumns.Add(colValue);
                        }
                    }


                    // Takes the already-grouped values out of the selection.
                    foreach (var group in groupColumns)
                    {
                        selectedColumnValueList.Remove(group);
                    }

                    // Every selected value was already grouped, so the user is told through an
                    // InformationException and no group is changed.
                    if (selectedColumnValueList.Count == 0)
                    {
                        throw new InformationException("Selected values to create or edit rollup rule overlaps with the existing rollup rule.");
                    }

                    //Build the concatenated string of values
                    StringBuilder sb = new StringBuilder();

                    if (selectedColumnValueList.Count > 0)
                    {
                        // The comma-joined values become the suggested name. For example,
                        // selecting "Boston" and "NY" suggests "Boston,NY".
                        sb.Append(string.Join(",", selectedColumnValueList.ToArray()));

                        using (var idialog = new EditInputBox())
                        {
                            //Store requested values on Dialog box
                            idialog.StringGroupList = finalGroupList;
                            idialog.FormTital = Res.IDS_TITAL_CELLVALUEGROUP;
                            idialog.LableText = Res.IDS_NAME;
                            // Both fields get the first 100 characters. The first Remove shortens
                            // sb itself, so the second expression finds sb at exactly 100
                            // characters and returns it unchanged.
                            idialog.TextValue = (sb.Length > 100) ? sb.Remove(100, sb.Length - 100).ToString() : sb.ToString();
                            idialog.NumericDateGroupList = new List<NumericDateGroup>();
                            idialog.DialogOperationMode = EditInputBox.EditInputBoxMode.GroupValues;
                            idialog.comboBoxEditValue.Text = (sb.Length > 100) ? sb.Remove(100, sb.Length - 100).ToString() : sb.ToString();
                            DialogResult diagResult = idialog.ShowDialog();

                            if (diagResult == DialogResult.Cancel)
                            {
                                return;
                            }
                            using (new Busy())
                            {
                                string valueGroupName = idialog.TextValue;

                                // "Other" is reserved in any letter case for the catch-all rollup,
                                // so that name is rejected and no group is changed.
                                if (valueGroupName.ToUpper().Equals("Other".ToUpper()))
                                {
                                    MessageBox.Show(Res.ValueGroupManager_err_can_not_add_edit_other_group,
                                        Res.AppName,
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    valueGroupName = string.Empty;
                                }
                                else
                                {
                                    //If $Group with same name exists already, then add colvalues to that group
                                    StringGroup GroupNew = finalGroupList.Find(g => g.GroupName.ToUpper().Equals(valueGroupName.ToUpper()));

                                    // A name that matches an existing group, ignoring case, adds
                                    // the values to that group instead of creating a second one
                                    // with the same name.
                                    if (GroupNew != null)
                                    {
                                        GroupNew.ColumnValues.AddRange(selectedColumnValueList);
                                    }
                                    else //create new group and add colvalues to new group
                                    {
                                        StringGroup group = new StringGroup();
                                        group.GroupName = valueGroupName;
                                        group.ColumnValues.AddRange(selectedColumnValueList);

                                        finalGroupList.Add(group);

                                    }

                                    // Rebuilds the grid and tree so the new values show under
                                    // their rollup.
                                    ClearGroupValues();

                                    RefreshGroupValues();
                                }

                                // The rebuild loaded every row, so the ungrouped-only filter is
                                // applied again.
                                if (chkShowOnlyUnGrouped.Checked)
                                {
                                    ShowOnlyUnGroupedValues();
                                }

                                return;
                            }
                        }
                    }
                }
                else
                {
                    MessageBox.Show(this, Res.ValueGroupManagerNumeric_info_select_cell_values_to_add_group,
                    Res.AppName, MessageBoxButtons.OK);
                    return;
                }

            }
        }

        /// <summary>
        /// Updates Group name for each column value in the grid
        /// </summary>
        private void UpdateGroupNamesForColumnValuesInGrid()
        {
            using (new Busy())
            {
                // Rebuilds the combo entries from finalGroupList, so the drop-down always lists
                // the current group names in list order.
                riCombo.Items.Clear();
                riCombo.Items.Add("");

                foreach (StringGroup group in finalGroupList)
                {
                    riCombo.Items.Add(group.GroupName);
                }

                // "Other" is offered only while the catch-all rollup is switched on.
                if (IsPlacedOtherGroup)
                    riCombo.Items.Add("Other");

                if (chkShowOnlyUnGrouped.Checked)
                    gridView1.Columns[GroupValueColumnName].ColumnEdit = riCombo;

                if (gridView1.Columns[GroupValueColumnName] != null)
                {

                    // Writes each row's rollup name into its Rollup cell. For example, with groups
                    // East = {NY, Boston} and "Other" on, the row "NY" gets "East" and the row
                    // "LA" gets "Other".
                    for (int iRow = 0; iRow < gridView1.RowCount; iRow++)
                    {
                        string columnValue = Convert.ToString(gridView1.GetRowCellValue(iRow, gridView1.Columns[SelectedColumn.FriendlyName]));
                        StringGroup group = finalGroupList.FirstOrDefault(g => g.ColumnValues.Contains(columnValue));
                        string selGroup = group == null ? "" : group.GroupName;

                        // Ungrouped rows get "Other" only when the catch-all is on; otherwise
                        // their cell keeps the empty value that fillData left.
                        if (IsPlacedOtherGroup && selGroup == "")
                        {
                            selGroup = "Other";
                        }

                        //Update the group name of column value
                        if (gridView1.Columns[GroupValueColumnName].ColumnEdit != null && !selGroup.Equals(""))
                        {
                            // A cell is only set to a name that is one of the combo's items.
                            int SelectedGroupIndex = ((RepositoryItemComboBox)gridView1.Columns[GroupValueColumnName].ColumnEdit).Items.IndexOf(selGroup);
                            if (SelectedGroupIndex > -1)
                            {
                                gridView1.SetRowCellValue(iRow, gridView1.Columns[GroupValueColumnName], ((RepositoryItemComboBox)gridView1.Columns[GroupValueColumnName].ColumnEdit).Items[SelectedGroupIndex]);
                            }
                        }

                    }
                }

            }
        }

        /// <summary>
        /// Update Drag/Dropped Tree node's column values
        /// </summary>
        /// <param name="SourceNode">Drag node</param>
        /// <param name="TargetNode">Dropped node</param>
        public void UpdateValueGroups(TreeNode SourceNode, TreeNode TargetNode)
        {
            // Called after a tree drop, with clones of the moved value node and of its new group
            // node. Both must have tags, which only rollup nodes carry.
            if (SourceNode.Tag != null && TargetNode.Tag != null)
            {
                StringGroup SourceGroup = SourceNode.Tag as StringGroup;
                StringGroup TargetGroup = TargetNode.Tag as StringGroup;

                string SourceColumnValue = Convert.ToString(SourceNode.Name);

                // Resolves both groups again by name in finalGroupList, so the change lands on the
                // working list's own instances and not on what the node tags point to.
                SourceGroup = finalGroupList.FirstOrDefault(g => g.GroupName == SourceGroup.GroupName);

                //This if is present if we move the whole column value group
                if (TargetGroup != null)
                {
                    TargetGroup = finalGroupList.FirstOrDefault(g => g.GroupName == TargetGroup.GroupName);
                }

                // Dropping a value on the group it already belongs to changes nothing.
                if (!SourceGroup.GroupName.Equals(TargetGroup.GroupName))
                {
                    //Remove columnvalue from the Source Tag (StringGroup)
                    SourceGroup.ColumnValues.Remove(SourceColumnValue);

                    //if no column values after removing columnvalue from the tag, then remove Group 
                    //from finalGroupList and add to RemovedGroupList
                    //other wise only remove columnvalue from tag
                    if (SourceGroup.ColumnValues.Count == 0)
                    {
                        // A source group left with no values is dropped, the same way as in the
                        // other remove paths.
                        finalGroupList.Remove(SourceGroup);
                        RemovedGroupList.Add(SourceGroup);
                    }

                    //if we are dropping column value or node on any column value or node, column value will be added to Target.Tag.ColumnValueList
                    if (TargetGroup != null)
                    {
                        //Add ColumnValue to the Tag.ColumnValueList on which node the source is dropped.
                        TargetGroup.ColumnValues.Add(SourceColumnValue);
                    }

                    // Only the grid cells need updating, because the drop handler has already
                    // moved the tree node.
                    UpdateGroupNamesForColumnValuesInGrid();
                }
            }
        }

        /// <summary>
        /// Removes the rollup column from the data and clears the rollup tree nodes
        /// </summary>
        public void ClearGroupValues()
        {
            // Drops the Rollup column, and with it any names shown in its cells.
            // RefreshGroupValues adds it again, so the two are always called as a pair.
            if (m_DataTable.Columns[GroupValueColumnName] != null)
            {
                m_DataTable.Columns.Remove(GroupValueColumnName);

                m_DataTable.AcceptChanges();
            }

            //Remove all root node field names
            ValueGroup_nodeRootFields.Nodes.Clear();
        }

        /// <summary>
        /// Re-populates the Grid with fresh datasoruce, information
        /// </summary>
        public void RefreshGroupValues()
        {
            // Binds the current table first. fillData may then bind a newly fetched one.
            grdControl.DataSource = m_DataTable;

            //Step 1: Re-populate the Grid
            fillData();

            //Step 3: Populate GroupField Information in Tree control

            PopulateValueGroupInfo();

            //Step 4: Load pre-groupped information in the grid.           

            if (chkPlaceAllUngroupVals.Checked)
            {
                // Runs when the "Other" option is checked, after the tree has been built.
                LoadOtherRootNodeFields();
            }

            if (chkShowOnlyUnGrouped.Checked)
            {
                // The Rollup cells must be filled before filtering, because
                // ShowOnlyUnGroupedValues keeps the rows whose Rollup cell is empty.
                UpdateGroupNamesForColumnValuesInGrid();
                ShowOnlyUnGroupedValues();
            }

            // Fills the Rollup cells of whatever table is now bound, either the full table or the
            // filtered copy.
            UpdateGroupNamesForColumnValuesInGrid(); 

            // "Other" only makes sense when at least one rollup exists. Unchecking the box here
            // raises its CheckedChanged handler, which sets IsPlacedOtherGroup to false.
            if (finalGroupList.Count > 0)
            {
                chkPlaceAllUngroupVals.Enabled = true;
            }
            else
            {
                //If IsPlaceAllOtherGroupings checkbox is checked, then uncheck it if ColumnValues are deleted.
                if (chkPlaceAllUngroupVals.Checked)
                    chkPlaceAllUngroupVals.Checked = false;

                chkPlaceAllUngroupVals.Enabled = false;
            }
            //Disable Delete And Edit Buttons.
            btnEditgroupName.Enabled = btnUnGroup.Enabled = false;

            // Keeps the user from typing over node labels; group renaming goes through the Edit
            // Name button.
            tvGroupFields.LabelEdit = false;

            tvGroupFields.Refresh();
            ValueGroup_nodeRootFields.Expand();
        }
        #endregion

        #region Context menu event handlers

        /// <summary>
        /// Before the grid's menu opens, shows the context menu and enables Add Rollup only if the
        /// selection has at least one value cell outside the Rollup column.
        /// </summary>
        private void gridView1_PopupMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
            List<string> selectedColumnValueList = new List<string>();

            var selectedCells = gridView1.GetSelectedCells();
            foreach (DevExpress.XtraGrid.Views.Base.GridCell cell in selectedCells)
            {
                if (cell.Column.FieldName != GroupValueColumnName)
                {
                    object cellValue = gridView1.GetRowCellValue(cell.RowHandle, cell.Column);
                    selectedColumnValueList.Add(Convert.ToString(cellValue));
                }
            }

            // A selection made only of Rollup cells, or no selection at all, hides every menu item
            // and disables the button.
            if (selectedColumnValueList.Count == 0)
            {
                cntxtMenuStrip.Visible = false;

                for (int i = 0; i < cntxtMenuStrip.Items.Count; i++)
                {
                    cntxtMenuStrip.Items[i].Visible = false;
                }
                btnAddToGroup.Enabled = false;

            }
            else
            {
                cntxtMenuStrip.Visible = true;

                for (int i = 0; i < cntxtMenuStrip.Items.Count; i++)
                {
                    cntxtMenuStrip.Items[i].Visible = true;
                }

                btnAddToGroup.Enabled = true;
            }
        }

        /// <summary>
        /// The menu item is recognised by its text, so the item text set in the designer and this
        /// string must stay the same.
        /// </summary>
        private void cntxtMenuStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Runs the same steps as the Add Rollup button, so the two entry points act the same
            // way.
            if (e.ClickedItem.Text.Equals("Add To Rollup"))
            {
                btnAddToGroup_Click(sender, new EventArgs());
            }
        }

        #endregion

        /// <summary>
        /// Collects the column values that are not part of any group
        /// </summary>
        public void LoadOtherRootNodeFields()
        {
            // Fetches the column data again and collects the distinct string values that are in no
            // group, each value only once.
            List<string> GroupOtherColumnValues = new List<string>();

            string _value = null;

            DataTable tempDt = null;

            using (tempDt = new DataTable())
            {
                using (MirandaList<FactColumn> valueColList = new MirandaList<FactColumn>())
                {
                    valueColList.Add(SelectedColumn);
                    tempDt = IMDDB.GetData(valueColList, ResultType.n_Detail, string.Empty);
                    // Uses a fresh query, not m_DataTable, so it does not depend on any filter
                    // applied to the grid.
                    foreach (DataRow dr in tempDt.Rows)
                    {
                        _value = Convert.ToString(dr[SelectedColumn.FriendlyName]);

                        StringGroup grstr = finalGroupList.FirstOrDefault(g => g.ColumnValues.Contains(_value));

                        // The list check keeps each value once even when many rows share it.
                        if (grstr == null && !GroupOtherColumnValues.Contains(_value))
                        {
                            GroupOtherColumnValues.Add(_value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps only the rows whose Rollup cell is null or empty, and binds that copy as the new
        /// m_DataTable.
        /// </summary>
        private void ShowOnlyUnGroupedValues()
        {
            try
            {
                using (new Busy())
                {
                    //Fetch values which have blank values for the column Rollup

                    EnumerableRowCollection<DataRow> dr = m_DataTable.AsEnumerable().Where(row => row.Field<object>(GroupValueColumnName) == null || (string)row.Field<object>(GroupValueColumnName) == string.Empty);

                    // With "Other" on, every ungrouped row reads "Other", so no row qualifies and
                    // the grid is emptied. CopyToDataTable throws when there are no rows, so that
                    // case clears the table instead.
                    if (dr.Count() == 0)
                    {
                        //Clear the values in the grid if no row values found to display
                        m_DataTable.Clear();
                    }
                    else
                    {
                        // Replaces the working table, so lookups such as isColumnValueExists and
                        // riCombo edits now see only the filtered rows until the next fillData.
                        m_DataTable = dr.CopyToDataTable();
                    }

                    grdControl.BeginUpdate();
                    m_DataTable.AcceptChanges();

                    grdControl.DataSource = m_DataTable;
                    grdControl.RefreshDataSource();
                    grdControl.DefaultView.PopulateColumns();

                    ApplyColumnSettings();
                }
            }
            finally
            {
                grdControl.EndUpdate();
            }
        }

        /// <summary>
        /// Reloads all rows and their rollup names, then filters them again if the box is checked.
        /// This handler is also called directly to redraw the grid after the "Other" setting
        /// changes.
        /// </summary>
        private void chkShowOnlyUnGrouped_CheckedChanged(object sender, EventArgs e)
        {
            using (new Busy())
            {
                fillData();
                UpdateGroupNamesForColumnValuesInGrid();
                if (chkShowOnlyUnGrouped.Checked)
                {
                    ShowOnlyUnGroupedValues();
                }
            }

        }

        /// <summary>
        /// Moves a value node onto another rollup, both in the tree and in finalGroupList. The
        /// payload is the DragData built in tvGroupFields_ItemDrag, and only its first node is
        /// used.
        /// </summary>
        private void tvGroupFields_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                //check to see if dragdata is DragData type - This is only in the case of Column moves
                if (e.Data.GetData(typeof(DragData)) is DragData)
                {
                    //DRAG AND DROP VALUES
                    TreeView tv = sender as TreeView;
                    DragData ddData = (DragData)e.Data.GetData(typeof(DragData));

                    // Only the first of the dragged nodes is moved, even when several are
                    // selected.
                    TreeNode sourceNode = ddData.colList[0] as TreeNode;


                    Point targetPoint = tv.PointToClient(new Point(e.X, e.Y));
                    TreeNode targetNode = tv.GetNodeAt(targetPoint);


                    // A drop onto the value's own group node or onto the root is refused. DragOver
                    // allows the own-group case, so it is checked again here.
                    if (targetNode == sourceNode.Parent || targetNode == ValueGroup_nodeRootFields)
                    {
                        e.Effect = DragDropEffects.None;
                        return;
                    }

                    // The old parent is kept so that its node can be removed if this drop empties
                    // it.
                    TreeNode oldParent = sourceNode.Parent;

                    //Show warning message before removing group
                    if (oldParent.Nodes.Count == 1 && targetNode != null)
                    {
                        DialogResult diagRes = MessageBox.Show(this, string.Format(Res.ValueGroupManagerNumeric_info_remove_group, oldParent.Text), Res.AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (diagRes == DialogResult.No)
                        {
                            return;
                        }
                    }

                    // A drop onto a value node counts as a drop onto that value's group node.
                    if (targetNode != null && targetNode.Parent != null && targetNode.Parent != ValueGroup_nodeRootFields)
                    {
                        targetNode = targetNode.Parent; //To handle drag n drop on col value node
                    }

                    if (targetNode != null)
                    {
                        // A null target, a drop onto empty space, leaves the tree and the groups
                        // unchanged.
                        sourceNode.Remove();
                        if (oldParent.Nodes.Count == 0)
                        {
                            oldParent.Remove();
                        }
                        targetNode.Nodes.Add(sourceNode);
                        sourceNode.EnsureVisible();
                        tv.SelectedNode = sourceNode;

                        // Updates finalGroupList to match the tree move and refreshes the grid's
                        // Rollup cells.
                        UpdateValueGroups((sourceNode.Clone() as TreeNode), (targetNode.Clone() as TreeNode));

                        tvGroupFields.SelectedNode = sourceNode;
                        // The moved node now points to its new group, so later deletes and drags
                        // resolve it to that group.
                        tvGroupFields.SelectedNode.Tag = targetNode.Tag as StringGroup;
                        tvGroupFields.SelectedNode.EnsureVisible();
                    }
                }
            }
            catch
            {
                throw new InformationException("Selected values to create or edit rollup rule is not valid.");
            }
        }

        /// <summary>
        /// Only the tree's own DragData payload can be moved here; anything else shows the no-drop
        /// cursor.
        /// </summary>
        private void tvGroupFields_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetData(typeof(DragData)) is DragData)
            {
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Sets the cursor while dragging: group nodes cannot be moved, and a value cannot be
        /// dropped on the root or on a value in its own group.
        /// </summary>
        private void tvGroupFields_DragOver(object sender, DragEventArgs e)
        {
            if (sender is TreeView && e.Data.GetDataPresent(typeof(DragData)))
            {
                TreeView tv = sender as TreeView;

                //crossCheck if the dragdata object is valid
                DragData DragDatavalue = e.Data.GetData(typeof(DragData)) as DragData;

                TreeNode SourceNode = DragDatavalue.colList[0] as TreeNode;
                e.Effect = DragDropEffects.Move;

                if (SourceNode != null)
                {
                    // A source whose parent is the root is a group node, and whole groups cannot
                    // be dragged.
                    if (SourceNode.Parent.Equals(ValueGroup_nodeRootFields))
                    {
                        e.Effect = DragDropEffects.None;
                        return;
                    }

                    Point targetPoint = tv.PointToClient(new Point(e.X, e.Y));
                    TreeNode targetNode = tv.GetNodeAt(targetPoint);

                    if (targetNode != null)
                    {
                        //if target is root node then display no, to drag n drop
                        if (targetNode.Parent == null)
                        {
                            // Only the root has no parent.
                            e.Effect = DragDropEffects.None;
                            return;
                        }

                        //if target is on parent group and the source is not grouped item 
                        //&& not column value, then display no,
                        if (targetNode.Parent != null && targetNode.Parent.Equals(SourceNode.Parent))
                        {
                            // The target is a sibling of the source, meaning a value in the same
                            // group, so the drop would change nothing.
                            e.Effect = DragDropEffects.None;
                            return;
                        }
                    }

                    e.Effect = DragDropEffects.Move;
                }
            }
        }

        /// <summary>
        /// Starts a drag with the tree's selected nodes and the data sheet GUID as the DragData
        /// payload. A node with no parent, which is the root, is never dragged.
        /// </summary>
        private void tvGroupFields_ItemDrag(object sender, ItemDragEventArgs e)
        {

            TreeNode draggedNode = (TreeNode)e.Item;


            tvGroupFields.SelectedNode = draggedNode;
            // The root has no parent, so it never starts a drag. The check on the parent's text
            // stands as written.
            if (draggedNode.Parent == null || draggedNode.Parent.Text == "Groups")
            {
                return;
            }
            if (draggedNode != null)
            {
                DragData ddData = new DragData();
                // The whole selection is sent, but the drop handler only moves its first entry.
                ddData.colList = tvGroupFields.SelectedNodes;
                ddData.id = CurrentWorkBook.DataSheet.GUID;
                tvGroupFields.DoDragDrop(ddData, DragDropEffects.All);
            }
        }

        /// <summary>
        /// True for a group node: a direct child of the root whose Name equals its tag's GroupName.
        /// A value node's Name is the value, so it fails unless the value happens to match its
        /// group's name.
        /// </summary>
        private bool IsValidContion(TreeNode node)
        {
            if (node != null && node.Tag != null && ((StringGroup)node.Tag).GroupName == node.Name && node.Parent != null &&
                node.Parent == ValueGroup_nodeRootFields)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True for any tagged node directly under the root, which is how group nodes are placed.
        /// Unlike IsValidContion, it does not compare the node's name with its group name.
        /// </summary>
        private bool IsValidContionUngroup(TreeNode node)
        {
            if (node != null && node.Tag != null && node.Parent == ValueGroup_nodeRootFields)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Edit Name and Unroll are enabled only while a group node is selected.
        /// </summary>
        private void tvGroupFields_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Selected nodes keep their normal icon instead of switching to the tree's
            // selected-image index.
            tvGroupFields.SelectedNode.SelectedImageIndex = e.Node.ImageIndex;

            if (IsValidContion(tvGroupFields.SelectedNode))
            {
                btnEditgroupName.Enabled = true;
                btnUnGroup.Enabled = true;
            }
            else
            {
                btnEditgroupName.Enabled = false;
                btnUnGroup.Enabled = false;
            }
        }

        /// <summary>
        /// Renames the selected rollup. A name that matches another rollup, ignoring case, merges
        /// this one into it instead.
        /// </summary>
        private void btnEditgroupName_Click(object sender, EventArgs e)
        {
            if (IsValidContion(tvGroupFields.SelectedNode))
            {
                var nodegroup = tvGroupFields.SelectedNode.Tag as StringGroup;

                var selectedGroup = finalGroupList.Find(gp => gp.GroupName.Equals(nodegroup.GroupName));

                if (selectedGroup != null)
                {
                    string newGroupName = null;

                    // Prompts again until a usable name is given, unless the user cancels or a
                    // merge ends the loop.
                    while (string.IsNullOrEmpty(newGroupName))
                    {
                        using (var singleInputBox = new SimpleInputBox())
                        {
                            singleInputBox.FormTital = "Edit " + Res.IDS_TITAL_CELLVALUEGROUP;
                            singleInputBox.LableText = Res.IDS_NAME;
                            singleInputBox.TextValue = selectedGroup.GroupName;
                            DialogResult dr = singleInputBox.ShowDialog();
                            if (DialogResult.Cancel == dr)
                            {
                                return;
                            }

                            // Surrounding spaces are trimmed and the name is capped at 100
                            // characters. For example, a 120-character entry keeps its first 100.
                            newGroupName = singleInputBox.TextValue.Trim();
                            newGroupName = (newGroupName.Length > 100) ? newGroupName.Remove(100, newGroupName.Length - 100) : newGroupName;

                            if (string.IsNullOrEmpty(newGroupName))
                            {
                                MessageBox.Show(this, Res.ValueGroupManagerNumeric_info_enter_group_name,
                                    Res.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                continue;
                            }

                            // "Other" is reserved in any letter case. Emptying the name here makes
                            // the loop prompt again.
                            if (newGroupName.ToUpper().Equals("Other".ToUpper()))
                            {
                                MessageBox.Show(Res.ValueGroupManager_err_can_not_add_edit_other_group,
                                    Res.AppName,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                                newGroupName = string.Empty;
                            }

                            // Looks for a different group with the new name, ignoring case. The
                            // group's own name is excluded, so changing only the letter case, such
                            // as "east" to "East", is an ordinary rename.
                            StringGroup findgroup = finalGroupList.Find(g => g.GroupName.ToUpper().Equals(newGroupName.ToUpper()) &&
                                !g.GroupName.ToUpper().Equals(selectedGroup.GroupName.ToUpper()));

                            // Merges into the existing group. The emptied name skips the rename
                            // step below.
                            if (findgroup != null)
                            {
                                AddToSameGroup(newGroupName, selectedGroup);
                                UpdateGroupNamesForColumnValuesInGrid();
                                newGroupName = string.Empty;
                                break;
                            }
                        }
                    }

                    if (!string.IsNullOrEmpty(newGroupName))
                    {
                        // Event will prompts for edit mode at the tree node
                        //because while editing the tree node property, tag will be reset. so avoided
                        selectedGroup.GroupName = newGroupName;
                        // Sets both the model name and the node Name, so later lookups by name
                        // still find the group. The node text is the possibly shortened display
                        // form.
                        tvGroupFields.LabelEdit = true;

                        tvGroupFields.BeginUpdate();
                        tvGroupFields.SelectedNode.Text = TruncateGroupName(newGroupName);
                        tvGroupFields.SelectedNode.Name = newGroupName;
                        tvGroupFields.LabelEdit = false;
                        selectedGroup.GroupName = newGroupName;
                        tvGroupFields.SelectedNode.Tag = selectedGroup;
                        tvGroupFields.LabelEdit = false;
                        tvGroupFields.EndUpdate();
                        UpdateGroupNamesForColumnValuesInGrid();
                    }
                }

                tvGroupFields.LabelEdit = false;
            }
        }

        /// <summary>
        /// After confirmation, takes each selected rollup out of finalGroupList and rebuilds the
        /// view, so its values show as ungrouped again.
        /// </summary>
        private void btnUnGroup_Click(object sender, EventArgs e)
        {
            if (tvGroupFields.SelectedNodes.Count > 0)
            {
                //Show warning message before ungrouping
                DialogResult diagRes = MessageBox.Show(this, Res.ValueGroupManagerNumeric_info_ungroup, Res.AppName,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (DialogResult.No == diagRes)
                {
                    return;
                }

                // Only nodes directly under the root, the group nodes, are ungrouped; selected
                // value nodes are skipped.
                foreach (TreeNode node in tvGroupFields.SelectedNodes)
                {
                    if (node.Parent != null && IsValidContionUngroup(node))
                    {
                        //Remove the existing group from finalGroupList and add it to RemovedGroupList 
                        //for Ungroupping
                        StringGroup group = node.Tag as StringGroup;
                        if (finalGroupList.Contains(group))
                        {
                            StringGroup groupToRemove = finalGroupList.Find(gp => gp.GroupName.Equals(node.Name));
                            if (groupToRemove != null)
                            {
                                finalGroupList.Remove(group);
                                RemovedGroupList.Add(group);
                            }
                        }
                    }
                }

                ClearGroupValues();

                RefreshGroupValues();
            }
        }

        /// <summary>
        /// If a group name added with the existing group name, this method adds tag value to the existing group
        /// and removes the source node from finalGroupList
        /// </summary>
        /// <param name="NewGroupName"></param>
        /// <param name="GroupNew"></param>
        private void AddToSameGroup(string NewGroupName, StringGroup GroupNew)
        {
            // The root "Rollup" node added in the constructor is Nodes[0], so this walks the group
            // nodes to find the one matching the name, ignoring case.
            foreach (TreeNode node in tvGroupFields.Nodes[0].Nodes)
            {
                if (node != null && node.Name.Equals(NewGroupName, StringComparison.OrdinalIgnoreCase))
                {
                    var group = node.Tag as StringGroup;

                    // Appends GroupNew's values to the matching group and drops GroupNew from the
                    // working list.
                    if (finalGroupList.Contains(GroupNew))
                    {
                        StringGroup groupToAdd = finalGroupList.Find(gp => gp.GroupName.Equals(node.Name, StringComparison.OrdinalIgnoreCase));
                        groupToAdd.ColumnValues.AddRange(GroupNew.ColumnValues);

                        finalGroupList.Remove(GroupNew);

                        // The target group's node is rebuilt from its tag, which
                        // PopulateValueGroupInfo sets to the working list's instance, so the
                        // merged values show under it.
                        if (ValueGroup_nodeRootFields.Nodes.Contains(node))
                            ValueGroup_nodeRootFields.Nodes.Remove(node);

                        //Add group names to the tree node
                        var groupNode = new TreeNode(TruncateGroupName(group.GroupName));
                        groupNode.Name = group.GroupName;
                        groupNode.Tag = group;
                        groupNode.ImageIndex = 4;
                        groupNode.NodeFont = new Font(G_NodeFont, FontStyle.Regular);

                        //Add the column values that exist in the data to the group name tree node
                        foreach (var colValue in group.ColumnValues)
                        {
                            if (isColumnValueExists(colValue))
                            {
                                var colValueNode = new TreeNode(colValue);
                                colValueNode.Name = colValue;
                                colValueNode.Tag = group;
                                colValueNode.NodeFont = new Font(G_NodeFont, FontStyle.Regular);
                                colValueNode.ImageIndex = 6;
                                groupNode.Nodes.Add(colValueNode);
                            }
                        }

                        //if root node doesnt have this group name tree node, add it.
                        if (!ValueGroup_nodeRootFields.Nodes.Contains(groupNode))
                        {
                            // The rebuilt node is added at the end of the root's children, then
                            // GroupNew's node, found by its exact name, is removed.
                            ValueGroup_nodeRootFields.Nodes.Add(groupNode);

                            TreeNode[] foundNodesGroup = ValueGroup_nodeRootFields.Nodes.Find(GroupNew.GroupName, false);

                            if (foundNodesGroup.Count() > 0)
                            {
                                TreeNode nodeToDel = foundNodesGroup[0];
                                if (ValueGroup_nodeRootFields.Nodes.Contains(nodeToDel))
                                {
                                    ValueGroup_nodeRootFields.Nodes.Remove(nodeToDel);
                                }
                            }
                        }
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// Writes the working groups to GroupFactColumn, creating that column if needed, and closes
        /// the form with OK.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            using (new Busy())
            {
                bool canDelete = true;

                // Dropping every rollup is refused while the grouped column is still referenced in
                // the dimension tree, and then nothing is written back.
                if (finalGroupList.Count == 0)
                {
                    if (DimTree.HasReferences(GroupFactColumn))
                    {
                        canDelete = false;
                    }
                }

                if (!canDelete)
                {
                    MessageBox.Show(this, Res.DimensionTreeUC_info_Delete_referenced_field, Res.AppName,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    // A new rollup column is created from the selected column only when none was
                    // passed in.
                    if (GroupFactColumn == null)
                    {
                        GroupFactColumn = ViewDataBase.CreateNewGroupedColumn(SelectedColumn);
                    }

                    ApplyOnColumnGroupsList();

                    // The grouped column is created in the data layer only when at least one
                    // rollup exists.
                    if (finalGroupList.Count > 0)
                    {
                        IMDDB.CreateGroupFactColumn(GroupFactColumn, SelectedColumn);
                    }
                }
            }
            

            // Reached on both branches, so the form closes with OK even after the referenced-field
            // message.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Builds a DataView row filter on the value column from the chosen operator and input,
        /// then shows the matching rows in the grid.
        /// </summary>
        private void btnPanelFind_Click(object sender, EventArgs e)
        {
            string filter = "[" + SelectedColumn.FriendlyName + "]";
            string selectedvalues = multiBtnUngroupedList.Text;

            // An operator must be chosen before searching.
            if (Convert.ToString(cmbOperator.EditValue).Equals(""))
            {
                MessageBox.Show(this, Res.ValueGroupManagerNumeric_info_select_operator_to_search, Res.AppName,
                    MessageBoxButtons.OK);
                return;
            }

            // Every operator other than is null and is not null needs input text.
            if ((multiBtnUngroupedList.Text.Length < 1 && !Convert.ToString(cmbOperator.EditValue).Equals("is null") &&
                 !Convert.ToString(cmbOperator.EditValue).Equals("is not null")))
            {
                MessageBox.Show(this, Res.ValueGroupManagerNumeric_info_select_operator_to_search, Res.AppName,
                    MessageBoxButtons.OK);
                return;
            }

            try
            {
                //Quotes inside a LIKE pattern must be doubled to stay part of the value
                string likeValue = (selectedvalues ?? string.Empty).Replace("'", "''");

                switch (Convert.ToString(cmbOperator.EditValue))
                {
                    // The list text goes into the expression unchanged, so for IN it must already
                    // be valid row-filter list syntax, such as 'NY','Boston'.
                    case "IN":
                        selectedvalues = multiBtnUngroupedList.Text;
                        filter = filter + " IN (" + selectedvalues + ")";
                        break;
                    case "NOT IN":
                        selectedvalues = multiBtnUngroupedList.Text;
                        filter = filter + " NOT IN (" + selectedvalues + ")";
                        break;
                    // Nulls are turned into '' first, so is null matches both null and empty
                    // values, and is not null excludes both.
                    case "is null":
                        filter = "CONVERT(Isnull([" + SelectedColumn.FriendlyName + "],''), System.String) = ''";
                        break;
                    case "is not null":
                        filter = "CONVERT(Isnull([" + SelectedColumn.FriendlyName + "],''), System.String) <> ''";
                        break;
                    // Uses the quote-doubled value. For example, O'Brien gives [Name] LIKE
                    // '%O''Brien%'.
                    case "contains":
                        filter = filter + " LIKE '%" + likeValue + "%'";
                        break;
                    case "does not contain":
                        filter = filter + " NOT LIKE '%" + likeValue + "%'";
                        break;
                    // Equality is written as LIKE with no wildcards.
                    case "=":
                        filter = filter + " LIKE '" + likeValue + "'";
                        break;
                    case "!=":
                        filter = filter + " NOT LIKE '" + likeValue + "'";
                        break;
                    case "starts with":
                        filter = filter + " LIKE '" + likeValue + "%'";
                        break;
                    case "ends with":
                        filter = filter + " LIKE '%" + likeValue + "'";
                        break;
                }

                if (filter.Length > 0)
                {
                    // Filters the table that is bound now, so a search made while only ungrouped
                    // values are shown looks only at those rows.
                    DataView dv = new DataView(m_DataTable, filter, "", DataViewRowState.CurrentRows);
                    // When nothing matches, the grid is left as it was and a warning is shown.
                    if (dv.ToTable().Rows.Count > 0)
                    {
                        temp_DataTable = dv.ToTable();
                        temp_DataTable.AcceptChanges();
                        grdControl.DataSource = temp_DataTable;
                        grdControl.RefreshDataSource();
                        grdControl.DefaultView.PopulateColumns();

                        ApplyColumnSettings();
                    }
                    else
                    {
                        MessageBox.Show(this, Res.ValueGroupManagerNumeric_info_no_rows_found, Res.AppName,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Res.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Resets the find inputs and reloads the full data with its rollups.
        /// </summary>
        private void btnPanelClear_Click(object sender, EventArgs e)
        {
            cmbOperator.SelectedIndex = -1;
            multiBtnUngroupedList.Text = string.Empty;
            ClearGroupValues();
            RefreshGroupValues();
        }

        /// <summary>
        /// The null operators take no value, so the input is cleared and disabled for them.
        /// </summary>
        private void cmbOperator_SelectedValueChanged(object sender, EventArgs e)
        {
            
            if (Convert.ToString(cmbOperator.EditValue).Equals("is null") || Convert.ToString(cmbOperator.EditValue).Equals("is not null"))
            {
                multiBtnUngroupedList.Text = "";
                multiBtnUngroupedList.Enabled = false;
            }
            else
            {
                multiBtnUngroupedList.Enabled = true;
            }

        }

        /// <summary>
        /// Add Rollup is enabled only when some cells are selected and none of them is in the
        /// Rollup column.
        /// </summary>
        private void EnableDisableButtons()
        {
            var selectedCells = gridView1.GetSelectedCells();
            if (selectedCells.Length > 0)
            {
                var breadCumColList = gridView1.GetSelectedCells().Where(cell => cell.Column.FieldName == GroupValueColumnName).ToList();
                if (breadCumColList.Any())
                {
                    btnAddToGroup.Enabled = false;
                }
                else
                {
                    btnAddToGroup.Enabled = true;
                }
            }
            else
            {
                btnAddToGroup.Enabled = false;
            }


        }

        /// <summary>
        /// Switching "Other" on or off reloads the grid, so every ungrouped row shows or loses
        /// "Other" and the combo gains or drops it.
        /// </summary>
        private void chkPlaceAllUngroupVals_CheckedChanged(object sender, EventArgs e)
        {
            // During Load the box is set from the saved state, and that must not cause a reload.
            if (!IsViewLoading)
            {
                if (chkPlaceAllUngroupVals.Checked)
                {
                    IsPlacedOtherGroup = true;
                    if (finalGroupList.Count > 0)
                    {
                        LoadOtherRootNodeFields();
                        // With no rollups, the flag is set but the grid is not reloaded, because
                        // RefreshGroupValues keeps the box disabled and unchecked in that state.
                        chkShowOnlyUnGrouped_CheckedChanged(sender, e);
                    }
                }
                else
                {
                    IsPlacedOtherGroup = false;
                    chkShowOnlyUnGrouped_CheckedChanged(sender, e);
                }
            }
        }

        /// <summary>
        /// A right-click on a Rollup cell disables Add Rollup, since Rollup cells cannot be added
        /// to a group.
        /// </summary>
        private void gridView1_MouseDown(object sender, MouseEventArgs e)
        {

            DevExpress.XtraGrid.Views.Grid.GridView view = sender as DevExpress.XtraGrid.Views.Grid.GridView;

            Point point = new Point(e.X, e.Y);
            GridHitInfo rowCol = view.CalcHitInfo(point);

            if (e.Button == MouseButtons.Right && rowCol.HitTest == GridHitTest.RowCell)
            {
                if ((rowCol.Column != null) && rowCol.Column.FieldName.Equals(GroupValueColumnName))
                {
                    btnAddToGroup.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Removes the given values from each group. A group that ends up empty is moved to
        /// RemovedGroupList, then everything is rebuilt.
        /// </summary>
        public void RemoveColumnValues(Dictionary<StringGroup, List<string>> ColumnValuesDict)
        {
            StringGroup finalGroup = null;
            //Remove all the column values and group
            foreach (KeyValuePair<StringGroup, List<string>> KeyValColumns in ColumnValuesDict)
            {
                //Get Selectednodecolumnvalue from valuegrouplist
                if (KeyValColumns.Key.ColumnValues.Count == KeyValColumns.Value.Count)
                {
                    // When every value is listed, the group's list is cleared. For a selected
                    // group node the listed values are the group's own ColumnValues list, so
                    // removing them one by one while enumerating would throw.
                    finalGroup = KeyValColumns.Key;
                    finalGroup.ColumnValues.Clear();
                }
                else
                {
                    finalGroup = KeyValColumns.Key;

                    foreach (string columnValue in KeyValColumns.Value)
                    {
                        finalGroup.ColumnValues.Remove(columnValue);
                    }
                }

                // A group with no values left is dropped, the same way as in the other remove
                // paths.
                if (finalGroup.ColumnValues.Count == 0)
                {
                    finalGroupList.Remove(finalGroup);
                    RemovedGroupList.Add(finalGroup);
                }

                //get the group from VisualValueGroup List
                StringGroup visualgroup = finalGroupList.Find(searchgroup => searchgroup.GroupName.Equals(KeyValColumns.Key.GroupName));

                // A group that still has values is moved to the end of the list. For example, with
                // [A, B, C], deleting one of several values from A gives [B, C, A], which also
                // changes the combo order.
                if (visualgroup != null)
                {
                    if (finalGroupList.Contains(visualgroup))
                    {
                        finalGroupList.Remove(visualgroup);
                    }
                    finalGroupList.Add(finalGroup);
                }
            }
            ClearGroupValues();

            RefreshGroupValues();
        }

        /// <summary>
        /// Delete removes the selected rollups and values. Each group is mapped to the values to
        /// take out of it, and the user is asked once before RemoveColumnValues runs.
        /// </summary>
        private void tvGroupFields_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                Dictionary<StringGroup, List<string>> ColumnValuesDict = new Dictionary<StringGroup, List<string>>();
                //If Column group selected and Group also. Group should be removed.
                foreach (TreeNode node in tvGroupFields.SelectedNodes)
                {
                    // A new list for this node, which is used only when the node is the first
                    // value selected from its group.
                    List<string> ColumnValuesList = new List<string>();

                    // Accepts group nodes and value nodes whose parent is a group node; the root
                    // and untagged nodes are skipped.
                    if (node.Tag != null && (IsValidContion(node) || IsValidContion(node.Parent)))
                    {
                        // A group node is told apart from a value node by whether its name is a
                        // group name in the working list.
                        StringGroup checkcolgroup = finalGroupList.Find(searchgroup => searchgroup.GroupName.Equals(node.Name));

                        //If group is selected, we must remove the entire group
                        if (checkcolgroup != null)
                        {
                            //Before adding group , check whether any of the columnvalues selected in that group
                            if (ColumnValuesDict.ContainsKey(checkcolgroup))
                            {
                                // A group node overrides any of its values selected earlier and
                                // maps the group to all of its values.
                                ColumnValuesDict.Remove(checkcolgroup);
                                ColumnValuesDict.Add(checkcolgroup, checkcolgroup.ColumnValues);
                            }
                            else
                            {
                                ColumnValuesDict.Add((node.Tag as StringGroup), (node.Tag as StringGroup).ColumnValues);
                            }
                        }
                        else
                        {
                            //if any column selected from the group, then we must remove each selected column which are available in the finalGrouplist
                            //Add final column value with only selected columns and remove the final group from finalGroupList
                            StringGroup findgroup = finalGroupList.Find(searchgroup => searchgroup.GroupName.Equals((node.Tag as StringGroup).GroupName));

                            if (findgroup != null)
                            {
                                //Before adding group , check whether any of the columnvalues selected in that group
                                if (ColumnValuesDict.ContainsKey(findgroup))
                                {
                                    // Adds the value unless the group is already mapped to all of
                                    // its values. The node text is the value itself, since value
                                    // nodes are not shortened.
                                    if (ColumnValuesDict[findgroup].Count != findgroup.ColumnValues.Count)
                                    {
                                        ColumnValuesDict[findgroup].Add(node.Text);
                                    }
                                }
                                else
                                {
                                    ColumnValuesList.Add(node.Text);
                                    ColumnValuesDict.Add(findgroup, ColumnValuesList);
                                }
                            }
                        }
                    }
                }
                // The confirmation only appears when at least one group or value was collected.
                if (ColumnValuesDict.Count > 0 && (MessageBox.Show(Res.ValueGroupManagerNumeric_info_ungroup, Res.AppName, MessageBoxButtons.YesNo) == DialogResult.Yes))
                {
                    //method to remove the columnvalue from VisualValueGroup
                    RemoveColumnValues(ColumnValuesDict);
                }

            }
        }

        /// <summary>
        /// Opens the value picker for the find panel and puts the chosen values into the input box.
        /// An operator must be chosen first, because it decides whether more than one value can be
        /// picked.
        /// </summary>
        private void multiBtnUngroupedList_OnValueListButtonClicked(object sender, ButtonPressedEventArgs e)
        {
            if (Convert.ToString(cmbOperator.EditValue).Equals(""))
            {
                MessageBox.Show(this, Res.ValueGroupManagerNumeric_info_select_operator_to_search, Res.AppName,
                    MessageBoxButtons.OK);
                return;
            }
            multiBtnUngroupedList.Text = "";

            using (var columnist = new GroupColumnValuesList())
            {
                columnist.SelectedColumn = SelectedColumn;

                // Only IN and NOT IN allow picking several values. For an operator not listed
                // here, IsMultiSelection is left as it is.
                switch (Convert.ToString(cmbOperator.EditValue))
                {
                    case "IN":
                        columnist.IsMultiSelection = true;
                        break;
                    case "NOT IN":
                        columnist.IsMultiSelection = true;
                        break;
                    case "is null":
                        columnist.IsMultiSelection = false;
                        break;
                    case "is not null":
                        columnist.IsMultiSelection = false;
                        break;
                    case "contains":
                        columnist.IsMultiSelection = false;
                        break;
                    case "does not contain":
                        columnist.IsMultiSelection = false;
                        break;
                    case "=":
                        columnist.IsMultiSelection = false;
                        break;
                    case "!=":
                        columnist.IsMultiSelection = false;
                        break;
                    case "starts with":
                        columnist.IsMultiSelection = false;
                        break;
                    case "ends with":
                        columnist.IsMultiSelection = false;
                        break;
                }
                // Passes the operator and the data source to the picker, with no values
                // pre-selected.
                columnist.Operator = Convert.ToString(cmbOperator.EditValue);
                columnist.SelectedValues = string.Empty;
                columnist.IMDDB = IMDDB;
                DialogResult dr = columnist.ShowDialog();
                if (DialogResult.Cancel == dr)
                {
                    return;
                }
                multiBtnUngroupedList.Text = columnist.SelectedValues;

            }
        }

        /// <summary>
        /// Opens the drop-down as soon as the Rollup combo editor appears, so a single click shows
        /// the rollup choices.
        /// </summary>
        private void gridView1_ShownEditor(object sender, EventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView view = sender as DevExpress.XtraGrid.Views.Grid.GridView;

            if ((object)view.ActiveEditor is ComboBoxEdit)
            {
                ((ComboBoxEdit)(object)view.ActiveEditor).ShowPopup();
            }
        }

        /// <summary>
        /// The value column cannot be edited; of the data columns, only the Rollup column can get
        /// an editor.
        /// </summary>
        private void gridView1_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView view = sender as DevExpress.XtraGrid.Views.Grid.GridView;

            if (gridView1.FocusedColumn.FieldName.Equals(SelectedColumn.FriendlyName))
            {
                e.Cancel = true;
            }
        }
    }
}
