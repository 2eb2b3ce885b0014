/*
 * Enumerations for a difference formula, the reference point a difference is relative to, and
 * transpose column roles.
 */
namespace Quest.Analytics.Model
{
    public enum DiffCalcFormula
    {
        None,
        Per_Diff
    }

    public enum RelativeTo
    {
        Previous,
        First,
        Last,
        Next
    }

    public enum TransposeColumnType
    {
        KeyColumn,
        ValueColumn
    }
}
