// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public partial class GridControl
    {
        /// <summary>
        /// A grid view without columns gets one column per field of the new data source (as the grid populates its
        /// columns on binding), so code that reads or formats the view's columns finds them.
        /// </summary>
        private void PopulateViewColumns()
        {
            var view = MainView as GridView;
            if (view == null || view.Columns.Count > 0 || !_grid.AutoGenerateColumns) return;
            AddViewColumns(view);
        }

        /// <summary>Binds the data source again with generated columns and makes the view's columns from them.</summary>
        internal void RepopulateColumns()
        {
            var view = MainView as GridView;
            if (view == null) return;
            _grid.DataSource = null;
            _grid.Columns.Clear();
            _grid.AutoGenerateColumns = true;
            _grid.DataSource = ToBindable(_dataSource);
            AddViewColumns(view);
            ApplyColumns();
        }

        /// <summary>
        /// A mouse button released over the grid is the grid control's MouseUp (the grid is one control), so a
        /// context menu bound to the control (BarManager.SetPopupContextMenu) opens on a right-click in the grid.
        /// </summary>
        private void RaiseGridMouseUp(MouseEventArgs e)
        {
            System.Drawing.Point p = PointToClient(_grid.PointToScreen(e.Location));
            OnMouseUp(new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta));
        }

        /// <summary>
        /// A cell shows its value as its column's list editor names it, else as its column's DisplayFormat gives it
        /// (FormatType/FormatString, or the Format provider for Custom); a column with FormatType None shows the plain value.
        /// </summary>
        private void FormatCell(DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex < 0 || e.Value == null || e.Value is System.DBNull || e.DesiredType != typeof(string)) return;
            var col = _grid.Columns[e.ColumnIndex].Tag as GridColumn;
            string listed = col == null ? null : ListedText(col.ColumnEdit, e.Value);
            if (listed != null) { e.Value = listed; e.FormattingApplied = true; return; }
            // an object of the row (a data type, say) shows its own text, which Mono's formatting leaves blank
            if (!(e.Value is System.IConvertible || e.Value is System.IFormattable || e.Value is System.Array)) { e.Value = e.Value.ToString(); e.FormattingApplied = true; return; }
            if (col == null || col.DisplayFormat.FormatType == DevExpress.Utils.FormatType.None) return;
            e.Value = col.DisplayFormat.GetDisplayText(e.Value);
            e.FormattingApplied = true;
        }

        /// <summary>
        /// The text a column's list editor shows for a value: the description of the image combo box item that holds it, or the
        /// display member of the lookup's row whose value member holds it (null when the editor lists no such value).
        /// </summary>
        private static string ListedText(DevExpress.XtraEditors.Repository.RepositoryItem edit, object value)
        {
            var images = edit as DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox;
            if (images != null)
                return images.Items.OfType<DevExpress.XtraEditors.Controls.ImageComboBoxItem>().Where(i => Equals(i.Value, value)).Select(i => i.Description).FirstOrDefault();
            var lookUp = edit as DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit;
            var rows = lookUp == null || string.IsNullOrEmpty(lookUp.DisplayMember) ? null : lookUp.DataSource as System.Collections.IEnumerable;
            if (rows == null) return null;
            foreach (object row in rows)
                if (Equals(string.IsNullOrEmpty(lookUp.ValueMember) ? row : Member(row, lookUp.ValueMember), value))
                    return System.Convert.ToString(Member(row, lookUp.DisplayMember));
            return null;
        }

        private static object Member(object row, string name)
        {
            var property = System.ComponentModel.TypeDescriptor.GetProperties(row)[name];
            return property == null ? null : property.GetValue(row);
        }

        private void AddViewColumns(GridView view)
        {
            foreach (DataGridViewColumn dc in _grid.Columns.Cast<DataGridViewColumn>().OrderBy(c => c.DisplayIndex))
            {
                if (string.IsNullOrEmpty(dc.DataPropertyName)) continue;
                view.Columns.Add(new GridColumn
                {
                    Name = "col" + dc.DataPropertyName, FieldName = dc.DataPropertyName, Caption = dc.HeaderText,
                    VisibleIndex = view.Columns.Count, ColumnType = dc.ValueType ?? typeof(object)
                });
            }
        }
    }
}
