/*
 * A Windows Forms picker made of two list boxes and a caption label. LoadTableColumns fills the
 * left list from the catalog, and double-clicking an item moves it to the other list.
 * SelectedColumns reads the right list in the order items were added to it.
 */
using System.Windows.Forms;
using Quest.Toad.Controls;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.Doe.Constraint
{
    /// <summary>
    /// Picks a table's columns for a key: the table's columns on one side, the chosen ones (in
    /// order) on the other. The options say which extra parts (sort order, included columns, key
    /// expressions, BUSINESS_TIME WITHOUT OVERLAPS) are offered.
    /// </summary>
    public class SelectTableColumnsControl : BaseUserControl
    {
        private readonly ListBox listAvailable;
        private readonly ListBox listSelected;
        private readonly Label labelSelected;

        public SelectTableColumnsControl()
        {
            listSelected = new ListBox { Dock = DockStyle.Right, Width = 200 };
            labelSelected = new Label { Dock = DockStyle.Top };
            listAvailable = new ListBox { Dock = DockStyle.Fill };
            // The order of Add calls matters for docking. Windows Forms lays out the last-added
            // control first, so the Top label spans the full width, the Right list takes its side,
            // and the Fill list gets whatever is left.
            Controls.Add(listAvailable);
            Controls.Add(listSelected);
            Controls.Add(labelSelected);
            listAvailable.DoubleClick += (s, e) => Move(listAvailable, listSelected);
            listSelected.DoubleClick += (s, e) => Move(listSelected, listAvailable);
        }

        public DevExpress.Utils.AppearanceObject Appearance { get; } = new DevExpress.Utils.AppearanceObject();

        public string SelectedColumnsCaption
        {
            get { return labelSelected.Text; }
            set { labelSelected.Text = value; }
        }

        public bool RandomSortVisible { get; set; }
        public bool SortColumnVisible { get; set; }
        public bool IncludedColumnsEnabled { get; set; }
        public bool IncludedColumnsVisible { get; set; }
        public bool KeyExpressionsVisible { get; set; }
        public bool KeyExpressionsIncludeVisible { get; set; }
        public bool BusinessTimeWithoutOverlaps { get; set; }
        public bool BusinessTimeWithoutOverlapsVisible { get; set; }

        /// <summary>Lists the table's columns (from SYSCAT.COLUMNS / SYSIBM.SYSCOLUMNS through the connection).</summary>
        public void LoadTableColumns(IConnection connection, string tableName, string tableSchema, bool keepSelected)
        {
            // With keepSelected, the chosen columns stay, and the loop below skips them so that no
            // name appears in both lists.
            if (!keepSelected)
                listSelected.Items.Clear();
            listAvailable.Items.Clear();
            // With no connection, the available list stays empty.
            if (connection == null)
                return;
            // The SYSIBM catalog is used only when the connection type is exactly DB2ZOS; every
            // other type reads SYSCAT. Both statements take the schema then the table, matching
            // the argument order below, and both sort by column number.
            string sql = connection.Type == "DB2ZOS"
                ? "SELECT NAME FROM SYSIBM.SYSCOLUMNS WHERE TBCREATOR = ? AND TBNAME = ? ORDER BY COLNO"
                : "SELECT COLNAME FROM SYSCAT.COLUMNS WHERE TABSCHEMA = ? AND TABNAME = ? ORDER BY COLNO";
            Quest.FastData.FastTable columns = connection.ExecuteQuery(sql, tableSchema, tableName);
            if (columns == null)
                return;
            foreach (Quest.FastData.FastRow row in columns.Rows)
            {
                // Trimming means a padded catalog value still matches the same name already in the
                // selected list.
                string column = System.Convert.ToString(row[0]).TrimEnd();
                if (!listSelected.Items.Contains(column))
                    listAvailable.Items.Add(column);
            }
        }

        /// <summary>The chosen columns in order.</summary>
        public string[] SelectedColumns
        {
            get
            {
                string[] result = new string[listSelected.Items.Count];
                listSelected.Items.CopyTo(result, 0);
                return result;
            }
        }

        private static void Move(ListBox from, ListBox to)
        {
            if (from.SelectedItem == null)
                return;
            // The item goes to the end of the target list, so a column moved back lands after the
            // others rather than at its old place.
            object item = from.SelectedItem;
            from.Items.Remove(item);
            to.Items.Add(item);
        }
    }
}
