// Stand-in for DevExpress XtraVerticalGrid (not served): the data of drawing a row header cell of a property grid.
using System;

namespace DevExpress.XtraVerticalGrid.Events
{
    public partial class CustomDrawRowHeaderCellEventArgs : EventArgs
    {
    }
}
