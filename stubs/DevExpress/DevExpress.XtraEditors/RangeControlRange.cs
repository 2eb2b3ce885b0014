// Stand-in for DevExpress (not served): only the members the parts call.
namespace DevExpress.XtraEditors
{
    /// <summary>A selected range: from Minimum to Maximum (numbers or dates).</summary>
    public partial class RangeControlRange
    {
        public RangeControlRange(object minimum, object maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
        }

        public object Minimum { get; set; }
        public object Maximum { get; set; }
    }
}
