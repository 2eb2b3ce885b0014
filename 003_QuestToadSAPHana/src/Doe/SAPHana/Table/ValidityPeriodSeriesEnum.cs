namespace Quest.Toad.SAPHana.Doe.SAPHana.Table
{
    /// <summary>
    /// How a validity period series is described: as separate points in time or as ranges from one
    /// date to another.
    /// </summary>
    public enum ValidityPeriodSeriesEnum
    {
        /// <summary>
        /// Моментальный снимок
        /// </summary>
        Instants,

        /// <summary>
        /// Временной промежутдок от одной даты до другой
        /// </summary>
        Intervals
    }
}
