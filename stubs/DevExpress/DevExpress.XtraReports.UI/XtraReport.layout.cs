// Stand-in for DevExpress XtraReports (not served): bands, styles and page size (hundredths of an inch), and export to PDF.
using System.Drawing.Printing;

namespace DevExpress.XtraReports.UI
{
    public partial class XtraReport
    {
        private readonly BandCollection bands = new BandCollection();
        private readonly XRControlStyleSheet styleSheet = new XRControlStyleSheet();
        private Margins margins = new Margins(100, 100, 100, 100);

        public BandCollection Bands { get { return bands; } }
        public XRControlStyleSheet StyleSheet { get { return styleSheet; } }
        public int PageWidth { get; set; } = 850;
        public int PageHeight { get; set; } = 1100;
        public Margins Margins { get { return margins; } set { margins = value; } }

        /// <summary>Writes the page-header tables once per page and the detail tables once per data row, as a PDF file.</summary>
        public void ExportToPdf(string path)
        {
            new ReportPdfWriter(this).Write(path);
        }
    }
}
