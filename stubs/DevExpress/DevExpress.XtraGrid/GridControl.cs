// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using System.Linq;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid
{
    /// <summary>A data grid (a WinForms DataGridView) showing its DataSource through its MainView's columns.</summary>
    public partial class GridControl : UserControl
    {
        private readonly DataGridView _grid;
        private object _dataSource;
        private BaseView _mainView;
        private int _lastRow = -1;

        public GridControl()
        {
            _grid = new LeftClickSortGrid
            {
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                SelectionMode = DataGridViewSelectionMode.RowHeaderSelect,
                AutoGenerateColumns = true
            };
            Controls.Add(_grid);
            MainView = new GridView(this);
            _grid.CurrentCellChanged += (s, e) =>
            {
                int now = _grid.CurrentRow == null ? GridView.InvalidRowHandle : _grid.CurrentRow.Index;
                if (now != _lastRow) { int prev = _lastRow; _lastRow = now; var v = MainView as GridView; if (v != null) v.RaiseFocusedRowChanged(prev, now); }
            };
            _grid.CellValueChanged += (s, e) =>
            {
                var v = MainView as GridView;
                if (v == null || e.RowIndex < 0 || e.ColumnIndex < 0) return;
                var col = _grid.Columns[e.ColumnIndex].Tag as GridColumn;
                v.RaiseCellValueChanged(e.RowIndex, col, _grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
            };
            _grid.MouseDown += (s, e) => { var v = MainView as GridView; if (v != null) v.RaiseMouseDown(e); };
            _grid.MouseUp += (s, e) => RaiseGridMouseUp(e);
            _grid.DoubleClick += (s, e) => OnDoubleClick(e);
            _grid.CellBeginEdit += (s, e) => { var v = MainView as GridView; if (v != null && !v.OptionsBehavior.Editable) e.Cancel = true; };
            _grid.CellFormatting += (s, e) => FormatCell(e);
            _grid.DataError += (s, e) => { e.ThrowException = false; };
        }

        internal DataGridView InnerGrid { get { return _grid; } }

        private bool _selecting;

        /// <summary>
        /// Focuses the grid. Mono raises the enclosing control's Enter again while that Enter is running, so a Select of the grid
        /// from it (the grid focused on entry) would select it for ever; the nested call is left out.
        /// </summary>
        protected override void Select(bool directed, bool forward)
        {
            if (_selecting) return;
            _selecting = true;
            try { base.Select(directed, forward); }
            finally { _selecting = false; }
        }

        public BaseView MainView
        {
            get { return _mainView; }
            set { _mainView = value; if (value != null) value.GridControl = this; ApplyColumns(); }
        }

        public BaseView DefaultView { get { return _mainView; } }
        public List<BaseView> ViewCollection { get; } = new List<BaseView>();
        public bool UseEmbeddedNavigator { get; set; }

        public virtual object DataSource
        {
            get { return _dataSource; }
            set
            {
                _dataSource = value;
                _grid.DataSource = null;
                _grid.AutoGenerateColumns = !(MainView is GridView) || ((GridView)MainView).Columns.Count == 0;
                _grid.DataSource = ToBindable(value);
                PopulateViewColumns();
                ApplyColumns();
            }
        }

        private object ToBindable(object value)
        {
            var list = value as System.Collections.IList;
            if (list != null && !(value is System.ComponentModel.IBindingList)) return new FieldsBindingSource(this) { DataSource = value };
            return value;
        }

        /// <summary>
        /// A plain list bound to the grid: a view's column shows its row's field by FieldName even where the field is hidden
        /// from data binding ([Browsable(false)]), as the grid's columns do; columns made from the list show the browsable fields.
        /// </summary>
        private sealed class FieldsBindingSource : BindingSource
        {
            private readonly GridControl _owner;
            public FieldsBindingSource(GridControl owner) { _owner = owner; }

            public override PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
            {
                var shown = base.GetItemProperties(listAccessors);
                var view = _owner.MainView as GridView;
                if (view == null || listAccessors != null && listAccessors.Length > 0) return shown;
                var all = TypeDescriptor.GetProperties(ListBindingHelper.GetListItemType(List));
                var fields = new PropertyDescriptorCollection(shown.Cast<PropertyDescriptor>().ToArray());
                foreach (var c in view.Columns.Where(c => !string.IsNullOrEmpty(c.FieldName)))
                {
                    var hidden = fields.Find(c.FieldName, false) == null ? all.Find(c.FieldName, false) : null;
                    if (hidden != null) fields.Add(hidden);
                }
                return fields;
            }
        }

        public void RefreshDataSource()
        {
            if (ParsingComboCell) { if (IsHandleCreated) BeginInvoke((Action)RefreshDataSource); return; }
            var bs = _grid.DataSource as BindingSource;
            // rows that still show the list's items are only drawn again: the focused cell and an open editor stay
            if (bs != null && bs.Count == _grid.Rows.Count && Enumerable.Range(0, bs.Count).All(i => ReferenceEquals(_grid.Rows[i].DataBoundItem, bs[i]))) _grid.Invalidate();
            else if (bs != null) bs.ResetBindings(false);
            else { object v = _grid.DataSource; _grid.DataSource = null; _grid.DataSource = v; ApplyColumns(); }
        }

        /// <summary>Makes the DataGridView columns from the view's columns (bound by FieldName, in VisibleIndex order).</summary>
        internal void ApplyColumns()
        {
            var view = MainView as GridView;
            if (view == null || view.Columns.Count == 0) return;
            _grid.AutoGenerateColumns = false;
            var shown = view.Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
            // the same columns stay (with the focused cell and its editor), as the grid keeps them when a view takes them over again
            if (shown.SequenceEqual(_grid.Columns.Cast<DataGridViewColumn>().Select(dc => dc.Tag))) return;
            _grid.Columns.Clear();
            foreach (var c in shown)
            {
                DataGridViewColumn dc = c.ColumnEdit is DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit
                    ? (DataGridViewColumn)new DataGridViewCheckBoxColumn()
                    : new DataGridViewTextBoxColumn();
                if (c.ColumnEdit is DevExpress.XtraEditors.Repository.RepositoryItemComboBox) dc.CellTemplate = new ComboTextCell();
                dc.DataPropertyName = c.FieldName;
                dc.HeaderText = c.GetTextCaption();
                dc.Name = string.IsNullOrEmpty(c.Name) ? c.FieldName : c.Name;
                dc.Width = c.Width;
                dc.ReadOnly = !c.OptionsColumn.AllowEdit || c.OptionsColumn.ReadOnly;
                dc.Tag = c;
                _grid.Columns.Add(dc);
            }
        }
    }
}
