// Stand-in for DevExpress (not served): members the DorleRia compare UI (046) calls.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public partial class SplitContainerControl
    {
        public SplitCollapsePanel CollapsePanel { get; set; }
        public bool Horizontal { get { return Orientation == Orientation.Vertical; } set { Orientation = value ? Orientation.Vertical : Orientation.Horizontal; } }
        public int SplitterPosition { get { return SplitterDistance; } set { SplitterDistance = value; } }
    }
}
