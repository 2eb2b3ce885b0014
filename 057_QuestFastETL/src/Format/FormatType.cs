/*
 * Lists the kinds of column formatting, and the contract for turning a column's values into text
 * and XML attributes.
 */
using System;
namespace Quest.FastETL.Format
{
    public enum FormatType
    {
        None,
        Number,
        /// <summary>
        /// An alias shares the value of the member it names, and counting resumes after it:
        /// Currency is 2, and after the jump to 20, DateOnly is 21 and Value is 24.
        /// </summary>
        Numeric = Number,
        Currency,
        CurrencyType = Currency,
        Percentage,
        PercentType = Percentage,
        FixedType,
        DateTime,
        DateTimeCombined = 20,
        DateOnly,
        TimeOnly,
        Time = TimeOnly,
        Custom,
        Value
    }

    /// <summary>How a column's values are shown as text.</summary>
    public interface IFormatInfo
    {
        string ColumnName { get; set; }
        FormatType FormatType { get; set; }
        string FormatString { get; set; }
        IFormatProvider FormatProvider { get; set; }
        bool UseUSEnglishLocale { get; set; }
        bool CustomFormat { get; set; }
        string GetDotNetFormatString();
        string GetFormatedString(object obj);
        void AddFormatInfoAttribute(System.Xml.Linq.XElement ret);
    }
}
