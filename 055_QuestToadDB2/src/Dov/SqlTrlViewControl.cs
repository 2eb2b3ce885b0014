using System.Data;
using System.Windows.Forms;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Dov
{
    /// <summary>
    /// Base of the detail tabs that show the rows of their node's catalog query in a grid: setting
    /// Trl shows the node's data (its FastTable, or the table a cached node holds).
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
                OnTrlChanged();
            }
        }

        /// <summary>Fills the grid from the node set (a derived tab may read its rows itself).</summary>
        protected virtual void OnTrlChanged()
        {
            BaseSqlTrl sqlTrl = trl as BaseSqlTrl;
            if (sqlTrl != null)
            {
                ShowRows(sqlTrl.FastTable);
                return;
            }
            BaseTrl baseTrl = trl as BaseTrl;
            ShowRows(baseTrl == null ? null : baseTrl.Data);
        }

        /// <summary>Shows rows: a FastTable, a DataTable, or a cache entry holding one (anything else empties the grid).</summary>
        protected void ShowRows(object data)
        {
            Quest.Toad.Cache.DBObjectLiveCache liveCache = data as Quest.Toad.Cache.DBObjectLiveCache;
            if (liveCache != null)
                data = liveCache.Data;
            Quest.Toad.Cache.SimpleObjectCache objectCache = data as Quest.Toad.Cache.SimpleObjectCache;
            if (objectCache != null)
                data = objectCache.Data;
            Quest.FastData.FastTable fastTable = data as Quest.FastData.FastTable;
            grid.DataSource = fastTable != null ? fastTable.ToDataTable() : data as DataTable;
        }
    }
}
