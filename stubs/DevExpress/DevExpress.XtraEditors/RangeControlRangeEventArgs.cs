// Stand-in for DevExpress (not served): only the members the parts call.
using System;

namespace DevExpress.XtraEditors
{
    /// <summary>The range a range control's selection now covers.</summary>
    public class RangeControlRangeEventArgs : EventArgs
    {
        public RangeControlRangeEventArgs(RangeControlRange range)
        {
            Range = range;
        }

        public RangeControlRange Range { get; private set; }
    }
}
