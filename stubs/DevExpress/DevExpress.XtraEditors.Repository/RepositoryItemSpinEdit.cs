// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of a number editor.</summary>
    public partial class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        public RepositoryItemSpinEdit() { Increment = 1; }
        internal event EventHandler RangeChanged;
        internal void OnRangeChanged() { RangeChanged?.Invoke(this, EventArgs.Empty); }
        public decimal MinValue { get { return _min; } set { _min = value; OnRangeChanged(); } }
        private decimal _min, _max;
        public decimal MaxValue { get { return _max; } set { _max = value; OnRangeChanged(); } }
        public decimal Increment { get; set; }
        public bool IsFloatValue { get; set; }
    }
}
