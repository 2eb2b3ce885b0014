// Stand-in for DevExpress XtraReports (not served): the width of a report line.
namespace DevExpress.XtraReports.UI
{
    public partial class XRLine
    {
        public int LineWidth { get; set; } = 1;
    }
}
