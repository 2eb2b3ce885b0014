// Stand-in for DevExpress XtraGrid (not served): a master row's expand button to draw.
using System.Drawing;
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraGrid.Drawing
{
    public partial class DetailButtonObjectInfoArgs : ObjectInfoArgs
    {
        public DetailButtonObjectInfoArgs(Rectangle bounds, bool opened, bool empty) : base(bounds)
        {
            Opened = opened;
            Empty = empty;
        }

        public bool Opened { get; private set; }
        public bool Empty { get; private set; }
    }
}
