/*
 * Kinds of calculation a column can carry, numbered from 0 in declaration order until the alias
 * Rowlevel.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum CalculationTypes
    {
        FactConfiguredColumn,
        ViewCalculatedColumn,
        ValueGroupColumn,
        CustomHiearachyColumn,
        TransposeColumn,
        UnboundGridColumn,
        None,
        NotCalculated,
        AggregatedCalculated,
        ComputedAndCalculatedColumn,
        Domain,
        Expression,
        Filter,
        Manual,
        GroupedDimension,
        ViewCalc,
        // Used by the dimensional viewer (004).
        BasicCalc,
        Caclulation,
        Calculated,
        Collection,
        GroupValue,
        Grouped,
        ManualCalc,
        Property,
        QuickFilter,
        /// <summary>
        /// Rowlevel equals ViewCalculatedColumn (1), so SimpleAggregate, UnBound, Unbound and
        /// ValueGroup count on as 2 to 5 and share values with ValueGroupColumn through
        /// UnboundGridColumn.
        /// </summary>
        Rowlevel = ViewCalculatedColumn,
        SimpleAggregate,
        UnBound,
        Unbound,
        ValueGroup
    }
}
