// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Linq;
using System.Windows.Forms;
using Quest.FastData;
namespace Quest.Toad.Grid.Histogram
{
    /// <summary>The histogram of a column's values.</summary>
    public static class ColumnHistogramController
    {
        /// <summary>Shows the counts of the column's distinct values.</summary>
        public static void NewHistogramDialog(Quest.Toad.Db.Connection connection, FastTable table, string columnName, string title)
        {
            if (table == null || string.IsNullOrEmpty(columnName) || !table.Columns.Contains(columnName)) return;
            var counts = table.Cast<FastRow>().GroupBy(r => Convert.ToString(r[columnName])).OrderBy(g => g.Key)
                .Select(g => g.Key + "\t" + g.Count());
            MessageBox.Show(string.Join(Environment.NewLine, counts), string.IsNullOrEmpty(title) ? columnName : title);
        }
    }
}
