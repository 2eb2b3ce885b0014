// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
namespace DevExpress.XtraCharts
{
    public partial class WholeAxisRange
    {
        public bool Auto { get; set; } = true;
        public string MinValueSerializable { get { return MinValue == null ? null : MinValue.ToString(); } set { MinValue = value; } }
        public string MaxValueSerializable { get { return MaxValue == null ? null : MaxValue.ToString(); } set { MaxValue = value; } }
    }
}
