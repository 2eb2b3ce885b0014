// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>A drop-down closed: the value chosen, and whether it is taken.</summary>
    public partial class CloseUpEventArgs : EventArgs
    {
        public CloseUpEventArgs(object value) : this(value, true) { }

        public CloseUpEventArgs(object value, bool acceptValue)
        {
            Value = value;
            AcceptValue = acceptValue;
        }

        public object Value { get; set; }

        public bool AcceptValue { get; set; }
    }
}
