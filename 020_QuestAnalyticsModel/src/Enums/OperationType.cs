/*
 * The two operation contexts, column selector or domain.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum OperationType
    {
        ColumnSelector,
        Domain
    }
}
