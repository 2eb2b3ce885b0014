// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraCharts
{
    public partial class SeriesCollection
    {
        /// <summary>Adds a new series of that name and view and returns it.</summary>
        public Series Add(string name, ViewType viewType)
        {
            Series series = new Series(name, viewType);
            Add(series);
            return series;
        }
    }
}
