namespace Quest.Analytics.Model.Enums
{
    /// <summary>
    /// Column data types; Unknown follows Decimal and so takes the value 10.
    /// </summary>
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
        // Used by the dimensional viewer (004).
        Alphanumerical,
        BigInteger,
        Calculation,
        CompositeNumber,
        Currency,
        DATE,
        DATETIME,
        DateTime,
        DateTimeName,
        Datetime,
        Expression,
        FoundNumber,
        Integer,
        NUMERIC,
        Number,
        NumberName,
        Numerical,
        Real,
        Roman,
        Text,
        Timespan,
        Xml
    }
}
