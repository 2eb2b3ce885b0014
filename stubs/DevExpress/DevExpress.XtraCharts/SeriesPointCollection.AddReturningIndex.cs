// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraCharts
{
    public partial class SeriesPointCollection
    {
        /// <summary>Adds the point and returns its index.</summary>
        public new int Add(SeriesPoint point) { base.Add(point); return Count - 1; }
    }
}
