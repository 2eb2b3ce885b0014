// Stand-in for DevExpress XtraReports (not served): the controls of a band or container.
using System.Collections.ObjectModel;

namespace DevExpress.XtraReports.UI
{
    public partial class XRControlCollection : Collection<XRControl>
    {
    }
}
