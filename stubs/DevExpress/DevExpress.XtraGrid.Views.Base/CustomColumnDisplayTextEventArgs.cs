// Stand-in for DevExpress XtraGrid (not served): lets a handler change the text a cell shows.
using System;

namespace DevExpress.XtraGrid.Views.Base
{
    public partial class CustomColumnDisplayTextEventArgs : EventArgs
    {
    }
}
