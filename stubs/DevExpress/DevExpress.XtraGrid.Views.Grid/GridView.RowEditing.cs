// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.ComponentModel;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView
    {
        private GridColumn focusedColumn;

        /// <summary>The column of the focused cell (a click in a cell focuses its column; setting it moves the focused cell there).</summary>
        public GridColumn FocusedColumn
        {
            get { var cell = Grid == null ? null : Grid.CurrentCell; return cell == null ? focusedColumn : Grid.Columns[cell.ColumnIndex].Tag as GridColumn ?? focusedColumn; }
            set
            {
                focusedColumn = value;
                if (Grid == null || Grid.CurrentCell == null) return;
                foreach (System.Windows.Forms.DataGridViewColumn c in Grid.Columns)
                    if (c.Tag == value && c.Visible) Grid.CurrentCell = Grid.Rows[Grid.CurrentCell.RowIndex].Cells[c.Index];
            }
        }

        /// <summary>Raised before a cell editor opens; setting Cancel keeps it closed.</summary>
        public event CancelEventHandler ShowingEditor;

        /// <summary>Whether a cell editor is open (the stand-in edits cells in the grid itself, so none is).</summary>
        public bool IsEditing { get { return ActiveEditor != null; } }

        /// <summary>The open cell editor, if any.</summary>
        public TextEdit ActiveEditor { get; private set; }

        /// <summary>The find panel options.</summary>
        public GridOptionsFind OptionsFind { get; } = new GridOptionsFind();

        /// <summary>Adds a new row to the data source (a DataTable's new row, or a new item of a list).</summary>
        public void AddNewRow()
        {
            object source = GridControl == null ? null : GridControl.DataSource;
            var table = source as System.Data.DataTable;
            if (table != null) { table.Rows.Add(table.NewRow()); return; }
            var binding = source as System.ComponentModel.IBindingList;
            if (binding != null && binding.AllowNew) binding.AddNew();
        }

        /// <summary>Selects every row.</summary>
        public void SelectAll() { }

        /// <summary>Checks the open editor's value; the stand-in edits in place, so it is always valid.</summary>
        public bool ValidateEditor() { return true; }
        public void HideEditor() { ActiveEditor = null; }
        public void CancelUpdateCurrentRow() { }

        /// <summary>Removes the row from the data source (a DataTable's row, or an item of a list).</summary>
        public void DeleteRow(int rowHandle)
        {
            object source = GridControl == null ? null : GridControl.DataSource;
            var table = source as System.Data.DataTable;
            if (table != null && rowHandle >= 0 && rowHandle < table.Rows.Count) { table.Rows[rowHandle].Delete(); return; }
            var list = source as System.Collections.IList;
            if (list != null && rowHandle >= 0 && rowHandle < list.Count) list.RemoveAt(rowHandle);
        }

        protected bool RaiseShowingEditor() { var e = new CancelEventArgs(); ShowingEditor?.Invoke(this, e); return !e.Cancel; }
    }
}
