// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    public partial class XtraReport
    {
        private readonly ExportOptions exportOptions = new ExportOptions();

        /// <summary>The default options of the report's exports.</summary>
        public ExportOptions ExportOptions { get { return exportOptions; } }

        public void ExportToPdf(string path, PdfExportOptions options) { ExportToPdf(path); }
        public void ExportToHtml(string path) { PrintingSystem.ExportToHtml(path); }
        public void ExportToXls(string path) { PrintingSystem.ExportToXls(path); }
        public void ExportToXlsx(string path) { PrintingSystem.ExportToXlsx(path); }
        public void ExportToCsv(string path) { PrintingSystem.ExportToCsv(path); }
        public void ExportToRtf(string path) { PrintingSystem.ExportToRtf(path); }
        public void ExportToMht(string path) { PrintingSystem.ExportToMht(path); }
    }
}
