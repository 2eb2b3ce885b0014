// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
namespace DevExpress.XtraCharts
{
    /// <summary>An axis of an XY diagram.</summary>
    public partial class Axis
    {
        public WholeAxisRange WholeRange { get; } = new WholeAxisRange();
        public string VisibleInPanesSerializable { get; set; }
        public AxisTitle Title { get; } = new AxisTitle();
        public NumericScaleOptions NumericScaleOptions { get; } = new NumericScaleOptions();
        public DateTimeScaleOptions DateTimeScaleOptions { get; } = new DateTimeScaleOptions();
        public AxisLabel Label { get; } = new AxisLabel();
        public GridLines GridLines { get; } = new GridLines();
    }
}
