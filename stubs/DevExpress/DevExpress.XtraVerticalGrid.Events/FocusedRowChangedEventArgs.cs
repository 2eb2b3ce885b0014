// Stand-in for DevExpress XtraVerticalGrid (not served): the data of a property grid's focused row change.
using System;
using DevExpress.XtraVerticalGrid.Rows;

namespace DevExpress.XtraVerticalGrid.Events
{
    public partial class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(BaseRow row, BaseRow oldRow)
        {
            Row = row;
            OldRow = oldRow;
        }

        public BaseRow Row { get; private set; }
        public BaseRow OldRow { get; private set; }
    }
}
