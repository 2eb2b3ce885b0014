namespace RALLEREX.Web.Model
{
    /// <summary>
    /// Defines schedule types.
    /// </summary>
    public enum ScheduleType
    {
        /// <summary>
        /// No schedule.
        /// </summary>
        NONE,

        /// <summary>
        /// Daily.
        /// </summary>
        DAY,

        /// <summary>
        /// Weekly.
        /// </summary>
        WEEK,

        /// <summary>
        /// Monthly.
        /// </summary>
        MONTH,

        /// <summary>
        /// Schedule with special criteria.
        /// </summary>
        OTHER,

        /// <summary>
        /// Hourly.
        /// </summary>
        HOUR,

        /// <summary>
        /// Minutely.
        /// </summary>
        MINUTE
    };
}
