// Stand-in for DevExpress XtraPrinting (not served): how a document is written as a spreadsheet.
namespace DevExpress.XtraPrinting
{
    public partial class XlsExportOptions
    {
        public XlsExportOptions() { }
        public XlsExportOptions(TextExportMode mode) { TextExportMode = mode; }
        public TextExportMode TextExportMode { get; set; }
    }
}
