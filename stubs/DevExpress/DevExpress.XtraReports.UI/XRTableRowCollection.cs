// Stand-in for DevExpress XtraReports (not served).
using System.Collections.ObjectModel;

namespace DevExpress.XtraReports.UI
{
    public partial class XRTableRowCollection : Collection<XRTableRow>
    {
    }
}
