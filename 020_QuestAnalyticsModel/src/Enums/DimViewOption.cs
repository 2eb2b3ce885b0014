/*
 * Whether dimension columns share one table, each get their own table, or neither.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum DimViewOption
    {
        AllColsInOneDimTable,
        EnchColInSeparateDimTable,
        None
    }
}
