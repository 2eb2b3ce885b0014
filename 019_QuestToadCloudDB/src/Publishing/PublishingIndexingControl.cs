// The hub client's own code, missing from the sources; written from its callers.
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Trl;

namespace Quest.Toad.CloudDB.Publishing
{
    /// <summary>
    /// The indexes of a published data set: the columns to index, picked from the data set's columns.
    /// NewTableDefinition has one row per indexed column (ColumnName, Indexed).
    /// </summary>
    public partial class PublishingIndexingControl : UserControl
    {
        private readonly CheckedListBox columns = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

        public PublishingIndexingControl()
        {
            Controls.Add(columns);
        }

        /// <summary>The indexed columns (null when none were chosen).</summary>
        public FastTable NewTableDefinition
        {
            get
            {
                if (columns.CheckedItems.Count == 0) return null;
                var table = new FastTable();
                table.Columns.Add("ColumnName", typeof(string));
                table.Columns.Add("Indexed", typeof(bool));
                foreach (object c in columns.CheckedItems) table.Rows.Add(new object[] { c.ToString(), true });
                return table;
            }
            set
            {
                var indexed = new HashSet<string>();
                if (value != null) foreach (FastRow row in value.Rows) indexed.Add(row[0].ToString());
                for (int i = 0; i < columns.Items.Count; i++) columns.SetItemChecked(i, indexed.Contains(columns.Items[i].ToString()));
            }
        }

        /// <summary>Offers the columns of the data set's schema table (one column per row, name first).</summary>
        public void Initialize(FastTable schemaTable)
        {
            columns.Items.Clear();
            if (schemaTable == null) return;
            foreach (FastRow row in schemaTable.Rows) columns.Items.Add(row[0].ToString());
        }

        /// <summary>Offers the column names.</summary>
        public void Initialize(List<string> columnNames)
        {
            columns.Items.Clear();
            if (columnNames != null) foreach (string c in columnNames) columns.Items.Add(c);
        }

        /// <summary>Offers the columns of a published object.</summary>
        public void Initialize(ITrl objectTrl)
        {
            columns.Items.Clear();
            if (objectTrl == null) return;
            foreach (ITrl column in objectTrl.GetColumnTrls()) columns.Items.Add(column.Name);
        }

        public void ClearIndex() { for (int i = 0; i < columns.Items.Count; i++) columns.SetItemChecked(i, false); }

        public string GetSummary()
        {
            return columns.CheckedItems.Count == 0 ? "No indexes" : "Indexed: " + string.Join(", ", columns.CheckedItems.Cast<object>().Select(o => o.ToString()));
        }

        /// <summary>Keeps the indexes of the columns the published object still has; returns the names of the others (comma separated, empty when none).</summary>
        public string SetIndexInfoAndGetRemovedColumns(ITrl objectTrl)
        {
            var existing = new HashSet<string>(objectTrl == null ? new string[0] : objectTrl.GetColumnTrls().Select(c => c.Name));
            var removed = new List<string>();
            for (int i = 0; i < columns.Items.Count; i++)
                if (columns.GetItemChecked(i) && !existing.Contains(columns.Items[i].ToString()))
                {
                    removed.Add(columns.Items[i].ToString());
                    columns.SetItemChecked(i, false);
                }
            return string.Join(", ", removed);
        }
    }
}
