// Stand-in for DevExpress XtraVerticalGrid (not served): only the members the parts call.
using System;
using DevExpress.XtraVerticalGrid.Rows;

namespace DevExpress.XtraVerticalGrid.Events
{
    public class RowChangedEventArgs : EventArgs
    {
        public RowChangedEventArgs(BaseRow row)
        {
            Row = row;
        }

        public BaseRow Row { get; private set; }
    }
}
