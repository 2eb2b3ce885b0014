/*
 * Lets the user build the column list of a table type in a grid, with a property grid below that
 * shows the focused column. Assigning Trl fills the data type combo box and picks the default
 * type. When Trl is a FunctionTrl, it also appends one column for each input parameter row. The
 * grid is bound to the working list, which Columns and UndoChanges manage. Add creates a column
 * with the next free COLUMN_n name, Remove takes out and disposes the focused column, and focus
 * changes load the focused row into the property grid.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Controls;
using Quest.Toad.SAPHana.Trl.SAPHana.Function;
using Quest.Toad.SAPHana.Trl.SAPHana.Datatype;
using Quest.Toad.SAPHana.Trl;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace Quest.Toad.SAPHana.Doe.SAPHana.Function {
    public partial class TableTypeColumnControl : BaseUserControl {
        /// <summary>
        /// Set by ReloadDataTypeEditor to the combo item named exactly "int"; it stays null until
        /// Trl is assigned, or if no item has that name.
        /// </summary>
        private DataTypeTrl defaultDataTypeTrl;
        /// <summary>
        /// Working list the grid is bound to; Add, Remove and the Trl setter change it in place,
        /// while UndoChanges swaps in a new list object.
        /// </summary>
        private List<TableTypeColumnProperties> columns = new List<TableTypeColumnProperties>();
        /// <summary>
        /// The list last passed to the Columns setter. UndoChanges copies it back in as the working
        /// list.
        /// </summary>
        private List<TableTypeColumnProperties> originColumns = new List<TableTypeColumnProperties>();
        private ITrl trl;

        #region Consturctor

        public TableTypeColumnControl() {
            InitializeComponent();
            
            InitGridColumns();
        }

        #endregion


        /// <summary>
        /// Defines the Name and Type columns, binding them to the ParameterName and DataType
        /// properties, with the Type column edited through the shared data type combo box.
        /// </summary>
        private void InitGridColumns() {
            var firstView = CurrentView;
            // newView is never attached to the grid; it only serves as the source passed to
            // SynchronizeData on the main view.
            GridView newView = new GridView();
            var columnName = new DevExpress.XtraGrid.Columns.GridColumn() {
                FieldName = "ParameterName",
                Caption = "Name",
                VisibleIndex = 0,
                ColumnEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit(),
                Width = 20,
            };
            var columnType = new DevExpress.XtraGrid.Columns.GridColumn() {
                FieldName = "DataType",
                Caption = "Type",
                VisibleIndex = 1,
                ColumnEdit = repositoryItemComboBox,
                Width = 20,
            };
            newView.Columns.Add(columnName);
            newView.Columns.Add(columnType);
            firstView.SynchronizeData(newView);
            // Binds the grid to the list instance held at this moment, so code that replaces the
            // list has to rebind, as UndoChanges does.
            gridControl.DataSource = columns;
            // gridView1 is the main view, so this handler runs in addition to
            // gridView1_FocusedRowChanged, which the designer wires.
            CurrentView.FocusedRowChanged += new FocusedRowChangedEventHandler(ToadGrid_FocusedRowChangedHandler);
        }

        DevExpress.XtraGrid.Views.Grid.GridView CurrentView {
            get { return (DevExpress.XtraGrid.Views.Grid.GridView)gridControl.MainView; }
        }


        /// <summary>
        /// The new column's constructor reads Trl.Connection, so Trl has to be assigned first. If
        /// defaultDataTypeTrl is still null, the DataType assignment changes nothing, and the
        /// column's DataType getter later falls back to the first type in its list.
        /// </summary>
        public void NewParameter() {
            TableTypeColumnProperties col = new TableTypeColumnProperties(Trl);
            col.ParameterName = NewParameterName();
            col.DataType = defaultDataTypeTrl;
            col.Length = 10;
            columns.Add(col);
            RefreshGrid();
            // The new column was appended, so Count - 1 is its row; focusing it and selecting it
            // shows it in the property grid right away.
            CurrentView.FocusedRowHandle = columns.Count - 1;
            livePropertyGridParameterProperties.SelectedObject = col;
        }


        private void RefreshGrid() {
            gridControl.RefreshDataSource();
             
        }


        private void simpleButtonAdd_Click(object sender, EventArgs e) {
            NewParameter();
        }


        private void ToadGrid_FocusedRowChangedHandler(object sender, FocusedRowChangedEventArgs args) {
            FunctionParameterProperties param = CurrentView.GetRow(CurrentView.FocusedRowHandle) as FunctionParameterProperties;
            if (param != null) {
                livePropertyGridParameterProperties.SelectedObject = param;
            }
        }


        private void ReloadDataTypeEditor(ITrl trl) {
            string datatypeName = "int";

            // The items are cleared first so that assigning Trl again does not duplicate entries.
            repositoryItemComboBox.Items.Clear();
            DataTypeListTrl options = new DataTypeListTrl(trl.Parser.Schema, trl.Connection);
            foreach (DataTypeTrl item in options.GetTrls()) {
                // This comparison is case-sensitive; if several items match, the last one wins.
                if (item.Name == datatypeName)
                    defaultDataTypeTrl = item;
                repositoryItemComboBox.Items.Add(item);
            }
        }

        /// <summary>
        /// The scan restarts from the first column after each hit, so list order does not matter.
        /// For example, with COLUMN_2 and COLUMN_1 present, seq goes 1, 2, 3 and the result is
        /// COLUMN_3.
        /// </summary>
        private string NewParameterName() {
            int seq = 1;
            bool found = true;
            while (found) {
                found = false;
                foreach (TableTypeColumnProperties col in columns) {
                    if (col.ParameterName == string.Format("COLUMN_{0}", seq)) {
                        seq++;
                        found = true;
                        break;
                    }
                }
            }
            return string.Format("COLUMN_{0}", seq);
        }

        public ITrl Trl {
            get { return this.trl; }
            set {
                this.trl = value;

                // A null value is stored, but nothing is reloaded and no columns are added.
                if (trl == null) return;

                this.ReloadDataTypeEditor(trl);

                if (trl is FunctionTrl) {
                    SAPHanaShowTrl trl2 = (SAPHanaShowTrl)((FunctionTrl)trl).GetInputParametersTrl();
                    
                    var ft = trl2.FastTable;
                    // Rows are appended to the existing working list without clearing it, and
                    // originColumns is left unchanged.
                    foreach (var row in ft.Rows) {
                        var column = new TableTypeColumnProperties(this.trl);
                        column.ParameterName = row["PARAMETER_NAME"].ToString();
                        string dataType = row["DATA_TYPE_NAME"].ToString();
                        // Empty or non-numeric text is read as 0.
                        int length;
                        int.TryParse(row["LENGTH"].ToString(), out length);
                        int scale;
                        int.TryParse(row["SCALE"].ToString(), out scale);
                        int precision;
                        int.TryParse(row["LENGTH"].ToString(), out precision);

                        // The type name is matched ignoring case. If no type matches, the column
                        // keeps its default data type and zero sizes, but it is still added.
                        var x = column.DataTypeList.GetTrls();
                        foreach (ITrl type in x) {
                            if (type.Name.Equals(dataType, StringComparison.InvariantCultureIgnoreCase)) {
                                column.DataType = type;
                                column.Length = length;
                                column.Scale = scale;
                                column.Precision = precision;
                                break;
                            }
                        }
                        this.Columns.Add(column);
                    }
                }
            }
        }

        public List<TableTypeColumnProperties> Columns {
            get {
                return columns;
            }
            // A null value is ignored. Otherwise the items are appended to the working list, and
            // the given list itself is kept for UndoChanges.
            set {
                if(value == null)
                    return;
                
                for(int i = 0; i < value.Count; i++){
                    this.columns.Add(value[i]);
                }
                this.originColumns = value;
            }
        }

        private void simpleButtonRemove_Click(object sender, EventArgs e) {
            RemoveColumn();
        }

        private void RemoveColumn() {
            // If the focused row is not a column object, nothing is removed.
            var col = CurrentView.GetRow(CurrentView.FocusedRowHandle) as TableTypeColumnProperties;
            if (col != null) {
                columns.Remove(col);
                // The column is disposed only after it leaves the list, and the grid is then
                // refreshed to drop its row.
                col.Dispose();
                RefreshGrid();
            }
        }

        private void gridView1_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e) {
            TableTypeColumnProperties param = CurrentView.GetRow(CurrentView.FocusedRowHandle) as TableTypeColumnProperties;
            if (param != null) {
                livePropertyGridParameterProperties.SelectedObject = param;
            }
        }

        /// <summary>
        /// Replaces the working list with a copy of the one last given to the Columns setter, or an
        /// empty list if it was never set.
        /// </summary>
        public void UndoChanges() {
            // A new list with the same items is built, so later edits to the working list do not
            // change originColumns.
            this.columns = new List<TableTypeColumnProperties>(originColumns);
            // A new list object has to be rebound, because the grid still holds the old one.
            gridControl.DataSource = columns;
            RefreshGrid();
        }
    }
}
