// Stand-in for DevExpress XtraReports (not served): adds several cells at once.
namespace DevExpress.XtraReports.UI
{
    public partial class XRTableCellCollection
    {
        public void AddRange(XRTableCell[] cells)
        {
            foreach (XRTableCell c in cells)
                Add(c);
        }
    }
}
