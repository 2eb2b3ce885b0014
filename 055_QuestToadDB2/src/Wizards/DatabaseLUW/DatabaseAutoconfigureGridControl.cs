using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Quest.Toad.Controls;

namespace Quest.Toad.DB2.Wizards.DatabaseLUW
{
    /// <summary>
    /// The AUTOCONFIGURE options of a new database (MEM_PERCENT, WORKLOAD_TYPE, NUM_STMTS...),
    /// each given a value in the grid; the chosen ones make the USING clause.
    /// </summary>
    public class DatabaseAutoconfigureGridControl : BaseUserControl
    {
        private readonly DataGridView grid;

        public DatabaseAutoconfigureGridControl()
        {
            grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false };
            grid.Columns.Add("Keyword", "Keyword");
            grid.Columns.Add("Value", "Value");
            grid.Columns[0].ReadOnly = true;
            foreach (string keyword in new[] { "MEM_PERCENT", "WORKLOAD_TYPE", "NUM_STMTS", "TPM", "ADMIN_PRIORITY", "IS_POPULATED", "NUM_LOCAL_APPS", "NUM_REMOTE_APPS", "ISOLATION", "BP_RESIZEABLE" })
                grid.Rows.Add(keyword, string.Empty);
            Controls.Add(grid);
        }

        /// <summary>The keywords given a value, with their values.</summary>
        public Dictionary<string, string> UsingDictionary
        {
            get
            {
                Dictionary<string, string> result = new Dictionary<string, string>();
                foreach (DataGridViewRow row in grid.Rows)
                {
                    string value = System.Convert.ToString(row.Cells[1].Value);
                    if (!string.IsNullOrWhiteSpace(value))
                        result[System.Convert.ToString(row.Cells[0].Value)] = value.Trim();
                }
                return result;
            }
        }

        /// <summary>The keyword-value pairs joined by blanks, e.g. "MEM_PERCENT 50 WORKLOAD_TYPE MIXED".</summary>
        public string UsingString
        {
            get
            {
                StringBuilder text = new StringBuilder();
                foreach (KeyValuePair<string, string> pair in UsingDictionary)
                    text.Append(text.Length == 0 ? string.Empty : " ").Append(pair.Key).Append(' ').Append(pair.Value);
                return text.ToString();
            }
        }
    }
}
