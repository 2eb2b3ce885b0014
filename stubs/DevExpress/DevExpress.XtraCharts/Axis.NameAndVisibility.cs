// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
namespace DevExpress.XtraCharts
{
    public partial class Axis : Axis2D
    {
        public string Name { get; set; }
        public DevExpress.Utils.DefaultBoolean Visibility { get; set; }
    }
}
