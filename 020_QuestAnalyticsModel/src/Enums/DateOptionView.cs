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
        None
    }
}
