// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Trl;

namespace Quest.Toad.Dov
{
    /// <summary>A viewer showing the first row of a node's data as name/value pairs.</summary>
    public partial class BasePropertyViewControl : DovUserControl
    {
        private readonly DataGridView _grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };

        public BasePropertyViewControl()
        {
            _grid.Columns.Add("Property", "Property");
            _grid.Columns.Add("Value", "Value");
            Controls.Add(_grid);
        }

        public static BasePropertyViewControl CheckControl(ITrl trl, Control oldControl)
        {
            return oldControl as BasePropertyViewControl ?? new BasePropertyViewControl();
        }

        protected override void OnTrlChanged()
        {
            _grid.Rows.Clear();
            var trl = Trl as BaseTrl;
            if (trl == null) return;
            object data;
            try { data = trl.Data; } catch (Exception ex) { _grid.Rows.Add("Error", ex.Message); return; }
            var table = data as FastTable;
            if (trl.Exception != null) _grid.Rows.Add("Error", trl.Exception.Message);
            if (table == null || table.Rows.Count == 0) return;
            FastRow row = table.Rows[0];
            for (int i = 0; i < table.Columns.Count; i++)
                _grid.Rows.Add(table.Columns[i].Caption ?? table.Columns[i].ColumnName, Convert.ToString(row[i]));
        }
    }
}
