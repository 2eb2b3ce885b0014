// Stand-in for DevExpress XtraGrid (not served): lets a handler order two rows of a column.
using System;

namespace DevExpress.XtraGrid.Views.Base
{
    public partial class CustomColumnSortEventArgs : EventArgs
    {
    }
}
