// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;
using Quest.Toad.Grid;

namespace Quest.Toad.Dov
{
    public partial class BasePropertyViewControl
    {
        private ToadVerticalGridControl _verticalGrid;

        /// <summary>The record grid of the viewer (the name/value list shows the data here; this one stays hidden).</summary>
        protected ToadVerticalGridControl verticalGridControl
        {
            get
            {
                if (_verticalGrid == null)
                {
                    _verticalGrid = new ToadVerticalGridControl { Visible = false, Dock = DockStyle.Fill };
                    Controls.Add(_verticalGrid);
                }
                return _verticalGrid;
            }
        }
    }
}
