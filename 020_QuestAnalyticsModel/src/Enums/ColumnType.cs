/*
 * Kinds of column. CalculationColumn aliases Calculated (1), so Simple, declared after it, takes 2
 * and shares that value with Aggregated.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum ColumnType
    {
        Dimension,
        Calculated,
        Aggregated,
        Measure,
        Undefined,
        Input,
        Database,
        Dim,
        Exclusive,
        FMR,
        FMRDim,
        Unbound,
        Attribute,
        Binary,
        ConfigurableColumn,
        Regular,
        // Used by the dimensional viewer (004).
        Aggregate,
        CalculationColumn = Calculated,
        Simple
    }
}
