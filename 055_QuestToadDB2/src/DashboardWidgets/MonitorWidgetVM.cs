using DevExpress.Xpf.Charts;
using Quest.Toad.Dashboard;
using Quest.Toad.DB2.Dov;

namespace Quest.Toad.DB2.DashboardWidgets
{
    /// <summary>A monitor chart widget view model: the chart's points are read again on each refresh.</summary>
    public abstract class MonitorWidgetVM : WidgetVM
    {
        private DbaseAllDataset currDataSet;

        /// <summary>The monitor figures the chart is drawn from; setting it refreshes the chart.</summary>
        public DbaseAllDataset CurrDataSet
        {
            get { return currDataSet; }
            set { currDataSet = value; RefreshData(); }
        }

        public CustomPalette Palette { get; set; }

        public SeriesPointCollection PointsValue1 { get; } = new SeriesPointCollection();
        public SeriesPointCollection PointsValue2 { get; } = new SeriesPointCollection();
        public SeriesPointCollection PointsValue3 { get; } = new SeriesPointCollection();
        public SeriesPointCollection PointsValue4 { get; } = new SeriesPointCollection();

        public string PointName1 { get; set; }
        public string PointName2 { get; set; }
        public string PointName3 { get; set; }
        public string PointName4 { get; set; }

        protected virtual void SetDataSource() { }

        protected override void RefreshDataWidgetSpecific()
        {
            if (currDataSet != null)
                SetDataSource();
        }
    }
}
