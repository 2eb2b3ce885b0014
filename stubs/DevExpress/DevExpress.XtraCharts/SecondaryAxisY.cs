// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
namespace DevExpress.XtraCharts
{
    public class SecondaryAxisY : Axis
    {
        public SecondaryAxisY() { }
        public SecondaryAxisY(string name) { Name = name; }
        public int AxisID { get; set; }
    }
}
