/*
 * Enumerations for conditional colouring and chart thresholds: how a colour rule's range is
 * defined, which part of a cell is coloured, and the scope and kind of a running chart
 * calculation.
 */
using Quest.Analytics.Utils;

namespace Quest.Analytics.Model
{
    public enum RuleType{
        MinMax,
        OldNew,
        Null,
        BetweenType,
        NonBetweenType,
        NullType
    }
    public enum ColorParent
    {
        Cell,
        Text,
        Indicator
    }
    #region ADHOC Requirement : Threshold areas for charts and tabular views
    public enum ChartCalculationScope
    {
        AcrossTable,
        Pane,
        Mark
    }

    public enum ChartCalculationType
    {
        None,
        RunningTotal,
        DifferenceFrom
    }

    #endregion
}
