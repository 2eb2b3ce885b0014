using Quest.FastData;
using Quest.Toad.Dashboard;

namespace Quest.Toad.SAP.Dov.ASE.Dashboard
{
    /// <summary>
    /// A dashboard tile listing the rows of one fixed monitoring query run on the tile's
    /// connection.
    /// </summary>
    public abstract class SqlGridTileControl : BaseGridViewTileControl
    {
        private readonly string _sql;

        protected SqlGridTileControl(string caption, string sql)
        {
            _sql = sql;
            base.TileCaption = caption;
        }

        protected override FastTable SetDataSource()
        {
            FastTable result = new FastTable();
            if (this.Connection != null)
                this.Connection.Adapter(_sql).Fill(result);
            return result;
        }
    }
}
