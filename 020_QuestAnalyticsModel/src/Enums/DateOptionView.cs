namespace Quest.Analytics.Model.Enums
{
    /// <summary>
    /// Date or time part that a date column is shown as; None means no breakdown.
    /// </summary>
    public enum DateOptionView
    {
        Date,
        Year,
        Quarter,
        Month,
        Day,
        Time,
        Hour,
        Minute,
        Second,
        Milisecond,
        None,
        Custom,
        DateTime,
        Week,
        DDay,
        DMonth,
        DQuarter,
        DYear,
        DatePart,
        DateTime_ = DateTime,
        DateValue,
        DateValue_FullDate,
        DateValue_Year,
        Days,
        MONTH = Month,
        NoGrouping,
        NonDate,
        QUARTER = Quarter,
        TimeHour,
        TimeMinute,
        TimeParts,
        TimeSecond,
        TimeValue_FulTime,
        Value,
        YEAR = Year,
        time = Time,
        user_date_time,
        day = Day,
        timeonly,
        DateTimeToMDY,
        DateToMDY,
        Default,
        UTCTime
    }
}
