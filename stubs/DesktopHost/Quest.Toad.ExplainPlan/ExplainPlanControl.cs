// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Windows.Forms;
using Quest.Toad.Db;

namespace Quest.Toad.ExplainPlan
{
    /// <summary>
    /// Shows the execution plan of a statement. The plan is asked of the database through the connection's explain
    /// support (ExplainRequested); what comes back (a table of plan steps) is shown in the grid.
    /// </summary>
    public class ExplainPlanControl : UserControl
    {
        private readonly DataGridView _grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
        private readonly Label _message = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 20 };

        public ExplainPlanControl()
        {
            Controls.Add(_grid);
            Controls.Add(_message);
        }

        /// <summary>Reads the plan of a statement; set by the database plug-in that can explain.</summary>
        public static Func<Connection, string, string, object, object> ExplainRequested { get; set; }

        public string Statement { get; private set; }

        /// <summary>Explains the statement in the given database and shows the plan (or why there is none).</summary>
        public void Explain(Connection connection, string sql, string database, object options)
        {
            Statement = sql;
            _grid.DataSource = null;
            _message.Text = string.Empty;
            if (connection == null || string.IsNullOrEmpty(sql)) return;
            try
            {
                if (ExplainRequested == null) { _message.Text = "No execution plan support for this connection."; return; }
                _grid.DataSource = ExplainRequested(connection, sql, database, options);
            }
            catch (Exception ex) { _message.Text = ex.Message; }
        }

        public void Clear()
        {
            Statement = null;
            _grid.DataSource = null;
            _message.Text = string.Empty;
        }
    }
}
