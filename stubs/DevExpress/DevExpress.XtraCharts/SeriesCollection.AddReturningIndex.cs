// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraCharts
{
    public partial class SeriesCollection
    {
        /// <summary>Adds the series and returns its index.</summary>
        public new int Add(Series series) { base.Add(series); return Count - 1; }
    }
}
