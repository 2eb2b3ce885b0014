// Stand-in for DevExpress XtraPrinting (not served): how a document is written as HTML.
namespace DevExpress.XtraPrinting
{
    public partial class HtmlExportOptions
    {
        public string CharacterSet { get; set; } = "utf-8";
    }
}
