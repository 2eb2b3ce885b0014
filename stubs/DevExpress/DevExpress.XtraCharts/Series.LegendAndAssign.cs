// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
namespace DevExpress.XtraCharts
{
    public partial class Series
    {
        public string LegendText { get; set; }
        public bool ShowInLegend { get; set; } = true;
        /// <summary>Copies another series' settings and points.</summary>
        public void Assign(Series series)
        {
            Name = series.Name; ViewType = series.ViewType; DataSource = series.DataSource;
            View = series.View; Label = series.Label; ArgumentScaleType = series.ArgumentScaleType; ValueScaleType = series.ValueScaleType;
            ArgumentDataMember = series.ArgumentDataMember; ValueDataMembersSerializable = series.ValueDataMembersSerializable;
            LegendText = series.LegendText; ShowInLegend = series.ShowInLegend;
            Points.Clear(); Points.AddRange(series.Points);
        }
    }
}
