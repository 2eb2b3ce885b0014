// Stand-in for DevExpress (not served): only the members the parts call.
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    /// <summary>A place on a form or control where a bar is docked (a panel).</summary>
    public class StandaloneBarDockControl : BarDockControl
    {
    }
}
