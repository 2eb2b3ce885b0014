// Stand-in for DevExpress XtraGrid (not served): lets a handler choose the editor of a cell.
using System;

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class CustomRowCellEditEventArgs : EventArgs
    {
    }
}
