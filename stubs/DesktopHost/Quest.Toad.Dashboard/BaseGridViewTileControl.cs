// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Windows.Forms;
using Quest.FastData;

namespace Quest.Toad.Dashboard
{
    /// <summary>A tile showing in a grid the table its plug-in reads (SetDataSource).</summary>
    public class BaseGridViewTileControl : BaseTileInfoControl
    {
        private readonly DataGridView _grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };

        public BaseGridViewTileControl()
        {
            Controls.Add(_grid);
            _grid.BringToFront();
        }

        /// <summary>The rows to show; none by default.</summary>
        protected virtual FastTable SetDataSource() { return null; }

        public override void RefreshData()
        {
            try { _grid.DataSource = SetDataSource(); }
            catch (Exception ex) { _grid.DataSource = null; TileCaption = ex.Message; }
        }
    }
}
