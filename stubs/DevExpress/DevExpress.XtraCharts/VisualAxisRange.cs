// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
namespace DevExpress.XtraCharts
{
    /// <summary>The part of an axis' range that is shown.</summary>
    public partial class VisualAxisRange
    {
        public bool Auto { get; set; } = true;
        public bool AutoSideMargins { get; set; }
        public object MinValue { get; set; }
        public object MaxValue { get; set; }
        public string MinValueSerializable { get { return MinValue == null ? null : MinValue.ToString(); } set { MinValue = value; } }
        public string MaxValueSerializable { get { return MaxValue == null ? null : MaxValue.ToString(); } set { MaxValue = value; } }
    }
}
