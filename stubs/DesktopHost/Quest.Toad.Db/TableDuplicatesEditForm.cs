// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Windows.Forms;
using Quest.Toad.Grid;
using Quest.Toad.Gui;
using Quest.Toad.Trl;

namespace Quest.Toad.Db
{
    /// <summary>A document listing a table's duplicate rows in an editable grid, with a refresh button; a database fills it.</summary>
    public partial class TableDuplicatesEditForm : DocumentForm
    {
        protected ToadGridControl toadGridControl1;
        protected Button btnRefresh;

        public TableDuplicatesEditForm()
        {
            Text = "Duplicate Rows";
            toadGridControl1 = new ToadGridControl { Dock = DockStyle.Fill };
            btnRefresh = new Button { Text = "Refresh", Dock = DockStyle.Top };
            btnRefresh.Click += (s, e) => btnRefresh_click(s, e);
            Controls.Add(toadGridControl1);
            Controls.Add(btnRefresh);
        }

        /// <summary>The column that identifies a row when changes are written back.</summary>
        public string KeyColumn { get; set; }
        /// <summary>Finds the table's duplicate rows; returns their count (-1 when cancelled).</summary>
        protected virtual int GetDuplicateRows(ITrl table) { return 0; }
        protected virtual void toadGridControl1_CustomPostChanges(object sender, ToadGridControl.CustomPostChangesEventArgs args) { }
        protected virtual void btnRefresh_click(object sender, EventArgs e) { }
    }
}
