// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraCharts
{
    public partial class PiePointOptions
    {
        public PointView PointView { get; set; }
    }
}
