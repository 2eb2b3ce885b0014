// Stand-in for DevExpress XtraSpreadsheet (not served): ids of the Format Cells dialog texts.
namespace DevExpress.XtraSpreadsheet.Localization
{
    /// <summary>
    /// Holds only these ids, numbered from zero in this order, so a value's number need not match
    /// DevExpress's own enum.
    /// </summary>
    public enum XtraSpreadsheetStringId
    {
        FormatCellsFormCategoryGeneral,
        FormatCellsFormCategoryNumber,
        FormatCellsFormCategoryCurrency,
        FormatCellsFormCategoryAccounting,
        FormatCellsFormCategoryDate,
        FormatCellsFormCategoryTime,
        FormatCellsFormCategoryPercentage,
        FormatCellsFormCategoryFraction,
        FormatCellsFormCategoryScientific,
        FormatCellsFormCategoryText,
        FormatCellsFormCategorySpecial,
        FormatCellsFormCategoryCustom,
        FormatCellsFormDescriptionGeneral,
        FormatCellsFormDescriptionNumber,
        FormatCellsFormDescriptionCurrency,
        FormatCellsFormDescriptionAccounting,
        FormatCellsFormDescriptionDate,
        FormatCellsFormDescriptionTime,
        FormatCellsFormDescriptionPercentage,
        FormatCellsFormDescriptionText,
        FormatCellsFormDescriptionCustom,
        FormatCellsFormFractionUpToOneDigit,
        FormatCellsFormFractionUpToTwoDigits,
        FormatCellsFormFractionUpToThreeDigits,
        FormatCellsFormFractionHalves,
        FormatCellsFormFractionQuarters,
        FormatCellsFormFractionIsEight,
        FormatCellsFormFractionSixteenths,
        FormatCellsFormFractionTenths,
        FormatCellsFormFractionHundreds
    }
}
