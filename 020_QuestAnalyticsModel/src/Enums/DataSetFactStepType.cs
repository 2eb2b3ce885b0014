/*
 * Step kinds of a data set fact. Join and Merge alias MergeJoin (3), and Union and Append alias
 * MergeUnion (2). Transformcols follows Conforming as 16.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum DataSetFactStepType
    {
        ColumnSelection = 0,
        DataSource = 1,
        MergeUnion = 2,
        MergeJoin = 3,
        Validate = 4,
        Transform = 5,
        UnConfigured = 6,
        Filter = 7,
        DeltaRowDeleted,
        Export,
        Incremental,
        Join = MergeJoin,
        Merge = MergeJoin,
        Union = MergeUnion,
        Append = MergeUnion,
        Conforming = 15,
        Transformcols
    }
}
