// Stand-in for DevExpress XtraSpreadsheet (not served): the English texts of the Format Cells dialog.
using System.Collections.Generic;

namespace DevExpress.XtraSpreadsheet.Localization
{
    public static class XtraSpreadsheetLocalizer
    {
        private static readonly Dictionary<XtraSpreadsheetStringId, string> texts = new Dictionary<XtraSpreadsheetStringId, string>
        {
            { XtraSpreadsheetStringId.FormatCellsFormCategoryGeneral, "General" },
            { XtraSpreadsheetStringId.FormatCellsFormCategoryNumber, "Number" },
            { XtraSpreadsheetStringId.FormatCellsFormCategoryCurrency, "Currency" },
            { XtraSpreadsheetStringId.FormatCellsFormCategoryAccounting, "Accounting" },
            { XtraSpreadsheetStringId.FormatCellsFormCategoryDate, "Date" },
            { XtraSpreadsheetStringId.FormatCellsFormCategoryTime, "Time" },
            { XtraSpreadsheetStringId.FormatCellsFormCategoryPercentage, "Percentage" },
            { XtraSpreadsheetStringId.FormatCellsFormCategoryFraction, "Fraction" },
            { XtraSpreadsheetStringId.FormatCellsFormCategoryScientific, "Scientific" },
            { XtraSpreadsheetStringId.FormatCellsFormCategoryText, "Text" },
            { XtraSpreadsheetStringId.FormatCellsFormCategorySpecial, "Special" },
            { XtraSpreadsheetStringId.FormatCellsFormCategoryCustom, "Custom" },
            { XtraSpreadsheetStringId.FormatCellsFormDescriptionGeneral, "General format cells have no specific number format." },
            { XtraSpreadsheetStringId.FormatCellsFormDescriptionNumber, "Number is used for general display of numbers. Currency and Accounting offer specialized formatting for monetary value." },
            { XtraSpreadsheetStringId.FormatCellsFormDescriptionCurrency, "Currency formats are used for general monetary values. Use Accounting formats to align decimal points in a column." },
            { XtraSpreadsheetStringId.FormatCellsFormDescriptionAccounting, "Accounting formats line up the currency symbols and decimal points in a column." },
            { XtraSpreadsheetStringId.FormatCellsFormDescriptionDate, "Date formats display date and time serial numbers as date values." },
            { XtraSpreadsheetStringId.FormatCellsFormDescriptionTime, "Time formats display date and time serial numbers as time values." },
            { XtraSpreadsheetStringId.FormatCellsFormDescriptionPercentage, "Percentage formats multiply the cell value by 100 and display the result with a percent symbol." },
            { XtraSpreadsheetStringId.FormatCellsFormDescriptionText, "Text format cells are treated as text even when a number is in the cell." },
            { XtraSpreadsheetStringId.FormatCellsFormDescriptionCustom, "Type the number format code, using one of the existing codes as a starting point." },
            { XtraSpreadsheetStringId.FormatCellsFormFractionUpToOneDigit, "Up to one digit (1/4)" },
            { XtraSpreadsheetStringId.FormatCellsFormFractionUpToTwoDigits, "Up to two digits (21/25)" },
            { XtraSpreadsheetStringId.FormatCellsFormFractionUpToThreeDigits, "Up to three digits (312/943)" },
            { XtraSpreadsheetStringId.FormatCellsFormFractionHalves, "As halves (1/2)" },
            { XtraSpreadsheetStringId.FormatCellsFormFractionQuarters, "As quarters (2/4)" },
            { XtraSpreadsheetStringId.FormatCellsFormFractionIsEight, "As eighths (4/8)" },
            { XtraSpreadsheetStringId.FormatCellsFormFractionSixteenths, "As sixteenths (8/16)" },
            { XtraSpreadsheetStringId.FormatCellsFormFractionTenths, "As tenths (3/10)" },
            { XtraSpreadsheetStringId.FormatCellsFormFractionHundreds, "As hundredths (30/100)" }
        };

        /// <summary>
        /// Gives English only: there is no Active localizer or satellite resources to switch
        /// language, unlike DevExpress's localizer.
        /// </summary>
        public static string GetString(XtraSpreadsheetStringId id)
        {
            string text;
            return texts.TryGetValue(id, out text) ? text : id.ToString();
        }
    }
}
