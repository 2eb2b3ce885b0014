// Stand-in for DevExpress XtraSpreadsheet (not served): the page the Format Cells dialog opens on.
namespace DevExpress.XtraSpreadsheet.Forms
{
    public enum FormatCellsFormInitialTabPage
    {
        Number,
        Alignment,
        Font,
        Border,
        Fill,
        Protection
    }
}
