// Stand-in for DevExpress XtraGrid (not served): the view's CustomRowFilter and its active filter decide which of the grid's rows are shown.
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView
    {
        internal bool HasCustomRowFilter { get { return CustomRowFilter != null || ActiveFilterEnabled && ActiveFilterString.Length > 0; } }

        /// <summary>Shows the data source's rows again and filters them anew.</summary>
        public override void RefreshData()
        {
            base.RefreshData();
            ApplyCustomRowFilter();
        }

        /// <summary>
        /// Raises CustomRowFilter for each data row (ListSourceRow: its index in the bound list) and shows the rows it
        /// leaves: a handled row as the handler's Visible says, a row it doesn't handle passes; then the active filter
        /// (ActiveFilterString, where enabled) keeps the rows its criteria is true for. The focus moves to the nearest
        /// row shown first: the grid can't hide the row its currency manager stands on.
        /// </summary>
        internal void ApplyCustomRowFilter()
        {
            DataGridView grid = Grid;
            RowFilterEventHandler handler = CustomRowFilter;
            if (grid == null || !HasCustomRowFilter) return;
            CurrencyManager manager = grid.DataSource == null || grid.BindingContext == null ? null : grid.BindingContext[grid.DataSource, grid.DataMember] as CurrencyManager;
            var filter = manager == null || !ActiveFilterEnabled || ActiveFilterString.Length == 0 ? null
                : new DevExpress.Data.Filtering.Helpers.ExpressionEvaluator(manager.GetItemProperties(), DevExpress.Data.Filtering.CriteriaOperator.Parse(ActiveFilterString));
            int count = grid.Rows.Count;
            var shown = new bool[count];
            _rowFilterPass = true;
            try
            {
                for (int i = 0; i < count; i++)
                {
                    var e = new RowFilterEventArgs { ListSourceRow = i };
                    if (handler != null) handler(this, e);
                    shown[i] = (!e.Handled || e.Visible) && (filter == null || true.Equals(filter.Evaluate(manager.List[i])));
                }
            }
            finally { _rowFilterPass = false; }
            for (int i = 0; i < count; i++)
                if (shown[i] && !grid.Rows[i].Visible) grid.Rows[i].Visible = true;

            int current = grid.CurrentCell == null ? -1 : grid.CurrentCell.RowIndex;
            int target = NearestShown(shown, current);
            int col = grid.CurrentCell != null && grid.Columns[grid.CurrentCell.ColumnIndex].Visible ? grid.CurrentCell.ColumnIndex : FirstVisibleColumn();
            if (target < 0) grid.CurrentCell = null;
            else if (target != current && col >= 0) grid.CurrentCell = grid.Rows[target].Cells[col];

            int position = manager == null ? -1 : manager.Position;
            if (target >= 0 && position >= 0 && position < count && !shown[position]) { manager.Position = target; position = target; }
            for (int i = 0; i < count; i++)
                if (!shown[i] && grid.Rows[i].Visible && i != position) grid.Rows[i].Visible = false;
            if (position >= 0 && position < count && !shown[position] && grid.Rows[position].Visible && count > 1)
            {
                // No row is shown. The manager moves to the last row, hidden (the grid then has no current row, as
                // it finds no shown row from there on), so that the row it stood on can be hidden too; standing on
                // the last row, it steps to the first one before.
                int last = count - 1;
                if (position == last) { grid.Rows[0].Visible = true; manager.Position = 0; grid.Rows[last].Visible = false; position = 0; }
                manager.Position = last;
                grid.Rows[position].Visible = false;
            }
        }

        private static int NearestShown(bool[] shown, int current)
        {
            if (current >= 0 && current < shown.Length && shown[current]) return current;
            for (int i = current < 0 ? 0 : current; i < shown.Length; i++) if (shown[i]) return i;
            for (int i = current - 1; i >= 0; i--) if (shown[i]) return i;
            return -1;
        }
    }
}
