// Stand-in for DevExpress (not served): only the members the parts call.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    /// <summary>A control selecting a range over its client (e.g. a chart); RangeChanged tells the new range.</summary>
    public class RangeControl : Control, ISupportInitialize
    {
        public object Client { get; set; }

        public RangeControlRange SelectedRange { get; set; }

        public event EventHandler<RangeControlRangeEventArgs> RangeChanged;

        public void BeginInit() { }
        public void EndInit() { }

        protected virtual void OnRangeChanged(RangeControlRange range)
        {
            SelectedRange = range;
            RangeChanged?.Invoke(this, new RangeControlRangeEventArgs(range));
        }
    }
}
