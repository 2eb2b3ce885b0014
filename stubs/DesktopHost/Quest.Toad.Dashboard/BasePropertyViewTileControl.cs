// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Data;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;

namespace Quest.Toad.Dashboard
{
    /// <summary>A tile showing the first row of a query as name/value pairs.</summary>
    public class BasePropertyViewTileControl : BaseTileInfoControl
    {
        private readonly Sql _sql;
        private readonly object[] _parameters;
        private readonly ListView _list = new ListView { Dock = DockStyle.Fill, View = System.Windows.Forms.View.Details, FullRowSelect = true };

        public BasePropertyViewTileControl(Sql sql, object[] parameters)
        {
            _sql = sql; _parameters = parameters;
            _list.Columns.Add("Property", 160); _list.Columns.Add("Value", 200);
            Controls.Add(_list);
            _list.BringToFront();
        }

        public override void RefreshData()
        {
            _list.Items.Clear();
            if (Connection == null || _sql == null) return;
            try
            {
                var table = new FastTable();
                Connection.Adapter(_sql.String(Connection, true), _parameters ?? new object[0]).Fill(table);
                if (table.Rows.Count == 0) return;
                for (int i = 0; i < table.Columns.Count; i++)
                    _list.Items.Add(new ListViewItem(new[] { table.Columns[i].ColumnName, Convert.ToString(table.Rows[0][i]) }));
            }
            catch (Exception ex) { _list.Items.Add(new ListViewItem(new[] { "Error", ex.Message })); }
        }
    }
}
