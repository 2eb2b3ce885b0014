// Stand-in for DevExpress XtraReports (not served): the kinds of report bands.
namespace DevExpress.XtraReports.UI
{
    public enum BandKind
    {
        None,
        TopMargin,
        ReportHeader,
        PageHeader,
        GroupHeader,
        Detail,
        DetailReport,
        GroupFooter,
        ReportFooter,
        PageFooter,
        BottomMargin
    }
}
