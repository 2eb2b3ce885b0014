/*
 * Lists the distinct values of a column as check boxes and, on an OK close, stores the checked
 * ones joined by commas in SelectedValues. The values are read once in OnLoad, so the column,
 * table and database must be set before the form is shown. When IsMultiSelection is false,
 * checking one value unchecks the rest.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.Analytics.Model;
using Quest.Toad.Util;

namespace Quest.Toad.DimensionalBrowser
{
    /// <summary>
    /// Picks values of a column for a value-group rule: one value, or several for the IN / NOT IN operators.
    /// The values come from GCV_DataTable when the caller has them, else from the in-memory database.
    /// SelectedValues holds the picked values joined by commas.
    /// </summary>
    public class GroupColumnValuesList : XtraForm
    {
        private readonly CheckedListBox _values = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

        public GroupColumnValuesList()
        {
            Text = Global.GetString("Select Values");
            Width = 320;
            Height = 420;
            StartPosition = FormStartPosition.CenterParent;
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 36 };
            var ok = new SimpleButton { Text = Global.GetString("OK"), DialogResult = DialogResult.OK, Left = 140, Top = 6 };
            var cancel = new SimpleButton { Text = Global.GetString("Cancel"), DialogResult = DialogResult.Cancel, Left = 225, Top = 6 };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            Controls.Add(_values);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            _values.ItemCheck += Values_ItemCheck;
        }

        public FactColumn SelectedColumn { get; set; }
        public bool IsMultiSelection { get; set; }
        public string Operator { get; set; }
        public string SelectedValues { get; set; } = string.Empty;
        public IIMDBInterface IMDDB { get; set; }
        public DataTable GCV_DataTable { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            foreach (var value in GetValues())
            {
                _values.Items.Add(value);
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                // Only an OK close updates SelectedValues; for example, checking "A" and "B" gives
                // "A,B". Any other close leaves it as it was.
                SelectedValues = string.Join(",", _values.CheckedItems.Cast<object>().Select(Convert.ToString));
            }
            base.OnFormClosing(e);
        }

        /// <summary>A single-value operator keeps one value checked.</summary>
        private void Values_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the state changes; unchecking the others raises it again with
            // Unchecked, which returns here.
            if (IsMultiSelection || e.NewValue != CheckState.Checked)
                return;
            // Copied first, since unchecking items changes CheckedIndices during the loop. With
            // item 2 checked, checking item 5 unchecks item 2.
            foreach (int index in _values.CheckedIndices.Cast<int>().ToList())
            {
                if (index != e.Index)
                    _values.SetItemChecked(index, false);
            }
        }

        private IEnumerable<string> GetValues()
        {
            DataTable table = GCV_DataTable;
            // The caller's table wins unless it is missing or has no rows; the database is asked
            // only when both it and the column are set.
            if ((table == null || table.Rows.Count == 0) && IMDDB != null && SelectedColumn != null)
            {
                table = IMDDB.GetDistinctValues(SelectedColumn, null);
            }
            if (table == null || table.Columns.Count == 0)
                return Enumerable.Empty<string>();
            // Uses the column named like SelectedColumn if present, else the first column.
            int column = SelectedColumn != null && table.Columns.Contains(SelectedColumn.Name) ? table.Columns.IndexOf(SelectedColumn.Name) : 0;
            // Values become strings, so DBNull shows as an empty entry, and duplicates are
            // dropped: rows "b", "a", "b" give "a", "b".
            return table.Rows.Cast<DataRow>().Select(r => Convert.ToString(r[column])).Distinct().OrderBy(v => v);
        }
    }
}
