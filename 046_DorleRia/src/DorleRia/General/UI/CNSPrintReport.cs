// Own code: the compare report the compare window prints and previews (the objects report with its compare details).
namespace DorleRia.General.UI
{
    public class CNSPrintReport : CNSPrintReportSM
    {
    }
}
