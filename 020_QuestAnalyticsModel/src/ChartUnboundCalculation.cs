/*
 * Enumerations describing a calculation computed over chart or table data: its kind, the summary
 * or relative value it uses, the direction it runs, and the scope across which it is computed or
 * reset.
 */
namespace Quest.Analytics.Model
{
    public enum UnboundCalculationType
    {
        RunningTotal,
        DifferenceFrom,
        TrendLine,
        Expression,
        Forecast,
        PercentOfTotal,
        Rank,
        RunningSum,
        CalculateExpression,
        FormulaBasedTotal,
        NestedExpression

    }
    /// <summary>
    /// Mixes aggregate choices such as Sum and Average with relative positions such as Previous,
    /// Next and TopOfPage.
    /// </summary>
    public enum UnboundCalculationParam
    {
        Sum,
        Average,
        Minimum,
        Maximum,
        First,
        Last,
        Previous,
        Next,
        BottomOfPage,
        Max,
        Min,
        TopOfPage
    }

    public enum UnboundCalculationDirection
    {
        Horizontal,
        Vertical
    }

    public enum UnboundCalculationAcrossScope
    {
        Table,
        Pane,
        Mark,
        None,
        ResetAcrossPane,
        ResetWithSubDimensions

    }
}
