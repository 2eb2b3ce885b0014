// Stand-in for DevExpress XtraGrid (not served): lets a handler hide or show a row.
using System;

namespace DevExpress.XtraGrid.Views.Base
{
    public partial class RowFilterEventArgs : EventArgs
    {
    }
}
