namespace Quest.Analytics.Model.Enums
{
    /// <summary>
    /// Relative date filters; the LastN entries need a count of periods.
    /// </summary>
    public enum BizFilterExpType
    {
        None,
        ThisYear,
        LastYear,
        LastNYears,
        ThisQuarterThisYear,
        ThisQuarterLastYear,
        ThisQuarterLastNYear,
        LastQuarterThisYear,
        LastQuarterLastYear,
        LastQuarterLastNYear,
        LastNQuarter,
        ThisMonthThisYear,
        ThisMonthLastYear,
        ThisMonthLastNYear,
        LastMonthThisYear,
        LastMonthLastYear,
        LastMonthLastNYear,
        LastNMonthThisYear,
        LastNMonthLastYear,
        LastNMonthLastNYear
    }
}
