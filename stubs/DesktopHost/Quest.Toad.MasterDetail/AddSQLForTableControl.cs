// Stand-in for the desktop host's master-detail SQL page: an SQL editor over a result grid; Execute runs the SQL on the connection and shows its rows.
using System;
using System.Data;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Editor;
using Quest.Toad.Grid;

namespace Quest.Toad.MasterDetail
{
    public partial class AddSQLForTableControl : UserControl
    {
        public AddSQLForTableControl()
        {
            EditorControl = new EditorControl { Dock = DockStyle.Top, Height = 120 };
            GridControl = new ToadGridControl { Dock = DockStyle.Fill };
            Controls.Add(GridControl);
            Controls.Add(EditorControl);
        }

        public IConnection Connection { get; set; }

        public EditorControl EditorControl { get; private set; }

        /// <summary>The control that holds the SQL text.</summary>
        public Control Editor { get { return EditorControl; } }

        public ToadGridControl GridControl { get; private set; }

        public void Execute()
        {
            Connection connection = Connection as Connection;
            if (connection == null)
                throw new InvalidOperationException("No connection.");
            DataTable table = new DataTable();
            IDbConnection db = connection.Db();
            using (IDbCommand command = db.CreateCommand())
            {
                command.CommandText = EditorControl.Text;
                using (IDataReader reader = command.ExecuteReader())
                    table.Load(reader);
            }
            GridControl.DataSource = table;
            EditorControl.IsModified = false;
        }
    }
}
