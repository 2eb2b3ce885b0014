// Stand-in for DevExpress XtraReports (not served): adds several rows at once.
namespace DevExpress.XtraReports.UI
{
    public partial class XRTableRowCollection
    {
        public void AddRange(XRTableRow[] rows)
        {
            foreach (XRTableRow r in rows)
                Add(r);
        }
    }
}
