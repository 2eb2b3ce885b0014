/*
 * Sort direction, with None at 0 as the default.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum SortOrder
    {
        None,
        Ascending,
        Descending
    }
}
