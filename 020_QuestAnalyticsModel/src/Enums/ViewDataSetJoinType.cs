/*
 * How a view joins its data sets. LeftJoin and Naturaljoin follow as 2 and 3.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum ViewDatasetJoinType
    {
        Dynamic = 0,
        Fixed = 1,
        LeftJoin,
        Naturaljoin
    }
}
