// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
namespace DevExpress.XtraCharts
{
    public partial class Series : SeriesBase
    {
        public SeriesPointCollection Points { get; } = new SeriesPointCollection();
    }
}
