// Stand-in for DevExpress (not served): only the members the parts call.
using System.Drawing;

namespace DevExpress.XtraBars
{
    public partial class Bar
    {
        public Point FloatLocation { get; set; }
        /// <summary>The stand-alone dock place the bar is shown in.</summary>
        public StandaloneBarDockControl StandaloneBarDockControl { get; set; }
    }
}
