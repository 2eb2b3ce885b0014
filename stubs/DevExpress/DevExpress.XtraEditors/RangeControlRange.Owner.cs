// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraEditors
{
    public partial class RangeControlRange
    {
        /// <summary>An empty range (its ends are set afterwards).</summary>
        public RangeControlRange() { }

        /// <summary>The range control the range belongs to.</summary>
        public RangeControl Owner { get; set; }
    }
}
