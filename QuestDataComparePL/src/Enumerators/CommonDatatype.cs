namespace Quest.DataCompare.PL.Enumerators
{
    /// <summary>
    /// The type families columns of different servers are compared and scripted by. A back end's
    /// own names (TD_ for Teradata) are the family its types belong to: Teradata DATE values come
    /// back as DateTime, TIME values as TimeSpan, TIMESTAMP values as date and time.
    /// </summary>
    public enum CommonDatatype
    {
        Unknown = 0,
        Boolean,
        Integer,
        Float,
        Decimal,
        Date,
        DateTime,
        DateAndTime,
        DateAndTimeZOffset,
        Binary,
        Char,
        Guid,

        TD_UNKNOWN = Unknown,
        TD_Int = Integer,
        TD_Float = Float,
        TD_Decimal = Decimal,
        TD_Time = Date,
        TD_Date = DateTime,
        TD_TimeStamp = DateAndTime,
        TD_DateTimeOffset = DateAndTimeZOffset,
        TD_Binary = Binary,
        TD_String = Char,
        TD_GUID = Guid
    }
}
