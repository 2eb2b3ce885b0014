/*
 * Ways to show or group a date or time column, from whole dates and parts such as year or hour to
 * formats and no grouping. There are no aliases, so each of the 47 names has its own value from 0
 * to 46 in declaration order.
 */
namespace Quest.Analytics.Model.Enums
{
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
        DateValue,
        DateValue_FullDate,
        DateValue_Year,
        Days,
        NoGrouping,
        NonDate,
        TimeHour,
        TimeMinute,
        TimeParts,
        TimeSecond,
        TimeValue_FulTime,
        Value,
        user_date_time,
        timeonly,
        DateTimeToMDY,
        DateToMDY,
        Default,
        UTCTime,
        // Used by the dimensional viewer (004).
        Custom_Format,
        HourOfDay,
        NoAggregation,
        No_Option_Selected,
        PlaceAllUngroupedValuesInOtherGroup,
        Timestamp,
        Unset,
        YearMonthNumber,
        YearMonthString,
        original_Format
    }
}
