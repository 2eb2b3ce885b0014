// Stand-in for DevExpress XtraReports (not served): adds several report elements at once.
namespace DevExpress.XtraReports.UI
{
    public partial class XRControlCollection
    {
        public void AddRange(XRControl[] controls)
        {
            foreach (XRControl c in controls)
                Add(c);
        }
    }
}
