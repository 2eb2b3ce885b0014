// Stand-in for the desktop host's report design panel: the report being designed.
using DevExpress.XtraReports.UI;

namespace Quest.Toad.DataReport
{
    public class ReportDesignPanel
    {
        public XtraReport Report { get; set; }
    }
}
