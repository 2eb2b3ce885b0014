// Stand-in for DevExpress XtraReports (not served): a cell of a report table row.
namespace DevExpress.XtraReports.UI
{
    public partial class XRTableCell : XRControl
    {
    }
}
