// Stand-in for DevExpress XtraGrid (not served): the grid control shows the rows its main view's CustomRowFilter leaves.
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public partial class GridControl
    {
        private IBindingList _watchedList;
        private bool _rowFilterPending;

        /// <summary>The inner grid joins: each time it binds its rows (a new or refreshed data source) they are filtered anew.</summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control == _grid) _grid.DataBindingComplete += (s, a) => { WatchList(); ApplyRowFilter(); };
        }

        /// <summary>
        /// Rows the bound list adds, drops, resets or sorts without a new binding (Mono's grid raises no event for them)
        /// are filtered once the change is done.
        /// </summary>
        private void WatchList()
        {
            object source = _grid.DataSource;
            IBindingList list = source as IBindingList ?? (source is IListSource ? ((IListSource)source).GetList() as IBindingList : null);
            if (ReferenceEquals(list, _watchedList)) return;
            if (_watchedList != null) _watchedList.ListChanged -= OnWatchedListChanged;
            _watchedList = list;
            if (list != null) list.ListChanged += OnWatchedListChanged;
        }

        private void OnWatchedListChanged(object sender, ListChangedEventArgs e)
        {
            var view = MainView as GridView;
            if (_rowFilterPending || view == null || !view.HasCustomRowFilter || !_grid.IsHandleCreated) return;
            _rowFilterPending = true;
            _grid.BeginInvoke((MethodInvoker)(() => { _rowFilterPending = false; ApplyRowFilter(); }));
        }

        internal void ApplyRowFilter()
        {
            var view = MainView as GridView;
            if (view != null) view.ApplyCustomRowFilter();
        }
    }
}
