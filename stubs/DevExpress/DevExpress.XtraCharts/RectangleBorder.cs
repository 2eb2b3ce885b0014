// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
using System.Drawing;

namespace DevExpress.XtraCharts
{
    public class RectangleBorder { public Color Color { get; set; } public DevExpress.Utils.DefaultBoolean Visibility { get; set; } }
}
