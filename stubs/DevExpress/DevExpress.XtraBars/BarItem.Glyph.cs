// Stand-in for DevExpress (not served): members the DorleRia compare UI (046) calls.
using System.Drawing;

namespace DevExpress.XtraBars
{
    public partial class BarItem
    {
        public Image Glyph { get; set; }
    }
}
