// Stand-in for DevExpress XtraGrid (not served): asks whether a master row may be expanded.
using System;

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class MasterRowCanExpandEventArgs : EventArgs
    {
    }
}
