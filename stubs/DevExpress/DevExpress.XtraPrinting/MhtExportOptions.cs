// Stand-in for DevExpress XtraPrinting (not served): how a document is written as MHT.
namespace DevExpress.XtraPrinting
{
    public partial class MhtExportOptions
    {
        public string CharacterSet { get; set; } = "utf-8";
    }
}
