// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;
using System.Windows.Forms;
using Quest.Toad.Gui;

namespace Quest.Toad.Dashboard
{
    /// <summary>A monitoring document laying out the tiles its plug-in supplies and refreshing them.</summary>
    public class BaseServerDashboardDocument : ActionDocument
    {
        private readonly FlowLayoutPanel _tiles = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
        private List<BaseTileInfoControl> _tileList;

        public BaseServerDashboardDocument()
        {
            Controls.Add(_tiles);
        }

        /// <summary>The size each tile is given.</summary>
        public int TileWidth { get; set; } = 400;
        public int TileHeight { get; set; } = 300;

        /// <summary>The tiles the document shows, made when it is first shown for a connection.</summary>
        protected virtual List<BaseTileInfoControl> InitTileList() { return new List<BaseTileInfoControl>(); }

        public IList<BaseTileInfoControl> Tiles
        {
            get
            {
                if (_tileList == null)
                {
                    _tileList = InitTileList() ?? new List<BaseTileInfoControl>();
                    foreach (var tile in _tileList) { tile.Connection = Connection as Quest.Toad.Db.Connection; tile.Size = new System.Drawing.Size(TileWidth, TileHeight); _tiles.Controls.Add(tile); }
                }
                return _tileList;
            }
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            foreach (var tile in Tiles) tile.RefreshData();
        }
    }
}
