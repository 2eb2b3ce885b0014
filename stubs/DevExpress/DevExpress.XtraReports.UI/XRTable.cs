// Stand-in for DevExpress XtraReports (not served): a table of rows and cells.
namespace DevExpress.XtraReports.UI
{
    public partial class XRTable : XRControl, System.ComponentModel.ISupportInitialize
    {
        public XRTable()
        {
            Rows = new XRTableRowCollection();
        }

        public XRTableRowCollection Rows { get; private set; }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
