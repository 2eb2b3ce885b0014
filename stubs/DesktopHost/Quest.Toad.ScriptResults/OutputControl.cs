// Stand-in for the desktop host's output window: a grid of the messages written to its Storage table (time, icon, message).
using System.Data;
using System.Windows.Forms;

namespace Quest.Toad.ScriptResults
{
    public class OutputControl : UserControl
    {
        private readonly DataGridView grid = new DataGridView();

        public OutputControl() : this(false) { }

        /// <param name="readOnly">The messages cannot be edited.</param>
        public OutputControl(bool readOnly)
        {
            Storage = new DataTable("Output");
            Storage.Columns.Add("Time", typeof(System.DateTime));
            Storage.Columns.Add("Icon", typeof(int));
            Storage.Columns.Add("Message", typeof(string));
            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = readOnly;
            grid.AllowUserToAddRows = false;
            grid.DataSource = Storage;
            Storage.RowChanged += (s, e) =>
            {
                if (ScrollAfterEachRow && e.Action == DataRowAction.Add && grid.RowCount > 0 && !grid.InvokeRequired)
                    grid.FirstDisplayedScrollingRowIndex = grid.RowCount - 1;
            };
            Controls.Add(grid);
        }

        /// <summary>The messages shown (loggers add rows to it).</summary>
        public DataTable Storage { get; private set; }

        /// <summary>The category the messages are listed under (the window's caption).</summary>
        public string OutputCategory { get; private set; }

        /// <summary>Whether the grid scrolls to each new message.</summary>
        public bool ScrollAfterEachRow { get; set; }

        public void SetOutputCategory(string category)
        {
            OutputCategory = category;
            Text = category;
        }

        public void Clear()
        {
            Storage.Rows.Clear();
        }
    }
}
