// Stand-in for DevExpress (not served): only the members the parts call - the client area of a dock panel.
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking
{
    public class ControlContainer : Panel
    {
    }
}
