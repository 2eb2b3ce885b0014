// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
using System.Collections.Generic;

namespace DevExpress.XtraCharts
{
    public partial class SeriesPointCollection : List<SeriesPoint>
    {
    }
}
