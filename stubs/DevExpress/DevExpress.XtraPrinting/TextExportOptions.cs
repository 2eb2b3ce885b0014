// Stand-in for DevExpress XtraPrinting (not served): how a document is written as text.
namespace DevExpress.XtraPrinting
{
    public partial class TextExportOptions
    {
        public string Separator { get; set; } = "\t";
        public bool QuoteStringsWithSeparators { get; set; }
    }
}
