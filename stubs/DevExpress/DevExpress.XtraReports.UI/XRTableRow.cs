// Stand-in for DevExpress XtraReports (not served): a row of a report table.
namespace DevExpress.XtraReports.UI
{
    public partial class XRTableRow : XRControl
    {
        public XRTableRow()
        {
            Cells = new XRTableCellCollection();
        }

        public XRTableCellCollection Cells { get; private set; }
    }
}
