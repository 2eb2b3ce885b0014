// Stand-in for DevExpress XtraGrid (not served): lets a handler draw an element itself.
using System;

namespace DevExpress.XtraGrid.Views.Base
{
    public partial class CustomDrawEventArgs : EventArgs
    {
    }
}
