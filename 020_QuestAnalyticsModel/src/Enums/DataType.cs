/*
 * Data types of a column. The core types, String through UTCTime, hold 0 to 19 in order, and the
 * names from Alphanumerical on either reuse a core value or take their own value from 101 up.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum DataType
    {
        String = 0,

        Float = 1,

        Tinyint = 2,

        Smallint = 3,

        Numeric = 4,

        Date = 5,

        Time = 6,

        Timestamp = 7,

        Memo = 8,

        Decimal = 9,

        Unknown,
        Dimension,
        Error,
        AttributeText,
        BLOB,
        Boolean,
        None,
        OTHER,
        Binary,
        UTCTime,
        // Used by the dimensional viewer (004); its names for the loaded types (text, number, date) stand for them.
        Alphanumerical = String,
        BigInteger = 101,
        Calculation = 102,
        CompositeNumber = 103,
        Currency = 104,
        DATE = Date,
        /// <summary>
        /// DATETIME, DateTimeName and Datetime all equal Date (5), but DateTime has its own value,
        /// 107. The exact spelling therefore decides which type a name stands for.
        /// </summary>
        DATETIME = Date,
        DateTime = 107,
        DateTimeName = Date,
        Datetime = Date,
        Expression = 110,
        FoundNumber = 111,
        Integer = 112,
        NUMERIC = Numeric,
        Number = Numeric,
        NumberName = Numeric,
        Numerical = Numeric,
        Real = 116,
        Roman = 117,
        Text = String,
        Timespan = 119,
        Xml = 120
    }
}
