/*
 * Validation scope. Column and Rows alias the column (0) and row (1) levels.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum Validatelevel
    {
        ColumnValidation = 0,
        RowValidation = 1,
        Column = ColumnValidation,
        Rows = RowValidation
    }
}
