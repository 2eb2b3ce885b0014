// Stand-in for DevExpress (not served): only the members the parts call.
using System;

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>A grid row (its handle and its data object).</summary>
    public class RowObjectEventArgs : EventArgs
    {
        public RowObjectEventArgs(int rowHandle, object row)
        {
            RowHandle = rowHandle;
            Row = row;
        }

        public int RowHandle { get; private set; }
        public object Row { get; private set; }
    }
}
