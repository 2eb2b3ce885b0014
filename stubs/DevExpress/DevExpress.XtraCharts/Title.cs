// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
namespace DevExpress.XtraCharts
{
    /// <summary>Base of the titles of a chart: the text shown.</summary>
    public abstract class Title
    {
        public string Text { get; set; }
    }
}
