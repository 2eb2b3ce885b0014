// Stand-in for DevExpress XtraSpreadsheet (not served): the number-format categories of the Format Cells dialog.
namespace DevExpress.XtraSpreadsheet.Forms
{
    public enum FormatNumberCategory
    {
        General,
        Number,
        Currency,
        Accounting,
        Date,
        Time,
        Percentage,
        Fraction,
        Scientific,
        Text,
        Special,
        Custom
    }
}
