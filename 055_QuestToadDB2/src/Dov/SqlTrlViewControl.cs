using System.Windows.Forms;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Dov
{
    /// <summary>
    /// Base of the detail tabs that show the rows of their node's catalog query in a grid: setting
    /// Trl shows the node's data (its FastTable).
    /// </summary>
    public class SqlTrlViewControl : BaseObjectViewControl
    {
        private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false };
        private ITrl trl;

        public SqlTrlViewControl()
        {
            Controls.Add(grid);
        }

        /// <summary>The node shown; its rows fill the grid.</summary>
        public ITrl Trl
        {
            get { return trl; }
            set
            {
                trl = value;
                BaseSqlTrl sqlTrl = value as BaseSqlTrl;
                grid.DataSource = sqlTrl != null && sqlTrl.FastTable != null ? sqlTrl.FastTable.ToDataTable() : null;
            }
        }
    }
}
