// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;

namespace DevExpress.XtraCharts
{
    public partial class VisualAxisRange
    {
        /// <summary>The shown maximum as a number on the axis scale.</summary>
        public double MaxValueInternal { get { return MaxValue == null ? 0 : Convert.ToDouble(MaxValue is DateTime ? ((DateTime)MaxValue).ToOADate() : MaxValue); } }
    }
}
