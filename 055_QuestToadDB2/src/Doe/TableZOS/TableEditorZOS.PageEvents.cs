using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Base;
using Quest.Toad.Controls;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Doe.TableZOS
{
    /// <summary>
    /// Table editor zOS: the event handlers of the pages (columns, partitions, periods and hash
    /// organization) and the button states they keep up to date.
    /// </summary>
    public sealed partial class TableEditorZOS
    {
        #region Columns page

        /// <summary>
        /// Rebuilds the Type combo from the focused column's type list. It leaves the combo empty
        /// when no column is focused.
        /// </summary>
        private void ReloadDataTypesEditor()
        {
            // Image indexes into the global image list: built-in types and distinct types.
            const int datatypeIndex = 323;
            const int udtIndex = 232;

            repositoryComboBoxDataType.Items.Clear();
            repositoryComboBoxDataType.SmallImages = GlobalImageListManager.ImageList;

            ZosTableColumnProperties column = columnPropertyGrid.SelectedObject as ZosTableColumnProperties;
            if (column == null)
                return;

            foreach (ITrl trl in column.ColumnTypeList)
            {
                repositoryComboBoxDataType.Items.Add(new ImageComboBoxItem
                {
                    Description = trl.Name,
                    ImageIndex = trl.Name == "Distinct Type" ? udtIndex : datatypeIndex,
                    Value = trl
                });
            }
        }

        private void repositoryComboBoxDataType_EditValueChanged(object sender, EventArgs e)
        {
            ImageComboBoxEdit comboBox = sender as ImageComboBoxEdit;
            // The edit value is the ITrl stored as the item Value in ReloadDataTypesEditor. Any
            // other value is ignored.
            ITrl trl = comboBox == null ? null : comboBox.EditValue as ITrl;
            if (trl == null)
                return;
            ZosTableColumnProperties column = columnPropertyGrid.SelectedObject as ZosTableColumnProperties;
            if (column != null)
            {
                // DatatypeTrl is set through its property descriptor, so the column reacts as to
                // an edit in the property grid.
                PropertyDescriptor pd = column.GetProperty("DatatypeTrl");
                pd.SetValue(column, trl);
                gridColumns.RefreshDataSource();
                columnPropertyGrid.Refresh();
            }
        }

        /// <summary>
        /// Shows the focused column in the property grid and sets the move and remove buttons. In
        /// an alter, existing columns (the first m_upRowIndex - 1 rows) keep their place. Called with
        /// null arguments when the Columns page is shown again.
        /// </summary>
        private void gridviewColumns_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            int rowHandle = gridviewColumns.FocusedRowHandle;
            ZosTableColumnProperties column = rowHandle >= 0 ? gridviewColumns.GetRow(rowHandle) as ZosTableColumnProperties : null;
            columnPropertyGrid.SelectedObject = column;
            ReloadDataTypesEditor();

            bool hasRow = column != null;
            bool movable = hasRow && (!IsAlter || !column.IsExisting);
            removeColumnButton.Enabled = hasRow && (!IsAlter || !column.IsExisting);
            moveUp.Enabled = movable && rowHandle > 0 && (!IsAlter || rowHandle >= m_upRowIndex);
            moveDown.Enabled = movable && rowHandle < gridviewColumns.RowCount - 1;
        }

        /// <summary>
        /// A renamed column is checked against the other names; a change to a column used for
        /// partitioning rebuilds the partition limit rows.
        /// </summary>
        private void gridviewColumns_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            ZosTableColumnProperties column = gridviewColumns.GetRow(e.RowHandle) as ZosTableColumnProperties;
            if (column == null)
                return;

            if (e.Column == colName && ColumnNameExists(column.Name))
            {
                string txt = Global.GetString("{0} is a duplicate column name", column.Name);
                ConfirmationForm.Show(Confirmations.ConfirmationsNoAsk, ConfirmationButtons.OK, SystemIcons.Error, Global.ApplicationTitle, txt);
            }

            if (column.UseInParts)
                UpdatePartitionsColumns();

            columnPropertyGrid.Refresh();
        }

        /// <summary>The Type cell shows the column's type as written (length and units included).</summary>
        private void gridviewColumns_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            if (e.Column.FieldName != "DatatypeTrl")
                return;
            ZosTableColumnProperties column = gridviewColumns.GetRow(gridviewColumns.GetRowHandle(e.ListSourceRowIndex)) as ZosTableColumnProperties;
            if (column != null)
                e.DisplayText = column.DataTypeDisplay;
            else if (e.Value != null)
                e.DisplayText = e.Value.ToString();
        }

        /// <summary>
        /// Not null from the grid's check box. Making an existing column NOT NULL without a default
        /// warns once per editor that rows holding nulls make the alter fail.
        /// </summary>
        private void repositoryItemNotNull_CheckedChanged(object sender, EventArgs e)
        {
            CheckEdit checkEdit = sender as CheckEdit;
            ZosTableColumnProperties column = gridviewColumns.GetFocusedRow() as ZosTableColumnProperties;
            if (checkEdit == null || column == null)
                return;

            column.IsNotNulls = checkEdit.Checked;
            if (IsAlter && column.IsExisting && column.IsNotNulls && string.IsNullOrEmpty(column.DefaultValue) && !m_notnullmsgonce)
            {
                m_notnullmsgonce = true;
                string message = Global.GetString("Specifying an existing column as not null without specifying a default value may cause the alter to fail when the table holds null values.");
                ConfirmationForm.Show(Confirmations.ConfirmationsNoAsk, ConfirmationButtons.OK, SystemIcons.Warning, Global.ApplicationTitle, message);
            }
            columnPropertyGrid.Refresh();
        }

        private void columnPropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            gridColumns.RefreshDataSource();
            ZosTableColumnProperties column = columnPropertyGrid.SelectedObject as ZosTableColumnProperties;
            if (column == null)
                return;

            switch (e.ChangedItem.PropertyDescriptor == null ? e.ChangedItem.Label : e.ChangedItem.PropertyDescriptor.Name)
            {
                case "Name":
                    if (ColumnNameExists(column.Name))
                    {
                        string txt = Global.GetString("{0} is a duplicate column name", column.Name);
                        ConfirmationForm.Show(Confirmations.ConfirmationsNoAsk, ConfirmationButtons.OK, SystemIcons.Error, Global.ApplicationTitle, txt);
                    }
                    if (column.UseInParts)
                        UpdatePartitionsColumns();
                    break;
                case "UseInParts":
                case "PartColOrder":
                    UpdatePartitionsColumns();
                    break;
                case "DatatypeTrl":
                    ReloadDataTypesEditor();
                    break;
            }
        }

        #endregion

        #region Partitions page

        /// <summary>Adds a partition after the last one (its limit values start empty).</summary>
        private void AddPartition(object sender, EventArgs e)
        {
            _tableProps.TSParts++;
            UpdatePartitionsColumns();
            partitionControl.GridView.FocusedRowHandle = partitionControl.GridView.RowCount - 1;
            UpdatePartitionsButtonsState();
        }

        /// <summary>
        /// Removes the last partition. In an alter only partitions added in this editor can go; the
        /// table keeps at least one.
        /// </summary>
        private void RemovePartition(object sender, EventArgs e)
        {
            if (_tableProps.TSParts <= 1 || (IsAlter && _tableProps.TSParts <= m_origpartcount))
                return;
            _tableProps.TSParts--;
            UpdatePartitionsColumns();
            UpdatePartitionsButtonsState();
        }

        private void gridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            UpdatePartitionsButtonsState();
        }

        /// <summary>
        /// Add is offered while partitioning columns exist; Remove only for the last partition, and
        /// in an alter only when it was added in this editor.
        /// </summary>
        private void UpdatePartitionsButtonsState()
        {
            int rows = partitionControl.GridView.RowCount;
            bool hasPartColumns = _tableProps.Columns.Any(column => column.UseInParts);
            buttonAddPartition.Enabled = hasPartColumns;
            btnRemovePartition.Enabled = rows > 1
                                         && _tableProps.TSParts > 1
                                         && (!IsAlter || _tableProps.TSParts > m_origpartcount);
        }

        #endregion

        #region Periods page

        private void gridViewPeriods_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            propertyGridPeriod.SelectedObject = gridViewPeriods.GetRow(e.FocusedRowHandle) as TablePeriodProperties;
            DisablePeriodButtons();
        }

        /// <summary>
        /// At most two periods are allowed (a system and a business period), and Remove needs at
        /// least one.
        /// </summary>
        private void DisablePeriodButtons()
        {
            btnPeriodRemove.Enabled = _tableProps.Periods.Count > 0;
            btnPeriodAdd.Enabled = _tableProps.Periods.Count < 2;
        }

        private void btnPeriodAdd_Click(object sender, EventArgs e)
        {
            // The new period is focused, so its properties open in the lower grid.
            TablePeriodProperties period = new TablePeriodProperties(_tableProps, IsAlter);
            _tableProps.Periods.Add(period);
            gridControlPeriods.RefreshDataSource();
            gridViewPeriods.FocusedRowHandle = gridViewPeriods.GetRowHandle(_tableProps.Periods.Count - 1);
            propertyGridPeriod.SelectedObject = period;
            DisablePeriodButtons();
        }

        private void btnPeriodRemove_Click(object sender, EventArgs e)
        {
            int index = gridViewPeriods.GetFocusedDataSourceRowIndex();
            if (index >= 0 && index < _tableProps.Periods.Count)
                _tableProps.Periods.RemoveAt(index);
            gridControlPeriods.RefreshDataSource();
            propertyGridPeriod.SelectedObject = gridViewPeriods.GetFocusedRow() as TablePeriodProperties;
            DisablePeriodButtons();
        }

        #endregion

        #region Hash organization page

        /// <summary>
        /// The columns that can still go into the hash key: NOT NULL columns of a simple type (no
        /// LOB, DECFLOAT or XML) that are not in the key yet, in table order.
        /// </summary>
        private void UpdateListboxAvailableCols()
        {
            _availableColsForHashKey.Clear();
            foreach (ZosTableColumnProperties column in _tableProps.Columns)
            {
                if (IsNotNullSimpleColumn(column.Name) && !_hashKeyCols.Contains(column.Name))
                    _availableColsForHashKey.Add(column.Name);
            }
            UpdateButtonsState();
        }

        /// <summary>Drops key columns that no longer exist or no longer qualify for the hash key.</summary>
        private void CheckHashKeyColsExistence()
        {
            foreach (string name in _hashKeyCols.ToList())
            {
                if (!IsNotNullSimpleColumn(name))
                    _hashKeyCols.Remove(name);
            }
            UpdateButtonsState();
        }

        /// <summary>Add, Remove, Up and Down follow the selections of the two lists.</summary>
        private void UpdateButtonsState()
        {
            int keyIndex = listBoxControlColsInHash.SelectedIndex;
            simpleButtonAddCol.Enabled = _availableColsForHashKey.Count > 0 && listBoxControlAvailableCols.SelectedIndex >= 0;
            simpleButtonRemoveCol.Enabled = _hashKeyCols.Count > 0 && keyIndex >= 0;
            simpleButtonUp.Enabled = keyIndex > 0;
            simpleButtonDown.Enabled = keyIndex >= 0 && keyIndex < _hashKeyCols.Count - 1;
        }

        private void listBoxControlAvailableCols_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateButtonsState();
        }

        private void listBoxControlColsInHash_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateButtonsState();
        }

        /// <summary>Moves the chosen available column to the end of the hash key.</summary>
        private void simpleButtonAddCol_Click(object sender, EventArgs e)
        {
            string name = listBoxControlAvailableCols.SelectedItem as string;
            if (name == null)
                return;
            _availableColsForHashKey.Remove(name);
            _hashKeyCols.Add(name);
            listBoxControlColsInHash.SelectedIndex = _hashKeyCols.Count - 1;
            UpdateButtonsState();
        }

        /// <summary>Takes the chosen column out of the hash key (back to the available list).</summary>
        private void simpleButtonRemoveCol_Click(object sender, EventArgs e)
        {
            string name = listBoxControlColsInHash.SelectedItem as string;
            if (name == null)
                return;
            _hashKeyCols.Remove(name);
            UpdateListboxAvailableCols();
        }

        private void simpleButtonUp_Click(object sender, EventArgs e)
        {
            MoveHashKeyColumn(-1);
        }

        private void simpleButtonDown_Click(object sender, EventArgs e)
        {
            MoveHashKeyColumn(1);
        }

        /// <summary>Moves the chosen key column one place up (-1) or down (1) in the key order.</summary>
        private void MoveHashKeyColumn(int offset)
        {
            int index = listBoxControlColsInHash.SelectedIndex;
            int target = index + offset;
            if (index < 0 || target < 0 || target >= _hashKeyCols.Count)
                return;
            string name = _hashKeyCols[index];
            _hashKeyCols.RemoveAt(index);
            _hashKeyCols.Insert(target, name);
            listBoxControlColsInHash.SelectedIndex = target;
            UpdateButtonsState();
        }

        #endregion
    }
}
