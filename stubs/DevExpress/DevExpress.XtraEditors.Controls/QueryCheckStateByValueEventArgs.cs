// Stand-in for DevExpress (not served): only the members the parts call.
using System;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>Lets a handler give the check state shown for an editor value.</summary>
    public class QueryCheckStateByValueEventArgs : EventArgs
    {
        public QueryCheckStateByValueEventArgs(object value)
        {
            Value = value;
        }

        public object Value { get; private set; }
        public CheckState CheckState { get; set; }
        public bool Handled { get; set; }
    }
}
