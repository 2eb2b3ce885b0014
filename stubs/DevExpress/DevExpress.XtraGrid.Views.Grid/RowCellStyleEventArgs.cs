// Stand-in for DevExpress XtraGrid (not served): lets a handler style a cell.
using System;

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class RowCellStyleEventArgs : EventArgs
    {
    }
}
