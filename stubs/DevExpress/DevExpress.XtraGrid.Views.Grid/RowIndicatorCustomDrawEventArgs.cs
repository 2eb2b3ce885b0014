// Stand-in for DevExpress (not served): only the members the parts call.
using System;
using System.Drawing;

namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>Drawing of a row's indicator cell (the cell left of the row).</summary>
    public partial class RowIndicatorCustomDrawEventArgs : EventArgs
    {
        public RowIndicatorCustomDrawEventArgs(Graphics graphics, Rectangle bounds, int rowHandle)
        {
            Graphics = graphics;
            Bounds = bounds;
            RowHandle = rowHandle;
        }

        public Graphics Graphics { get; private set; }
        public Rectangle Bounds { get; private set; }
        public int RowHandle { get; private set; }
        public bool Handled { get; set; }
    }
}
